/*
 * Each private method forwards one call to ManajerJugadores or setAnimaciones and logs a warning;
 * parameterless methods like these can be called by name from Unity animation events.
 */
using UnityEngine;

public class EventsManager : MonoBehaviour {
	public ManajerJugadores mj;
	public setAnimaciones sa;

	private void patearPelota(){
		mj.patearPelota ();
		Debug.LogWarning ("patearPelota");
	}
	private void setDetenerse(){
		sa.forzarDetenerse ();
		Debug.LogWarning ("setDetenerse");
	}
	private void setIdle(){
		sa.setAnimJugador1Tit ("idle");
		Debug.LogWarning ("setIdle");
	}
}
