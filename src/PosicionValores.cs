/*
 * Moves this object to the posEnBandera transform's position when passed true, and back to
 * posInicial's when passed false.
 */
using UnityEngine;

public class PosicionValores : MonoBehaviour
{	
	public Transform posInicial, posEnBandera;

	public void setFuerzaEnBandera(bool b){
		if (b) {
			gameObject.transform.position = posEnBandera.position; //Al ganar un match...
		} else {
			gameObject.transform.position = posInicial.position;
		}
	}
}
