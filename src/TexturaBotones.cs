/*
 * Chooses ON and OFF texture offsets from the GameObject's name and moves the material's main
 * texture offset on press and release. Buttons tagged BotonOpciones, except OkTuto, act as
 * switches: they start ON, keep their look on release, and change only through setBoolPrendido;
 * the rest start OFF and return to OFF on release.
 */
using UnityEngine;

public class TexturaBotones : MonoBehaviour {
	
	Vector2 btnON;
	Vector2 btnOFF;
	
	/// <summary>
	/// A name matching no case leaves both offsets at zero, so the button shows offset (0,0) in
	/// every state.
	/// </summary>
	private void Awake(){

		if(name == "OkTuto"){
			btnOFF = new Vector2(0f,0.8f);
			btnON = new Vector2(0.5f,0.8f);
		}

		if(name == "Mute"){
			btnOFF = new Vector2(0.5f, 0.2f);
			btnON = new Vector2(0f,0.2f);
		}

		if(name == "Opciones"){
			btnOFF = new Vector2(0.5f, 0.5f);
			btnON = new Vector2(0f,0.5f);
		}

		if(name == "AR"){
			btnOFF = new Vector2(0.5f, 0.75f);
			btnON = new Vector2(0f,0.75f);
		}

		if(name == "Cerrar"){
			btnOFF = new Vector2(0f,0.4f);
			btnON = new Vector2(0.5f,0.4f);
		}

		if(name == "Tuto"){
			btnOFF = new Vector2(0f,0.25f);
			btnON = new Vector2(0.5f,0.25f);
		}

		if(name == "OffX2"){
			btnOFF = new Vector2(0f, 0.5f);
			btnON = new Vector2(0.5f, 0.5f);
		}

		if(name == "MhX2"){
			btnOFF = new Vector2(0f, 0.5f);
			btnON = new Vector2(0.5f, 0.5f);
		}

		if(name == "OnX2"){
			btnOFF = new Vector2(0f, 0.75f);
			btnON = new Vector2(0.5f, 0.75f);
		}
		if(name == "Salir"){
			btnOFF = new Vector2(0f, 0f);
			btnON = new Vector2(0.5f, 0f);
		}

		// Example: Mute tagged BotonOpciones starts at (0,0.2); untagged it would start at
		// (0.5,0.2).
		if(tag == "BotonOpciones" && name != "OkTuto"){
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex",btnON);
		}else{
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex",btnOFF);
		}

	}
	
	public void setMouseDown(){
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex",btnON);
	}
	
	public void setMouseUp(){		
		if(tag != "BotonOpciones" || name == "OkTuto"){
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex",btnOFF);	
		}
	}
	
	public void setActivarXTuto(bool b){
		
	}
	
	public void setBoolPrendido(bool b){
		if(tag == "BotonOpciones" && name != "OkTuto"){
			if(b){
				GetComponent<Renderer>().material.SetTextureOffset("_MainTex",btnON);	
			} else{
				GetComponent<Renderer>().material.SetTextureOffset("_MainTex",btnOFF);		
			}
		}
	}
	
}
