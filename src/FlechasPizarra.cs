using UnityEngine;

public class FlechasPizarra : MonoBehaviour {

	bool marcada; // Controla si la flecha se encuentra marcada o no
	Vector3 tamOriginal = new Vector3 (); // Tamaño de la flecha
	Vector3 tamGde = new Vector3(); // Tamaño en caso de que se encuentre marcada

	bool activo = true;
	// Orientaciones de la textura de la flecha
	Vector2 textActivo = new Vector2(0,.25f);
	Vector2 textInactivo = new Vector2(0.5f,.25f);
	// Use this for initialization
	void Awake () {
		// Almacena el tamaño de la dirección
		tamOriginal = transform.localScale;
		tamGde = new Vector3 (transform.localScale.x * 1.1f,transform.localScale.y * 1.1f, transform.localScale.z * 1.1f);
		if(name == "Prev"){
			activo = false;
			GetComponent<Renderer>().material.mainTextureOffset = textInactivo;
		}else{
			activo = true;
			GetComponent<Renderer>().material.mainTextureOffset = textActivo;
		}
	}

	/*
	 * Controla el movimiento de las flechas (Si se marca, incrementa su tamaño, sino vuelve al original)
	 */
	public void setFlechaMarcada(bool b){
		if (b != marcada) {
			if (b) {
				// Si se marca, incrementa el tamaño
				transform.localScale = tamGde;
			} else if (marcada) {
				// Si se pasa de marcada a no marked
				transform.localScale = tamOriginal;
			}
			marcada = b;
		}
	}

	public void setActivo(bool b){
		if (activo != b) {
			if (b) {
				GetComponent<Renderer>().material.mainTextureOffset = textActivo;
			} else {
				GetComponent<Renderer>().material.mainTextureOffset = textInactivo;
			}
			GetComponent<Collider>().enabled = b;
			activo = b;
		}
	}
}
