/*
 * Calls atajaPelota on ancestors when an object tagged Pelota enters.
 */
using UnityEngine;

public class colliderGuantesArq : MonoBehaviour {

	void OnTriggerEnter(Collider col) {
		if(col.tag == "Pelota") {
			Debug.Log("ATRAPE PELOTAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
			SendMessageUpwards("atajaPelota");
		}
	}
}
