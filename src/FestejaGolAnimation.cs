/*
 * Plays the goal celebration. Launch turns the object to face one way or the other, sets celebrate
 * and protest triggers on the four players, records the camera's start pose and resets the timer.
 * Each Run call advances the timer by Time.deltaTime and moves the camera. Once TotalT seconds
 * have passed, End clears running, which HasEnded reports.
 */
using UnityEngine;

public class FestejaGolAnimation : MonoBehaviour {

	Vector3 OriginalCamPos;
	Quaternion OriginalCamRot;

	public GameObject DestinyCam;

	public float TotalT = 3;
	public float t;

	public Camera cam;

	public bool running;

	bool FixedCam;
	Vector3 playerPos;
	Vector3 playerForward;

	// Use this for initialization
	public void Start () {
	}

	
	public void Launch (Transform newParent, Camera pCam, bool flipped, bool fixedCam) {

		// flipped turns the object 180 degrees about Y.
		if(flipped)
			transform.rotation = Quaternion.Euler(0,180,0);
		else
			transform.rotation = Quaternion.Euler(0,0,0);

		running = true;
		
		
		cam = pCam;
		OriginalCamPos = cam.transform.position;
		OriginalCamRot = cam.transform.rotation;
		FixedCam = fixedCam;
	
		GameStateExtension.instance.AttackerTeam.Player01.Animatore.SetTrigger("Festeja");
		GameStateExtension.instance.AttackerTeam.Player02.Animatore.SetTrigger("Festeja");
		GameStateExtension.instance.DefenderTeam.Player01.Animatore.SetTrigger("Putea");
		GameStateExtension.instance.DefenderTeam.Player02.Animatore.SetTrigger("Putea");

		// With a free camera, DestinyCam is aimed at the attacking Player01 once, at launch.
		if(!FixedCam)
			DestinyCam.transform.LookAt(GameStateExtension.instance.AttackerTeam.Player01.transform.position);

		t = 0;

        if (CutscenesHandler.instance.CurrentCutScene.SpecialSituation != Cutscene.SpecialSituations.LuckCards)
        {
		    ResultadoGlow.instance.setResultadoGlow("Tiro");
        }

        // Player position and facing are captured once, so the fixed camera path ignores later
        // player movement.
        playerPos = GameStateExtension.instance.AttackerTeam.Player01.transform.position;
        playerForward = GameStateExtension.instance.AttackerTeam.Player01.transform.forward;
	}

	public void Run()
	{
		t+= Time.deltaTime;

        if (!FixedCam)
        {

            // Lerp clamps t / TotalT to 1, so the camera settles one unit above DestinyCam. With
            // TotalT 3 it is halfway there at 1.5 seconds.
            cam.gameObject.transform.position = Vector3.Lerp(OriginalCamPos, DestinyCam.transform.position + Vector3.up, t / TotalT);
            cam.gameObject.transform.rotation = Quaternion.Lerp(OriginalCamRot, DestinyCam.transform.rotation, t / TotalT);
        }
        else
        {
            // Moves from 10 to 6 units in front of the stored player position, 2 units up, closing
            // in on the player.
            cam.gameObject.transform.position = Vector3.Slerp(playerPos + playerForward*10 + Vector3.up*2, playerPos + playerForward*6 + Vector3.up*2, t/TotalT);
        }

        if (t >= TotalT)
			End();
	}

	public bool HasEnded(){
		return !running;
	}

	public void End(){
		running = false;
	}
}
