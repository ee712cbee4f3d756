/*
 * Applies texture t on Awake; setVisible toggles only the renderer.
 */
using UnityEngine;

public class TextGris : MonoBehaviour {
	public Texture t;
	
	void Awake () {
		GetComponent<Renderer>().material.SetTexture("_MainTex",t);
	}
	
	public void setVisible(bool b){
		GetComponent<Renderer>().enabled = b;
	}
}
