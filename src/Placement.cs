using UnityEngine;

// Lugar de un jugador en una fase del ataque; PlayersPlacements los busca entre sus hijos.
public class Placement : MonoBehaviour
{
    public enum Phases { Phase01, Phase02, Phase03, Phase04, Phase05 }
    public enum PlayerTypes { Player01, Player02, Keeper }
    public enum PlacementType { Attack, Defend }

    public Phases phase;
    public PlayerTypes playerType;
    public PlacementType type;
}
