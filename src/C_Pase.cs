/*
 * Runs a scripted three-player cutscene as a per-frame state machine: Attacker01 starts with the
 * ball, Defender01 opposes it and Attacker02 runs to its SecondPos. Launch assigns and places the
 * players, gives possession to the attackers and sets BarsAppear. Run then steps through
 * PaseStates, waiting in WaitForAction until PlayerHittedActionCollider reports Attacker01 and
 * freezes Time.timeScale. ShootBall sends the ball toward Attacker02 when AttackerWin is true, and
 * otherwise only pushes it forward. On a loss ShowRetrucaNow is called, and the cutscene ends
 * after RetrucaTime, either in EndBulletTime or, if Retrucated is called, in the Retrucated state.
 */
using UnityEngine;


public class C_Pase : Cutscene
{

    public BulletTime bulletTime;
    /// <summary>
    /// Declaration order matters, because Run compares state with WaitForAction. Retrucated is
    /// entered only through the Retrucated override, not by any case in Run.
    /// </summary>
    public enum PaseStates
    {
        None,
        BarsAppear,
        Run1,
        Run2,
        WaitForAction,
        ShowCardPlayer02,
        FX,
        ShowPlayersAnims,
        BulletTime,
        EndBulletTime,
        Retrucated,
        Ended
    }

    [SerializeField]
    PaseStates state;


    /// <summary>
    /// Units per second of scaled time that Defender01 slides forward during BulletTime, at full
    /// speed whether or not slow motion is on.
    /// </summary>
    public float BarridaVelocity = 75f;

    public C_Pase()
    {

    }

    /// <summary>
    /// Must precede Run, which reads the three r slots filled here. In zoom mode Attacker02 is also
    /// moved to its FirstPos.
    /// </summary>
    public override void Launch(CutscenesHandler _handler, CutscenesAnimData.CutscenesData _CutsceneData, Placement.Phases phase, SpecialSituations specialSituation)
    {
        base.Launch(_handler, _CutsceneData, phase, specialSituation);

        Attacker01.r = GameStateExtension.instance.AttackerTeam.Player01;
        Defender01.r = GameStateExtension.instance.DefenderTeam.Player01;
        Attacker02.r = GameStateExtension.instance.AttackerTeam.Player02;

        Attacker01.r.CancelWaypointMoving();
        Defender01.r.CancelWaypointMoving();
        Attacker02.r.CancelWaypointMoving();

        state = PaseStates.BarsAppear;


        if (UseZoom)
        {
            Attacker01.r.GO.transform.position = Attacker01.FirstPos.transform.position;
            Defender01.r.GO.transform.position = Defender01.FirstPos.transform.position;
            Attacker02.r.GO.transform.position = Attacker02.FirstPos.transform.position;
        }

        Attacker01.r.GO.transform.LookAt(Defender01.FirstPos.transform.position);
        Defender01.r.GO.transform.LookAt(Attacker01.FirstPos.transform.position);


        // Possession goes to both attackers and is taken from Defender01 before the ball is
        // placed. PlayerHittedActionCollider hands it to Defender01 on a loss.
        Defender01.r.SetHasBall(false);
        Attacker02.r.SetHasBall(true);
        Attacker01.r.SetHasBall(true);
        PelotaHandler.instance.PlaceBallInFrontOfPlayer(Attacker01.r);

        Attacker01.r.Animatore.ResetTrigger("Back");
        Attacker01.r.Animatore.SetTrigger("Run");
        Attacker01.r.Animatore.speed = 1.4f;

        Defender01.r.Animatore.ResetTrigger("Back");
        Defender01.r.Animatore.SetTrigger("Run");
        Defender01.r.Animatore.speed = 1.4f;

        Attacker02.r.Animatore.ResetTrigger("Back");
        Attacker02.r.Animatore.SetTrigger("Run");
        // Attacker02 runs at 1.6 speed, faster than the 1.4 of the other two players.
        Attacker02.r.Animatore.speed = 1.6f;

        // Both modes use 2 seconds. EndBulletTime subtracts 1, so a won pass ends 1 unscaled
        // second after bullet time.
        if(!UseZoom)
        {
            WaitToEndCutscene = 2f;
        }
        else
        {
            WaitToEndCutscene = 2f;
        }
    }

    public override void Run()
    {
        base.Run();

        JugadorReferences attacker = Attacker01.r, defender = Defender01.r;

        if (UseZoom)
        {
            attacker.GO.transform.LookAt(Defender01.FirstPos.transform.position);
            defender.GO.transform.LookAt(Attacker01.FirstPos.transform.position);
        }

        // This relies on enum order. During None, BarsAppear, Run1 and Run2, Attacker02 keeps
        // facing its SecondPos mark; from WaitForAction on it is no longer re-aimed here.
        if (state < PaseStates.WaitForAction)
        {
            Attacker02.r.GO.transform.LookAt(Attacker02.SecondPos.transform.position);
        }

        switch (state)
        {
            case PaseStates.BarsAppear:
                if (!UseZoom)
                {
                    SetActorsGoingToDesiredPositions(attacker, defender);
                }
                else
                {
                    // The camera follows Attacker01's bone at CameraDistanceTo, and the look-at
                    // offset is negated when Flipped.
                    cam.transform.position = attacker.BoneToLookTo.transform.position + Attacker01.CameraDistanceTo;

                    Vector3 auxOffset = Flipped ? -Attacker01.CameraOffsetToLookAt : Attacker01.CameraOffsetToLookAt;
                    cam.transform.LookAt(attacker.BoneToLookTo.transform.position + (auxOffset));
                }
                

                // Counts scaled seconds. When t reaches BarsApperTime the first card launches, and
                // Run1 is skipped without zoom.
                t += Time.deltaTime;

                if (UseZoom)
                {
                    // Height is the curve value at t / BarsApperTime times Screen.height / 10. For
                    // example, 0.5 on a 1000-pixel screen gives 50 pixels.
                    Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10f);
                    Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10f);
                }

                if (t >= Bars.BarsApperTime)
                {
                    if (!UseZoom)
                        state = PaseStates.Run2;
                    else
                        state = PaseStates.Run1;
                    t = 0f;

                    handler.CardsUsing01.LaunchCard("LaunchLeft" + CutscenesHandler.instance.CardAnimationSuffix);
                }
                break;

            case PaseStates.Run1:
                
                // Zoom only: frames Attacker01 for Attacker01.TimeShowing seconds.
                t += Time.deltaTime;

                cam.transform.position = attacker.BoneToLookTo.transform.position + Attacker01.CameraDistanceTo;

                Vector3 aOffset = Flipped ? -Attacker01.CameraOffsetToLookAt : Attacker01.CameraOffsetToLookAt;
                cam.transform.LookAt(attacker.BoneToLookTo.transform.position + (aOffset));

                if (t >= Attacker01.TimeShowing)
                {
                    state = PaseStates.Run2;
                    t = 0f;
                }
                break;

            case PaseStates.Run2:
                if (!UseZoom)
                {
                    // Without zoom, this waits for both attackerInPos and defenderInPos, then
                    // restarts the Run triggers, keeping the speeds set in Launch.
                    SetActorsGoingToDesiredPositions(attacker, defender);

                    if (attackerInPos && defenderInPos)
                    {
                        attacker.Animatore.ResetTrigger("Back");
                        defender.Animatore.ResetTrigger("Back");

                        attacker.Animatore.SetTrigger("Run");
                        defender.Animatore.SetTrigger("Run");

                        state = PaseStates.WaitForAction;
                        t = 0f;

                        PelotaHandler.instance.PlaceBallInFrontOfPlayer(attacker);
                    }
                }
                else
                {
                    
                    // With zoom, this frames Defender01 for Defender01.TimeShowing seconds, then
                    // snaps the camera and both players onto their action marks.
                    t += Time.deltaTime;

                    cam.transform.position = defender.BoneToLookTo.transform.position + Defender01.CameraDistanceTo;

                    aOffset = Flipped ? -Defender01.CameraOffsetToLookAt : Defender01.CameraOffsetToLookAt;
                    cam.transform.LookAt(defender.BoneToLookTo.transform.position + (aOffset));

                    if (t >= Defender01.TimeShowing)
                    {
                        state = PaseStates.WaitForAction;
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

            // Nothing advances here; PlayerHittedActionCollider moves the state on.
            case PaseStates.WaitForAction:

                if (!UseZoom)
                {
                    attacker.GO.transform.LookAt(defender.transform.position);
                    defender.GO.transform.LookAt(attacker.transform.position);
                }

                break;

            case PaseStates.ShowCardPlayer02:
                

                // Time.timeScale is 0 on entry. With FX, the freeze continues and the scenery is
                // hidden while FX runs. Without FX, the second card launches and time resumes.
                t += Time.unscaledDeltaTime;

                t = 0f;

                if (UseFX)
                {
                    Time.timeScale = 0f;
                    state = PaseStates.FX;

                    FX.LaunchFX(Ball, cam.gameObject);

                    handler.Scenery.SetActive(false);
                }
                else
                {
                    handler.CardsUsing02.LaunchCard("LaunchRight" + CutscenesHandler.instance.CardAnimationSuffix);
                    Time.timeScale = 1f;
                    state = PaseStates.ShowPlayersAnims;
                }

                break;


            case PaseStates.FX:
                
                // Polled until FX.HasEnded() returns true, then the scenery, the time scale and
                // the second card are restored together.
                FX.Run();
                if (FX.HasEnded())
                {
                    handler.Scenery.SetActive(true);
                    t = 0f;

                    Time.timeScale = 1f;
                    state = PaseStates.ShowPlayersAnims;
                    handler.CardsUsing02.LaunchCard("LaunchRight" + CutscenesHandler.instance.CardAnimationSuffix);
                }

                break;

            case PaseStates.ShowPlayersAnims:

                // One-frame state: fires the action triggers named in CutsceneData and zeroes
                // bulletTime.t for BulletTime.
                attacker.Animatore.SetTrigger(CutsceneData.AnimAttacker01);
                defender.Animatore.SetTrigger(CutsceneData.AnimDefender01);


                state = PaseStates.BulletTime;

                bulletTime.t = 0f;
                break;

            case PaseStates.BulletTime:

                // Unscaled so that the phase still ends while Timecurve drives Time.timeScale
                // toward 0.
                bulletTime.t += Time.unscaledDeltaTime;

                float timeInBullet = bulletTime.TimeInBullet;

                if (UseSlowMotion)
                {
                    Time.timeScale = bulletTime.Timecurve.Evaluate(bulletTime.t / bulletTime.TimeInBullet);

                    // Scaled delta makes the slide slow with the curve. For example,
                    // BarridaVelocity 75 and a 0.02 s frame move Defender01 1.5 units.
                    defender.GO.transform.position += defender.GO.transform.forward * (Time.deltaTime * BarridaVelocity);
                }
                else
                {
                    // Without slow motion the slide keeps full speed, the phase is forced to 0.8
                    // seconds and Defender01 keeps facing Attacker01's FirstPos.
                    Time.timeScale = 1f;

                    defender.GO.transform.position += defender.GO.transform.forward * (Time.deltaTime * BarridaVelocity);

                    timeInBullet = 0.8f;    // Hak

                    defender.GO.transform.LookAt(Attacker01.FirstPos.transform.position);
                }

                if (bulletTime.t >= timeInBullet)
                {
                    state = PaseStates.EndBulletTime;
                    Debug.Log("asd asd GameStateExtension.instance.AttackerWin: " + GameStateExtension.instance.AttackerWin);

                    // On a lost pass, ShowRetrucaNow is called and the ball stops. Both players
                    // get Back after their pending Run triggers are cleared, so Run cannot fire
                    // afterwards. On a win the animations are left running.
                    if (!GameStateExtension.instance.AttackerWin)
                    {
                        GameStateExtension.instance.ShowRetrucaNow();
                        defender.Animatore.ResetTrigger("Run");
                        attacker.Animatore.ResetTrigger("Run");
                        defender.Animatore.SetTrigger("Back");
                        attacker.Animatore.SetTrigger("Back");
                        PelotaHandler.instance.StopBall();
                        Debug.Log("set trigger to back");
                    }
                    else
                    {
                        Debug.Log("trigger not sent to back");
                    }


                    t = 0f;
                }
                break;


            case PaseStates.EndBulletTime:
                // Counts unscaled seconds. A win waits WaitToEndCutscene - 1 (2 - 1 = 1 second). A
                // loss waits RetrucaTime, and DisableRetruca runs in the same frame the cutscene
                // ends.
                t += Time.unscaledDeltaTime;

                float wait = WaitToEndCutscene - 1f;
                if (!GameStateExtension.instance.AttackerWin)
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

            // Reached only through Retrucated(). This counts RetrucaTime from that call, then
            // calls DisableRetruca and ends the cutscene.
            case PaseStates.Retrucated:
                t += Time.unscaledDeltaTime;

                if (t > GameStateExtension.instance.RetrucaTime)
                {
                    GameStateExtension.instance.DisableRetruca();

                    CutsceneEnded();
                }
                break;

        }
    }

    public override void PlayerHittedActionCollider(JugadorReferences player)
    {
        base.PlayerHittedActionCollider(player);
        // Acts once, for Attacker01 during WaitForAction. Time freezes for ShowCardPlayer02, a
        // loss moves possession to Defender01, and Attacker02 gets Back at speed 1.
        if (player == Attacker01.r && state == PaseStates.WaitForAction)
        {
            state = PaseStates.ShowCardPlayer02;

            t = 0f;

            Time.timeScale = 0f;


            if (GameStateExtension.instance.AttackerWin)
            {

            }
            else
            {
                Attacker01.r.SetHasBall(false);
                Defender01.r.SetHasBall(true);
            }


            Attacker02.r.Animatore.SetTrigger("Back");
            Attacker02.r.Animatore.speed = 1f;
        }
    }

    public override void ShootBall()
    {
        base.ShootBall();

        // On a win the ball goes to a point 1 unit ahead of Attacker02, raised by
        // Cutscene.DISTANCE_TO_STOP. On a loss it is only pushed along Attacker01's forward
        // direction.
        if (GameStateExtension.instance.AttackerWin)
        {
            PelotaHandler.instance.Pase(Attacker02.r.GO.transform.position + Attacker02.r.GO.transform.forward * 1f + new Vector3(0, Cutscene.DISTANCE_TO_STOP, 0));
        }
        else
        {
            PelotaHandler.instance.EmpujaditaParaAdelante(Attacker01.r.GO.transform.forward);
        }
    }

    public override void Retrucated()
    {
        base.Retrucated();

        Debug.Log("Retrucated: " + state);

        // Only the first call resets t, so repeated calls do not restart the countdown. This
        // switches from any state, including EndBulletTime, whose own wait then stops counting.
        if (state != PaseStates.Retrucated)
        {
            state = PaseStates.Retrucated;
            t = 0f;
        }
    }

    public override void CutsceneEnded()
    {
        // Run is reset before Back, so a pending Run cannot fire after the cutscene. On a win both
        // teams' players swap before base.CutsceneEnded, and RunAudio plays after it.
        Attacker01.r.Animatore.ResetTrigger("Run");
        Attacker01.r.Animatore.SetTrigger("Back");
        Attacker01.r.Animatore.speed = 1.4f;
        Defender01.r.Animatore.ResetTrigger("Run");
        Defender01.r.Animatore.SetTrigger("Back");
        Defender01.r.Animatore.speed = 1.4f;
        if (GameStateExtension.instance.AttackerWin)
        {
            GameStateExtension.instance.SwapAttackerPlayers();
            GameStateExtension.instance.SwapDefenderPlayers();
        }

        base.CutsceneEnded();
        RunAudio();

        // The bars are zeroed and the cards sent Back, and Ended has no case in Run, so the switch
        // stops acting after this.
        Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0f);
        Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0f);


        handler.CardsUsing01.LaunchCard("Back");
        handler.CardsUsing02.LaunchCard("Back");
        state = PaseStates.Ended;
    }

}
