/*
 * Plays a shot-on-goal cutscene with just the shooter and the keeper, using the same per-frame
 * state machine as the penalty. Launch puts both on their first marks with the ball in front of
 * the shooter. Run then grows the bars while framing the shooter, frames the shooter, frames the
 * keeper, and waits behind the ball. PlayerHittedActionCollider ends the wait. Then the optional
 * FX, the kick animation and the right-hand card play, AnimaArquero picks the keeper's save, and a
 * goal gets the celebration. ShootBall aims from infoDeResultadoDeLuck, and CutsceneEnded
 * collapses the bars and sends both cards back.
 */
using System;
using UnityEngine;

public class C_TiroAlArco : Cutscene
{
    /// <summary>
    /// Current step. As in the penalty, the comparison with FX in Run relies on the enum's declared
    /// order.
    /// </summary>
    public TiroAlArcoStates state;

    public PlayerStuff Shooter;

    public PlayerStuff Arquero;

    public BulletTime bulletTime;

    /// <summary>
    /// Kick targets used by ShootBall: Gol01 for "Gol", Palo for "Palo", and Ataja for "Rebote",
    /// "Atajada" and "Corner".
    /// </summary>
    public GameObject PelotaDestinyGol01;
    public GameObject PelotaDestinyGol02;
    public GameObject PelotaDestinyPalo;
    public GameObject PelotaDestinyAtaja;

    /// <summary>
    /// Outcome label set by ShootBall or ReceiveParticularInfo. Only "Gol" leads to the celebration
    /// in ShowPlayersAnims.
    /// </summary>
    public string infoDeResultadoDeLuck = "Gol";

    public FestejaGolAnimation GolAnimation;

    /// <summary>
    /// Limits the "Stars2" sound to the first FX frame. ShowPlayersAnims sets it back to true once
    /// its 2-second hold passes, so the next playback plays the sound again.
    /// </summary>
    private bool OnceFXSFX = true;

    /// <summary>
    /// Names the outcomes that ShootBall matches, as strings, against infoDeResultadoDeLuck.
    /// </summary>
    public enum ResultadoDeTiro
    {
        Gol,
        Rebote,
        Atajada,
        Palo,
        Corner,
    }

    public enum TiroAlArcoStates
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
        if (Flipped)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        // In Phase05 a negative z scale mirrors the rig along its local z, on top of any flip
        // rotation.
        if (phase == Placement.Phases.Phase05)
        {
            transform.localScale = new Vector3(1, 1, -1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        // Binds the shooter to the attacking team's first player and the keeper to the defending
        // keeper, and stops their waypoint movement so it cannot override the marks below.
        Shooter.r = GameStateExtension.instance.AttackerTeam.Player01;
        Arquero.r = GameStateExtension.instance.DefenderTeam.Keeper;
        Shooter.r.CancelWaypointMoving();
        Arquero.r.CancelWaypointMoving();

        state = TiroAlArcoStates.BarsAppear;

        Shooter.r.GO.transform.position = Shooter.FirstPos.transform.position;
        Arquero.r.GO.transform.position = Arquero.FirstPos.transform.position;

        Shooter.r.GO.transform.LookAt(Shooter.ActionPos.transform.position);
        Arquero.r.GO.transform.LookAt(Shooter.FirstPos.transform.position);

        // Puts the ball in front of the shooter's first mark. It is placed again after he moves to
        // his second mark.
        PelotaHandler.instance.PlaceBallInFrontOfPlayer(Shooter.r);

        // Unlike the penalty, the shooter starts running at once, at 1.4 times animator speed.
        Shooter.r.Animatore.ResetTrigger("Back");
        Shooter.r.Animatore.SetTrigger("Run");
        Shooter.r.Animatore.speed = 1.4f;
        Arquero.r.Animatore.speed = 1;
    }


    public override void Run()
    {
        base.Run();
        // Before FX, the keeper tracks the ball's current position instead of a fixed spot.
        if (state < TiroAlArcoStates.FX)
        {
            Shooter.r.GO.transform.LookAt(Shooter.ActionPos.transform.position);
            Arquero.r.GO.transform.LookAt(Ball.transform.position);
        }
        switch (state)
        {
            case TiroAlArcoStates.BarsAppear:
                // The camera follows the shooter while the bars grow, so the bars and the first
                // shot share one framing. The offset is mirrored when flipped, as in the later
                // steps.
                Vector3 pos = Shooter.CameraDistanceTo;
                if (Flipped)
                {
                    pos.x = -pos.x;
                    pos.z = -pos.z;
                }
                cam.transform.position = Shooter.r.BoneToLookTo.transform.position + pos;
                cam.transform.LookAt(Shooter.r.BoneToLookTo.transform.position + Shooter.CameraOffsetToLookAt);
                t += Time.deltaTime;
                // Same bar growth as the penalty: the curve value times a tenth of the screen
                // height, so 1 on a 1080-pixel screen gives 108 pixels.
                Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10);
                Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, Bars.BarsCurve.Evaluate(t / Bars.BarsApperTime) * Screen.height / 10);
                if (t >= Bars.BarsApperTime)
                {
                    state = TiroAlArcoStates.PlayerGoingForPos;
                    t = 0;
                    // Once the bars are done, the left card animation starts, named with the
                    // handler's suffix.
                    handler.CardsUsing01.LaunchCard("LaunchLeft" + CutscenesHandler.instance.CardAnimationSuffix);
                }
                break;
            case TiroAlArcoStates.PlayerGoingForPos:
                t += Time.deltaTime;
                pos = Shooter.CameraDistanceTo;
                if (Flipped)
                {
                    pos.x = -pos.x;
                    pos.z = -pos.z;
                }
                cam.transform.position = Shooter.r.BoneToLookTo.transform.position + pos;
                cam.transform.LookAt(Shooter.r.BoneToLookTo.transform.position + Shooter.CameraOffsetToLookAt);
                // The shooter shot lasts TimeShowing seconds of scaled time, then the camera cuts
                // to the keeper.
                if (t >= Shooter.TimeShowing)
                {
                    state = TiroAlArcoStates.ShowingGoalKeaper;
                    t = 0;
                }
                break;
            case TiroAlArcoStates.ShowingGoalKeaper:
                t += Time.deltaTime;
                pos = Arquero.CameraDistanceTo;
                if (Flipped)
                {
                    pos.x = -pos.x;
                    pos.z = -pos.z;
                }
                cam.transform.position = Arquero.r.BoneToLookTo.transform.position + pos;
                cam.transform.LookAt(Arquero.r.BoneToLookTo.transform.position + Arquero.CameraOffsetToLookAt);
                // When the keeper shot ends, the camera snaps to the action pose, the shooter
                // moves to his second mark and the ball is placed in front of him there. After
                // that, Run waits for PlayerHittedActionCollider.
                if (t >= Arquero.TimeShowing)
                {
                    state = TiroAlArcoStates.PlayerGoingForPosBehind;
                    t = 0;
                    cam.gameObject.transform.position = CameraActionPos.transform.position;
                    cam.gameObject.transform.rotation = CameraActionPos.transform.rotation;
                    Shooter.r.GO.transform.position = Shooter.SecondPos.transform.position;
                    PelotaHandler.instance.PlaceBallInFrontOfPlayer(Shooter.r);
                }
                break;
            case TiroAlArcoStates.PlayerGoingForPosBehind:
                break;
            case TiroAlArcoStates.Shoot:
                t += Time.unscaledDeltaTime;
                // With UseFX, time stays frozen and the FX starts. Without it, this branch runs
                // the same exit steps as the FX state at once: normal time, the kick trigger and
                // the right-hand card.
                if (UseFX)
                {
                    t = 0;
                    Time.timeScale = 0;
                    state = TiroAlArcoStates.FX;
                    FX.LaunchFX(Ball, cam.gameObject);
                    Debug.Log("Aca para deshabilitar la cancha en AR");
                    // In AR mode the scenery stays visible during the FX.
                    if (!ARButtonBehaviour.AR_ON)
                    {
                        handler.Scenery.SetActive(false);
                    }
                }
                else
                {
                    t = 0;
                    Time.timeScale = 1;
                    state = TiroAlArcoStates.AboutToShoot;
                    Shooter.r.Animatore.SetTrigger("Shoot");
                    handler.CardsUsing02.LaunchCard("LaunchRight" + CutscenesHandler.instance.CardAnimationSuffix);
                }
                break;
            case TiroAlArcoStates.FX:
                // The FX runs only while it exists and UseFX is set. The sound plays on its first
                // frame only.
                if (FX && UseFX)
                {
                    if (OnceFXSFX)
                    {
                        Debug.Log("Aca para cambiar el sonido del efecto");
                        AudioManager.instance.PlaySfx("Stars2");
                        OnceFXSFX = false;
                    }
                    FX.Run();
                }
                // The FX ends when it is disabled, missing or finished. This restores the scenery
                // and time, triggers "Shoot" and launches the right-hand card.
                if (!UseFX || !FX || FX.HasEnded())
                {
                    handler.Scenery.SetActive(true);
                    t = 0;
                    Time.timeScale = 1;
                    state = TiroAlArcoStates.AboutToShoot;
                    Shooter.r.Animatore.SetTrigger("Shoot");
                    handler.CardsUsing02.LaunchCard("LaunchRight" + CutscenesHandler.instance.CardAnimationSuffix);
                }
                break;
            case TiroAlArcoStates.AboutToShoot:
                // With luck cards, the handler is paused so an outcome can be chosen. The keeper
                // animation starts either way, and this step lasts a single frame.
                if (SpecialSituation == SpecialSituations.LuckCards)
                {
                    handler.Pause();
                }
                AnimaArquero();
                state = TiroAlArcoStates.ShowPlayersAnims;
                break;
            case TiroAlArcoStates.ShowPlayersAnims:
                // Counts unscaled time so the 2-second hold runs even at timeScale 0. Then "Gol"
                // launches the celebration once and runs it each frame until it ends, and any
                // other outcome ends the cutscene immediately.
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
                    // Runs on every frame after the hold, not only once, so the flag is ready for
                    // the next playback.
                    OnceFXSFX = true;
                }
                break;
        }
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so x is 0, 1 or 2 and the default case is
    /// never reached. When the ball handler reports "Gol", the keeper always plays "Atajar".
    /// Otherwise x picks "Atajar", "Atajar2" or "Atajar3".
    /// </summary>
    private void AnimaArquero()
    {
        Debug.Log("Aca se anima el arquero");
        int x = UnityEngine.Random.Range(0, 3);
        Debug.Log(x);
        Debug.Log(PelotaHandler.instance.ResultadoTiro());
        if (PelotaHandler.instance.ResultadoTiro() == "Gol")
        {
            Arquero.r.Animatore.SetTrigger("Atajar");
        }
        else
        {
            switch (x)
            {
                case 0:
                    Arquero.r.Animatore.SetTrigger("Atajar");
                    break;
                case 1:
                    Arquero.r.Animatore.SetTrigger("Atajar2");
                    break;
                case 2:
                    Arquero.r.Animatore.SetTrigger("Atajar3");
                    break;
                default:

                    break;
            }
        }
    }

    public override void PlayerHittedActionCollider(JugadorReferences player)
    {
        base.PlayerHittedActionCollider(player);
        // Only the shooter starts the shot, and only while the state is waiting behind the ball.
        // Time is frozen until the Shoot or FX step sets it back to 1.
        if (player == Shooter.r && state == TiroAlArcoStates.PlayerGoingForPosBehind)
        {
            state = TiroAlArcoStates.Shoot;
            t = 0;
            Time.timeScale = 0;
        }
    }

    public override void ShootBall()
    {
        base.ShootBall();
        // Outside luck cards, AttackerWin alone decides the outcome: "Gol" or "Atajada". This
        // overwrites any value from ReceiveParticularInfo.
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
        // The direction is 1 when the attacking team is on the left and -1 otherwise. For example,
        // attacker EquipoA with EquipoB on the left gives -1. It stays 1 when GameState.instance
        // is not set.
        int direccionDelTiro = 1;
        if (GameState.instance)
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
                PelotaHandler.instance.PatearAlArco(PelotaDestinyAtaja.transform.position, infoDeResultadoDeLuck, direccionDelTiro);
                break;
        }
    }

    public override void CutsceneEnded()
    {
        base.CutsceneEnded();
        RunAudio();
        // Collapses both bars to zero height, then plays "Back" on both card animations.
        Bars.BarUp.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0);
        Bars.BarDown.rectTransform.sizeDelta = new Vector2(Bars.BarUp.rectTransform.sizeDelta.x, 0);
        handler.CardsUsing01.LaunchCard("Back");
        handler.CardsUsing02.LaunchCard("Back");
    }

    public override void Pause()
    {
        base.Pause();
        // In a tutorial, the explanation panel opens before luck cards are flagged as ready. Then
        // the shooter's animator and game time are frozen.
        if (GameState.instance.isTutorial)
        {
            GameState.instance.abrirCartelExplicaTuto();
        }
        GameStateExtension.instance.readyToShowLuckCards = true;
        Shooter.r.Animatore.speed = 0;
        Time.timeScale = 0;
    }

    public override void Resume()
    {
        base.Resume();
        // Puts the shooter's animator speed and game time back to 1.
        Shooter.r.Animatore.speed = 1;
        Time.timeScale = 1;
    }


    public override void ReceiveParticularInfo(string info)
    {
        base.ReceiveParticularInfo(info);
        // Stored as given. ShootBall uses it only when the situation is LuckCards, and otherwise
        // overwrites it.
        infoDeResultadoDeLuck = info;
    }
}
