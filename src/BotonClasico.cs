/*
 * Toggle button whose second press both returns to btnOFF and sends the stored message name up the
 * hierarchy.
 */
using UnityEngine;

public class BotonClasico : BotonBase {

	string nextAccion = string.Empty;

	public override void setTouched(bool b){
		if(b){
			if(touched != b){
				GetComponent<Renderer>().material.SetTextureOffset("_MainTex", btnON);
				touched = b;
			}else{
				touched = false;
				GetComponent<Renderer>().material.SetTextureOffset("_MainTex", btnOFF);
				disparaNextAccion();
			}
		}else{
			resetTouched();
		}
	}

	public void setNextAccion(string st){
		nextAccion = st;
	}

	public void disparaNextAccion(){
		Debug.Log("disparaNextAccion() "+nextAccion);
		// Calls the method named nextAccion on this object's components and on each parent's.
		SendMessageUpwards(nextAccion);
	}

}
