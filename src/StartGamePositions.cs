/*
 * Holds start and end position markers for both players of teams A and B, reachable through a
 * static instance set on wake.
 */
using UnityEngine;

public class StartGamePositions : MonoBehaviour {

    public static StartGamePositions instance;


    public GameObject TAP01Pos;
    public GameObject TAP02Pos;
    public GameObject TBP01Pos;
    public GameObject TBP02Pos;

    public GameObject TAP01PosEnd;
    public GameObject TAP02PosEnd;
    public GameObject TBP01PosEnd;
    public GameObject TBP02PosEnd;


    void Awake()
    {
        instance = this;
    }
}
