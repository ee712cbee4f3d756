/*
 * Scene-wide registry of child Placement markers, looked up by phase, player type and placement
 * type. The whole group is mirrored to match the attacking side.
 */
using UnityEngine;

public class PlayersPlacements : MonoBehaviour
{
    public static PlayersPlacements instance;

    public Placement[] Placements;

    void Awake()
    {
        instance = this;
        Placements = GetComponentsInChildren<Placement>();
    }

    /// <summary>
    /// Linear scan returning the first match in child order; a missing combination logs an error
    /// and returns null, so callers must check.
    /// </summary>
    public Placement GetPlayerPlacement(Placement.Phases phase, Placement.PlayerTypes playerType, Placement.PlacementType placeType)
    {
        foreach (var placement in Placements)
        {
            if (placement.phase == phase && placement.playerType == playerType && placement.type == placeType)
                return placement;
        }
        Debug.LogError("returning null for: "+ phase +"|" + playerType + "|" + placeType);
        return null;
    }

    /// <summary>
    /// No rotation when the attacking team is also the team on the left; otherwise flipped 180
    /// degrees around y.
    /// </summary>
    public void SetSideAttacking(EquipoAoB team, EquipoAoB teamAtLeft)
    {
        if ((team == EquipoAoB.EquipoA && teamAtLeft == EquipoAoB.EquipoA) ||
            (team == EquipoAoB.EquipoB && teamAtLeft == EquipoAoB.EquipoB) )
        {
            transform.rotation = Quaternion.Euler(0,0,0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
}
