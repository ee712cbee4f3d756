/*
 * Moves the object in x and y, keeping its z, from where it stood when setAvanzar ran to a target
 * over a given time.
 */
using UnityEngine;

public class TrasladarXLerp : MonoBehaviour {
	
	private 	bool 		avanzar;
	private 	Vector3 		posActual = new Vector3();
	private 	Vector3 		posAIr = new Vector3();
	private 	float 		timer;
	private	  	float 		totalTime;
	private 	float		velocidad = 3.5f;
	
	void Update () {
		if(avanzar){
			timer += Time.deltaTime;
			if((transform.position != posAIr)){
				// Lerp clamps timer/totalTime to 1, so the object lands exactly on posAIr and
				// updates stop; with time 2, it is halfway after 1 second.
				transform.position = Vector3.Lerp(posActual,posAIr, timer/totalTime);
			}
		}
	}
	
	public void setVelocidad(float f){
		velocidad = f;
	}
	
	public void setAPosActual(Vector3 v){
		transform.position = new Vector3(v.x, v.y, transform.position.z);
	}
	
	public void setAvanzar(Vector3 v, float time){
		posAIr = new Vector3(v.x, v.y, transform.position.z);
		posActual = transform.position;
		avanzar = true;
		timer = 0;
		totalTime =time;
	}
}
