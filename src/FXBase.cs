using UnityEngine;

// Efecto (Japan, Lightning) que corta la jugada con el tiempo detenido: corre con el tiempo real y termina solo.
public class FXBase : MonoBehaviour {

	public float duracion = 1.5f;
	float t;
	bool corriendo;

	public void LaunchFX(GameObject ball, GameObject camera){
		transform.position = ball.transform.position;
		t = 0;
		corriendo = true;
		gameObject.SetActive(true);
	}

	public void Run(){
		t += Time.unscaledDeltaTime;
		if(t >= duracion){
			corriendo = false;
			gameObject.SetActive(false);
		}
	}

	public bool HasEnded(){
		return !corriendo;
	}
}
