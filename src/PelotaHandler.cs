/*
 * Animates the ball along scripted flights. The handler's own transform moves from StartPos to
 * EndPos, and the visible ball is drawn at that point plus a curve-driven bend. PatearAlArco, Pase
 * and SaleVolandoLaPelota each reset the timer, set a duration and set Pateando. Update then
 * advances time until it passes the duration and, after a shot, applies the impulse and sound for
 * the stored result. LockCameraToBall must be called after the kick starts, because the kick
 * methods reset the duration it changes.
 */
using UnityEngine;

public class PelotaHandler : MonoBehaviour {

    public static PelotaHandler instance;    
    public bool Pateando;
    /// <summary>
    /// t is the time elapsed in the current flight; tUsing, set per flight, is its duration.
    /// </summary>
    public float t;
    public float tPateando;
    public float tPelotaVolando = 2f;
    public float tPateandoDeLejos = 3f;
    public GameObject PelotaVisible;
    public Vector3 StartPos;
    public Vector3 EndPos;
    public AnimationCurve CombaEnX;
    public AnimationCurve CombaEnY;
    public AnimationCurve CombaEnZ;
    public AnimationCurve ShootVel;
    public Rigidbody PelotaRig;

    /// <summary>
    /// An empty string marks a pass or loose ball, which gets no end-of-flight reaction.
    /// </summary>
    private string TiraAlArcoResult = string.Empty;
    /// <summary>
    /// Sign of the shot direction: it flips the bend side, the final-position offset and every end
    /// impulse.
    /// </summary>
    private int resultDir;
    private float tUsing;
    private bool useComba = false;
    private bool camLockedToBall = false;
    private TrailRenderer trail;
    private Vector3 OriginalCamPos;
    private Vector3 DestinyCamPos;
    private Camera cam;
    public Placement.Phases fase;
    private System.Random CombaRand = new System.Random();
    private System.Random PosRand = new System.Random();
    private float ArcoComba = 0;
    private float ArcoPos = 0;

    void Awake()
    {
        instance = this;
        PelotaRig = PelotaVisible.GetComponent<Rigidbody>();
        trail = PelotaVisible.GetComponent<TrailRenderer>();
    }

    public void PatearAlArco(Vector3 endPos, string result, int dir)
    {
        // Next's upper bound is exclusive, so ArcoComba falls between 0.3 and 1.9 and ArcoPos
        // between 0 and 4.9.
        ArcoComba = CombaRand.Next(3, 20)/10f;
        ArcoPos = (PosRand.Next(0, 50) / 10f);
        useComba = true;
        StartPos = PelotaVisible.transform.position;
        // The handler starts where the visible ball is, so the bend offset begins from the ball's
        // current spot.
        this.transform.position = StartPos;
        EndPos = endPos;
        Pateando = true;
        t = 0;
        TiraAlArcoResult = result;
        resultDir = dir;
        // Only shots turn the trail on; StopBall turns it off.
        trail.enabled = true;
        tUsing = tPateando;
    }

    public void Pase(Vector3 endPos)
    {
        useComba = false;
        // With no bend and no result, a pass travels straight and ends with no impulse.
        TiraAlArcoResult = string.Empty;
        StartPos = PelotaVisible.transform.position;
        this.transform.position = StartPos;
        EndPos = endPos;
        Pateando = true;
        t = 0;
        tUsing = tPateando;
    }

    public void EmpujaditaParaAdelante(Vector3 playerForward)
    {
        PelotaRig.AddForce(playerForward * 10, ForceMode.Impulse);
    }

    public void SaleVolandoLaPelota(Vector3 endPos)
    {
        useComba = false;
        TiraAlArcoResult = string.Empty;
        StartPos = PelotaVisible.transform.position;
        this.transform.position = StartPos;
        EndPos = endPos;
        Pateando = true;
        t = 0;
        // A loose ball uses tPelotaVolando, 2 seconds by default, instead of the kick duration.
        tUsing = tPelotaVolando;
    }

    void Update()
    {
        if (!Pateando)
        {
            return;
        }
        this.transform.LookAt(EndPos);
        // Unscaled time keeps the flight moving even when Time.timeScale is slowed or zero.
        t += Time.unscaledDeltaTime;
        CalculateBallFinalPosition();

        // Curves are sampled at normalized progress; for example t = 1 with tUsing = 2 samples at
        // 0.5.
        float combaX = useComba ? CombaEnX.Evaluate(t / tUsing) : 0;
        float combaY = useComba ? CombaEnY.Evaluate(t / tUsing) : 0;
        float combaZ = useComba ? CombaEnZ.Evaluate(t / tUsing) : 0;

        // While the camera follows, the vertical bend is ten times larger and the handler moves by
        // plain Slerp, replacing the ShootVel easing. The camera slides toward DestinyCamPos and
        // turns 10% of the way toward the ball each frame.
        if (camLockedToBall)
        {
            combaY *= 10;
            this.transform.position = Vector3.Slerp(StartPos, EndPos, t / tUsing);
            cam.transform.position = Vector3.Slerp(OriginalCamPos, DestinyCamPos, t / tUsing);
            Quaternion DestinyRot = Quaternion.LookRotation(PelotaVisible.transform.position - cam.transform.position);
            cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, DestinyRot, 0.1f);
        }

        // Phase04 mirrors the sideways bend so that it curves toward the same side of the goal.
        if (fase == Placement.Phases.Phase04)
        {
            PelotaVisible.transform.position = this.transform.position + new Vector3(combaX, combaY, -resultDir * ArcoComba * combaZ);            
        }
        else
        {
            PelotaVisible.transform.position = this.transform.position + new Vector3(combaX, combaY, resultDir * ArcoComba * combaZ);
        }

        // The flight ends on the first frame past the duration; the result reaction runs once,
        // then Pateando stops further updates.
        if (t > tUsing)
        {
            Pateando = false;
            camLockedToBall = false;
            if (TiraAlArcoResult != string.Empty)
            {
                switch (TiraAlArcoResult)
                {                    
                    case "Gol":
                        // Gol pushes along x by resultDir. Rebote and Palo push back harder, and
                        // Palo also adds lift. Atajada only plays a sound.
                        PelotaRig.AddForce(Vector3.right * 5f * resultDir, ForceMode.Impulse);
                        AudioManager.instance.PlaySfx("GritoGol");
                        break;
                    case "Rebote":
                        PelotaRig.AddForce(-Vector3.right * 15 * resultDir, ForceMode.Impulse);
                        AudioManager.instance.PlaySfx("GritoUh");
                        break;
                    case "Atajada":
                        AudioManager.instance.PlaySfx("GritoUh");
                        break;
                    case "Palo":
                        PelotaRig.AddForce(-Vector3.right * 20 * resultDir + Vector3.up * 5, ForceMode.Impulse);
                        AudioManager.instance.PlaySfx("PelotaPalo");
                        AudioManager.instance.PlaySfx("GritoUh");
                        break;
                    case "Corner":
                        Debug.Log("Corner");
                        if (fase == Placement.Phases.Phase04)
                        {
                            // For a corner, the sign of the z push depends on whether the phase is
                            // Phase04.
                            PelotaRig.AddForce(Vector3.right * 10.2f * resultDir + Vector3.back * 20f * resultDir, ForceMode.Impulse);
                        }
                        else
                        {
                            PelotaRig.AddForce(Vector3.right * 10.2f * resultDir + Vector3.back * -20f * resultDir, ForceMode.Impulse);
                        }
                        AudioManager.instance.PlaySfx("GritoUh");
                        break;
                }
            }
        }
    }

    private void CalculateBallFinalPosition()
    {
        // The sideways offset along z, randomized per shot, that shifts where a goal lands.
        Vector3 calcVector = new Vector3(0,0,ArcoPos); 
        // Only goals that are not "Bombazo" shots are shifted. For example, resultDir 1, Phase04
        // and ArcoPos 2.3 aim at EndPos plus (0, 0, 2.3); other phases subtract it.
        if (TiraAlArcoResult == "Gol" && CutscenesAnimData.instance.Tipodetiro != "Bombazo")
        {
            if (resultDir > 0)
            {
                if (fase == Placement.Phases.Phase04)
                {
                    this.transform.position = Vector3.Slerp(StartPos, EndPos + calcVector, ShootVel.Evaluate(t / tUsing));
                }
                else
                {
                    this.transform.position = Vector3.Slerp(StartPos, EndPos - calcVector, ShootVel.Evaluate(t / tUsing));
                }
            }
            else
            {
                if (fase == Placement.Phases.Phase04)
                {
                    this.transform.position = Vector3.Slerp(StartPos, EndPos - calcVector, ShootVel.Evaluate(t / tUsing));
                }
                else
                {
                    this.transform.position = Vector3.Slerp(StartPos, EndPos + calcVector, ShootVel.Evaluate(t / tUsing));                    
                }                
            }
        }
        else
        {
            this.transform.position = Vector3.Slerp(StartPos, EndPos, ShootVel.Evaluate(t / tUsing));
        }
    }

    public void MakeBallJump(Transform BallCarrier)
    {
        // The impulse is upward plus a little along the carrier's facing.
        PelotaRig.AddForce(Vector3.up * 5f + BallCarrier.forward * 3f, ForceMode.Impulse);
    }

    public void StopBall()
    {
        // Heavy drag brings the ball to rest quickly; RestoreDrag sets the normal values back.
        PelotaRig.drag = 3;
        PelotaRig.angularDrag = 3;
        trail.enabled = false;
    }

    public void RestoreDrag()
    {
        PelotaRig.drag = 0.1f;
        PelotaRig.angularDrag = 0.05f;
    }

    public void PlaceBallInFrontOfPlayer(JugadorReferences player)
    {
        // Same 1-unit-forward, 0.3-unit-up spot used when the players are placed.
        PelotaVisible.transform.position =  player.transform.position + player.transform.forward * 1f + Vector3.up * 0.3f;
    }

    public void SetBallAtPenalty(Vector3 pos)
    {
        PelotaVisible.transform.position = pos;
    }

    public void LockCameraToBall(bool lockedToBall, Camera pCam, Vector3 Destiny)
    {
        this.cam = pCam;
        camLockedToBall = lockedToBall;
        OriginalCamPos = pCam.transform.position;
        DestinyCamPos = Destiny;

        if (lockedToBall)
        {
            // A locked camera lengthens the current flight to tPateandoDeLejos, 3 seconds by
            // default.
            tUsing = tPateandoDeLejos;
        }
    }
    public string ResultadoTiro()
    {
        return TiraAlArcoResult;
    }
}
