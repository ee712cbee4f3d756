/*
 * Runs a scripted one-on-one cutscene between Attacker01 and Defender01 as a per-frame state
 * machine. Launch assigns the players from GameStateExtension, places and aims them, starts their
 * Run animations and sets the state to BarsAppear. Run, called each frame, then steps through
 * GambetaStates. WaitForAction only ends when PlayerHittedActionCollider reports Attacker01; that
 * call freezes Time.timeScale, which is why the later states count unscaled time. AttackerWin and
 * SpecialSituation choose the ball handling, triggers, audio and which team swaps players in
 * CutsceneEnded. CutsceneEnded also sets the state to Ended, which no case in Run handles.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The fields t, cam, handler, Bars, FX, UseZoom, UseFX, UseSlowMotion, WaitToEndCutscene and the
/// actor slots are inherited, since this class declares none of them.
/// </summary>
public class C_Gambeta : Cutscene
{

    public BulletTime bulletTime;

    /// <summary>
    /// Steps in the order Run normally visits them. Run1 is entered only when UseZoom is set, and
    /// ShowFX only when UseFX is set. None and Ended have no case in Run, so in those states Run
    /// does nothing beyond base.Run and the zoom-mode facing.
    /// </summary>
    public enum GambetaStates
    {
        None,
        BarsAppear,
        Run1,
        Run2,
        WaitForAction,
        ShowCardPlayer02,
        ShowFX,
        ShowPlayersAnims,
        BulletTime,
        EndBulletTime,
        Ended
    }

    /// <summary>
    /// Serialized so the current step shows in the inspector; Launch overwrites it with BarsAppear.
    /// </summary>
    [SerializeField]
    GambetaStates state;

    /// <summary>
    /// Units per second of scaled time that Defender01 slides forward during BulletTime; with slow
    /// motion off the slide uses a third of this.
    /// </summary>
    public float BarridaVelocity = 75f;

    public C_Gambeta()
    {

    }

    /// <summary>
    /// Must run before Run, because every state reads the r slots of Attacker01, Attacker02 and
    /// Defender01 that are filled here.
    /// </summary>
    public override void Launch(CutscenesHandler _handler, CutscenesAnimData.CutscenesData _CutsceneData, Placement.Phases phase, SpecialSituations specialSituation)
    {
        base.Launch(_handler, _CutsceneData, phase, specialSituation);

        Attacker01.r = GameStateExtension.instance.AttackerTeam.Player01;
        Attacker02.r = GameStateExtension.instance.AttackerTeam.Player02;
        Defender01.r = GameStateExtension.instance.DefenderTeam.Player01;


        Attacker01.r.CancelWaypointMoving();
        Attacker02.r.CancelWaypointMoving();
        Defender01.r.CancelWaypointMoving();

        state = GambetaStates.BarsAppear;
        Debug.Log("Gambeta.Launch()");


        // With zoom, both players are teleported to their FirstPos marks. Without zoom they stay
        // where they are, and SetActorsGoingToDesiredPositions moves them during BarsAppear and
        // Run2.
        if (UseZoom)
        {
            Attacker01.r.GO.transform.position = Attacker01.FirstPos.transform.position;
            Defender01.r.GO.transform.position = Defender01.FirstPos.transform.position;
        }

        Attacker01.r.GO.transform.LookAt(Defender01.FirstPos.transform.position);
        Defender01.r.GO.transform.LookAt(Attacker01.FirstPos.transform.position);

        // The ball is placed again when BarsAppear ends and when WaitForAction starts, because the
        // players move in between.
        PelotaHandler.instance.PlaceBallInFrontOfPlayer(Attacker01.r);

        float multiply = 1.4f;

        // Clearing any pending Back trigger before setting Run keeps Back from firing over the
        // run; a speed of 1.4 plays the animation 40 percent faster.
        Attacker01.r.Animatore.ResetTrigger("Back");
        Defender01.r.Animatore.ResetTrigger("Back");

        Attacker01.r.Animatore.SetTrigger("Run");
        Attacker01.r.Animatore.speed = multiply;

        Defender01.r.Animatore.SetTrigger("Run");
        Defender01.r.Animatore.speed = multiply;



        // Unscaled seconds EndBulletTime waits before ending when there is no foul: 0.8 without
        // zoom, 1 with zoom.
        if (!UseZoom)
        {
            WaitToEndCutscene = 0.8f;
        }
        else
        {
            WaitToEndCutscene = 1f;
        }
    }

    public override void Run()
    {
        base.Run();

        JugadorReferences attacker = Attacker01.r, defender = Defender01.r;

        // In zoom mode, both players are re-aimed at each other's FirstPos on every frame,
        // whatever the state.
        if (UseZoom)
        {
            attacker.GO.transform.LookAt(Defender01.FirstPos.transform.position);
            defender.GO.transform.LookAt(Attacker01.FirstPos.transform.position);
        }

        switch (state)
        {
            case GambetaStates.BarsAppear:
                if (!UseZoom)
                {
                    SetActorsGoingToDesiredPositions(attacker, defender);
                }
				else
				{
                    // The camera follows Attacker01's BoneToLookTo at the fixed CameraDistanceTo
                    // offset. The look-at offset is negated when Flipped so that the framing
                    // mirrors.
                    cam.transform.position = attacker.BoneToLookTo.transform.position + Attacker01.CameraDistanceTo;

                    Vector3 auxOffset = Flipped ? -Attacker01.CameraOffsetToLookAt : Attacker01.CameraOffsetToLookAt;
					cam.transform.LookAt(attacker.BoneToLookTo.transform.position + (auxOffset));
				}
                    
				

                // Counts scaled seconds since Launch or since the last reset of t.
                t += Time.deltaTime;

				if (UseZoom)
				{
				    // Bar height is the curve value at the elapsed fraction of BarsApperTime,
				    // times a tenth of the screen height. For example, a curve value of 1 on a
				    // 1080-pixel screen gives 108-pixel bars.
				    Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10f);
                    Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10f);
                }

				// Once BarsApperTime has passed, the first card launches. Without zoom the state
				// skips Run1, since Run1 only frames Attacker01 with the camera.
				if (t >= Bars.BarsApperTime)
                {
                    if (!UseZoom)
                        state = GambetaStates.Run2;
                    else
                        state = GambetaStates.Run1;
                    t = 0f;
                    handler.CardsUsing01.LaunchCard("LaunchLeft" + CutscenesHandler.instance.CardAnimationSuffix);

                    PelotaHandler.instance.PlaceBallInFrontOfPlayer(attacker);
                }
                break;


            // Zoom only: holds the camera on Attacker01 for Attacker01.TimeShowing seconds.
            case GambetaStates.Run1:
                
                t += Time.deltaTime;

                cam.transform.position = attacker.BoneToLookTo.transform.position + Attacker01.CameraDistanceTo;

                Vector3 aOffset = Flipped ? -Attacker01.CameraOffsetToLookAt : Attacker01.CameraOffsetToLookAt;
				cam.transform.LookAt(attacker.BoneToLookTo.transform.position + (aOffset));

                if (t >= Attacker01.TimeShowing)
                {
                    state = GambetaStates.Run2;
                    t = 0f;
                }
                break;

            case GambetaStates.Run2:
                // Without zoom, this waits until SetActorsGoingToDesiredPositions reports both
                // attackerInPos and defenderInPos. It then restarts the Run triggers at 1.4 speed
                // and re-places the ball.
                if (!UseZoom)
                {
                    SetActorsGoingToDesiredPositions(attacker, defender);

                    if (attackerInPos && defenderInPos)
                    {
                        attacker.Animatore.ResetTrigger("Back");
                        defender.Animatore.ResetTrigger("Back");

                        attacker.Animatore.SetTrigger("Run");
                        defender.Animatore.SetTrigger("Run");

                        attacker.Animatore.speed = 1.4f;
                        defender.Animatore.speed = 1.4f;

                        state = GambetaStates.WaitForAction;
                        t = 0f;

                        PelotaHandler.instance.PlaceBallInFrontOfPlayer(attacker);
                    }
                }
                else
                {
                    // With zoom, this frames Defender01 for Defender01.TimeShowing seconds. It
                    // then snaps the camera and both players straight onto their action marks
                    // instead of moving them there.
                    t += Time.deltaTime;

                    cam.transform.position = defender.BoneToLookTo.transform.position + Defender01.CameraDistanceTo;

                    aOffset = Flipped ? -Defender01.CameraOffsetToLookAt : Defender01.CameraOffsetToLookAt;
					cam.transform.LookAt(defender.BoneToLookTo.transform.position + (aOffset));

                    if (t >= Defender01.TimeShowing)
                    {
                        state = GambetaStates.WaitForAction;
                        t = 0f;
                        
                        // Instantly make the camera go to the action pos
                        cam.gameObject.transform.position = CameraActionPos.transform.position;
                        cam.gameObject.transform.rotation = CameraActionPos.transform.rotation;

                        // Put players where they end and ball in front of attacker
                        attacker.GO.transform.position = Attacker01.SecondPos.transform.position;
                        defender.GO.transform.position = Defender01.SecondPos.transform.position;

                        PelotaHandler.instance.PlaceBallInFrontOfPlayer(attacker);
                    }
                }
                break;

            // Nothing advances here. The state leaves WaitForAction only in
            // PlayerHittedActionCollider.
            case GambetaStates.WaitForAction:

                if (!UseZoom)
                {
                    attacker.GO.transform.LookAt(defender.transform.position);
                    defender.GO.transform.LookAt(attacker.transform.position);
                }

                break;

            case GambetaStates.ShowCardPlayer02:


                t += Time.unscaledDeltaTime;

                t = 0f;

                // With FX, time stays frozen and the scenery is hidden while FX runs. Without FX,
                // time resumes at once and the second card is launched unless it already was, as
                // happens in non-zoom mode when the collider is hit.
                if (UseFX)
                {
                    Time.timeScale = 0f;
                    state = GambetaStates.ShowFX;

                    FX.LaunchFX(Ball, cam.gameObject);

                    handler.Scenery.SetActive(false);
                }
                else
                {
                    state = GambetaStates.ShowPlayersAnims;
                    if (!handler.CardsUsing02.launched)
                    {

                        handler.CardsUsing02.LaunchCard("LaunchRight" + CutscenesHandler.instance.CardAnimationSuffix);

                    }
                    Time.timeScale = 1f;
                }

                break;


            case GambetaStates.ShowFX:
                
                // Polled each frame until FX.HasEnded() returns true. Then the scenery, the time
                // scale and the second card are restored in one step.
                FX.Run();
                if (FX.HasEnded())
                {
                    handler.Scenery.SetActive(true);
                    t = 0f;

                    Time.timeScale = 1f;
                    state = GambetaStates.ShowPlayersAnims;

                    if (!handler.CardsUsing02.launched)
                    {

                        handler.CardsUsing02.LaunchCard("LaunchRight" + CutscenesHandler.instance.CardAnimationSuffix);

                    }
                }

                break;

            // One-frame state: swaps the Run triggers for the action animations and goes straight
            // to BulletTime. A foul overrides Attacker01's trigger, and a null CutsceneData falls
            // back to fixed trigger names.
            case GambetaStates.ShowPlayersAnims:

                attacker.Animatore.ResetTrigger("Run");
                defender.Animatore.ResetTrigger("Run");

                if (SpecialSituation == SpecialSituations.Foul)
                {
                    attacker.Animatore.SetTrigger("Foul");
                }
                else
                {
                    if (CutsceneData != null)
                        attacker.Animatore.SetTrigger(CutsceneData.AnimAttacker01);
                    else
                        attacker.Animatore.SetTrigger("Gambeta");
                }


                if (CutsceneData != null)
                    defender.Animatore.SetTrigger(CutsceneData.AnimDefender01);
                else
                    defender.Animatore.SetTrigger("Barrida");

                RunAudio();

                bulletTime.t = 0f;
                state = GambetaStates.BulletTime;

                break;

            case GambetaStates.BulletTime:
                // bulletTime.t advances in unscaled time because the time scale set below can
                // approach 0.
                bulletTime.t += Time.unscaledDeltaTime;

float timeInBullet = bulletTime.TimeInBullet;

                if (UseSlowMotion)
                {
                    // With slow motion, Time.timeScale follows Timecurve over the elapsed fraction
                    // of TimeInBullet. The slide uses scaled delta, so it slows along with the
                    // curve.
                    Time.timeScale = bulletTime.Timecurve.Evaluate(bulletTime.t / bulletTime.TimeInBullet);

                    // Example: with BarridaVelocity 75 and a 0.02 s scaled frame, Defender01 moves
                    // 1.5 units along its forward axis.
                    defender.GO.transform.position += defender.GO.transform.forward * (Time.deltaTime * BarridaVelocity);
                }
                else
                {
                    Time.timeScale = 1f;

                    // Without slow motion the slide runs at a third of the speed (75 / 3 = 25
                    // units per second), and the phase length is forced to 1 second.
                    defender.GO.transform.position += defender.GO.transform.forward * (Time.deltaTime * BarridaVelocity / 3f);

                    timeInBullet = 1f;  //Hak

                    defender.GO.transform.LookAt(Attacker01.FirstPos.transform.position);
                    attacker.GO.transform.LookAt(Defender01.FirstPos.transform.position);
                }

                // When the phase ends on a foul, the ball goes toward a point 2 units ahead of
                // Attacker02, ShowRetrucaNow is called and Defender01 gets Back. In every case, t
                // restarts for EndBulletTime.
                if (bulletTime.t >= timeInBullet)
                {
                    state = GambetaStates.EndBulletTime;
                    if (SpecialSituation == SpecialSituations.Foul)
                    {
                        PelotaHandler.instance.SaleVolandoLaPelota(Attacker02.r.GO.transform.position +  Attacker02.r.GO.transform.forward * 2);
                        GameStateExtension.instance.ShowRetrucaNow();
                        defender.Animatore.SetTrigger("Back");
                    }
                    t = 0f;
                }
                break;


            case GambetaStates.EndBulletTime:
                // In a tutorial, t only advances when getExplTutorial() is neither 6 nor 7. At
                // those values the cutscene holds here until the value changes.
                bool shouldWait = GameState.instance.isTutorial && GameState.instance.cTut.getExplTutorial() != 6 && GameState.instance.cTut.getExplTutorial() != 7;
                if (!GameState.instance.isTutorial || shouldWait)
                {
                    t += Time.unscaledDeltaTime;
                }

                // A foul waits RetrucaTime instead of WaitToEndCutscene. Because wait then equals
                // RetrucaTime, DisableRetruca and CutsceneEnded run in the same frame.
                float wait = WaitToEndCutscene;
                if (SpecialSituation == SpecialSituations.Foul)
                {
                    wait = GameStateExtension.instance.RetrucaTime;
                    if (t > GameStateExtension.instance.RetrucaTime)
                    {
                        GameStateExtension.instance.DisableRetruca();
                    }
                }


                if (t > wait)
				{
                    CutsceneEnded();
                }

                break;
        }
    }

    /// <summary>
    /// Acts only on the first report for Attacker01 during WaitForAction, since the state change
    /// makes later reports fall through. Time is frozen, so ShowCardPlayer02 runs on unscaled time.
    /// </summary>
    public override void PlayerHittedActionCollider(JugadorReferences player)
    {
        base.PlayerHittedActionCollider(player);
        if (player == Attacker01.r && state == GambetaStates.WaitForAction)
        {

            state = GambetaStates.ShowCardPlayer02;

            t = 0f;

            Time.timeScale = 0f;

         
            // If AttackerWin is true and there is no foul, the ball jumps with Attacker01. If
            // AttackerWin is false, possession moves to Defender01. A winning foul leaves the ball
            // alone.
            if (GameStateExtension.instance.AttackerWin)
            {
                if (SpecialSituation != SpecialSituations.Foul)
                {
                    PelotaHandler.instance.MakeBallJump(Attacker01.r.GO.transform);
                }
            }
            else
            {
                Attacker01.r.SetHasBall(false);
                Defender01.r.SetHasBall(true);
            }

            // In non-zoom mode the second card launches here, which is why the later states check
            // CardsUsing02.launched before launching it.
            if (!UseZoom)
            {
                handler.CardsUsing02.LaunchCard("LaunchRight" + CutscenesHandler.instance.CardAnimationSuffix);
            }
        }
    }
    public override void CutsceneEnded()
    {
        // Both players get Back at 1.4 speed. AttackerWin swaps the defender team's players, and a
        // foul swaps the attacker team's players; both swaps happen before base.CutsceneEnded.
        Attacker01.r.Animatore.SetTrigger("Back");
        Attacker01.r.Animatore.speed = 1.4f;
        Defender01.r.Animatore.SetTrigger("Back");
        Defender01.r.Animatore.speed = 1.4f;
        if (GameStateExtension.instance.AttackerWin)
        {
            GameStateExtension.instance.SwapDefenderPlayers();
        }
        if (SpecialSituation == SpecialSituations.Foul)
        {
            GameStateExtension.instance.SwapAttackerPlayers();
        }
        
        base.CutsceneEnded();

        // The bars return to zero height whether or not zoom grew them.
        Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0f);
        Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0f);


        // Both cards go Back, and Ended has no case in Run, so the switch stops acting after this.
        handler.CardsUsing01.LaunchCard("Back");
        handler.CardsUsing02.LaunchCard("Back");
        state = GambetaStates.Ended;
    }
    /// <summary>
    /// AttackerWin with a foul plays HinchadaEnojada, and AttackerWin without a foul plays Gambeta.
    /// A loss plays Interceptar whatever SpecialSituation is.
    /// </summary>
    public override void RunAudio()
    {
        if (GameStateExtension.instance.AttackerWin)
        {
            if (SpecialSituation == SpecialSituations.Foul)
            {
                Debug.Log("Foullllllllllllllll");
                AudioManager.instance.PlaySfx("HinchadaEnojada");
            }
            else
            {
                Debug.Log("Audio Gambeta");
                AudioManager.instance.PlaySfx("Gambeta");
            }
        }
        else
        {
            Debug.Log("interceptado");
            AudioManager.instance.PlaySfx("Interceptar");
        }
    }
}
