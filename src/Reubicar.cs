using UnityEngine;

// Lleva un boton a su lugar en el cartel de opciones, o lo devuelve a su lugar original.
public class Reubicar : MonoBehaviour {

	public Transform nuevaPos;
	Vector3 posOriginal;

	void Awake(){
		posOriginal = transform.position;
	}

	public void aNuevaPos(bool b){
		transform.position = b ? nuevaPos.position : posOriginal;
	}
}
