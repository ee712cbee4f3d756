using UnityEngine;

// Carta de suerte que se da vuelta en la pantalla: se ve un rato y se guarda.
public class CartaSuerte : MonoBehaviour {

	public tk2dSprite sprite;
	public tk2dTextMesh texto;
	public float tiempoVisible = 3f;

	public void setTexturaForma(string jugada, string tipoC){
		sprite.SetSprite("suerte_" + jugada.ToLower());
		texto.text = WidowLang.GetText("CardTitle_" + jugada);
		setVisible(true);
		CancelInvoke("ocultar");
		Invoke("ocultar", tiempoVisible);
	}

	void ocultar(){
		setVisible(false);
	}

	void setVisible(bool b){
		GetComponent<Renderer>().enabled = b;
		texto.GetComponent<Renderer>().enabled = b;
	}

	public bool getVisible(){
		return GetComponent<Renderer>().enabled;
	}
}
