/*
 * A goal-shot cutscene. Launch places the keeper, the shooter and the ball, then Run steps a state
 * machine once per frame through letterbox bars, a shot of the shooter and a shot of the keeper.
 * It waits for the shooter to reach the action collider, then plays a frozen-time effect and
 * finally the shot result. ShootBall picks the ball's destination from infoDeResultadoDeLuck,
 * which ReceiveParticularInfo can overwrite. Several states and Pause/Resume set Time.timeScale to
 * 0 and back to 1, so the order of these calls decides whether the game is frozen.
 */
using UnityEngine;

public class C_TiroFromAnywhere : Cutscene {

	public TiroAlArcoStates  state;

	public override void Launch (CutscenesHandler _handler, CutscenesAnimData.CutscenesData _CutsceneData, Placement.Phases phase, Cutscene.SpecialSituations specialSituation)
	{
		base.Launch (_handler, _CutsceneData, phase, specialSituation);

		// Flipped mirrors the rig by turning it 180 degrees around Y; the offsets below flip their
		// x sign to match.
		if(Flipped){
			transform.rotation = Quaternion.Euler(0,180,0);
		}else{
			transform.rotation = Quaternion.Euler(0,0,0);
		}

		// In Phase05 the rig is mirrored along z by a negative scale.
		if(phase == Placement.Phases.Phase05){
			transform.localScale = new Vector3(1,1,-1);
		}else{
			transform.localScale = new Vector3(1,1,1);
		}

		Shooter.r = GameStateExtension.instance.AttackerTeam.Player01;
		Arquero.r = GameStateExtension.instance.DefenderTeam.Keeper;

		Shooter.r.CancelWaypointMoving ();
		Arquero.r.CancelWaypointMoving ();

		state = TiroAlArcoStates.BarsAppear;
		OnceFXSFX = true;
		Arquero.r.GO.transform.position = Arquero.FirstPos.transform.position;
		// The keeper faces Shooter.FirstPos before the next line moves that marker, so he faces
		// where the marker already was.
		Arquero.r.GO.transform.LookAt (Shooter.FirstPos.transform.position);
		
		Shooter.FirstPos.transform.position = Shooter.r.GO.transform.position;
		// SecondPos and ActionPos lie 8 and 12 units along x from the shooter, or along -x when
		// flipped; a shooter at x=0 gives SecondPos x=8 and ActionPos x=12.
		Shooter.SecondPos.transform.position = Shooter.r.GO.transform.position + (Flipped ? -Vector3.right : Vector3.right) * 8;
		Shooter.ActionPos.transform.position = Shooter.r.GO.transform.position + (Flipped ? -Vector3.right : Vector3.right) * 12;

		Shooter.r.GO.transform.LookAt (Shooter.ActionPos.transform.position);

		PelotaHandler.instance.PlaceBallInFrontOfPlayer (Shooter.r);

		Shooter.r.Animatore.ResetTrigger ("Back");
		Shooter.r.Animatore.SetTrigger ("Run");
		Shooter.r.Animatore.speed = 1.4f;

		Arquero.r.Animatore.speed = 1.0f;
	}
	
	
	public override void Run ()
	{
		base.Run ();

		// This compares enum values, so it holds for every state declared before FX; from FX on,
		// facing is left to the animations.
		if (state < TiroAlArcoStates.FX) {
			Shooter.r.GO.transform.LookAt(Shooter.ActionPos.transform.position);
			Arquero.r.GO.transform.LookAt(Ball.transform.position);
		}
		
		switch (state) {
			
		case TiroAlArcoStates.BarsAppear:
			
			Vector3 camera_distance = Shooter.CameraDistanceTo;
			if(Flipped){
				camera_distance.x = -camera_distance.x;
			}

			cam.transform.position = Shooter.r.BoneToLookTo.transform.position + camera_distance;
			cam.transform.LookAt(Shooter.r.BoneToLookTo.transform.position + Shooter.CameraOffsetToLookAt);
			
			// t counts scaled time, and bar height is BarsCurve(t / BarsApperTime) times one tenth
			// of the screen height; a curve value of 1 on a 1080-pixel screen gives 108-pixel
			// bars.
			t += Time.deltaTime;
			
			Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x,Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10);
			Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x,Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10);
			
			// Each transition resets t so the next state times itself from zero.
			if(t >= Bars.BarsApperTime){
				state = TiroAlArcoStates.PlayerGoingForPos;
				t = 0;
				
				handler.CardsUsing01.LaunchCard("LaunchLeft" + CutscenesHandler.instance.CardAnimationSuffix);
				
			}
			
			break;
			
		case TiroAlArcoStates.PlayerGoingForPos:
			
			t += Time.deltaTime;

			
			
			camera_distance = Shooter.CameraDistanceTo;
			if(Flipped){
				camera_distance.x = -camera_distance.x;
			}
			
			cam.transform.position = Shooter.r.BoneToLookTo.transform.position + camera_distance;
			cam.transform.LookAt(Shooter.r.BoneToLookTo.transform.position + Shooter.CameraOffsetToLookAt);
			if(t >= Shooter.TimeShowing){
				state = TiroAlArcoStates.ShowingGoalKeaper;
				t = 0;
			}
			break;
			
		case TiroAlArcoStates.ShowingGoalKeaper:
			
			t += Time.deltaTime;
			
			camera_distance = Arquero.CameraDistanceTo;
			if(Flipped){
				camera_distance.x = -camera_distance.x;
			}
			
			cam.transform.position = Arquero.r.BoneToLookTo.transform.position + camera_distance;
			cam.transform.LookAt(Arquero.r.BoneToLookTo.transform.position + Arquero.CameraOffsetToLookAt);
			if(t >= Arquero.TimeShowing){
				state = TiroAlArcoStates.PlayerGoingForPosBehind;
				t = 0;

				// This distance is measured once and reused later for the camera choice, the
				// keeper dive timing, the goal-camera setup and LockCameraToBall, all with the
				// same threshold of 20.
				distanceKeeperToBall = Vector3.Distance(Arquero.r.GO.transform.position, PelotaHandler.instance.PelotaVisible.transform.position);

				// Far keeper: the camera sits 2 to the side, 2 up and 7 back from ActionPos,
				// facing it. Near keeper: it sits 7 to the side, 2 up and 2 back, aims at
				// ArcoTarget and then turns 40 degrees.
				if(distanceKeeperToBall > 20){

					cam.gameObject.transform.position = Shooter.ActionPos.transform.position + (Flipped ? Vector3.right : -Vector3.right) * 2 + Vector3.up * 2 + -Vector3.forward * 7;
					cam.gameObject.transform.LookAt(Shooter.ActionPos.transform.position + Vector3.up);

				}else{

					cam.gameObject.transform.position =  Shooter.ActionPos.transform.position + (Flipped ? Vector3.right : -Vector3.right) * 7 +  Vector3.up * 2 + -Vector3.forward * 2;
					cam.gameObject.transform.LookAt(ArcoTarget);
					cam.gameObject.transform.Rotate(0,Flipped ? 40 : -40,0);
					
				}

				// The shooter jumps to SecondPos and the ball is placed again in front of him.
				Shooter.r.GO.transform.position = Shooter.SecondPos.transform.position;
				PelotaHandler.instance.PlaceBallInFrontOfPlayer(Shooter.r);
			}
			break;
			
			
		// Nothing happens here per frame; only PlayerHittedActionCollider leaves this state.
		case TiroAlArcoStates.PlayerGoingForPosBehind:
			
			break;
			
		case TiroAlArcoStates.Shoot:
			

			t += Time.unscaledDeltaTime;
			t = 0;
			
				// Time stays frozen while the effect runs, and the scenery is hidden until the
				// effect ends.
				Time.timeScale  =0;
			
			state = TiroAlArcoStates.FX;
			
			FX.LaunchFX(Ball,cam.gameObject);

			handler.Scenery.SetActive(false);
			
			break;
			
		case TiroAlArcoStates.FX:

			// OnceFXSFX makes the star sound play only on the first FX frame after each Launch.
			if(FX){
				if(OnceFXSFX){
					Debug.Log("Aca para cambiar el sonido del efecto");
					AudioManager.instance.PlaySfx("Stars2");
					OnceFXSFX = false;
				}
				FX.Run();
			}
			
			// If no effect is assigned, this runs on the first FX frame: it restores the scenery
			// and time, fires the Shoot trigger and sends out the second card.
			if(!FX || FX.HasEnded()){
				
				handler.Scenery.SetActive(true);
				
				t = 0;
				Time.timeScale = 1;
				state = TiroAlArcoStates.AboutToShoot;
				
				Shooter.r.Animatore.SetTrigger("Shoot");
				
				
				handler.CardsUsing02.LaunchCard("LaunchRight"+ CutscenesHandler.instance.CardAnimationSuffix);

			}
			
			
			

			
			break;
			
		case TiroAlArcoStates.AboutToShoot:
			
			// AboutToShoot lasts one frame; in the luck-card situation the handler is paused here.
			if(SpecialSituation == Cutscene.SpecialSituations.LuckCards){
				handler.Pause();
			}
			
			// Invoke uses scaled time, so the 0.5 s dive delay stretches while timeScale is 0.
			if(distanceKeeperToBall>20){
				Invoke("LaunchKeeperAnim",0.5f);
			}else{
				Arquero.r.Animatore.SetTrigger("Atajar");
			}
			
			state = TiroAlArcoStates.ShowPlayersAnims;
			
			break;
			
		case TiroAlArcoStates.ShowPlayersAnims:
			
			// Unscaled time keeps counting while the game is paused, so the result shows 2 real
			// seconds after this state starts.
			t += Time.unscaledDeltaTime;


			if(t>2){


				// Only a "Gol" result plays the celebration; any other result ends the cutscene at
				// once.
				if(infoDeResultadoDeLuck == "Gol"){
					// Checking running makes Launch happen on the first frame only, with the
					// far-keeper camera set 10 units ahead of the shooter and 2 up.
					if(!GolAnimation.running){


						if(distanceKeeperToBall>20){
							cam.transform.position = Shooter.r.GO.transform.position + Shooter.r.GO.transform.forward * 10 + Vector3.up * 2;
							cam.transform.LookAt(Shooter.r.GO.transform);
						}




						GolAnimation.Launch(Waypoints.gameObject.transform, cam, Flipped, distanceKeeperToBall>20);
					}
					
					GolAnimation.Run();

					
					if(GolAnimation.HasEnded()){
						
						CutsceneEnded();
					}
				}else{
										CutsceneEnded();

				}
			}
			
			
			
			
						
			break;
			
			
			
			
			
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the delayed dive.
	/// </summary>
	public void LaunchKeeperAnim(){
		Arquero.r.Animatore.SetTrigger("Atajar");
	}

	public override void PlayerHittedActionCollider (JugadorReferences player)
	{
		base.PlayerHittedActionCollider (player);
		
		// Only the shooter, and only while waiting behind, moves the cutscene to Shoot; time
		// freezes at that moment.
		if(player == Shooter.r && state == TiroAlArcoStates.PlayerGoingForPosBehind){
			state = TiroAlArcoStates.Shoot;
			t = 0;
			Time.timeScale  =0;
		}
	}
	
	public override void ShootBall ()
	{
		base.ShootBall ();
		
		// Outside luck cards, the result comes from AttackerWin as "Gol" or "Atajada"; under luck
		// cards the stored string is used as is.
		if(SpecialSituation != Cutscene.SpecialSituations.LuckCards){
			
			if(GameStateExtension.instance.AttackerWin){
				infoDeResultadoDeLuck = "Gol";
			}else{
				infoDeResultadoDeLuck = "Atajada";
			}
		}
		
		int direction = 1;
		
		// direction is 1 when the attacking team is the team at left, otherwise -1; it stays 1
		// without a GameState instance.
		if(GameState.instance){
			if((GameStateExtension.instance.AttackerTeam.equipo == EquipoAoB.EquipoA && GameStateExtension.instance.TeamAtLeft == EquipoAoB.EquipoA) || (GameStateExtension.instance.AttackerTeam.equipo == EquipoAoB.EquipoB && GameStateExtension.instance.TeamAtLeft == EquipoAoB.EquipoB)){
				direction = 1;
			}else{
				direction = -1;
			}
		}
		
		
		// Rebote and Atajada share one destination, as do Palo and Corner; an unlisted string
		// kicks nothing but still locks the camera.
		switch(infoDeResultadoDeLuck){
			
		case ("Gol"):
			
			PelotaHandler.instance.PatearAlArco(PelotaDestinyGol01.transform.position, infoDeResultadoDeLuck, direction);
			
			break;
			
		case ("Rebote"):
			PelotaHandler.instance.PatearAlArco(PelotaDestinyAtaja.transform.position, infoDeResultadoDeLuck, direction);
			
			break;
		case ("Atajada"):
			
			PelotaHandler.instance.PatearAlArco(PelotaDestinyAtaja.transform.position, infoDeResultadoDeLuck, direction);
			
			break;
		case ("Palo"):
			
			PelotaHandler.instance.PatearAlArco(PelotaDestinyPalo.transform.position, infoDeResultadoDeLuck, direction);
			
			break;

		case ("Corner"):
			
			PelotaHandler.instance.PatearAlArco(PelotaDestinyPalo.transform.position, infoDeResultadoDeLuck, direction);
			
			break;

		}


		// A point 9 units from the keeper along x, 2 up and 2 along z, mirrored when flipped.
		Vector3 posPelotaMedioCancha = Arquero.r.GO.transform.position + (Flipped ? Vector3.right : -Vector3.right) * 9 + Vector3.up * 2 + (Flipped ? Vector3.forward : -Vector3.forward) * 2;



		PelotaHandler.instance.LockCameraToBall(distanceKeeperToBall > 20, cam, posPelotaMedioCancha);

	}
	
	
	public override void CutsceneEnded ()
	{
		
		
		base.CutsceneEnded ();
		
		RunAudio();
		
		// The bars collapse to zero height and both cards are sent back.
		Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x,0);
		Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x,0);
		
		handler.CardsUsing01.LaunchCard("Back");
		handler.CardsUsing02.LaunchCard("Back");
		
	}
	

	
	/// <summary>
	/// Pause stops the shooter's animator and global time, and raises the flag for showing luck
	/// cards.
	/// </summary>
	public override void Pause ()
	{
		base.Pause ();
		if(GameState.instance.isTutorial){
			GameState.instance.abrirCartelExplicaTuto();
		}
		GameStateExtension.instance.readyToShowLuckCards = true;
		Shooter.r.Animatore.speed = 0;
		Time.timeScale = 0;
	}
	
	public override void Resume ()
	{
		base.Resume ();
		// Speed returns to 1, not to the 1.4 set by Launch.
		Shooter.r.Animatore.speed = 1;
		Time.timeScale = 1;
	}
	
	public override void ReceiveParticularInfo (string info)
	{
		base.ReceiveParticularInfo (info);
		
		// The string must match a case in ShootBall to move the ball.
		infoDeResultadoDeLuck = info;
		
	}





	
	
	float distanceKeeperToBall;
	public string infoDeResultadoDeLuck = "Gol";
	
	[SerializeField]
	Transform ArcoTarget;
	
	
	
	public enum ResultadoDeTiro{
		Gol,
		Rebote,
		Atajada,
		Palo,
		Corner
	}
	
	/// <summary>
	/// Run compares these with &lt;, so the declaration order matters.
	/// </summary>
	public enum TiroAlArcoStates{
		
		None,
		BarsAppear,
		PlayerGoingForPos,
		ShowingGoalKeaper,
		PlayerGoingForPosBehind,
		Shoot,
		FX,
		AboutToShoot,
		ReceivedLuckCards,
		ShowPlayersAnims,
		BulletTime,
		EndBulletTime,
		Goal,
		NoGoal
		
	}
	
	
	
	
	
	#region necesarios
	
	
	public PlayerStuff Shooter;
	public PlayerStuff Arquero;
	
	public BulletTime bulletTime;
	
	public GameObject PelotaDestinyGol01;
	public GameObject PelotaDestinyGol02;
	public GameObject PelotaDestinyPalo;
	public GameObject PelotaDestinyAtaja;
	
	public FestejaGolAnimation GolAnimation;

	
	bool OnceFXSFX = true;
	#endregion

}
