using UnityEngine;

// Boton del juego sobre el boton de 2D Toolkit: su item (OnClick), su texto y su sprite.
public class uiButton : MonoBehaviour {

	public tk2dUIUpDownButton buttonScript;
	public tk2dTextMesh text;
	public tk2dBaseSprite released;

	void Awake(){
		ForceInit();
	}

	public void ForceInit(){
		if(buttonScript == null){
			buttonScript = GetComponent<tk2dUIUpDownButton>();
		}
		if(text == null){
			text = GetComponentInChildren<tk2dTextMesh>();
		}
	}

	public void SetTextForButton(string st, float escala){
		ForceInit();
		text.text = st;
		text.maxChars = st.Length;
		text.scale = Vector3.one * escala;
		SetButtonText(true);
	}

	public void SetButtonText(bool b){
		ForceInit();
		if(text != null){
			text.GetComponent<Renderer>().enabled = b;
		}
	}
}
