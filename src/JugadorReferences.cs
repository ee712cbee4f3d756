/*
 * Controls one player in a cutscene. Update turns the player toward the current waypoint each
 * frame, and animator triggers and speed switch between running and standing. GoToWaypoints either
 * starts a route or snaps the player to its end. The route advances when the player's trigger
 * touches a "Waypoint"-layer object within 2 units of the current target, and ends once every
 * point is reached. If the player has the ball on arrival, the ball is stopped and placed in front
 * of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class JugadorReferences : MonoBehaviour {
    
    public GameObject BoneToLookTo;

    public bool HasTheBall;
    public bool IsKeeper;
    public GameObject GO;
    public Animator Animatore;
    public GameObject ColitionsToDisable;
    public SkinnedMeshRenderer smr;
    public GameObject HandBone;

    public PlayerStates state;
    public List<Vector3> Waypoints;
    public int WaypointsIndex;
    public Vector3 AtEndOfWaypointsLookAt;
    public float LastAnimationSpeed;

    public enum PlayerStates
    {
        Idle,
        GoingToWaypoint,
        InPlace
    }

    void Awake()
    {
        Animatore = this.GetComponent<Animator>();
        GO = this.gameObject;
        state = PlayerStates.Idle;
        if (IsKeeper)
        {
            // Keepers face their grandparent transform's position at start, so the object must sit
            // at least two levels deep in the hierarchy.
            this.transform.LookAt(this.transform.parent.parent.position);
        }
    }

    public void Update()
    {
        switch(state)
        {
            case PlayerStates.Idle:

                break;
            case PlayerStates.GoingToWaypoint:                
                // The index stays in range here because ArrivedAtWaypoint switches to InPlace once
                // the index reaches Count.
                this.transform.LookAt(Waypoints[WaypointsIndex]);                
                break;
            case PlayerStates.InPlace:               
                break;
        }
    }

    public void patearPelota()
    {
        CutscenesHandler.instance.ShootBall();
        AudioManager.instance.PlaySfx("TiroArco");
    }

    public void PassBall()
    {
        CutscenesHandler.instance.ShootBall();
        AudioManager.instance.PlaySfx("TiroArco");
    }

    public void GoToWaypoints(List<Vector3> waypoints, Vector3 _AtEndOfWaypointsLookAt, bool instant)
    {
        Waypoints = waypoints;

        // The list must be non-empty, since Count - 1 is read. A final point under 2 units away is
        // treated as instant, so a point 1.5 units away snaps rather than runs.
        if (Vector3.Distance(this.transform.position, waypoints[waypoints.Count - 1]) < 2)
        {
            instant = true;
        }

        if (instant)
        {
            state = PlayerStates.InPlace;
            if (!IsKeeper)
            {
                Animatore.SetTrigger("Back");
                Animatore.ResetTrigger("Run");
            }
            Animatore.speed = 1;
            AtEndOfWaypointsLookAt = _AtEndOfWaypointsLookAt;
            // An index equal to Count marks the route as finished, so OnTriggerEnter ignores later
            // waypoint hits. The position then uses Count - 1, the last point.
            WaypointsIndex = Waypoints.Count;
            this.transform.position = Waypoints[WaypointsIndex - 1];
            this.transform.LookAt(AtEndOfWaypointsLookAt);
            // With the route cleared, a later ArrivedAtWaypoint call takes its null branch and
            // re-runs the arrival steps.
            Waypoints = null;
            if (HasTheBall)
            {
                PelotaHandler.instance.StopBall();
                PelotaHandler.instance.PlaceBallInFrontOfPlayer(this); 
            }
        }
        else
        {
            WaypointsIndex = 0;
            if (!IsKeeper)
            {
                Animatore.ResetTrigger("Back");
                Animatore.SetTrigger("Run");
            }
            // Running plays the animator at 1.4 times normal speed. Arrival and cancelling set it
            // back to 1.
            Animatore.speed = 1.4f;
            state = PlayerStates.GoingToWaypoint;
            AtEndOfWaypointsLookAt = _AtEndOfWaypointsLookAt;
            this.transform.LookAt(Waypoints[WaypointsIndex]);
        }
    }
    /// <summary>
    /// Wraps the single destination in a one-element list and reuses the route logic.
    /// </summary>
    public void GoToWaypoints(Vector3 destiny, Vector3 _AtEndOfWaypointsLookAt, bool instant)
    {
        Waypoints = new List<Vector3> { destiny };
        GoToWaypoints(Waypoints, _AtEndOfWaypointsLookAt, instant);
    }

    public void CancelWaypointMoving()
    {
        // Only state, animator speed and the route are reset. WaypointsIndex and the animator
        // triggers keep their current values.
        state = PlayerStates.Idle;
        Animatore.speed = 1;
        Waypoints = null;
    }
    
    public void ArrivedAtWaypoint()
    {
        WaypointsIndex++;
        // With a three-point route, the third arrival raises the index to 3, which equals Count
        // and ends the route.
        if (Waypoints == null || WaypointsIndex >= Waypoints.Count)
        {
            state = PlayerStates.InPlace;
            if (!IsKeeper)
            {
                Animatore.ResetTrigger("Run");
                Animatore.SetTrigger("Back");
            }
            Animatore.speed = 1;
            this.transform.LookAt(AtEndOfWaypointsLookAt);
            if (HasTheBall)
            {
                PelotaHandler.instance.StopBall();
                PelotaHandler.instance.PlaceBallInFrontOfPlayer(this);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Waypoint"))
        {
            // The distance test makes only the current target's marker count, not other waypoint
            // objects passed on the way.
            if (Waypoints != null && WaypointsIndex < Waypoints.Count && Vector3.Distance(other.gameObject.transform.position, Waypoints[WaypointsIndex]) < 2)
            {
                ArrivedAtWaypoint();
            }
        }
        else if(other.gameObject.layer == LayerMask.NameToLayer("ActionCollider"))
        {
            CutscenesHandler.instance.PlayerHittedActionCollider(this);
        }
    }

    public void SetHasBall(bool b)
    {
        HasTheBall = b;
        // Unity's object test is false when nothing is assigned. The object is active only while
        // the player has the ball.
        if (ColitionsToDisable)
        {
            ColitionsToDisable.SetActive(b);
        }
    }

    public void PlaySound(string snd)
    {
        AudioManager.instance.PlaySfx(snd);
    }

    public void PausePlayerAnim()
    {
        // Saves the current speed so that ResumePlayerAnim can restore it.
        LastAnimationSpeed = Animatore.speed;
        Animatore.speed = 0;
    }


    public void ResumePlayerAnim()
    {        
        Animatore.speed = LastAnimationSpeed;
    }
}
