/*
 * Empty component whose Start, Update and setPopUpNiveles do nothing.
 */
using UnityEngine;

public class HistoriaManager : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void setPopUpNiveles(NivelCancha nc){
	}

}
