/*
 * Keeps the match's scene references (both teams, the referee, the ball) behind a static instance
 * and drives what happens on the pitch between card rounds. MakePlayersMoveToRespectivePlace
 * decides which team is attacking, moves all six players to their placements for a phase and
 * resets the ball. LaunchCutscene turns a card result into a cutscene type, animation data and
 * special situation, then hands them to CutscenesHandler. CutsceneEnded reverses the GUI changes
 * made at launch. The retruca fields are shared state: ShowRetrucaNow opens the window and
 * SetCartaDeRetruque supplies the card, in either order. RetrucaNow, RetrucaNowIA and
 * DisableRetruca each clear the card ID.
 */
using UnityEngine;

public class GameStateExtension : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if more than one instance exists, the last one to wake is the one other
    /// scripts reach.
    /// </summary>
    public static GameStateExtension instance;
    public JugadorReferences Referee;
    public Team TeamA;
    public Team TeamB;
    /// <summary>
    /// AttackerTeam and DefenderTeam point at TeamA or TeamB. They stay null until
    /// MakePlayersMoveToRespectivePlace, LaunchCutsceneDebug or LaunchCutscene runs, so the swaps,
    /// ShouldFlip, Simula and UpdatePlayersInPhaseIfNeeded must be called after one of them.
    /// </summary>
    public Team AttackerTeam;
    public Team DefenderTeam;
    public bool AttackerWin = false;
    public GameObject Ball;
    public PelotaHandler BallHandler;
    public EquipoAoB TeamAtLeft;
    /// <summary>
    /// Filled once in Awake with the six players of both teams; SetPlayerWithBall iterates over it.
    /// </summary>
    public System.Collections.Generic.List<JugadorReferences> actors;
    public bool MoveFromPhase;
    [SerializeField]
    private Placement.Phases LastSettedPhase;
    public CutsceneRetrucaCard RetrucaCard;
    
    /// <summary>
    /// This class only ever sets this to false; AvailableToShowLuckCards reports its current value.
    /// </summary>
    public bool readyToShowLuckCards = false;
    public GameObject CartaRetruca;
    public float RetrucaTime = 5;

    public ThinkingBaloon ThinkingBaloon;

    /// <summary>
    /// Lookup tables from card string IDs to cutscene settings, filled in Awake and read by
    /// ConvertStringToCutsceneType.
    /// </summary>
    System.Collections.Generic.Dictionary<string, Cutscene.CutsceneType> cutsceneTypesByString = new System.Collections.Generic.Dictionary<string, Cutscene.CutsceneType>();
    System.Collections.Generic.Dictionary<string, Cutscene.SpecialSituations> specialSituationsByString = new System.Collections.Generic.Dictionary<string, Cutscene.SpecialSituations>();

    public string _____________________________________DEBUG = "_______________________________________________________________________________";
    /// <summary>
    /// These inspector values feed the X and Space debug keys in Update.
    /// </summary>
    public Cutscene.CutsceneType DebugCutsceneType;
    public Placement.Phases DebugPhase;
    public EquipoAoB DebugTeam;
    public bool DebugShortCutscene;
    public bool DebugWinnerAttacker = true;
    public Cutscene.SpecialSituations DebugSpecialSituation;

    /// <summary>
    /// -1 means no retruca card has been chosen; ShowRetrucaNow only launches the card when this is
    /// 0 or more.
    /// </summary>
    public int cartaIDDeRetruque = -1;

    public bool invertedCards;

    /// <summary>
    /// Set by ShowRetrucaNow, so that a card ID arriving later through SetCartaDeRetruque can show
    /// the card straight away.
    /// </summary>
    public bool cachedRetruca;

    /// <summary>
    /// Opened by ShowRetrucaNow and closed by DisableRetruca, LaunchCutscene and PateaPenal;
    /// CanRetrucateNow exposes it.
    /// </summary>
    private bool CanRetrucateRightNow = false;

    // Use this for initialization
    void Awake ()
    {
        instance = this;
        // Players are added in a fixed order: team A's Player01, Player02 and Keeper, then the
        // same three from team B. The list keeps the objects that were referenced at wake time, so
        // later swaps inside a Team do not change its contents.
        actors = new System.Collections.Generic.List<JugadorReferences>();
        actors.Add(TeamA.Player01);
        actors.Add(TeamA.Player02);
        actors.Add(TeamA.Keeper);
        actors.Add(TeamB.Player01);
        actors.Add(TeamB.Player02);
        actors.Add(TeamB.Keeper);

        // "Foul" yields a Gambeta cutscene plus the Foul special situation. "Tiro" and "Atajada"
        // both yield Tiro2.
        cutsceneTypesByString.Add("Foul", Cutscene.CutsceneType.Gambeta);
        cutsceneTypesByString.Add("Tiro", Cutscene.CutsceneType.Tiro2);
        cutsceneTypesByString.Add("Atajada", Cutscene.CutsceneType.Tiro2);

        specialSituationsByString.Add("Foul", Cutscene.SpecialSituations.Foul);
    }
	
	// Update is called once per frame
	void Update () {
        // X places DebugTeam as attacker for DebugPhase instantly, without a cutscene.
        if (Input.GetKeyDown(KeyCode.X))
        {
            MakePlayersMoveToRespectivePlace(DebugTeam, DebugPhase, true);
        }

        // Space places the players the same way, then launches a debug cutscene for the
        // inspector-chosen type.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            MakePlayersMoveToRespectivePlace(DebugTeam, DebugPhase, true);
            LaunchCutsceneDebug(DebugPhase, DebugTeam, DebugCutsceneType.ToString(), DebugWinnerAttacker, DebugShortCutscene);
        }  
        if (Input.GetKeyDown(KeyCode.R))
        {
            RetrucaNow();
        }      
    }

    public void HandleEnteringTheField()
    {
        Debug.Log("HandleEnteringTheField");
        StartGamePositions sg = StartGamePositions.instance;

        CameraHandler.instance.PlayersEnteringTheField();

        // Only the four outfield players are teleported to their start markers; the keepers are
        // not moved here.
        TeamA.Player01.transform.position = sg.TAP01Pos.transform.position;
        TeamA.Player02.transform.position = sg.TAP02Pos.transform.position;
        TeamB.Player01.transform.position = sg.TBP01Pos.transform.position;
        TeamB.Player02.transform.position = sg.TBP02Pos.transform.position;

        // Each outfield player walks to its end marker while facing the ball; false means the move
        // is animated, not instant.
        TeamA.Player01.GoToWaypoints(sg.TAP01PosEnd.transform.position, Ball.transform.position, false);
        TeamA.Player02.GoToWaypoints(sg.TAP02PosEnd.transform.position, Ball.transform.position, false);
        TeamB.Player01.GoToWaypoints(sg.TBP01PosEnd.transform.position, Ball.transform.position , false);
        TeamB.Player02.GoToWaypoints(sg.TBP02PosEnd.transform.position, Ball.transform.position , false);

        Referee.transform.LookAt(Ball.transform.position);
    }

    public void MakePlayersMoveToRespectivePlace(EquipoAoB Attacker, Placement.Phases phase, bool instant)
    {
        // Recorded first, so a later UpdatePlayersInPhaseIfNeeded call for this same phase does
        // nothing.
        LastSettedPhase = phase;
        Debug.Log("MakePlayersMoveToRespectivePlace " + phase);

        PlayersPlacements.instance.SetSideAttacking(Attacker, TeamAtLeft);

        // Team is a class, so AttackerTeam shares its object with TeamA or TeamB, and changes made
        // through it affect that team.
        AttackerTeam = Attacker == EquipoAoB.EquipoA ? TeamA : TeamB;
        DefenderTeam = Attacker == EquipoAoB.EquipoA ? TeamB : TeamA;

        // The attacking Player01 is the ball carrier; SetPlayerWithBall clears the flag on every
        // other actor first.
        SetPlayerWithBall(AttackerTeam.Player01);

        Placement atk1 = PlayersPlacements.instance.GetPlayerPlacement(phase, Placement.PlayerTypes.Player01, Placement.PlacementType.Attack);
        Placement atk2 = PlayersPlacements.instance.GetPlayerPlacement(phase, Placement.PlayerTypes.Player02, Placement.PlacementType.Attack);
        Placement atkK = PlayersPlacements.instance.GetPlayerPlacement(phase, Placement.PlayerTypes.Keeper, Placement.PlacementType.Attack);

        Placement def1 = PlayersPlacements.instance.GetPlayerPlacement(phase, Placement.PlayerTypes.Player01, Placement.PlacementType.Defend);
        Placement def2 = PlayersPlacements.instance.GetPlayerPlacement(phase, Placement.PlayerTypes.Player02, Placement.PlacementType.Defend);
        Placement defK = PlayersPlacements.instance.GetPlayerPlacement(phase, Placement.PlayerTypes.Keeper, Placement.PlacementType.Defend);

        // Facing rule: the attacking Player01 looks at the defending Player01's spot, and the
        // other five players all look at the attacking Player01's spot.
        AttackerTeam.Player01.GoToWaypoints(atk1.transform.position, def1.transform.position, instant);
        AttackerTeam.Player02.GoToWaypoints(atk2.transform.position, atk1.transform.position, instant);
        AttackerTeam.Keeper.GoToWaypoints(atkK.transform.position, atk1.transform.position, instant);
        
        DefenderTeam.Player01.GoToWaypoints(def1.transform.position, atk1.transform.position, instant);
        DefenderTeam.Player02.GoToWaypoints(def2.transform.position, atk1.transform.position, instant);
        DefenderTeam.Keeper.GoToWaypoints(defK.transform.position, atk1.transform.position, instant);

        CameraHandler.instance.SetGoingToNextPhase(Attacker, phase, instant, TeamAtLeft);

        // Puts the ball 1 unit in front of the carrier and 0.3 units up.
        PelotaHandler.instance.PlaceBallInFrontOfPlayer(AttackerTeam.Player01);
        // Normal drag is restored only for animated moves; an instant placement keeps whatever
        // drag the ball currently has.
        if (!instant)
        {
            PelotaHandler.instance.RestoreDrag();
        }
        // Both velocities are cleared after the teleport so the ball does not keep its previous
        // motion.
        Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    public void UpdatePlayersInPhaseIfNeeded(Placement.Phases phase)
    {
        // Players are moved again only when no cutscene is running and the phase has changed. The
        // current attacker keeps the ball, and the move is animated.
        if (!(CutscenesHandler.instance.running) && phase != LastSettedPhase)
        {
            MakePlayersMoveToRespectivePlace(AttackerTeam.equipo, phase, false);
        }
    }

    public void LaunchCutsceneDebug(Placement.Phases phase, EquipoAoB Attacker, string CartaStringID, bool _attackerWin, bool shortCutscene)
    {
        // A Penalty debug type ignores every argument and runs the penalty path.
        if (DebugCutsceneType == Cutscene.CutsceneType.Penalty)
        {
            PateaPenal();
            return;
        }


        Debug.Log("LaunchCutsceneDebug");
        
        LastSettedPhase = phase;
        AttackerTeam = Attacker == EquipoAoB.EquipoA ? TeamA : TeamB;
        DefenderTeam = Attacker == EquipoAoB.EquipoA ? TeamB : TeamA;

        // Only the special situation output is used here; the cutscene type is taken from
        // DebugCutsceneType.
        ConvertStringToCutsceneType(CartaStringID, out DebugSpecialSituation);
        Cutscene.CutsceneType cutType = DebugCutsceneType;

        AttackerWin = _attackerWin;

        CameraHandler.instance.SetGoingToNextPhase(Attacker, phase, true, TeamAtLeft);

        if (CutscenesHandler.instance)
        {
            // No animation data or card result is passed. The last flag is true when EquipoB
            // attacks.
            CutscenesHandler.instance.Launch(this, null, phase, cutType, null, DebugSpecialSituation, AttackerTeam.equipo == EquipoAoB.EquipoB);
        }
    }

    public void LaunchCutscene(Placement.Phases phase, EquipoAoB Attacker, ResultadoCartas resultado, bool invertCards)
    {
        // Every new cutscene starts with the retruca window closed and no cached request.
        cachedRetruca = false;
        CanRetrucateRightNow = false;
        invertedCards = invertCards;
        Debug.Log("LaunchCutscene");

        LastSettedPhase = phase;
        AttackerTeam = Attacker == EquipoAoB.EquipoA ? TeamA : TeamB;
        DefenderTeam = Attacker == EquipoAoB.EquipoA ? TeamB : TeamA;

        
        Cutscene.CutsceneType cutType;
        CutscenesAnimData.CutscenesData data;
        Cutscene.SpecialSituations specialSituation;
        // When the winning card is "Suerte", the attacker's normal card chooses the type and data,
        // and the special situation is forced to LuckCards. Any other winning card drives both
        // directly.
        if (resultado.getCartaGanadora() != "Suerte")
        {
            cutType = ConvertStringToCutsceneType(resultado.getCartaGanadora(), out specialSituation);

            data = CutscenesAnimData.instance.getDataBasedOnCartaStringID(
                    resultado.getCartaGanadora(),
                    resultado.getEspecialAtaque(),
                    resultado.getEspecialDefensa(),
                    resultado.getFuerzaAtaque(),
                    phase
            );
        }
        else
        {
            cutType = ConvertStringToCutsceneType(resultado.getNormalAtaque(), out specialSituation);

            data = CutscenesAnimData.instance.getDataBasedOnCartaStringID(
                    resultado.getNormalAtaque(),
                    resultado.getEspecialAtaque(),
                    resultado.getEspecialDefensa(),
                    resultado.getFuerzaAtaque(),
                    phase
            );

            specialSituation = Cutscene.SpecialSituations.LuckCards;
        }
        
        AttackerWin = resultado.GetIfAttackerIsWinner();

        if (CutscenesHandler.instance)
        {            
            CutscenesHandler.instance.Launch(this, data, phase, cutType, resultado, specialSituation, invertCards);
            // The carrousel GUI animation is switched off for the cutscene and back on in
            // CutsceneEnded.
            if (Carrousel.instance)
            {
                Carrousel.instance.SetAnimGUIforCutscene(false);
            }
        }
    }

    public void MustShowLuckCards()
    {
        Debug.Log("EEEEEEEEEEEEEEEEEEEEEEEEEEEEEE MustShowLuckCards");
        // Only clears the ready flag, so AvailableToShowLuckCards returns false afterwards.
        readyToShowLuckCards = false;
    }

    public bool AvailableToShowLuckCards()
    {
        return readyToShowLuckCards;
    }

    public void PauseCutscene()
    {
        if (CutscenesHandler.instance)
        {
            CutscenesHandler.instance.Pause();
        }
    }

    public void ResumeCutscene()
    {
        if (CutscenesHandler.instance)
        {
            CutscenesHandler.instance.Resume();
        }
    }

    /// <summary>
    /// Notifies GameState, restores the carrousel GUI animation and hides the thinking balloon.
    /// </summary>
    public void CutsceneEnded()
    {
        if (GameState.instance)
        {
            GameState.instance.CutsceneEnded();
        }

        if (Carrousel.instance)
        {
            Carrousel.instance.SetAnimGUIforCutscene(true);
        }

        ThinkingBaloon.Show(false);
    }

    Cutscene.CutsceneType ConvertStringToCutsceneType(string CartaStringID, out Cutscene.SpecialSituations middleResult)
    {
        // "Foul" gives Foul and Gambeta, "Tiro" gives None and Tiro2, and any other ID falls back
        // to None and Gambeta.
        middleResult = specialSituationsByString.ContainsKey(CartaStringID) ? specialSituationsByString[CartaStringID] : Cutscene.SpecialSituations.None;

        return cutsceneTypesByString.ContainsKey(CartaStringID) ? cutsceneTypesByString[CartaStringID] : Cutscene.CutsceneType.Gambeta;
    }

    public void SwapAttackerPlayers()
    {
        // The swap is made on the shared Team object, so the next MakePlayersMoveToRespectivePlace
        // gives the ball to the former Player02.
        JugadorReferences save = AttackerTeam.Player01;
        AttackerTeam.Player01 = AttackerTeam.Player02;
        AttackerTeam.Player02 = save;
    }

    public void SwapDefenderPlayers()
    {
        JugadorReferences save = DefenderTeam.Player01;
        DefenderTeam.Player01 = DefenderTeam.Player02;
        DefenderTeam.Player02 = save;
    }

    public void SetPlayerWithBall(JugadorReferences player)
    {
        // Clears the flag on all six actors so that exactly one player ends up with it, provided
        // the given player is one of them.
        foreach (JugadorReferences j in actors)
        {
            j.SetHasBall(false);
        }

        player.SetHasBall(true);
    }

    public void SendParticularInfoToCutscene(string info)
    {
        CutscenesHandler.instance.SendParticularInfoToCutscene(info);
    }

    public void SetCartaDeRetruque(int id)
    {
        Debug.Log("SetCartaDeRetruque +++++++++++++++++++++++++++++++++++++++++++++++++++");
        cartaIDDeRetruque = id;

        // Setear la imagen de la carta que corresponde en funcion de la ID (con nombre de sprites)
        // asi no la busco aca, es mas rapido y comodo :D
        Carta[] cartas = Carrousel.instance.playerCardsT.GetComponentsInChildren<Carta>();

        for (int i = 0; i < cartas.Length; i++)
        {
            
            if (cartas[i].cartaID == cartaIDDeRetruque)
            {
                string fc = cartas[i].formaCarta1.GetComponent<tk2dTextMesh>().text;

                if (string.IsNullOrEmpty(fc))
                {
                    fc = cartas[i].formaCarta2.GetComponent<tk2dTextMesh>().text;
                }

                RetrucaCard.SetCartaName(cartas[i].cartaSprite.CurrentSprite.name, fc);
            }                   
                
        }

        // If ShowRetrucaNow ran before the ID was known, it is replayed now so that the card
        // launches. The flag is cleared afterwards because ShowRetrucaNow sets it again.
        if (cachedRetruca)
        {
            ShowRetrucaNow();
            cachedRetruca = false;
        }
    }

    public void RetrucaNow()
    {        
        Debug.Log("RETRUCA NOW ----------------------------------------------------");
        // The chosen card is forced into GameState and then forgotten.
        GameState.instance.ForzarCartaDeRetruca(cartaIDDeRetruque);
        cartaIDDeRetruque = -1;
        CutscenesHandler.instance.Retrucated();
        RetrucaCard.SetSelected(true);
        // In the tutorial the current cutscene is ended at once if it is running or paused.
        if (GameState.instance.isTutorial)
        {
            if (CutscenesHandler.instance.CurrentCutScene != null)
            {
                if (CutscenesHandler.instance.running || (!CutscenesHandler.instance.running && CutscenesHandler.instance.isPaused))
                {
                    CutscenesHandler.instance.CurrentCutScene.CutsceneEnded();
                }
            }
        }
    }

    public void RetrucaNowIA()
    {
        Debug.Log("RETRUCA NOW IA ----------------------------------------------------");
        // The AI variant forces no card and does not mark RetrucaCard as selected.
        cartaIDDeRetruque = -1;
        CutscenesHandler.instance.Retrucated();
    }

    public void ShowRetrucaNow()
    {
        // With a known card the card cutscene launches; with no card yet (ID -1) the thinking
        // balloon shows instead. In both cases retruca becomes possible.
        cachedRetruca = true;
        Debug.Log("ShowRetrucaNow ");
        if (cartaIDDeRetruque >= 0)
        {
            RetrucaCard.Launch();
        }
        else
        {
            ThinkingBaloon.Show(true);
        }

        CanRetrucateRightNow = true;
    }

    public bool CanRetrucateNow()
    {
        return CanRetrucateRightNow;
    }

    public void DisableRetruca()
    {
        Debug.Log("DisableRetruca ");
        // Forgets the card, ends the card display, closes the window and hides the balloon.
        cartaIDDeRetruque = -1;
        RetrucaCard.End();
        CanRetrucateRightNow = false;
        ThinkingBaloon.Show(false);
    }

    public void SwitchTeamAtLeft()
    {
        TeamAtLeft = (TeamAtLeft == EquipoAoB.EquipoA ? EquipoAoB.EquipoB : EquipoAoB.EquipoA);
    }

    public bool ShouldFlip()
    {
        // True when the attacker is not the team on the left. For example, TeamAtLeft is EquipoA
        // and EquipoB attacks, so the result is true.
        return (TeamAtLeft == EquipoAoB.EquipoA && AttackerTeam.equipo == EquipoAoB.EquipoB) || (TeamAtLeft == EquipoAoB.EquipoB && AttackerTeam.equipo == EquipoAoB.EquipoA);
    }

    public void Simula()
    {
        // Plays the carrier's "Simula" animation at 1.4 times speed.
        AttackerTeam.Player01.Animatore.speed = 1.4f;
        AttackerTeam.Player01.Animatore.SetTrigger("Simula");
        readyToShowLuckCards = false;
    }
    public void PateaPenal()
    {
        // Resets the luck-card and retruca state, then launches a Penalty cutscene at Phase01 with
        // LuckCards, no data or result, and no inversion.
        readyToShowLuckCards = false;
        cachedRetruca = false;
        CanRetrucateRightNow = false;
        Debug.Log("PateaPenal!!!!!!!!!");
        Cutscene.CutsceneType cutType = Cutscene.CutsceneType.Penalty;
        Cutscene.SpecialSituations specialSituation = Cutscene.SpecialSituations.LuckCards;
        if (CutscenesHandler.instance)
        {
            CutscenesHandler.instance.Launch(this, null, Placement.Phases.Phase01, cutType, null, specialSituation, false);
            if (Carrousel.instance)
            {
                Carrousel.instance.SetAnimGUIforCutscene(false);
            }
        }
    }

    public void LogDebug(object p)
    {
        Debug.Log("KIM " + p + "\n");
    }

    /// <summary>
    /// Serializable so that the three player slots and the side can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class Team
    {
        public JugadorReferences Player01;
        public JugadorReferences Player02;
        public JugadorReferences Keeper;
        public EquipoAoB equipo;
    }
}
