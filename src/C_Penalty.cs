/*
 * Plays a penalty-kick cutscene as a state machine that advances once per frame. Launch puts the
 * five players and the ball on their start marks and sets BarsAppear. Run then grows the letterbox
 * bars, frames the kicker, frames the keeper, and moves the kicker behind the ball, where it
 * waits. PlayerHittedActionCollider ends that wait. Run then freezes time for the FX, triggers the
 * kick, starts the keeper's save and, on a goal, plays the celebration before ending. ShootBall
 * aims the ball from infoDeResultadoDeLuck, which ReceiveParticularInfo sets when luck cards are
 * in play.
 */
using UnityEngine;
using UnityEngine.UI;

public class C_Penalty : Cutscene
{
    /// <summary>
    /// Current step. Run compares it against FX using the enum's order, so only the steps declared
    /// before FX get the per-frame facing update.
    /// </summary>
    public PenaltyStates state;

    /// <summary>
    /// Keeper slot. Launch binds its r to the defending team's keeper.
    /// </summary>
    public PlayerStuff Arquero;

    public BulletTime bulletTime;

    /// <summary>
    /// Kick targets used by ShootBall: Gol01 for "Gol", Ataja for "Rebote" and "Atajada", and Palo
    /// for both "Palo" and "Corner".
    /// </summary>
    public GameObject PelotaDestinyGol01;
    public GameObject PelotaDestinyGol02;
    public GameObject PelotaDestinyPalo;
    public GameObject PelotaDestinyAtaja;

    public GameObject BallStartPos;

    /// <summary>
    /// Outcome label read by ShootBall and ShowPlayersAnims. Only "Gol" plays the celebration, and
    /// a value that matches no case in ShootBall kicks nothing.
    /// </summary>
    public string infoDeResultadoDeLuck = "Gol";

    public FestejaGolAnimation GolAnimation;

    /// <summary>
    /// Steps are declared in playback order, and Run depends on that order through its comparison
    /// with FX. Values with no case in Run, such as ReceivedLuckCards or BulletTime, leave Run
    /// doing only the facing update.
    /// </summary>
    public enum PenaltyStates
    {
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
        NoGoal,
    }

    public override void Launch(CutscenesHandler _handler, CutscenesAnimData.CutscenesData _CutsceneData, Placement.Phases phase, SpecialSituations specialSituation)
    {
        base.Launch(_handler, _CutsceneData, phase, specialSituation);
        // Flipped turns the whole rig 180 degrees about Y. Run mirrors its camera offsets to
        // match.
        if (Flipped)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        // Binds the rig slots to the current match players, then cancels their waypoint movement
        // so nothing pulls them off the marks set below.
        Attacker01.r = GameStateExtension.instance.AttackerTeam.Player01;
        Attacker02.r = GameStateExtension.instance.AttackerTeam.Player02;
        Defender01.r = GameStateExtension.instance.DefenderTeam.Player01;
        Defender02.r = GameStateExtension.instance.DefenderTeam.Player02;
        Arquero.r = GameStateExtension.instance.DefenderTeam.Keeper;
        Attacker01.r.CancelWaypointMoving();
        Attacker02.r.CancelWaypointMoving();
        Defender01.r.CancelWaypointMoving();
        Defender02.r.CancelWaypointMoving();
        Arquero.r.CancelWaypointMoving();

        state = PenaltyStates.BarsAppear;

        Attacker01.r.GO.transform.position = Attacker01.FirstPos.transform.position;
        Attacker02.r.GO.transform.position = Attacker02.FirstPos.transform.position;
        Defender01.r.GO.transform.position = Defender01.FirstPos.transform.position;
        Defender02.r.GO.transform.position = Defender02.FirstPos.transform.position;
        Arquero.r.GO.transform.position = Arquero.FirstPos.transform.position;

        // The field players all face the kicker's action point, while the keeper faces the
        // kicker's first mark.
        Attacker01.r.GO.transform.LookAt(Attacker01.ActionPos.transform.position);
        Attacker02.r.GO.transform.LookAt(Attacker01.ActionPos.transform.position);
        Defender01.r.GO.transform.LookAt(Attacker01.ActionPos.transform.position);
        Defender02.r.GO.transform.LookAt(Attacker01.ActionPos.transform.position);
        Arquero.r.GO.transform.LookAt(Attacker01.FirstPos.transform.position);

        Attacker01.r.SetHasBall(true);//---------------->para igualar la region de la camara
        Attacker01.r.SetHasBall(false);

        // Puts the ball on the spot. It is put there again when the keeper shot ends, just before
        // the kicker moves behind it.
        PelotaHandler.instance.SetBallAtPenalty(BallStartPos.transform.position);

        // "Back" plays while the bars grow, and Run swaps it for "Run" once they are done. The
        // kicker's animator runs at 1.4 times speed, the keeper's at normal speed.
        Attacker01.r.Animatore.SetTrigger("Back");
        Attacker01.r.Animatore.speed = 1.4f;
        Arquero.r.Animatore.speed = 1;
    }


    public override void Run()
    {
        base.Run();
        // Re-aimed every frame until FX, so the kicker keeps facing the action point and the
        // keeper keeps facing the ball spot while their animations move them.
        if (state < PenaltyStates.FX)
        {
            Attacker01.r.GO.transform.LookAt(Attacker01.ActionPos.transform.position);
            Arquero.r.GO.transform.LookAt(BallStartPos.transform.position);
        }
        switch (state)
        {
            case PenaltyStates.BarsAppear:
                // Bar height follows the curve at t over BarsApperTime, scaled to a tenth of the
                // screen height. For example, a curve value of 1 on a 1080-pixel screen gives 108
                // pixels. This step uses scaled time.
                t += Time.deltaTime;
                Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10);
                Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10);
                if (t >= Bars.BarsApperTime)
                {
                    state = PenaltyStates.PlayerGoingForPos;
                    Attacker01.r.Animatore.ResetTrigger("Back");
                    Attacker01.r.Animatore.SetTrigger("Run");
                    t = 0;
                }
                break;
            case PenaltyStates.PlayerGoingForPos:
                t += Time.deltaTime;
                // Negating x and z rotates the offset 180 degrees about Y, matching the flipped
                // rig. For example, (2, 1, -3) becomes (-2, 1, 3).
                Vector3 pos = Attacker01.CameraDistanceTo;
                if (Flipped)
                {
                    pos.x = -pos.x;
                    pos.z = -pos.z;
                }
                cam.transform.position = Attacker01.r.BoneToLookTo.transform.position + pos;
                cam.transform.LookAt(Attacker01.r.BoneToLookTo.transform.position + Attacker01.CameraOffsetToLookAt);
                // The kicker is held on screen for TimeShowing seconds of scaled time before the
                // camera cuts to the keeper.
                if (t >= Attacker01.TimeShowing)
                {
                    state = PenaltyStates.ShowingGoalKeaper;
                    t = 0;
                }
                break;
            case PenaltyStates.ShowingGoalKeaper:
                t += Time.deltaTime;
                pos = Arquero.CameraDistanceTo;
                if (Flipped)
                {
                    pos.x = -pos.x;
                    pos.z = -pos.z;
                }
                cam.transform.position = Arquero.r.BoneToLookTo.transform.position + pos;
                cam.transform.LookAt(Arquero.r.BoneToLookTo.transform.position + Arquero.CameraOffsetToLookAt);
                if (t >= Arquero.TimeShowing)
                {
                    // Resets the ball, snaps the camera to the action pose and moves the kicker to
                    // his second mark. From here Run does nothing until PlayerHittedActionCollider
                    // changes the state.
                    PelotaHandler.instance.SetBallAtPenalty(BallStartPos.transform.position);
                    state = PenaltyStates.PlayerGoingForPosBehind;
                    t = 0;
                    cam.gameObject.transform.position = CameraActionPos.transform.position;
                    cam.gameObject.transform.rotation = CameraActionPos.transform.rotation;
                    Attacker01.r.GO.transform.position = Attacker01.SecondPos.transform.position;
                }
                break;
            case PenaltyStates.PlayerGoingForPosBehind:
                break;
            // Entered with timeScale already 0, so the FX starts over a frozen scene. The scenery
            // is hidden while the FX plays.
            case PenaltyStates.Shoot:
                t += Time.unscaledDeltaTime;
                t = 0;
                Time.timeScale = 0;
                state = PenaltyStates.FX;
                FX.LaunchFX(Ball, cam.gameObject);
                handler.Scenery.SetActive(false);
                break;
            case PenaltyStates.FX:
                if (FX)
                {
                    FX.Run();
                }
                // When the FX is missing or finished, this restores the scenery and normal time
                // and triggers the kick animation.
                if (!FX || FX.HasEnded())
                {
                    handler.Scenery.SetActive(true);
                    t = 0;
                    Time.timeScale = 1;
                    state = PenaltyStates.AboutToShoot;
                    Attacker01.r.Animatore.SetTrigger("Shoot");
                }
                break;
            case PenaltyStates.AboutToShoot:
                // With luck cards, the handler is paused so an outcome can be picked. The keeper's
                // "Atajar" trigger fires either way, and this step lasts a single frame.
                if (SpecialSituation == SpecialSituations.LuckCards)
                {
                    handler.Pause();
                }
                Arquero.r.Animatore.SetTrigger("Atajar");
                state = PenaltyStates.ShowPlayersAnims;
                break;
            case PenaltyStates.ShowPlayersAnims:
                // Counts unscaled time, so the 2-second hold advances even while timeScale is 0.
                // After it, "Gol" launches the celebration once (its running flag blocks a
                // relaunch) and runs it every frame until it ends. Any other outcome ends the
                // cutscene at once.
                t += Time.unscaledDeltaTime;
                if (t > 2)
                {
                    if (infoDeResultadoDeLuck == "Gol")
                    {
              
                        if (!GolAnimation.running)
                        {
                            GolAnimation.Launch(Waypoints.gameObject.transform, cam, Flipped, false);
                        }
                        GolAnimation.Run();
                        if (GolAnimation.HasEnded())
                        {
                            CutsceneEnded();
                        }
                    }
                    else
                    {
                        CutsceneEnded();
                    }
                }
                break;
        }
    }



    public override void PlayerHittedActionCollider(JugadorReferences player)
    {
        base.PlayerHittedActionCollider(player);
        // Only the kicker starts the shot, and only while the state is waiting behind the ball.
        // Time stays frozen until the FX step restores it.
        if (player == Attacker01.r && state == PenaltyStates.PlayerGoingForPosBehind)
        {
            state = PenaltyStates.Shoot;
            t = 0;
            Time.timeScale = 0;
        }
    }

    public override void ShootBall()
    {
        base.ShootBall();
        // Outside luck cards, the outcome comes from AttackerWin alone and overwrites any info
        // received earlier: "Gol" when true, "Atajada" when false.
        if (SpecialSituation != SpecialSituations.LuckCards)
        {
            if (GameStateExtension.instance.AttackerWin)
            {
                infoDeResultadoDeLuck = "Gol";
            }
            else
            {
                infoDeResultadoDeLuck = "Atajada";
            }
        }
        // Direction is 1 when the attacking team is the team on the left, otherwise -1. For
        // example, attacker EquipoB with EquipoA on the left gives -1. It stays 1 when
        // GameState.instance is not set.
        int direccionDelTiro = 1;
        if(GameState.instance)
        direccionDelTiro = (GameStateExtension.instance.AttackerTeam.equipo == EquipoAoB.EquipoA && GameStateExtension.instance.TeamAtLeft == EquipoAoB.EquipoA) || (GameStateExtension.instance.AttackerTeam.equipo == EquipoAoB.EquipoB && GameStateExtension.instance.TeamAtLeft == EquipoAoB.EquipoB) ? 1 : -1;
        switch (infoDeResultadoDeLuck)
        { 
            case "Gol":
                PelotaHandler.instance.PatearAlArco(PelotaDestinyGol01.transform.position, infoDeResultadoDeLuck, direccionDelTiro);
                break;
            case "Rebote":
                PelotaHandler.instance.PatearAlArco(PelotaDestinyAtaja.transform.position, infoDeResultadoDeLuck, direccionDelTiro);
                break;
            case "Atajada":
                PelotaHandler.instance.PatearAlArco(PelotaDestinyAtaja.transform.position, infoDeResultadoDeLuck, direccionDelTiro);
                break;
            case "Palo":
                PelotaHandler.instance.PatearAlArco(PelotaDestinyPalo.transform.position, infoDeResultadoDeLuck, direccionDelTiro);
                break;
            case "Corner":
                PelotaHandler.instance.PatearAlArco(PelotaDestinyPalo.transform.position, infoDeResultadoDeLuck, direccionDelTiro);
                break;
        }
    }

    public override void CutsceneEnded()
    {
        base.CutsceneEnded();
        RunAudio();
        // Collapses both bars to zero height while keeping their width.
        Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0);
        Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0);
    }

    public override void Pause()
    {
        base.Pause();
        // Flags that luck cards may be shown, then freezes the kicker's animator and game time.
        // Resume sets both back to 1.
        GameStateExtension.instance.readyToShowLuckCards = true;
        Attacker01.r.Animatore.speed = 0;
        Time.timeScale = 0;
    }

    public override void Resume()
    {
        base.Resume();
        Attacker01.r.Animatore.speed = 1;
        Time.timeScale = 1;
    }


    public override void ReceiveParticularInfo(string info)
    {
        base.ReceiveParticularInfo(info);
        // Stored as given. ShootBall keeps it only when the situation is LuckCards.
        infoDeResultadoDeLuck = info;
    }
}
