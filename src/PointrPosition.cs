/*
 * Moves this object onto one of several anchor transforms and parents it there, choosing the
 * anchor from a state string.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointrPosition : MonoBehaviour {
	
	public Transform posBase;
	public Transform posCabeza;
	public Transform posMano;
	public Transform posManoMirror;
	public Transform posPie;
	public Transform guante;
	
	public void setPointerPos(string st){
		
		// Any other string, including null, goes to the base anchor; the position is set before
		// reparenting, so the object sits at the anchor.
		switch (st) 
		{
		
			case "interceptaExitoso":
				transform.position = posPie.position;
				transform.parent = posPie;
				break;
			case "atajadaEmbolsa":
				transform.position = posMano.position;
				transform.parent = posMano;
				break;
			case "atajadaMirror":
				transform.position = posManoMirror.position;
				transform.parent = posManoMirror;
				break;
			case "agarroPelota":
				transform.position = guante.position;
				transform.parent = guante;
				break;
			default:
				transform.position = posBase.position;
				transform.parent = posBase;
				break;
			
		}
		
	}
}
