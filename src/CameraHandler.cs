/*
 * Moves the shared scene camera between preset poses. A caller picks a target pose, and Update
 * eases the camera from a captured start pose to that target over TransitionTime seconds. A static
 * instance gives other code access to the camera. The entrance transition started by
 * PlayersEnteringTheField reports its end to GameState once.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour {
	public static CameraHandler instance;

	// Use this for initialization


	void Awake () {
		instance = this;
		PlayerPrefs.SetString ("CartelBienvenidaModoOnline", string.Empty);
		PlayerPrefs.SetString ("CartelBienvenidaModoOffline", string.Empty);
	}



	public void PlayersEnteringTheField(){
		isFirstPlay = true;
		OnTransit = true;
		TransitionTime = 4;
		// Starting at -1 holds the camera at LastCameraPos for one second, because Lerp clamps
		// negative fractions to 0; the move then takes the remaining 4 seconds.
		t = -1;
	}
	
	// Update is called once per frame
	void Update () {

	  if(!OnTransit) return;
	  t += Time.deltaTime;
		
		if(t < TransitionTime){
			cam.gameObject.transform.position = Vector3.Lerp(LastCameraPos.transform.position, NewCameraPos.transform.position, t/TransitionTime);
			cam.gameObject.transform.rotation = Quaternion.Lerp(LastCameraPos.transform.rotation, NewCameraPos.transform.rotation,t/TransitionTime);
		}else{
			// isFirstPlay is cleared here, so the entrance callback fires only once;
			// SetGoingToNextPhase never sets it back.
			if (isFirstPlay) {
				GameState.instance.HandlePlayersEntranceFinished ();
				isFirstPlay = false;
			}
			OnTransit = false;
			t = 0;
		}
	}

	public GameObject[] CameraPosByPhase;

	public GameObject LastCameraPos;
	public GameObject NewCameraPos;

	public float t;
	public float TransitionTime;
	public bool OnTransit;

	public void SetGoingToNextPhase(EquipoAoB team, Placement.Phases phase, bool instant, EquipoAoB teamAtLeft) {
		t = 0;
		OnTransit = true;
		TransitionTime = 4;
		
		int valor = (int)phase;

		// A team that is not on the left uses the second block of poses: for phase 2, with EquipoB
		// playing and EquipoA at left, the camera reads CameraPosByPhase[7].
		if(team == EquipoAoB.EquipoB && teamAtLeft == EquipoAoB.EquipoA || team == EquipoAoB.EquipoA && teamAtLeft == EquipoAoB.EquipoB){
			valor += 5;
		}
		
		LastCameraPos.transform.position = cam.gameObject.transform.position;
		LastCameraPos.transform.rotation = cam.gameObject.transform.rotation;
		
		NewCameraPos.transform.position = CameraPosByPhase[valor].transform.position;
		NewCameraPos.transform.rotation = CameraPosByPhase[valor].transform.rotation;
		
		// An instant change snaps the camera and stops the transition, and t stays at 0.
		if(instant){
			cam.gameObject.transform.position = CameraPosByPhase[valor].transform.position;
			cam.gameObject.transform.rotation = CameraPosByPhase[valor].transform.rotation;
			OnTransit = false;
		}
		
	}

	public bool isFirstPlay = true;

	public Camera cam;
}
