/*
 * Sends a card flying across the screen. Launch sets the sprite, text, start point and direction
 * and activates the object. Update then moves it velocidad units per second times the length of
 * direccion, which is not normalized. After duracion seconds it deactivates itself. Unscaled time
 * keeps it moving while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

// Carta de retruque que sale volando de la pantalla cuando se la juega.
public class CardMover : MonoBehaviour {

	public tk2dSprite sprite;
	public Text texto;
	public float velocidad = 600f;
	public float duracion = 1f;
	Vector3 direccion;
	float t;

	public void SetScale(Vector3 escala){
		transform.localScale = escala;
	}

	public void Launch(string spriteName, string text, Vector3 from, Vector3 dir){
		sprite.SetSprite(spriteName);
		texto.text = text;
		transform.position = from;
		direccion = dir;
		t = 0;
		gameObject.SetActive(true);
	}

	void Update(){
		t += Time.unscaledDeltaTime;
		transform.position += direccion * (velocidad * Time.unscaledDeltaTime);
		if(t >= duracion){
			gameObject.SetActive(false);
		}
	}
}
