/*
 * Writes the localized CardTitle_ text for a play on a card and makes it fit. setForma can first
 * set a base scale, then measures the text and shrinks it evenly when it exceeds limite in either
 * axis.
 */
using UnityEngine;

// Nombre de la jugada escrito en una carta (o en la etiqueta de la carta jugada).
public class FormaCarta : MonoBehaviour {

	public tk2dTextMesh textScript;
	public Transform posInicial, posEnBandera;

	void Awake(){
		if(textScript == null){
			textScript = GetComponent<tk2dTextMesh>();
		}
	}

	public void setForma(string forma, Vector2 limite, float escala){
		if(textScript == null){
			// Covers setForma running before this component woke, so textScript is found first.
			Awake();
		}
		textScript.text = string.IsNullOrEmpty(forma) ? string.Empty : WidowLang.GetText("CardTitle_" + forma);
		// The text mesh gets exactly enough characters for the whole string.
		textScript.maxChars = textScript.text.Length;
		if(escala > 0){
			textScript.scale = Vector3.one * escala;
		}
		Vector3 tam = textScript.GetEstimatedMeshBoundsForString(textScript.text).size;
		if(tam.x > limite.x || tam.y > limite.y){
			// A 4 by 1 text with a 3 by 2 limit gives min(0.75, 2) = 0.75, so proportions stay the
			// same.
			float factor = Mathf.Min(limite.x / tam.x, limite.y / tam.y);
			textScript.scale = textScript.scale * factor;
		}
	}

	public void setScale(string tipoC){
		if(tipoC == TipoCarta.isEspecial.ToString()){
			// Multiplies the current scale, so two calls compound: 1.25 becomes 1.5625.
			textScript.scale = textScript.scale * 1.25f;
		}
	}

	public void setPosicionarenBandera(bool b){
		if(posEnBandera != null && posInicial != null){
			transform.position = b ? posEnBandera.position : posInicial.position;
		}
	}

	public void setVisible(bool b){
		GetComponent<Renderer>().enabled = b;
	}
}
