using UnityEngine;

// Fuerza escrita en una carta; -1 es una carta sin fuerza (especial).
public class Valor : MonoBehaviour {

	public tk2dTextMesh textScript;

	void Awake(){
		if(textScript == null){
			textScript = GetComponent<tk2dTextMesh>();
		}
	}

	public void setValor(int v){
		if(textScript == null){
			Awake();
		}
		textScript.text = v < 0 ? string.Empty : v.ToString();
	}

	public void setVisible(bool b){
		GetComponent<Renderer>().enabled = b;
	}
}
