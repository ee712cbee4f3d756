using UnityEngine;

// Indicador de carga que se prende y apaga.
public class LoadingCirclet : MonoBehaviour {

	public static LoadingCirclet instance;

	void Awake(){
		instance = this;
	}

	public void Toggle(){
		GetComponent<Renderer>().enabled = !GetComponent<Renderer>().enabled;
	}
}
