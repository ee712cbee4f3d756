/*
 * Base behaviour for a cutscene. Launch binds it to the current attacking and defending players,
 * reads effect flags from the supplied animation data, and places its waypoints and camera anchor
 * for the match phase and side. Each frame, Run advances a safety timer that ends the cutscene
 * after 25 seconds. CutsceneEnded restores normal time and hands control back to the
 * CutscenesHandler passed to Launch. Start must run before Launch, because it records the camera
 * anchor pose that Launch restores.
 */
using UnityEngine;

public class Cutscene : MonoBehaviour {
    
    protected const float DISTANCE_TO_STOP = 0.3f;
    private const float TotalTimeToEndCutscene = 25; 
	[SerializeField]
	protected float t;

	public CutsceneType Type = CutsceneType.Gambeta;

	[System.Serializable]
	public class BarsProps{
	public AnimationCurve BarsCurve;

		public UnityEngine.UI.Image BarUp;
		public UnityEngine.UI.Image BarDown;

		public float BarsApperTime = 2;
	}
	public BarsProps Bars;
	
	public FXBase FX;


	public GameObject Waypoints;
	
	public GameObject[] WaypointsByPhase;
	public GameObject WaypointsByPhaseParent;
	protected CutscenesHandler handler;

	[SerializeField]
	protected Camera cam;
	
	[SerializeField]
	protected GameObject Ball;
	
	[SerializeField]
	protected bool Flipped = false;

	[System.Serializable]
	public class PlayerStuff{

		public JugadorReferences r;

		public GameObject FirstPos;
		public GameObject SecondPos;
		public GameObject ActionPos;

		public Vector3 CameraDistanceTo;
		public Vector3 CameraOffsetToLookAt;

		public float TimeShowing = 1;
	}

	[SerializeField]
	public PlayerStuff Attacker01;
	[SerializeField]
	public PlayerStuff Defender01;

	[SerializeField]
	public PlayerStuff Attacker02;
	[SerializeField]
	public PlayerStuff Defender02;

	public Color BackColor = Color.white;

	public GameObject CameraActionPos;

	private Vector3 cameraInitialPos;
	private Quaternion cameraInitialRot;

	protected int phaseInt;

	[System.Serializable]
	public class BulletTime{
		public float t;
		public AnimationCurve Timecurve;
		public float TimeInBullet = 2;

	}
	public BulletTime bulletTime;
	
	public bool UseSlowMotion;
	public bool UseRapidMotion;
	public bool UseSmoke;
	public bool UseFX;
	public bool UseZoom;
	public bool UseZoomMedium;
	public bool UseGoldenStars;
	public bool UseShowBasicIndicator;
	public bool UseLittlePappers;
	public string SoundID;

	protected bool attackerInPos;
	protected bool defenderInPos;
	
	
	protected float WaitToEndCutscene = 0;
    private float timeToEndcutscene = 0;
    
	protected CutscenesAnimData.CutscenesData CutsceneData;

	public enum SpecialSituations{
		None,
		Foul,
		LuckCards
	}

	public SpecialSituations SpecialSituation;



	public enum CutsceneType{
		Gambeta,
		Pase,
		Tiro,
		Tiro2,
		CommonCutscene,
		CommonCutsceneTeam,
		Penalty,
		FreeKick,
		Tiro_From_Anywhere
	}


	public virtual void Start () {
		// The anchor's local pose is stored once, and the object is then hidden until launched;
		// each Launch resets the anchor to this pose, which undoes any moves from the previous
		// run.
		cameraInitialPos = CameraActionPos.transform.localPosition;
		cameraInitialRot = CameraActionPos.transform.localRotation;
		gameObject.SetActive(false);
	}



	public virtual void Launch(CutscenesHandler _handler, CutscenesAnimData.CutscenesData _CutsceneData ,Placement.Phases phase, SpecialSituations specialSituation){
	
		Attacker01.r = GameStateExtension.instance.AttackerTeam.Player01;
		Attacker02.r = GameStateExtension.instance.AttackerTeam.Player02;

		Defender01.r = GameStateExtension.instance.DefenderTeam.Player01;
		Defender02.r = GameStateExtension.instance.DefenderTeam.Player02;

		t = 0;
		
		// Every effect flag is cleared first, so with null data the cutscene runs with none of
		// them rather than keeping those of the last launch.
		UseSlowMotion = false;
		UseRapidMotion = false;
		UseSmoke = false;
		UseFX = false;
		UseZoom = false;
		UseZoomMedium = false;
		UseGoldenStars = false;
		UseShowBasicIndicator = false;
		UseLittlePappers = false;
		
		handler = _handler;
		
		CutsceneData = _CutsceneData;
		
		phaseInt = (int) phase;
		SpecialSituation = specialSituation;
		
		if(CutsceneData != null){
			UseSlowMotion = CutsceneData.Has(CutscenesAnimData.AnimationFlags.SlowMotion);
			UseRapidMotion = CutsceneData.Has(CutscenesAnimData.AnimationFlags.RapidMotion);
			UseSmoke = CutsceneData.Has(CutscenesAnimData.AnimationFlags.Smoke);
			
			
			FX = CutsceneData.FxToUse;
			
			
			// Either the Japan or the Lightning flag switches on the FX taken from the data.
			UseFX = CutsceneData.Has(CutscenesAnimData.AnimationFlags.Japan) || 
				CutsceneData.Has(CutscenesAnimData.AnimationFlags.Lightning);
			
			
			UseZoom = CutsceneData.Has(CutscenesAnimData.AnimationFlags.Zoom);
			UseZoomMedium = CutsceneData.Has(CutscenesAnimData.AnimationFlags.Zoom);
			UseGoldenStars = CutsceneData.Has(CutscenesAnimData.AnimationFlags.GoldenStars);
			
			UseShowBasicIndicator = CutsceneData.Has(CutscenesAnimData.AnimationFlags.BasicIndicator);
			
			UseLittlePappers = CutsceneData.Has(CutscenesAnimData.AnimationFlags.LittlePappers);
		}
		
		// Restarts the safety timer that Run compares with TotalTimeToEndCutscene.
		timeToEndcutscene = 0;
		
		Ball = GameStateExtension.instance.Ball;
		
		PelotaHandler.instance.RestoreDrag();
		
		cam = CameraHandler.instance.cam;
		cam.backgroundColor = BackColor;
		
		// Waypoints is zeroed first, so it stays at the origin when WaypointsByPhase is empty.
		Waypoints.transform.position = Vector3.zero;
		Waypoints.transform.rotation = Quaternion.Euler(0,0,0);
		
		CameraActionPos.transform.localPosition = cameraInitialPos;
		CameraActionPos.transform.localRotation = cameraInitialRot;
		// The anchor pose is restored before flipping, since flipping rotates only the anchor's
		// parent and leaves this local pose in place.
		SetCutsceneFlipped(GameStateExtension.instance.ShouldFlip());

		if(Waypoints && WaypointsByPhase.Length > 0){
			// phaseInt indexes WaypointsByPhase directly, so the array needs an entry for every
			// phase value that can be passed.
			Waypoints.transform.position = WaypointsByPhase[phaseInt].transform.position;
			Waypoints.transform.rotation = WaypointsByPhase[phaseInt].transform.rotation;
		}
		
		attackerInPos = false;
		defenderInPos = false;
	}
	
	
	/// <summary>
	/// Keyboard shortcuts: P asks the handler to resume, and M ends the cutscene at once.
	/// </summary>
	public virtual void Update(){
        if(Input.GetKeyDown(KeyCode.P)) {
            handler.Resume();
        }
		if(Input.GetKeyDown(KeyCode.M)) {
			CutsceneEnded();
		}
	}
	
	public virtual void Run(){
        //outside the tutorial, or in tutorial explanation steps other than 6 and 7, the timer keeps running; otherwise it is frozen
        bool isTutorialStepCorrect = GameState.instance.isTutorial && GameState.instance.cTut.getExplTutorial() != 6 && !(GameState.instance.cTut.getExplTutorial() == 7);
        if (GameState.instance.isTutorial == false || isTutorialStepCorrect)
        {
            timeToEndcutscene += Time.deltaTime;
        }
        //once the timer passes TotalTimeToEndCutscene the cutscene is ended
        if (timeToEndcutscene > TotalTimeToEndCutscene)
        {
            CutsceneEnded();
        }
	}
	
	public virtual void SetCutsceneFlipped(bool b){
		
		Flipped = b;
		
		// When WaypointsByPhaseParent is unassigned, nothing turns, though Flipped is still
		// recorded; flipping turns both parents 180 degrees about the vertical axis.
		if(WaypointsByPhaseParent){
			if(b){
				WaypointsByPhaseParent.transform.rotation = Quaternion.Euler(0,180,0);
				CameraActionPos.transform.parent.transform.rotation = Quaternion.Euler(0,180,0);
			}else{
				CameraActionPos.transform.parent.transform.rotation = Quaternion.Euler(0,0,0);
				WaypointsByPhaseParent.transform.rotation = Quaternion.Euler(0,0,0);
			}
			
		}
	}
	
	/// <summary>
	/// These hooks do nothing here; because they are virtual, a derived cutscene may override them.
	/// </summary>
	public virtual void PlayerHittedActionCollider(JugadorReferences player){
		
	}
	
	public virtual void ShootBall(){
		
	}
	
	public virtual void Retrucated(){
		
	}
	
	public virtual void CutsceneEnded(){
		
		// Time.timeScale is set back to 1 before control returns, so play does not resume at a
		// changed speed.
		Time.timeScale = 1;
		
		handler.CutsceneCard01.launched = false;
		handler.CutsceneCard02.launched = false;
		handler.CutsceneCard01OtherSide.launched = false;
		handler.CutsceneCard02OtherSide.launched = false;

		handler.CutsceneEnded();
		
		
		
		
		
	}
	
	public virtual void RunAudio(){
		
		// Plays nothing when there is no data or when its sound ID is null or empty.
		if(CutsceneData != null && !string.IsNullOrEmpty(CutsceneData.SoundStringID)){
			AudioManager.instance.PlaySfx(CutsceneData.SoundStringID);
		}
	}
	
	/// <summary>
	/// Sends both first players back with a "Back" trigger at 1.4x animation speed, launches "Back"
	/// on both card users and frees the card slots; unlike CutsceneEnded, it neither resets
	/// Time.timeScale nor notifies the handler.
	/// </summary>
	public void FakeCutsceneEnded(){
		
		Debug.Log("FakeCutsceneEnded");

		Attacker01.r.Animatore.SetTrigger("Back");
		Attacker01.r.Animatore.speed = 1.4f;

		Defender01.r.Animatore.SetTrigger("Back");
		Defender01.r.Animatore.speed = 1.4f;
		
		handler.CardsUsing01.LaunchCard("Back");
		handler.CardsUsing02.LaunchCard("Back");

		
		handler.CutsceneCard01.launched = false;
		handler.CutsceneCard02.launched = false;
		handler.CutsceneCard01OtherSide.launched = false;
		handler.CutsceneCard02OtherSide.launched = false;
		
	}
	
	public virtual void Pause(){
		
	}
	
	public virtual void Resume(){
		
	}
	
	public virtual void ReceiveParticularInfo(string info){
		
	}
	
	
	
	
	
	
	/// <summary>
	/// Each arrival flag latches once its player is within DISTANCE_TO_STOP (0.3) of Attacker01's
	/// or Defender01's SecondPos, even when other players are passed in. Until then the player
	/// faces that spot, and afterwards it faces its opponent. Launch clears both flags.
	/// </summary>
	protected void SetActorsGoingToDesiredPositions(JugadorReferences attacker,JugadorReferences defender){
		
		if(!attackerInPos && Vector3.Distance(attacker.transform.position,Attacker01.SecondPos.transform.position) < DISTANCE_TO_STOP){
			attackerInPos = true;
		}
		
		if(attackerInPos){
			attacker.GO.transform.LookAt(defender.transform.position);
		}else{
			attacker.GO.transform.LookAt(Attacker01.SecondPos.transform.position);
		}

		
		if(!defenderInPos && Vector3.Distance(defender.transform.position,Defender01.SecondPos.transform.position) < DISTANCE_TO_STOP){
			defenderInPos = true;
		}
		
		if(defenderInPos){
			defender.GO.transform.LookAt(attacker.transform.position);
		}else{
			defender.GO.transform.LookAt(Defender01.SecondPos.transform.position);
		}
		
		
		
		
	}
}
