/*
 * Switches a button between two looks by moving the material's main texture offset to btnON or
 * btnOFF, with touched recording which is shown; resetTouched, setTouched(false) and setEnabled
 * force OFF.
 */
using UnityEngine;

public class BotonBase : MonoBehaviour {

	public bool touched = true;
    public Vector2 btnON;
    public Vector2 btnOFF;
	/// <summary>
	/// A true argument toggles; since touched starts true, the first setTouched(true) shows btnOFF
	/// and the next shows btnON.
	/// </summary>
	public virtual void setTouched(bool b){
		if(b){
			if(touched != b){
				GetComponent<Renderer>().material.SetTextureOffset("_MainTex", btnON);
				touched = b;
			}else{
				resetTouched();
			}
		}else{
			resetTouched();
		}

	}

	public void resetTouched () {
		if(touched){
			touched = false;
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", btnOFF);
		}
	}
	
	public void setTextura(Vector2 i, Vector2 o){
		btnON  = i;
		btnOFF = o;
	}

	public bool getTouched(){
		return touched;
	}

	public virtual void setEnabled(bool b){
		resetTouched();
		GetComponent<Renderer>().enabled = b;
		GetComponent<Collider>().enabled = b;
	}

	public virtual bool geIfEnabled() {
		return GetComponent<Collider>().enabled;
	}

}
