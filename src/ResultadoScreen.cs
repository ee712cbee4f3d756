/*
 * A text panel. setGUIText resets the scale to one, then shrinks the text evenly to fit limite; a
 * zero limite means no fitting, and empty text hides the renderer. setFraseResultado shows the
 * background and every conFrase object only while the phrase is not empty.
 */
using UnityEngine;

// Cartel con un texto: indicaciones, explicaciones del tutorial y de las cartas.
public class ResultadoScreen : MonoBehaviour {

	public tk2dTextMesh texto;
	public GameObject[] conFrase = new GameObject[0];
	private string frase = string.Empty;

	public void Hide(bool isHidden){
		gameObject.SetActive(!isHidden);
	}

	public void setPosGUIText(){
		texto.transform.localPosition = Vector3.zero;
	}

	public void setGUIText(string st, Vector2 limite = default(Vector2)){
		texto.text = st;
		texto.maxChars = st.Length;
		texto.scale = Vector3.one;
		Vector3 tam = texto.GetEstimatedMeshBoundsForString(st).size;
		if(limite != Vector2.zero && (tam.x > limite.x || tam.y > limite.y)){
			texto.scale = Vector3.one * Mathf.Min(limite.x / tam.x, limite.y / tam.y);
		}
		texto.GetComponent<Renderer>().enabled = st != string.Empty;
	}

	public void setFraseResultado(string st){
		frase = st;
		GetComponent<Renderer>().enabled = frase != string.Empty;
		foreach(GameObject g in conFrase){
			g.SetActive(frase != string.Empty);
		}
	}
}
