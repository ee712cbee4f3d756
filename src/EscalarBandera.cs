using UnityEngine;

// Hace crecer la bandera central cuando aparece, como EscalarCarta con las cartas.
public class EscalarBandera : MonoBehaviour {

	Vector3 scaleOriginal;
	float timerScale;
	bool mostrar;

	void Awake(){
		scaleOriginal = transform.localScale;
	}

	void Update(){
		if(mostrar){
			if((Time.time - timerScale) * 2.5f <= 1){
				transform.localScale = Vector3.Lerp(Vector3.zero, scaleOriginal, (Time.time - timerScale) * 2.5f);
			}else{
				mostrar = false;
				transform.localScale = scaleOriginal;
			}
		}
	}

	public void escalarBandera(){
		timerScale = Time.time;
		transform.localScale = Vector3.zero;
		mostrar = true;
	}
}
