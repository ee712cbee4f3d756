/*
 * Goal trigger that reports its goalkeeper's name upward when the ball enters.
 */
using UnityEngine;

public class CollidersArco : MonoBehaviour {

	private string nameArquero = string.Empty;

	public void setNombreArquero(string n){ 
		nameArquero = n;
		GetComponent<Collider>().enabled = false;
	}
	public void setColliderArco(bool b, bool atajo){
		GetComponent<Collider>().enabled = b;
	}

	void OnTriggerEnter(Collider col) {
		if(col.tag == "Pelota"){
			SendMessageUpwards("setCruceJugadores", nameArquero);
			// Stays off after one hit until enabled again.
			GetComponent<Collider>().enabled = false;
		}
	}
}
