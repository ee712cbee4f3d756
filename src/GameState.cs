/*
 * Drives one football card match as a frame-by-frame state machine. Update reads the current
 * EstadoJuego and calls one step handler, and each handler either waits for data or moves estado
 * on through SetState. Every game action is a comma-separated message whose first field names the
 * step and whose second field is the sender id. envioMensaje numbers the message, keeps this
 * side's copy for resync, handles it locally through reciboMensaje and, when online, also sends it
 * to the room; chequearMensajes feeds the peer's messages into the same reciboMensaje dispatch.
 * Offline, the bot's messages are built here and take that same path, so both modes share one rule
 * set. Within a turn, descartar tracks who plays next, and turnoDescarte advances it after each
 * card.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Widow;

/// <summary>
/// Awake stores the object in the static instance field, and input, HUD and cutscene components
/// call back into the public methods below through it, so only one match object should be alive at
/// a time.
/// </summary>
public class GameState : MonoBehaviour
{
    /// <summary>
    /// Seconds setConectar lets pass while this client is alone in the room or disconnected; after
    /// that it gives up and starts a bot match that is presented as an online rival.
    /// </summary>
    private const float MAX_MATCH_SEARCH_TIME = 30f;
    /// <summary>
    /// Cards in a dealt hand. setReparteCartas fills slots 0 and 1 from the special pile and slots
    /// 2 to 7 from the normal pile, then appends two replacement fields that each hold either a
    /// normal card or nothing.
    /// </summary>
    private const int TOTAL_CARTAS_EN_MANO = 8;
    private const int TOTAL_JUGADORES = 2;
    /// <summary>
    /// Option index for a face-down play. It is the only option getIfFlechaJugable allows while the
    /// local player carries a yellow card, a red card or a forced face-down flag. In
    /// setReciboCartas a face-down card also ends that side's part of the turn.
    /// </summary>
    private const int TAPADA = 3;
    /// <summary>
    /// Card ids that setGlowCartas passes to the cutscene extension as the retruque card during the
    /// tutorial. Outside the tutorial, any lit card id above zero is passed instead.
    /// </summary>
    private const int SIGA_SIGA_1 = 8;
    private const int SIGA_SIGA_2 = 9;
    /// <summary>
    /// Seconds the rival's hand stays on screen after an Estudioso play. Update compares Time.time
    /// with timerDT plus this value and then hides the hand through jugaronDT(false).
    /// </summary>
    private const float TIME_SHOWING_DT = 8f;
    /// <summary>
    /// Seconds a retruque may wait. Once Time.time passes timerRetruca plus this value, Update
    /// sends a timeout move for the local or AI player who owes the card.
    /// </summary>
    private const float RETRUQUE_TIME = 8f;
    /// <summary>
    /// Card id carried in a jugarCartas message when no card was played. setReciboCartas lets it
    /// past its id check, and in the retruque branches turnoDescarte treats it as a pass and goes
    /// to the result. Example message: "jugarCartas,&lt;id&gt;,10000,3".
    /// </summary>
    public const int TIMEOUT_FOR_CARD_REPLY = 10000;

    /// <summary>
    /// Team that was attacking when QuienTieneTurno was last read. setPrimerTurno,
    /// setChequeaQuienTieneTurno and CutsceneEnded compare it with a fresh reading to decide
    /// whether players jump to their places or move there through a cutscene.
    /// </summary>
    private EquipoAoB currentEquipo;
    public static GameState instance;


    private SonidoOnOff sonidoOnOff;
    public ScaleObjs scObj;
    public PopUpHint hintPopup;
    public ManajerJugadores charSelect;
    public CartaSuerte cs;
    public papelitosManager papelitosCancha;
    /// <summary>
    /// Current match step. It starts at alServer, and Update runs the handler for it every frame.
    /// Change it only through SetState, so that the on-enter actions in SetState run.
    /// </summary>
    [SerializeField]
    private EstadoJuego estado = EstadoJuego.alServer;
    /// <summary>
    /// Who must play the next card within a turn. chequearIfMiTurno, setChequeaQuienTieneTurno and
    /// setReciboCartas read it, and turnoDescarte moves it on through SetTurnoDescarte.
    /// </summary>
    [SerializeField]
    private TurnoDescarte descartar;

    [SerializeField]
    private InputManager dedo = null;

    [SerializeField]
    private Mazo mazoReferencia;

    /// <summary>
    /// Decks received this round. Online it also orders the sends: the first player in tYt's sorted
    /// order sends while it is 0, and the second sends once it is 1. setEsperoAmbosMazos resets it
    /// when it reaches TOTAL_JUGADORES.
    /// </summary>
    private int mazosArmados = 0;
    /// <summary>
    /// Hands received in this deal. It orders the online deals the same way mazosArmados orders the
    /// decks, and setEsperoAmbasManos resets it once both hands are in.
    /// </summary>
    private int manosArmadas = 0;
    /// <summary>
    /// Set when this client sends its own online hand and cleared in setEsperoAmbasManos. The
    /// offline dealer includes the local player only while it is false.
    /// </summary>
    private bool misCartasRepartidas = false;
    /// <summary>
    /// Index of the local player in jugadores. Online, setArmaMesa finds it. Offline it stays 0
    /// because envioMensaje handles the local player's info message before the bot's, so the local
    /// player is added first.
    /// </summary>
    private int lugarEnList = 0; //el lugar en el array donde es donde me encuentro.

    /// <summary>
    /// True once both room users are present and this client has sent its alServer announcement.
    /// While it is true, Update treats fewer than TOTAL_JUGADORES room users as a lost connection.
    /// </summary>
    private bool conectados = false;
    private bool comenceTurno = false;
    private float timerDT = 0;
    private bool muestraDT = false;
    [SerializeField]
    private float timerRetruca = 0f;
    /// <summary>
    /// Set together with timerRetruca when a retruque starts for the local or AI player. Update
    /// clears it and sends the timeout move once RETRUQUE_TIME has passed.
    /// </summary>
    private bool retrucar = false;

    private bool isIntroMostrado = false;

    /// <summary>
    /// Set when the room reports a reconnect. While sincronizado is false, it makes Update start
    /// the NumeroSincro exchange as soon as the room is connected again.
    /// </summary>
    private bool corteConeccion = false;
    /// <summary>
    /// True after an attacking Amague card that did not end the attack. The next attacking card is
    /// then shown face down, and its id and option are kept in jugadaOculta and opcionOculta until
    /// the defender answers.
    /// </summary>
    private bool amagando = false;
    private int jugadaOculta;
    private int opcionOculta;

    /// <summary>
    /// True while a NumeroSincro exchange is under way; getNumeroSincro clears it when the peer's
    /// count arrives.
    /// </summary>
    private bool sincronizando = false;

    /// <summary>
    /// Read from OnlineOffline in Awake. It switches dealing, AI moves and turn prompts to the
    /// scripted tutorial data held in cTut.
    /// </summary>
    [SerializeField]
    public bool isTutorial = false;
    public HabilitarBotonesPlayer habilitarModos;

    /// <summary>
    /// Set by setResultado when play restarts or jumps: a change of possession, a reset to phase 1,
    /// a goal, or more than one phase gained. setRedireccionarJugadores consumes it and places
    /// players from scratch instead of redirecting them.
    /// </summary>
    private bool separador = false;

    /// <summary>
    /// True when the last turn was settled in a retruque. setResultado then makes the winning side
    /// run forward, unless separador is set.
    /// </summary>
    private bool resolvioEnRetruque = false;

    public CanchaTexture cText;

    /// Fake Player Vs Bot flag
    [SerializeField]
    public bool isFakePlayer = false;
    public bool isFakePlayerF() {
        return isFakePlayer;
    }
    
    /// Fake Player Status Flag
    private bool matchEnded = false;
    public bool isMatchEnded()
    {
        return matchEnded;
    }

    /// <summary>
    /// Smallest hand size among the players after a card is played, shown on the HUD clock. It is
    /// set to 100 before each scan so that any real hand is smaller.
    /// </summary>
    private int tiempoXCartas = 100;
    /// <summary>
    /// Seconds since the last internet check in a bot match; Update checks every 10 seconds.
    /// </summary>
    private float connectionCheckTime = 0;
    /// <summary>
    /// Seconds spent waiting for a rival, compared with MAX_MATCH_SEARCH_TIME.
    /// </summary>
    private float matchSearchTime = 0;

    public GameObject escaleras;

    public bool UseCutsceneSystem = false;

    private bool flechaCollider = true;

    public string mensaje = String.Empty;
    private bool pedirNuevoTurno = true;
    private bool loopeaFunc = true;


    private bool sincronizado = true;
    /// <summary>
    /// Message counter and resend buffer for reconnection. envioMensaje and reciboMensaje raise its
    /// number once per game message on each side, and this side's own messages are kept as
    /// FraseSincro copies.
    /// </summary>
    private SincronizarDatos sinc = new SincronizarDatos();

    public cartasTutorial cTut = new cartasTutorial();

    [SerializeField]
    public TiemposYTurnos tYt = new TiemposYTurnos();
    [SerializeField]
    private ResultadoCartas resultado = new ResultadoCartas();
    [SerializeField]
    private JugadasPosibles flPosibles = new JugadasPosibles();
    [SerializeField]
    private JugadorAI aiPlayer = new JugadorAI();

    [SerializeField]
    public List<JugadorBase> jugadores = new List<JugadorBase>();

    /// <summary>
    /// Ids that reported recibieronAmbos. setJugadoresRecibieronOK advances the state once two
    /// different ids have arrived.
    /// </summary>
    private List<string> ok = new List<string>();
    /// <summary>
    /// Text currently shown by CartelIndicaciones through setCartelMensaje. A new non-empty text
    /// only replaces it after it has been cleared.
    /// </summary>
    private string indicacionPartida = String.Empty;
    private string miId = "Yo";
    /// <summary>
    /// Last room message taken by chequearMensajes. An identical message at the head of the queue
    /// is removed without being processed.
    /// </summary>
    private string msjDesdeAppWrp = String.Empty;
    /// <summary>
    /// Seconds the loading wheel has been showing while the stairs screen is hidden. Update
    /// disconnects once this passes 300.
    /// </summary>
    private float timeWaiting;
    private string eqAzul = String.Empty;
    private string eqRojo = String.Empty;

    private bool OneTimeAd = false;

	private RoomMenu rm;
    /// <summary>
    /// Interval in seconds for re-enabling card colliders while cards are being played.
    /// timerToCheckForCartasCollidersHACK counts down from it in Update.
    /// </summary>
    private const float timerToCheckForCartasCollidersHACKVal = 1f;
    private float timerToCheckForCartasCollidersHACK = 1f;
    /// <summary>
    /// Seconds since the last attempt to rejoin the room while disconnected; setConectar retries
    /// every 10 seconds.
    /// </summary>
    private float timeForRetryConnect = 0f;
	
	
	private float timer = 0;

	
    /// <summary>
    /// True while a result cutscene plays. The cartelResultado step in Update waits until it is
    /// false and the luck card is hidden.
    /// </summary>
    public bool waitingForCutsceneToEnd = false;
    /// <summary>
    /// Set by setResultado when more than one phase is gained, so that CutsceneEnded places players
    /// instantly once. CutsceneEnded clears it again.
    /// </summary>
    public bool MakeInstantPositionSet = false;

    /// <summary>
    /// Address of the bot's avatar picture. SetFakePlayerIdentity builds it and
    /// DownloadRandomUserImage reads it.
    /// </summary>
    private string fakeImageUrl = String.Empty;

    private string lastOptions = string.Empty;
    private string lastOptAI = string.Empty;

    /// <summary>
    /// Sets up the singleton, resets the score and match flags, and keeps the screen awake. It then
    /// starts the match either at once or, when story mode is next and the tutorial has been
    /// recorded, after a five-second loading hint.
    /// </summary>
    void Awake()
    {
        Debug.Log("GameState Creado");

        instance = this;

        sonidoOnOff = GetComponent<SonidoOnOff>();

        matchSearchTime = 0;
        recoveryCounter = 0;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        matchEnded = false;

        // Clears any players left on the serialized list so the info messages rebuild it from
        // empty. The offline lugarEnList of 0 relies on the local player being added first.
        if (jugadores.Count > 0)
        {
            jugadores.Clear();
        }

        OnlineOffline.setScore(0, 0);

        eqAzul = OnlineOffline.getNombreEquipoHUD();
        eqRojo = OnlineOffline.getNombreEquipoHUD();

        CartelIndicaciones.instance.setPosGUIText();
        CartelExplicacionTuto.instance.setPosGUIText();

        isTutorial = OnlineOffline.getIsTuto();

        habilitarModos = new HabilitarBotonesPlayer();

        // Story mode with a recorded tutorial goes through showHint, which calls Initialize five
        // seconds later. Every other case initializes at once.
        if (PlayerPrefs.GetString("OfflineNextScene").Equals("ModoHistoria")
            && (!PlayerPrefs.GetString("TutoRealizado").Equals(string.Empty) && PlayerPrefs.GetString("TutoRealizado") != null))
        {
            showHint();
        }
        else
        {
            Initialize();
        }

        // When the cutscene system is enabled, the Cutscenes scene is loaded on top of this one.
        if (UseCutsceneSystem)
        {
            Application.LoadLevelAdditive("Cutscenes");
        }
    }

    /// <summary>
    /// Chooses how the match begins. Offline, it jumps to envioInfoPlyr and gives the connectivity
    /// checker 10 seconds. Online, it joins the room through setConectarYchequear (state alServer)
    /// and allows 60 seconds. setConectar calls it again when the rival search times out; by then
    /// isOnline is false, so the offline path runs.
    /// </summary>
    void Initialize()
    {
        if(!OnlineOffline.isOnline())
        {
            LoadingWheel.instance.setLoadingWheel(false);
            SetState(EstadoJuego.envioInfoPlyr);

            ChequeoConectividad.instance.setTEspera(10);//Offline 10 
            cText.setTexturaCancha(OnlineOffline.getCampeonatoN());
        }
        else
        {
            LoadingWheel.instance.setLoadingWheel(true);
            // The notices are hidden while the stairs loading screen is up.
            if (escaleras.GetComponent<Renderer>().enabled)
            {
                HideCarteles(true);
            }
            escaleras.GetComponent<MeshRenderer>().enabled = true;

            hintPopup.Show();

            setConectarYchequear();

            ChequeoConectividad.instance.setTEspera(60);//Online 60
        }

        // Tutorial matches use the scripted cards in cTut. Other matches start the connectivity
        // checker and give the AI the story cards for the chosen level.
        if (isTutorial)
        {
            //Set tuto game and win chain.
            cTut.setCartasTutorial();
        }
        else
        {
            ChequeoConectividad.instance.enabled = true;
            ChequeoConectividad.instance.setConectado(true);
            ChequeoConectividad.instance.setRecibiMensaje();

            aiPlayer.setCartasHistoria(OnlineOffline.getCartasXNivel());
        }
        //Set Initial Hud

        SetTurnoDescarte(TurnoDescarte.resultado);

        dedo = this.gameObject.GetComponent<InputManager>();
        dedo.setActivarBotonesTuto(!OnlineOffline.getIsTuto());

        mazoReferencia = new Mazo();


        if(DebugDataFeeder.instance)
        {
            DebugDataFeeder.instance.Init();
        }
    }

    /// <summary>
    /// Joins the room under this player's id and parks the state machine at alServer, where
    /// setConectar waits for the rival.
    /// </summary>
    void setConectarYchequear()
    {
		if (rm == null){
			rm = this.gameObject.GetComponent<RoomMenu>();
		}
		rm.enabled = true;
		
		rm.StartRoom(OnlineOffline.getID());
		
        SetState(EstadoJuego.alServer);
    }

    /// <summary>
    /// Shows the loading popup with the localized loading text and schedules hideHint, which starts
    /// the match, five seconds later.
    /// </summary>
    void showHint()
    {
        hintPopup.Show();
        hintPopup.transform.FindChild("WaitingText").GetComponent<tk2dTextMesh>().text = WidowLang.GetText("Cargando");
        Invoke("hideHint", 5f);
    }

    void hideHint()
    {
        CancelInvoke("hideHint");
        hintPopup.Hide();
        Initialize();
    }

    /// <summary>
    /// Runs every frame in this order: debug keys, connection watchdogs, the bot match's internet
    /// check, the result notice, the Estudioso and retruque timers, and finally the handler for the
    /// current estado. The switch reads estado once per frame, so a handler that changes it hands
    /// over to the next handler on the following frame.
    /// </summary>
    void Update()
    {
        // Debug keys: B toggles the loading indicator, H forces a new third through
        // ForceNuevoTercio, and K replays the result glow.
        if (Input.GetKeyDown(KeyCode.B))
        {
            LoadingCirclet.instance.Toggle();
        }

        if(Input.GetKeyDown(KeyCode.H))
        {
            ForceNuevoTercio();
        }

        // Reacts to the room's sync state while connected. A reconnect clears sincronizado and
        // sets corteConeccion for the branch below. A pause keeps the match marked as synced but
        // shows the wheel. A disconnect ends the match through setDesconectado.
        if (sincronizado && conectados)
        {
            if (RoomMenu.getEstadoSincro() == "reconectando")
            {
                sincronizado = false;
                corteConeccion = true;
                LoadingWheel.instance.setLoadingWheel(true);
                if (escaleras.GetComponent<Renderer>().enabled)
                {
                    HideCarteles(true);
                }
            }
            else if (RoomMenu.getEstadoSincro() == "pausado")
            {
                sincronizado = true;
                sincronizando = false;
                corteConeccion = false;
                LoadingWheel.instance.setLoadingWheel(true);
                if (escaleras.GetComponent<Renderer>().enabled)
                {
                    HideCarteles(true);
                }
            }
            else if (RoomMenu.getEstadoSincro() == "desconectado")
            {
                corteConeccion = false;
                sincronizando = false;
                LoadingWheel.instance.setLoadingWheel(false);
                sincronizado = false;
                setDesconectado();
            }
            else if (RoomMenu.getEstadoSincro() == "conectado" && !sincronizando)
            {
                LoadingWheel.instance.setLoadingWheel(false);
            }
        }
        else if (!sincronizado && RoomMenu.getEstadoSincro() == "conectado" && !sincronizando && corteConeccion)
        {
            // Back online after a cut: marks the exchange as started and sends this side's message
            // count, so the peer can compare counts in getNumeroSincro and resend what was missed.
            sincronizando = true;
            sincronizado = true;
            LoadingWheel.instance.setLoadingWheel(false);
            setMandarNumeroSincro();

        }

        // Counts time while the loading wheel shows and the stairs screen is hidden; 300 seconds
        // of that counts as a lost connection. Any other frame resets the count.
        if (LoadingWheel.instance.GetComponent<Renderer>().enabled && !escaleras.GetComponent<Renderer>().enabled && LoadingWheel.instance.getLoadingWheel())
        {
            timeWaiting += Time.deltaTime;
            if (timeWaiting > 300) // dejar en 300
            {
                setDesconectado();
            }
        }
        else
        {
            timeWaiting = 0;
        }

        // During an online match, a room that drops below two users ends the match.
        if (conectados && OnlineOffline.isOnline() && RoomMenu.getUserCount() < TOTAL_JUGADORES)
        {
            setDesconectado();
        }

        // A bot match runs offline, so this polls the real internet every 10 seconds. If the
        // connection is gone, the bot flag is turned off and the match ends like a disconnect.
        if (estado == EstadoJuego.jugarCartas && isFakePlayer)
        {
            connectionCheckTime += Time.deltaTime;
            if (connectionCheckTime > 10f)
            {
                if (!ChequeoConectividad.checkInternetConnection())
                {
                    OnlineOffline.setBoolOnOff(true);
                    isFakePlayer = false;

                    setDesconectado();

                   
                }
                connectionCheckTime = 0f;
            }
        }

        // The result notice waits for the cutscene and the luck card. setMostrarCartelResultado
        // then moves the state to esperaAReanudar, so this fires once per result.
        if (estado == EstadoJuego.cartelResultado && !waitingForCutsceneToEnd && !cs.getVisible())
        {
            setMostrarCartelResultado();
        }

        // Hides the rival's hand and unblocks the AI once the Estudioso display time is over.
        if (muestraDT && Time.time > timerDT + TIME_SHOWING_DT)
        {
            jugaronDT(false);
            aiPlayer.setbloqueadoXDT(false);
        }

        // When the retruque wait expires, the local or AI player who owes the card sends a
        // face-down timeout move, for example "jugarCartas,<id>,10000,3". That player is the
        // attacker in retrucaAtaque or the defender in retrucaDefensa. retrucar is cleared first,
        // so the move is sent once.
        if (!isTutorial && retrucar && Time.time > timerRetruca + RETRUQUE_TIME)
        {
            retrucar = false;
            foreach (JugadorBase jugador in jugadores)
            {
                if (jugador.getEsAI() || jugador.AmIThisPlayer())
                {
                    if ((tYt.IsJugadorAttacking(jugador) && descartar == TurnoDescarte.retrucaAtaque)
                        || (tYt.IsJugadorDefending(jugador) && descartar == TurnoDescarte.retrucaDefensa))
                    {
                        mensaje = EstadoJuego.jugarCartas + "," + jugador.getIdPlyr() + ","
                            + TIMEOUT_FOR_CARD_REPLY + "," + TAPADA;
                        envioMensaje(mensaje, true);

                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            MostrarCartelGlowQueGira();
        }

        // Each handler either waits (online it polls chequearMensajes) or sends its messages and
        // calls SetState. cartelResultado, cerrarTuto and terminarPartida have no handler here and
        // are left through callbacks and timers.
        switch (estado)
        {
            case EstadoJuego.alServer:
                {
                    setConectar();
                }
                break;
            case EstadoJuego.envioInfoPlyr:
                {
                    setEnvioInfoPlyr();
                }
                break;
            case EstadoJuego.recibirJugadores:
                {
                    setEsperoAmbosInfoJ();
                }
                break;
            case EstadoJuego.armarMesa:
                {
                    setArmaMesa();
                }
                break;
            case EstadoJuego.envioMazoPlyr:
                {
                    setEnvioMazoPlyr();
                }
                break;
            case EstadoJuego.recibirMazos:
                {
                    setEsperoAmbosMazos();
                }
                break;
            case EstadoJuego.repartirCartas:
                {
                    setReparteCartas();
                }
                break;
            case EstadoJuego.recibirCartas:
                {
                    setEsperoAmbasManos();
                }
                break;
            case EstadoJuego.primerTurno:
                {
                    setPrimerTurno();
                }
                break;
            case EstadoJuego.cartelTuto:
                {
                    setCartelExplicaTuto();
                }
                break;
            case EstadoJuego.chequearTurno:
                {
                    setChequeaQuienTieneTurno();
                }
                break;
            case EstadoJuego.jugarCartas:
                {
                    setChequeaCartaJugada();
                    // While cards are being played, Carrousel re-enables the card colliders every
                    // timerToCheckForCartasCollidersHACKVal seconds.
                    timerToCheckForCartasCollidersHACK -= Time.deltaTime;
                    if (timerToCheckForCartasCollidersHACK <= 0f)
                    {
                        Carrousel.instance.ActivarLosCollidersQueTienenQueEstarActivadosHACK();
                        timerToCheckForCartasCollidersHACK = timerToCheckForCartasCollidersHACKVal;
                    }
                }
                break;
            case EstadoJuego.resultado:
                {
                    setResultado();
                }
                break;
            case EstadoJuego.mostrarSuerte:
                {
                    setMostrarCartasSuerte();
                }
                break;
            case EstadoJuego.recibirSuerte:
                {
                    setEsperandoSuerte();
                }
                break;
            case EstadoJuego.cartelResultado:
                break;
            case EstadoJuego.cerrarTuto:
                break;
            case EstadoJuego.terminarPartida:
                break;
        }

        // Feeds the debug panel with the second player's cards and the reference deck whenever
        // players exist.
        if (DebuguerTallera.instance && jugadores.Count > 0)
        {
            DebuguerTallera.instance.mazoIA = jugadores[1].cartasXJ;
            DebuguerTallera.instance.mazoReferencia = mazoReferencia;
        }
        
    }

    /// <summary>
    /// Takes at most one message per call from the head of RoomMenu.message. A message equal to the
    /// last one taken is removed without processing, and "pin" only refreshes the connectivity
    /// timer. Messages whose second field is this player's id are skipped, because envioMensaje
    /// already handled them locally.
    /// </summary>
    void chequearMensajes()
    {
        if (RoomMenu.message.Count > 0 && RoomMenu.recibirMsj(0) != msjDesdeAppWrp)
        {
            msjDesdeAppWrp = RoomMenu.recibirMsj(0);
            RoomMenu.borrarPrimerMensaje(msjDesdeAppWrp);
            ChequeoConectividad.instance.setRecibiMensaje();

            if (msjDesdeAppWrp != "pin")
            {
                List<string> listaStringArr = Widow.UtilsWidow.getList(msjDesdeAppWrp, ',');

                if (listaStringArr.Count > 1 && listaStringArr[1] != OnlineOffline.getID())
                {
                    string primerNum = listaStringArr[0];

                    // Only ordinary game messages from the peer reach setClearSincroM.
                    // NumeroSincro and FraseSincro traffic leaves the resend buffer as it is.
                    if (primerNum != "NumeroSincro" && primerNum != "FraseSincro")
                    {
                        sinc.setClearSincroM();
                    }

                    reciboMensaje(listaStringArr);
                }
                
            }
        }
        else if (RoomMenu.message.Count > 0 && RoomMenu.recibirMsj(0) == msjDesdeAppWrp)
        {
            RoomMenu.borrarPrimerMensaje(msjDesdeAppWrp);
        }
    }

    /// <summary>
    /// Sends "NumeroSincro,&lt;myId&gt;,&lt;count&gt;" with enviar false, so it goes only to the
    /// room and is neither counted nor processed locally.
    /// </summary>
    void setMandarNumeroSincro()
    {
        mensaje = "NumeroSincro" + "," + OnlineOffline.getID() + "," + sinc.getMensajeNumero();

        envioMensaje(mensaje, false);
    }

    /// <summary>
    /// Returns the current message count as text.
    /// </summary>
    public string getNumeroSincro()
    {
        return sinc.getMensajeNumero() + string.Empty;
    }

    /// <summary>
    /// Handles the peer's count; after reciboMensaje removes the tag, ls is [senderId, count]. A
    /// lower local count is sent back so the peer resends. A higher local count resends every
    /// buffered FraseSincro copy. An equal count is answered only when no cut is pending. Example:
    /// a local count of 12 against a peer's 10 makes this side resend its buffer, and the peer
    /// applies only the copies numbered above 10.
    /// </summary>
    void getNumeroSincro(List<string> ls)
    {
        if (ls.Count > 1 && ls[0] != OnlineOffline.getID())
        {
            if (sincronizando || !corteConeccion)
            {

                int miNum;
                // A count that does not parse is dropped without touching the sync flags.
                if (!int.TryParse(ls[1], out miNum))
                {
                    return;
                }

                if (sinc.getMensajeNumero() < miNum)
                {
                    setMandarNumeroSincro();
                }
                else if (sinc.getMensajeNumero() > miNum)
                {
                    //mando todas mis acciones

                    if (sinc.getSincroMensajesCount() > 0)
                    {
                        for (int i = 0; i < sinc.getSincroMensajesCount(); i++)
                        {
                            Debug.Log("Actualizo Jugadasssss...." + sinc.getSincroMensajes(i) + " ..." + sinc.getSincroMensajesCount());
                            mensaje = sinc.getSincroMensajes(i);
                            envioMensaje(mensaje, false);
                        }
                    }
                }
                else if (sinc.getMensajeNumero() == miNum && !corteConeccion)
                {
                    setMandarNumeroSincro();
                }

                // Any count that was handled ends the exchange and marks the match as synced.
                corteConeccion = false;
                sincronizado = true;
                sincronizando = false;


            }
        }
    }

    /// <summary>
    /// Replays a buffered message. After the tag is removed, ls is [senderId, number, originalTag,
    /// originalSender, ...], and the copy is applied only if its number is above the local count.
    /// Example: "FraseSincro,B,11,jugarCartas,B,5,0" at local count 10 dispatches
    /// "jugarCartas,B,5,0", and reciboMensaje raises the count to 11. A copy numbered 10 or lower
    /// is ignored.
    /// </summary>
    void setFraseSincro(List<string> ls)
    {
        if (ls.Count > 3 && ls[0] != OnlineOffline.getID())
        {
            ls.RemoveAt(0);
            int numero;
            if (int.TryParse(ls[0], out numero) && numero > sinc.getMensajeNumero())
            {
                ls.RemoveAt(0);
                reciboMensaje(ls);
            }
        }

    }
    /// <summary>
    /// Grows by 30 each time setChequearConeccion sees status 4, and goes back to 0 whenever that
    /// method decides to disconnect.
    /// </summary>
    private int recoveryCounter = 0;

    /// <summary>
    /// Reads RoomWrap.chequeoConeccion while connected. Status 0 or 3 disconnects at once. Status 4
    /// adds 30 to recoveryCounter and refreshes the connectivity timer, then disconnects once the
    /// counter passes RoomWrap.getRecoveryAllowance(); with an allowance of 60, the third status 4
    /// in a row (90) disconnects. When not connected, it only refreshes the timer.
    /// </summary>
    void setChequearConeccion()
    {
        if (conectados)
        {
            if (RoomWrap.chequeoConeccion() == 1 || RoomWrap.chequeoConeccion() == 2)
            {
                if (OnlineOffline.getID() == tYt.getIDTurnoAtaca())
                {

                }
            }
            else if (RoomWrap.chequeoConeccion() == 0 || RoomWrap.chequeoConeccion() == 3)
            {
                recoveryCounter = 0;
                setDesconectado();
            }
            else if (RoomWrap.chequeoConeccion() == 4)
            {
                recoveryCounter += 30;
                ChequeoConectividad.instance.setRecibiMensaje();

                if (recoveryCounter > RoomWrap.getRecoveryAllowance())
                {
                    recoveryCounter = 0;
                    setDesconectado();
                }
            }
        }
        else
        {
            ChequeoConectividad.instance.setRecibiMensaje();
        }
    }

    /// <summary>
    /// Ends an online or bot match after a lost connection. It does nothing once the match has
    /// ended; otherwise it logs which kind of match was lost, shows the continue notice, pauses
    /// time and leaves the room. setMenuOpcionesOn(false) runs before timeScale is set to 0,
    /// because closing the menu sets timeScale back to 1.
    /// </summary>
    public void setDesconectado()
    {
        if (isMatchEnded()) return;

        if (isFakePlayerF()) {
            OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "FakeMultiplayerDisconnect", "Perdio conexión jugando Vs el bot", 5);
            Widow.Analytics.Analytics.CustomEvent("FakeMultiplayerDisconnect", 0, new string[] { "Perdio conexión jugando Vs el bot" });

        } else {

            OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "ConnectionLost", "Alguien Perdio Conexión", 10);
            Widow.Analytics.Analytics.CustomEvent("ConnectionLost", 0, new string[] { "Alguien Perdio Conexión" });
        }

        setMenuOpcionesOn(false);

        BarraManager.instance.setCartelSeguir("seguirOnOff");
        Time.timeScale = 0f;

        CartelExplicacionTuto.instance.Hide(true);
        CartelIndicaciones.instance.Hide(true);
        ResultadoGlow.instance.Hide(true);

        conectados = false;

        ChequeoConectividad.instance.setConectado(false);

        LoadingWheel.instance.setLoadingWheel(false);

        setDesconectarAppWrp();
    }

    void setDesconectarAppWrp()
    {
        RoomMenu.salirDelRoom();
    }

    //Seguir en modo Offline
    public void setSeguirOffLine(bool b)
    {
        // Handles the player's answer to the continue notice: true keeps playing against a bot,
        // false searches for a new match. In both cases the room game is ended and the notice is
        // cleared.
        if (b)
        {
            OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "SigueOffline", "Perdio conexión y elige seguir jugando con un bot", 5);
            Widow.Analytics.Analytics.CustomEvent("SigueOffline", 0, new string[] { "Perdio conexión y elige seguir jugando con un bot" });
        }
        else
        {
            OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "BuscaNuevamente", "Perdio conexión y elige buscar una nueva partida", 5);
            Widow.Analytics.Analytics.CustomEvent("BuscaNuevamente", 0, new string[] { "Perdio conexión y elige buscar una nueva partida" });
        }

        RoomWrap.endGame();

        BarraManager.instance.setCartelSeguir(String.Empty);

        if (b)
        {
            // Only an online match is converted. The flag goes offline, every rival becomes AI
            // with its HUD marked offline, and setEstadoOffline picks the step to resume from.
            if (OnlineOffline.isOnline())
            {
                OnlineOffline.setBoolOnOff(false);

                foreach (JugadorBase o in jugadores)
                {
                    if (o.AmIThisPlayer())
                    {

                    }
                    else
                    {
                        BarraManager.instance.setOponenteOffline(o.getTeam());
                        o.setEsAI(true);
                    }
                }
                setEstadoOffline();
            }
        }
        else
        {
            
            // Searching again leaves the room and preloads the main game scene.
            setDesconectarAppWrp();
            Debug.LogError("Gamestate linea 665-Pre");
            SceneManager.PreLoadScene(MenuOnOffline.MainGameSceneName, false);
            Debug.LogError("Gamestate linea 665-Pos");
        }
    }

    /// <summary>
    /// Resumes an interrupted online match offline from the current step. Before hands are dealt,
    /// it clears the players and restarts at envioInfoPlyr. While waiting for hands, it deals
    /// again. During card play, it goes back to chequearTurno so the new AI takes its turn. Any
    /// other step carries on unchanged.
    /// </summary>
    void setEstadoOffline()
    {
        switch (estado)
        {
            case EstadoJuego.alServer:
            case EstadoJuego.envioInfoPlyr:
            case EstadoJuego.recibirJugadores:
            case EstadoJuego.armarMesa:
            case EstadoJuego.envioMazoPlyr:
            case EstadoJuego.recibirMazos:
                {
                    setBorrarIfOffline();// lo reinicio desde cero
                    SetState(EstadoJuego.envioInfoPlyr);
                }
                break;

            case EstadoJuego.recibirCartas:
                {
                    SetState(EstadoJuego.repartirCartas);
                }
                break;

            case EstadoJuego.jugarCartas:
                {
                    SetState(EstadoJuego.chequearTurno);
                }
                break;
        }
    }

    /// <summary>
    /// Clears the continue notice and refreshes the connectivity timer.
    /// </summary>
    public void setJugarXfaDone()
    {
        BarraManager.instance.setCartelSeguir(String.Empty);
        ChequeoConectividad.instance.setRecibiMensaje();
    }

    /// <summary>
    /// Resets the players, the turn order and the setup counters so the setup messages can run
    /// again from envioInfoPlyr.
    /// </summary>
    void setBorrarIfOffline()
    {
        if (jugadores.Count > 0)
        {
            jugadores.Clear();
        }
        tYt = new TiemposYTurnos();
        mazosArmados = 0;
        manosArmadas = 0;
        lugarEnList = 0;
    }

    /// <summary>
    /// Runs every frame in alServer. Search time grows while this client is alone or disconnected,
    /// and while disconnected it rejoins the room every 10 seconds. After MAX_MATCH_SEARCH_TIME it
    /// turns the match into a bot match: offline flag, random bot cards, championship 2, leaving
    /// the room, and a second Initialize that now takes the offline path.
    /// </summary>
    void setConectar()
    {
        if (RoomWrap.users.Count == 1 || RoomMenu.getEstadoSincro() == "desconectado")
        {
            matchSearchTime += Time.deltaTime;
        }


        if(RoomMenu.getEstadoSincro() == "desconectado")
        {
            timeForRetryConnect += Time.deltaTime;

            if(timeForRetryConnect > 10f)
            {
                timeForRetryConnect = 0f;
				rm.StartRoom(OnlineOffline.getID());
            }
        }

        if (matchSearchTime > MAX_MATCH_SEARCH_TIME )
        {
            isFakePlayer = true;

            OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "FakePlayer", "Busqueda TimeOut: SetFake Player", 5);
            Widow.Analytics.Analytics.CustomEvent("FakePlayer", 0, new string[] { "Busqueda TimeOut: SetFake Player" });

            setBorrarIfOffline();

            OnlineOffline.setBoolOnOff(false);
            string stringCartasTotales = String.Empty;


            //Aleatorio de cartas extras
            int playerLevel = UnityEngine.Random.Range(0, 15);
            // Random.Range with ints excludes its upper bound, so the level is 0 to 14, and
            // CartasHack turns it into the bot's card list.
            stringCartasTotales = CartasHack.getCartas(playerLevel);


            OnlineOffline.setCampeonatoN(2);
            OnlineOffline.setCartasXNivel(stringCartasTotales);

            conectados = false;

            ChequeoConectividad.instance.setConectado(false);

            LoadingWheel.instance.setLoadingWheel(false);

            hintPopup.Hide();

            setDesconectarAppWrp();

            Initialize();
        }


        // With both users in the room, this client announces itself with "alServer,<myId>".
        // Handling that message locally changes nothing, because setRegistradosEnRoom ignores this
        // client's own id, and the peer answers with its own announcement.
        if (RoomMenu.getUserCount() == TOTAL_JUGADORES && !conectados)
        {
            mensaje = EstadoJuego.alServer + "," + OnlineOffline.getID();
            envioMensaje(mensaje, true);

            conectados = true;
            Debug.Log("CONECTADOS = TRUE");
        }

        chequearMensajes();
    }

    /// <summary>
    /// Handles a peer's alServer while still in alServer. It replies with this client's
    /// announcement, hides the waiting screens, adds every room user to tYt, sorts them, and moves
    /// to envioInfoPlyr. Because of the state check each side reacts only once, so the replies stop
    /// after one round.
    /// </summary>
    void setRegistradosEnRoom(List<string> ls)
    {
        Debug.Log("setRegistradosEnRoom.................................................................................. ");

        if (ls[0] != OnlineOffline.getID() && estado == EstadoJuego.alServer)
        {
            Debug.Log("setRegistradosEnRoom.................................................................................. " + ls[0]);
            mensaje = EstadoJuego.alServer + "," + OnlineOffline.getID();

            envioMensaje(mensaje, true);

            LoadingWheel.instance.setLoadingWheel(false);

            hintPopup.Hide();
            escaleras.GetComponent<MeshRenderer>().enabled = false;

            foreach (string idTercio in RoomMenu.users)
            {
                tYt.setAgregarJugadoresAOrden(idTercio);
            }
            tYt.setOrdenarJugadores();

            
            SetState(EstadoJuego.envioInfoPlyr);
        }
    }

    /// <summary>
    /// Online, players send their info one at a time in sorted order: index 0 while no player is
    /// registered, index 1 once one is. The message is
    /// "envioInfoPlyr,id,name,faceId,True,False,imageUrl". Offline, it registers the local player
    /// and then the bot. The bot message's trailing comma supplies the empty sixth field that
    /// setReciboInfoJugadores requires.
    /// </summary>
    void setEnvioInfoPlyr()
    {
        if(OnlineOffline.isOnline())
        {
            chequearMensajes();

            if ((tYt.getIDOrdenado(0) == OnlineOffline.getID() && jugadores.Count == 0) || (tYt.getIDOrdenado(1) == OnlineOffline.getID() && jugadores.Count == 1))
            {
                // The state moves to recibirJugadores before sending, so the next frame does not
                // send again.
                SetState(EstadoJuego.recibirJugadores);

                mensaje = EstadoJuego.envioInfoPlyr + "," + OnlineOffline.getID() + "," +
                    OnlineOffline.getMiNombre() + "," + OnlineOffline.getMiFaceID() + "," + true + "," + false + "," + LoginManager.userImgURL;
                envioMensaje(mensaje, true);

            }
        }
        else
        {
            SetState(EstadoJuego.recibirJugadores);

            mensaje = EstadoJuego.envioInfoPlyr + "," + OnlineOffline.getID() + "," + OnlineOffline.getMiNombre()
                + "," + OnlineOffline.getMiFaceID() + "," + true + "," + false + "," + LoginManager.userImgURL;
            // Offline, the order is built by hand: the local id first, then the bot's id, then the
            // list is sorted.
            tYt.setAgregarJugadoresAOrden(OnlineOffline.getID());
            this.envioMensaje(mensaje, true); //si no existe ya el Mio... Porque sino me va a mandar el mensaje dos veces!

            mensaje = EstadoJuego.envioInfoPlyr + "," + "wdw_*/*_wdw" + "," + "PC" + ","
                + "fib" + "," + false + "," + true + ",";
            tYt.setAgregarJugadoresAOrden("wdw_*/*_wdw");
            tYt.setOrdenarJugadores();
            this.envioMensaje(mensaje, true);
        }

    }

    /// <summary>
    /// After the tag is removed, ls is [id, name, faceId, esYo, esAI, imageUrl]. Messages with
    /// fewer than six fields, or with booleans that do not parse, are dropped, and an id already in
    /// jugadores is not added twice.
    /// </summary>
    void setReciboInfoJugadores(List<string> ls)
    {
        bool esYo;
        bool esAI;
        if (ls.Count < 6 || !bool.TryParse(ls[3], out esYo) || !bool.TryParse(ls[4], out esAI))
        {
            return;
        }

        bool existe = false;
        foreach (JugadorBase jb in jugadores)
        {
            if (jb.getIdPlyr() == ls[0])
            {
                existe = true;
            }
        }

        if (!existe)
        {
            JugadorBase jb = new JugadorBase();
            jb.setJugador(ls[1], ls[0], ls[2], esYo, esAI, ls[5]);
            jugadores.Add(jb);
        }
    }

    /// <summary>
    /// Waits until both players are registered, then goes to armarMesa.
    /// </summary>
    void setEsperoAmbosInfoJ()
    {
        if(OnlineOffline.isOnline())
        {
            chequearMensajes();
        }

        if (jugadores.Count == TOTAL_JUGADORES)
        {
            SetState(EstadoJuego.armarMesa);
        }
    }

    /// <summary>
    /// Assigns teams and HUD names. Offline, the local player is EquipoA and the other player
    /// EquipoB, with a random identity in a bot match. Online, the team follows the sorted order
    /// through getTeamName, lugarEnList is found, and the rival photos are set. AI players show the
    /// fixed team labels, except the bot, whose name SetFakePlayerIdentity has already set.
    /// </summary>
    void setArmaMesa()
    {
        BarraManager.instance.setActualizarScore(OnlineOffline.getScoreA(), OnlineOffline.getScoreB());

        if(!OnlineOffline.isOnline())
        {
            foreach (JugadorBase j in jugadores)
            {
                if (j.AmIThisPlayer())
                {
                    j.setTeam(EquipoAoB.EquipoA.ToString());

                    setEquipoCartas(EquipoAoB.EquipoA.ToString());
                }
                else
                {
                    j.setTeam(EquipoAoB.EquipoB.ToString());

                    if (j.getEsAI())
                    {
                        if (isFakePlayer)
                        {
                            SetFakePlayerIdentity(j);
                        }

                    }
                }

            }
        }
        else if(OnlineOffline.isOnline())
        {
            for (int i = 0; i < tYt.getOrdenJugadoresCount(); i++)
            {
                for (int j = 0; j < jugadores.Count; j++)
                {
                    if (jugadores[j].AmIThisPlayer())
                    {
                        lugarEnList = j;
                    }

                    if (jugadores[j].getIdPlyr() == tYt.getIDOrdenado(i))
                    {
                        jugadores[j].setTeam(getTeamName(i));

                        // The local player's team decides which luck-card set Carrousel uses.
                        if (jugadores[lugarEnList].getIdPlyr() == jugadores[j].getIdPlyr())
                        {
                            setEquipoCartas(jugadores[lugarEnList].getTeam());
                        }
                        GetComponent<FotoContrario>().setearFoto(jugadores[j].getImgURL(), jugadores[j].getTeam());
                    }
                }
            }
        }


        foreach (JugadorBase j in jugadores)
        {
            if (j.getTeam() == EquipoAoB.EquipoA.ToString())
            {
                if (j.getEsAI())
                {
                    if (!isFakePlayer)
                        BarraManager.instance.setNombresHUD(EquipoAoB.EquipoA.ToString(), eqAzul);
                }
                else
                {
                    BarraManager.instance.setNombresHUD(EquipoAoB.EquipoA.ToString(), j.getNombre());
                }
            }
            else
            {
                if (j.getEsAI())
                {
                    if (!isFakePlayer)
                        BarraManager.instance.setNombresHUD(EquipoAoB.EquipoB.ToString(), eqRojo);
                }
                else
                {
                    BarraManager.instance.setNombresHUD(EquipoAoB.EquipoB.ToString(), j.getNombre());
                }
            }
        }

        SetState(EstadoJuego.envioMazoPlyr);
        setEligeAvatar();

    }

    /// <summary>
    /// Even positions in the sorted order play for EquipoA and odd positions for EquipoB; with two
    /// players, index 0 is A and index 1 is B.
    /// </summary>
    string getTeamName(int i)
    {
        if (i % 2 == 0)
        {
            return EquipoAoB.EquipoA.ToString();
        }
        else
        {
            return EquipoAoB.EquipoB.ToString();
        }
    }

    void setEquipoCartas(string miEquipo)
    {
        Carrousel.instance.setEquiposSuerte(miEquipo);
    }


    /// <summary>
    /// Picks two different avatar numbers from 1 to 4 (Random.Range excludes the upper bound),
    /// redrawing the second until it differs. Offline, if there is a logged-in user icon, the local
    /// player's team also shows that photo.
    /// </summary>
    void setEligeAvatar()
    {
        int avatarGirlNumber = UnityEngine.Random.Range(1, 5);
        int avatarBoyNumber = UnityEngine.Random.Range(1, 5);
        while (avatarBoyNumber == avatarGirlNumber)
        {
            avatarBoyNumber = UnityEngine.Random.Range(1, 5);
        }
        
        if(OnlineOffline.isOnline())
        {

            BarraManager.instance.setAvatar(avatarGirlNumber, avatarBoyNumber);

        }
        else
        {
            BarraManager.instance.setAvatar(avatarGirlNumber, avatarBoyNumber);

            if (LoginManager.userIcon != null)
            {
                foreach (JugadorBase j in jugadores)
                {
                    if (j.AmIThisPlayer())
                    {
                        BarraManager.instance.setFotoFacebook(j.getTeam());
                    }
                }
            }
        }

    }

    /// <summary>
    /// Sends each player's deck. It returns early until the object tagged DontDestroy exists;
    /// Update keeps calling it every frame and it also reschedules itself every 0.1 seconds.
    /// Online, decks go out one at a time in sorted order. Offline, the local deck (the tutorial
    /// deck in the tutorial) is sent, followed by a deck for each AI player.
    /// </summary>
    void setEnvioMazoPlyr()
    {
        GameObject donde = GameObject.FindGameObjectWithTag("DontDestroy");
        if (!donde)
        {
            Invoke("setEnvioMazoPlyr", 0.1f);
            //El problema aparentemente se produce porque en la secuencia de Awakes+Starts, el gameobject Dont Destroy todavía no ha anunciado qué dependencias disponibles.
            return;
        }
        CancelInvoke("setEnvioMazoPlyr");

        MazoCartasPlayer mc = donde.GetComponent<MazoCartasPlayer>();

        if(OnlineOffline.isOnline())
        {
            chequearMensajes();
            if ((mazosArmados == 0 && tYt.getIDOrdenado(0) == OnlineOffline.getID()) || (mazosArmados == 1 && tYt.getIDOrdenado(1) == OnlineOffline.getID()))
            {

                SetState(EstadoJuego.recibirMazos);

                mensaje = EstadoJuego.envioMazoPlyr + "," + OnlineOffline.getID() + "," + mc.getCartasMazoPlyr();

                envioMensaje(mensaje, true);

            }
        }
        else  if(!OnlineOffline.isOnline())
        {
            SetState(EstadoJuego.recibirMazos);

            if (isTutorial)
            {
                mensaje = EstadoJuego.envioMazoPlyr + "," + OnlineOffline.getID() + "," + mc.getCartasMazoTuto();
            }
            else
            {
                mensaje = EstadoJuego.envioMazoPlyr + "," + OnlineOffline.getID() + "," + mc.getCartasMazoPlyr();
            }

            envioMensaje(mensaje, true);

            foreach (JugadorBase jb in jugadores)
            {
                if (jb.getEsAI())
                {
                    if (isTutorial)
                    {

                        mensaje = EstadoJuego.envioMazoPlyr + "," + jb.getIdPlyr() + "," + mc.getCartasMazoTuto();
                    }
                    else
                    {
                        mensaje = EstadoJuego.envioMazoPlyr + "," + jb.getIdPlyr() + "," + mc.getCartasMazoHistoria();
                    }
                    envioMensaje(mensaje, true);
                }
            }
        }

    }

    /// <summary>
    /// After the tag is removed, ls is [ownerId, card, card, ...]. The whole message is dropped if
    /// any card field is not an id inside the reference deck. Each card goes into the owner's
    /// special, luck or normal pile according to its type, and mazosArmados counts one deck per
    /// known owner.
    /// </summary>
    void setReciboMazoJugadores(List<string> ls)
    {
        if (ls.Count < 1)
        {
            return;
        }
        for (int k = 1; k < ls.Count; k++)
        {
            int v;
            if (!int.TryParse(ls[k], out v) || !esCartaValida(v))
            {
                return;
            }
        }

        foreach (JugadorBase jb in jugadores)
        {
            if (jb.getIdPlyr() == ls[0])
            {
                int d;
                ls.RemoveAt(0);

                for (int i = 0; i < ls.Count; i++)
                {
                    d = int.Parse(ls[i]);

                    switch (mazoReferencia.getTipoCarta(d))
                    {
                        case "isEspecial":
                            jb.setArmarEspeciales(mazoReferencia.getIdCarta(d));
                            break;
                        case "isSuerte":
                            jb.setArmarSuerte(mazoReferencia.getIdCarta(d));
                            break;
                        default:
                            jb.setArmarNormales(mazoReferencia.getIdCarta(d));
                            break;
                    }
                }

                mazosArmados++;
            }
        }
    }

    /// <summary>
    /// With both decks in, the counter is reset for the next round and dealing starts.
    /// </summary>
    void setEsperoAmbosMazos()
    {
        if(OnlineOffline.isOnline())
        {
            chequearMensajes();
        }

        if (mazosArmados == TOTAL_JUGADORES)
        {
            mazosArmados = 0;
            SetState(EstadoJuego.repartirCartas);
        }
    }
    /// <summary>
    /// Deals an eight-card hand as "repartirCartas,id,c0,...,c7,extra1,extra2". The first Cambio
    /// special drawn sets the first extra and a second Cambio sets the second; each set extra
    /// becomes one more normal card, otherwise its field stays empty. Example: one Cambio among the
    /// two specials gives "...,c7,&lt;normal&gt;," with an empty last field. Online, each client
    /// deals its own hand in sorted order; offline, every player is dealt in one call, with fixed
    /// hands in the tutorial.
    /// </summary>
    private void setReparteCartas()
    { 
        int carta = 0;
        bool tieneNormal = false;
        bool tieneEspecial = false;

        if(OnlineOffline.isOnline())
        {
            chequearMensajes();

            if ((manosArmadas == 0 && tYt.getIDOrdenado(0) == OnlineOffline.getID()) || (manosArmadas == 1 && tYt.getIDOrdenado(1) == OnlineOffline.getID()))
            {
                Debug.Log("setReparteCartas() manosArmadas... " + manosArmadas);
                tieneNormal = false;
                tieneEspecial = false;

                mensaje = EstadoJuego.repartirCartas + "," + OnlineOffline.getID();

                for (int i = 0; i < TOTAL_CARTAS_EN_MANO; i++)
                {
                    // Cards are drawn at random and removed from the player's pile, so the same
                    // card cannot appear twice in one hand.
                    if (i < 2)
                    {
                        carta = agarroEspecialDeMazo(lugarEnList);

                        if (mazoReferencia.getForma1(carta, 0) == FormasJugadas.Cambio.ToString())
                        {
                            if (!tieneNormal)
                            {
                                tieneNormal = true;
                            }
                            else
                            {
                                tieneEspecial = true;
                            }
                        }
                    }
                    else
                    {
                        if (jugadores[lugarEnList].getNormalesCount() > 0)
                        {
                            carta = agarroNormalDeMazo(lugarEnList);
                        }
                    }

                    mensaje = mensaje + "," + carta;
                }

                mensaje = mensaje + "," + getCartaRepuesto(tieneNormal, lugarEnList);
                mensaje = mensaje + "," + getCartaRepuesto(tieneEspecial, lugarEnList);

                misCartasRepartidas = true;
                SetState(EstadoJuego.recibirCartas);
                envioMensaje(mensaje, true);
            }
        }
        else if(!OnlineOffline.isOnline())
        {
            aiPlayer.setbloqueadoXDT(false);
            for (int i = 0; i < jugadores.Count; i++)
            {
                
                tieneNormal = false;
                tieneEspecial = false;

                if ((jugadores[i].AmIThisPlayer() && !misCartasRepartidas) || jugadores[i].getEsAI())
                {
                        mensaje = EstadoJuego.repartirCartas + "," + jugadores[i].getIdPlyr();

                        if (isTutorial)
                        {
                            if (jugadores[i].AmIThisPlayer())
                            {
                                for (int j = 0; j < TOTAL_CARTAS_EN_MANO; j++)
                                {
                                    carta = cTut.getCartasPlayerTuto(j);
                                    mensaje = mensaje + "," + carta;
                                }
                            }
                            else
                            {
                                for (int j = 0; j < TOTAL_CARTAS_EN_MANO; j++)
                                {
                                    carta = cTut.getCartasAITuto(j);
                                    mensaje = mensaje + "," + carta;
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < TOTAL_CARTAS_EN_MANO; j++)
                            {
                                if (j < 2)
                                {
                                    carta = agarroEspecialDeMazo(i);

                                    // Offline, the two special slots go through
                                    // UtilsWidow.ForzarCarta for the local player and ForzarCarta2
                                    // for the AI, which may replace the card that was drawn.
                                    if (j == 0 || j == 1)
                                    {
                                        if (jugadores[i].AmIThisPlayer())
                                        {
                                            carta = UtilsWidow.ForzarCarta(j, carta);
                                        }
                                        else
                                        {
                                            carta = UtilsWidow.ForzarCarta2(j, carta);
                                        }
                                    }

                                    if (mazoReferencia.getForma1(carta, 0) == FormasJugadas.Cambio.ToString())
                                    {
                                        if (!tieneNormal)
                                        {
                                            tieneNormal = true;
                                        }
                                        else
                                        {
                                            tieneEspecial = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (jugadores[i].getNormalesCount() > 0)
                                    {
                                        carta = agarroNormalDeMazo(i);
                                    }
                                }

                                mensaje = mensaje + "," + carta;
                            }
                        }

                        mensaje = mensaje + "," + getCartaRepuesto(tieneNormal, i);
                        mensaje = mensaje + "," + getCartaRepuesto(tieneEspecial, i);

                        envioMensaje(mensaje, true);
                }
            }

            SetState(EstadoJuego.recibirCartas);
        }
    }

    /// <summary>
    /// Gives the bot a name and a picture from DefaultData using one shared random value. One time
    /// in ten, it adds a number from 70 to 98 to the name. The HUD name is set at once and the
    /// photo once DownloadRandomUserImage has finished.
    /// </summary>
    void SetFakePlayerIdentity(JugadorBase jb)
    {
        float randomNumber = UnityEngine.Random.value;

        fakeImageUrl = "http://www.avatars.example/images/avatars/" + DefaultData.GetRandomPicture(randomNumber) + ".png";
        string resultName = DefaultData.GetRandomName(randomNumber);
        if (UnityEngine.Random.value < 0.1f)
        {
            resultName += UnityEngine.Random.Range(70, 99).ToString();
        }
        BarraManager.instance.setNombresHUD(jb.getTeam(), resultName);

        Action<Texture2D> postDel = (tex) =>
        {
            BarraManager.instance.setFoto(tex, jb.getTeam());
        };
        StartCoroutine("DownloadRandomUserImage", postDel);
    }

    /// <summary>
    /// Downloads fakeImageUrl and passes the resulting texture to the callback after the request
    /// completes.
    /// </summary>
    IEnumerator DownloadRandomUserImage(Action<Texture2D> postDel)
    {
        WWW www = new WWW(fakeImageUrl);
        yield return www;
        postDel(www.texture);
    }

    /// <summary>
    /// A card id is valid when it indexes the reference deck, that is from 0 up to
    /// getLargoDeLista() minus one.
    /// </summary>
    private bool esCartaValida(int carta)
    {
        return carta >= 0 && carta < mazoReferencia.getLargoDeLista();
    }

    /// <summary>
    /// Returns a random normal card as text when the flag is set and the player still has normal
    /// cards. Otherwise it returns an empty string, which setReciboManosJugadores reads as no extra
    /// card.
    /// </summary>
    string getCartaRepuesto(bool b, int jx)
    {
        string s = String.Empty;

        if (b)
        {
            if (jugadores[jx].getNormalesCount() > 0)
            {
                s = s + agarroNormalDeMazo(jx);
            }
        }

        return s;
    }

    /// <summary>
    /// Picks a random card from player j's special pile and removes it there, so the same card
    /// cannot be drawn again.
    /// </summary>
    int agarroEspecialDeMazo(int j)
    {
        int rnd = UnityEngine.Random.Range(0, jugadores[j].getEspecialesCount());
        int carta = jugadores[j].getEspecialesId(rnd);
        jugadores[j].setRemoveIntEspeciales(carta);
        return carta;
    }

    /// <summary>
    /// Picks a random card from player j's normal pile and removes it there. The pile is only
    /// refilled at halftime, in setChequeaQuienTieneTurno.
    /// </summary>
    int agarroNormalDeMazo(int j)
    {
        int rnd = UnityEngine.Random.Range(0, jugadores[j].getNormalesCount());
        int carta = jugadores[j].getNormalesId(rnd);
        jugadores[j].setRemoveIntNormales(carta);
        return carta;
    }

    /// <summary>
    /// After the tag is removed, ls is [ownerId, eight hand cards, extra normal, extra special].
    /// Every field must be a valid card id, except the last two, which may be empty. Hand cards go
    /// to the player and, for the local player, also to the carousel with their attack and defence
    /// faces. Non-empty extras go through setCartasExtra, the HUD shows the new hand size, and
    /// manosArmadas counts the hand.
    /// </summary>
    void setReciboManosJugadores(List<string> ls)
    {
        if (ls.Count < 3)
        {
            return;
        }
        for (int k = 1; k < ls.Count; k++)
        {
            int v;
            if ((k < ls.Count - 2 || ls[k] != string.Empty) && (!int.TryParse(ls[k], out v) || !esCartaValida(v)))
            {
                return;
            }
        }

        foreach (JugadorBase j in jugadores)
        {
            if (j.getIdPlyr() == ls[0])
            {
                ls.RemoveAt(0);

                if (j.AmIThisPlayer())
                {
                    Carrousel.instance.armarAnchoTotal();
                    Carrousel.instance.setRecentrarCartas();
                }

                // The loop stops two fields short of the end because the last two fields are the
                // optional extras.
                for (int i = 0; i < ls.Count - 2; i++)
                {

                    int d = int.Parse(ls[i]);

                    j.setCartasMano(d);

                    if (j.AmIThisPlayer())
                    {
                        Carrousel.instance.setMisCartasEnMano(i, mazoReferencia.getForma1(d, 0), mazoReferencia.getForma2(d, 1), mazoReferencia.getTipoCarta(d), j.getTeam(), mazoReferencia.getFuerza(d, 0), mazoReferencia.getFuerza(d, 1), d, mazoReferencia.getSpriteSheet(d), (j.getIdPlyr() == tYt.getIDTurnoAtaca()));
                    }
                }

                if (ls[ls.Count - 2] != string.Empty)
                {
                    int a = int.Parse(ls[ls.Count - 2]);
                    j.setCartasExtra(a);//Normal
                }

                if (ls[ls.Count - 1] != string.Empty)
                {
                    int b = int.Parse(ls[ls.Count - 1]);
                    j.setCartasExtra(b);//Especial
                }



                BarraManager.instance.setCartasRestantes(j.getTeam(), j.getEnManoCount());

                manosArmadas++;
            }
        }
    }

    /// <summary>
    /// Once both hands are in, it logs a match start on the first deal only, hides the final score
    /// and resets the deal counters. On the first deal it goes to the first turn through the
    /// entrance cutscene when the extension exists; otherwise it goes straight to primerTurno.
    /// </summary>
    void setEsperoAmbasManos()
    {
        if(OnlineOffline.isOnline())
        {
            chequearMensajes();
        }

        if (manosArmadas == TOTAL_JUGADORES)
        {
            if (!isIntroMostrado)
            {
                if (OnlineOffline.isOnline())
                {
                    if (!isFakePlayer)
                    {
                        OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "StartMultiplayer", "Inicio Partida Multiplayer", 10);
                    }
                    Widow.Analytics.Analytics.LevelStarted(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.LevelName, "Multiplayer"));
                }
                else
                {
                    OnlineOffline.googleAnalytics.LogEvent("SinglePlayer", "IniciaPartida", "Inició la partida (nivel): " + OnlineOffline.getJugarNivelH(), 5);
                    Widow.Analytics.Analytics.LevelStarted(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.LevelName, "SinglePlayer " + OnlineOffline.getJugarNivelH()));
                }
            }

            BarraManager.instance.setRFinalVisible(false, isTutorial);

            misCartasRepartidas = false;
            manosArmadas = 0;

            if (!isIntroMostrado && GameStateExtension.instance)
            {
                GameStateExtension.instance.HandleEnteringTheField();
            }
            else
            {
                SetState(EstadoJuego.primerTurno);
            }


            Debug.Log(PlayerPrefs.GetInt("Suscribed").ToString());
            // A video ad is shown at most once per scene, only to players who are not subscribed,
            // only when the ad SDK has one ready, and only when CheckForPlayTimes returns more
            // than 2.
            if (CheckForPlayTimes() > 2 &&
                Heyzap.HZVideoAd.IsAvailable() && !OneTimeAd && PlayerPrefs.GetInt("Suscribed") != 1)
            {
                Debug.LogError("Video Ad in screen");
                ShowVideoAD();
            }
            isIntroMostrado = true;
        }
    }

    /// <summary>
    /// Counts started matches in PlayerPrefs. On the first deal of a non-tutorial match, it stores
    /// the count plus one and returns the old count; any other call returns 0. Example: on a fresh
    /// install the fourth match returns 3, the first value that passes the ad check.
    /// </summary>
    private int CheckForPlayTimes()
    {
        int aux = 0;
        if (!PlayerPrefs.HasKey("PartidasTotalesJugadas")) {
            PlayerPrefs.SetInt("PartidasTotalesJugadas", 0);
            PlayerPrefs.Save();
        }

        if (!isTutorial && !isIntroMostrado) {
            aux = PlayerPrefs.GetInt("PartidasTotalesJugadas");
            PlayerPrefs.SetInt("PartidasTotalesJugadas", aux+1);
            PlayerPrefs.Save();
        }

        return aux;
    }
    /// <summary>
    /// Shows a video ad, fetches the next one, and sets OneTimeAd so no further ad appears in this
    /// scene.
    /// </summary>
    void ShowVideoAD()
    {
        Debug.Log("Mostrando video AD de HeyZap");
        Heyzap.HZVideoAd.Show();
        Heyzap.HZVideoAd.Fetch();
        OneTimeAd = true;
    }


    /// <summary>
    /// Called when the entrance cutscene ends. In the tutorial, or after the first deal, it goes
    /// straight to primerTurno. Otherwise a bot match, or an offline match before OffTerminado is
    /// saved, may first show an intro card: the online intro when IsOnlineNow is set and OnlineDone
    /// is not saved, or the practice intro when offline at story level 0.
    /// </summary>
    public void HandlePlayersEntranceFinished()
    {
        if (isTutorial || isIntroMostrado)
        {
            SetState(EstadoJuego.primerTurno);
        }
        else
        {
            if ((OnlineOffline.IsOnlineNow == false && isFakePlayer == false && habilitarModos.getChequearPrefExiste("OffTerminado") == false) || isFakePlayer == true)
            {
				if(OnlineOffline.IsOnlineNow == true && String.IsNullOrEmpty(PlayerPrefs.GetString("OnlineDone")))
				{
					CartelExplicacionTuto.instance.mostrarIntroOnline();
				}
				else if(OnlineOffline.IsOnlineNow == false && OnlineOffline.getNivelH() == 0)
				{
					CartelExplicacionTuto.instance.mostrarIntroPractica();
				}
				else
				{
					SetState(EstadoJuego.primerTurno);
				}
            }
            else
            {
                SetState(EstadoJuego.primerTurno);
            }
        }
    }

    /// <summary>
    /// Runs at each restart of play. At the first kick-off (tiempo 1, tercio 1) it whistles, picks
    /// who starts and sets the turn to attack. At the start of the second half it clears the play
    /// history, gives the start to the other player at phase 1 and swaps sides. At tiempo 3 the
    /// match is over and the final score is shown. In every case it then places the players and
    /// goes to cartelTuto.
    /// </summary>
    void setPrimerTurno()
    {
        bool explicacion = false;

        foreach (JugadorBase jb in jugadores)
        {
            BarraManager.instance.setActualizaReloj(tYt.getTercio(), tYt.getTiempo(), TOTAL_CARTAS_EN_MANO);
            if (jb.getIdPlyr() == tYt.getIDTurnoAtaca())
            {
                BarraManager.instance.setFuerzaPentagono(jb.getTeam(), resultado.getFuerzaEspecialAtaque());
            }
            else
            {
                BarraManager.instance.setFuerzaPentagono(jb.getTeam(), resultado.getFuerzaEspecialDefensa());
            }
        }

        if (tYt.getTiempo() == 1 && tYt.getTercio() == 1)
        {
            AudioManager.instance.PlaySfx("PitidoArbitro");

            explicacion = true;
            // mostrar un cartel que indique Comienza el Partido!!;

            setCartelMensaje("primerT");

            // Online, both clients hold both hands, so picking the player with the highest first
            // card id gives the same starter on both sides without an extra message. maxCards
            // starts at -1 so that any id wins the first comparison.
            int maxCards = -1;
            string idPlyr = String.Empty;

            tYt.setSumaFase(1);

            if (!OnlineOffline.isOnline())
            {
                if (isTutorial)
                {
                    foreach (JugadorBase j in jugadores)
                    {
                        if (j.getIdPlyr() != OnlineOffline.getID())
                        {
                            idPlyr = j.getIdPlyr();
                        }
                    }
                }
                else if (DebugDataFeeder.UseFeeder && DebugDataFeeder.instance)
                {
                    foreach (JugadorBase j in jugadores)
                    {
                        if (DebugDataFeeder.instance.EmpiezaJugador && j.getSoyYo())
                        {
                            idPlyr = j.getIdPlyr();
                            currentEquipo = EquipoAoB.EquipoA;
                        }
                        if (!DebugDataFeeder.instance.EmpiezaJugador && j.getEsAI())
                        {
                            idPlyr = j.getIdPlyr();
                            currentEquipo = EquipoAoB.EquipoB;
                        }
                    }
                }
                else
                {
                    idPlyr = jugadores[UnityEngine.Random.Range(0, jugadores.Count)].getIdPlyr();
                }
            }
            else if(OnlineOffline.isOnline())
            {
                for (int i = 0; i < jugadores.Count; i++)
                {
                    if (jugadores[i].getCartasEnMano(0) > maxCards)
                    {
                        maxCards = jugadores[i].getCartasEnMano(0);
                        idPlyr = jugadores[i].getIdPlyr();
                    }
                }
            }

            for (int i = 0; i < tYt.getOrdenJugadoresCount(); i++)
            {
                if (tYt.getIDOrdenado(i) == idPlyr)
                {
                    tYt.setTurnoInicial(i);
                }
            }

            // descartar is still resultado, as set in Initialize, so turnoDescarte(-10, TAPADA)
            // only switches it to ataque and resets the hand; the -10 is never read in that
            // branch.
            turnoDescarte(-10, TAPADA);
            flPosibles.setTurnoDescarte(descartar.ToString());
            aiPlayer.setTurnoDescarte(descartar.ToString());
        }
        else if (tYt.getTiempo() == 2 && tYt.getTercio() == 1)
        {
            explicacion = true;

            Debug.Log("COMIENZA SEGUNDO TIEMPO");

            if (GameStateExtension.instance)
            {
                GameStateExtension.instance.SwitchTeamAtLeft();
            }

            AudioManager.instance.PlaySfx("PitidoArbitro");

            resultado.setResetJugadas();
            resultado.setResetUltimaGanadora();

            flPosibles.resetJPosibles();
            aiPlayer.resetJPosibles();

            // Hands the start to the first order index that did not start the first half, and
            // resets the phase to 1.
            for (int i = 0; i < tYt.getOrdenJugadoresCount(); i++)
            {
                if (i != tYt.getTurnoInicial())
                {
                    tYt.setTurnoInicial(i);
                    tYt.setResetFaseAUno();
                    break;
                }
            }

            setHUDFaseYTurno();
            BarraManager.instance.setMuestraGanadora(String.Empty);

            BarraManager.instance.mostrarCJugada(EquipoAoB.EquipoA.ToString(), false);
            BarraManager.instance.mostrarCJugada(EquipoAoB.EquipoB.ToString(), false);

            SetTurnoDescarte(TurnoDescarte.ataque);

            flPosibles.setTurnoDescarte(descartar.ToString());
            aiPlayer.setTurnoDescarte(descartar.ToString());

            setCartelMensaje("segundoT");
        }
        else if (tYt.getTiempo() == 3)
        {
            matchEnded = true;
            Carrousel.instance.gameObject.SetActive(false);
            if (!habilitarModos.getChequearPrefExiste("OffTerminado"))
            {
                habilitarModos.setEscribirPreferencias("OffTerminado", "ok");

            }

            BarraManager.instance.setRFinalInfo(OnlineOffline.getScoreA(), OnlineOffline.getScoreB());
            BarraManager.instance.setRFinalVisible(true, isTutorial);
        }

        Carrousel.instance.setBoolIsAtacando(OnlineOffline.getID() == tYt.getIDTurnoAtaca());

        // Outside the kick-offs, placement is instant only when the attacking team has changed
        // since currentEquipo was last read.
        if (!explicacion)
        {
            explicacion = !(currentEquipo == QuienTieneTurno());
        }
        setUbicarJugadores(true, explicacion);
        SetState(EstadoJuego.cartelTuto);
    }

    /// <summary>
    /// Refreshes the HUD and tells the input manager and the carousel whether the local player is
    /// attacking. Outside the tutorial it goes to chequearTurno. In the tutorial it parks at
    /// cerrarTuto and opens the next explanation after one second, except at steps 4, 8, 10 and 12,
    /// which close at once, and step 14, which opens nothing here.
    /// </summary>
    void setCartelExplicaTuto()
    {
        setHUDFaseYTurno();

        dedo.setAtacando(jugadores[lugarEnList].getIdPlyr() == tYt.getIDTurnoAtaca());
        Carrousel.instance.setAtacando(jugadores[lugarEnList].getIdPlyr() == tYt.getIDTurnoAtaca());
        if (isTutorial)
        {
            SetState(EstadoJuego.cerrarTuto);

            if (cTut.getExplTutorial() != 4 && cTut.getExplTutorial() != 8 && cTut.getExplTutorial() != 10 && cTut.getExplTutorial() != 12)
            {
                if (cTut.getExplTutorial() != 14)
                {
                    if (cTut.getExplTutorial() == 5 || cTut.getExplTutorial() == 9)
                    {
                        Invoke("abrirCartelExplicaTuto", 1f);
                    }
                    else
                    {
                        Invoke("abrirCartelExplicaTuto", 1f);
                    }
                }
            }
            else
            {
                cerrarCartelExplicaTuto();
            }
        }
        else
        {
            SetState(EstadoJuego.chequearTurno);
        }
    }

    /// <summary>
    /// Clears the short indicator and shows the explanation for the current tutorial step, passing
    /// the step number as text.
    /// </summary>
    public void abrirCartelExplicaTuto()
    {
        Debug.Log("abrirCartelExplicaTuto()");
        CartelIndicaciones.instance.mostrarIndicacion(string.Empty);
        CartelExplicacionTuto.instance.mostrarIndicacion(cTut.getExplTutorial() + string.Empty);
    }

    /// <summary>
    /// Closes the explanation. Outside the tutorial, before OffTerminado is saved, it goes to
    /// primerTurno. Otherwise it advances the tutorial step: step 16 ends the tutorial, steps 1 and
    /// 5 show another explanation, and any other step resumes play at chequearTurno, or at
    /// mostrarSuerte when the last winning card was Suerte.
    /// </summary>
    public void cerrarCartelExplicaTuto()
    {
        CartelExplicacionTuto.instance.mostrarIndicacion(String.Empty);

        if (!habilitarModos.getChequearPrefExiste("OffTerminado") && !isTutorial)
        {
            SetState(EstadoJuego.primerTurno);
        }
        else
        {
            cTut.setSumaExplTutorial();

            if (cTut.getExplTutorial() == 16)
            {
                setTerminoTuto();
            }
            else
            {
                if (cTut.getExplTutorial() == 5 || cTut.getExplTutorial() == 1)
                {
                    SetState(EstadoJuego.cartelTuto);
                }
                else if (resultado.getCartaGanadora() != "Suerte")
                {
                    SetState(EstadoJuego.chequearTurno);
                }
                else
                {
                    SetState(EstadoJuego.mostrarSuerte);
                }
            }
        }
    }

    /// <summary>
    /// True when both players are ordered and the local id owes the next card: as attacker in
    /// ataque or retrucaAtaque, or as defender in defiende or retrucaDefensa.
    /// </summary>
    public bool chequearIfMiTurno()
    {
        if (tYt.getOrdenJugadoresCount() == TOTAL_JUGADORES)
        {
            return ((OnlineOffline.getID() == tYt.getIDTurnoAtaca() && (descartar == TurnoDescarte.ataque || descartar == TurnoDescarte.retrucaAtaque)) ||
                (OnlineOffline.getID() == tYt.getIDdefiende() && (descartar == TurnoDescarte.defiende || descartar == TurnoDescarte.retrucaDefensa)));
        }

        return false;
    }

    /// <summary>
    /// Finds the player who owes the next card; amagueDefiende counts for the defender here. With
    /// cards in hand, it opens jugarCartas, starts the retruque timer for a local or AI player, and
    /// either queues the AI's move or lights the local player's playable cards. With an empty hand
    /// the third is over: after the last third of the second half the match ends, otherwise the
    /// cards are dealt again and the clock moves on.
    /// </summary>
    void setChequeaQuienTieneTurno()
    {
        setGlowCartas(false);

        foreach (JugadorBase jb in jugadores)
        {
            if ((jb.getIdPlyr() == tYt.getIDTurnoAtaca() && (descartar == TurnoDescarte.ataque || descartar == TurnoDescarte.retrucaAtaque)) ||
                (jb.getIdPlyr() == tYt.getIDdefiende() && (descartar == TurnoDescarte.defiende || descartar == TurnoDescarte.amagueDefiende || descartar == TurnoDescarte.retrucaDefensa))
                )
            {
                if (jb.getEnManoCount() > 0)
                {
                    if (jb.getEsAI())
                    {
                        // In a retruque, if the extension reports that no retruque is possible now
                        // and the AI finds a card, the method returns before opening jugarCartas
                        // and leaves the state as it was.
                        if (descartar == TurnoDescarte.retrucaDefensa || descartar == TurnoDescarte.retrucaAtaque)
                        {
                            if (!GameStateExtension.instance.CanRetrucateNow())
                            {
                                if (aiPlayer.getCartaAJugar(jb.getIdPlyr(), descartar.ToString(), tYt.getIDTurnoAtaca(), tYt.getIDdefiende(), tYt.getFase(), jb.getTieneAmarilla() || jb.getTieneRoja()))
                                {
                                    return;
                                }
                            }
                        }
                    }

                    SetState(EstadoJuego.jugarCartas);

                    if (OnlineOffline.getID() == jb.getIdPlyr() && (descartar == TurnoDescarte.ataque || descartar == TurnoDescarte.defiende))
                    {
                        if (!comenceTurno)
                        {
                            comenceTurno = true;
                        }

                    }
                    else
                    {
                        comenceTurno = false;
                    }

                    if (descartar == TurnoDescarte.retrucaAtaque || descartar == TurnoDescarte.retrucaDefensa)
                    {
                        if (jb.getEsAI() || jb.AmIThisPlayer())
                        {
                            timerRetruca = Time.time;
                            retrucar = true;
                        }
                    }

                    if (jb.getEsAI())
                    {
                        if (isTutorial)
                        {
                            int f = cTut.getCartaTuto();
                            int opt = cTut.getOptionTuto();
                            mensaje = EstadoJuego.jugarCartas + "," + jb.getIdPlyr() + "," + f + "," + opt;

                            // enviaJuegoAI sends whatever mensaje holds when it runs a second
                            // later, so mensaje must still hold this move at that time.
                            Invoke("enviaJuegoAI", 1f);//Mandar mensaje con Carta tuto!
                        }
                        else
                        {
                            aiPlayer.setLimpiarMano();
                            for (int i = 0; i < jb.getEnManoCount(); i++)
                            {
                                aiPlayer.setCartasEnMano(jb.getCartasEnMano(i));
                            }

							// The AI is given a fresh copy of its hand before choosing. When the
							// debug panel asks for manual AI moves, the choice is parked there
							// instead of being sent.
							if (aiPlayer.getCartaAJugar(jb.getIdPlyr(), descartar.ToString(), tYt.getIDTurnoAtaca(), tYt.getIDdefiende(), tYt.getFase(), jb.getTieneAmarilla() || jb.getTieneRoja()))
                            {
                                if (DebuguerTallera.instance && DebuguerTallera.instance.ShowAIButtons)
                                {
                                    DebuguerTallera.instance.debeJugarIA = true;
                                    DebuguerTallera.instance.mensajeATirarAlElegirCartaIA = EstadoJuego.jugarCartas + "," + jb.getIdPlyr();
                                    DebuguerTallera.instance.boolParaChequearSiDebeTirarRetrucaNow = descartar == TurnoDescarte.retrucaAtaque || descartar == TurnoDescarte.retrucaDefensa;
                                }
                                else
                                {
                                    int f = aiPlayer.getCartaElegida();
                                    int opt = aiPlayer.getOpcionElegida();
                                    mensaje = EstadoJuego.jugarCartas + "," + jb.getIdPlyr() + "," + f + "," + opt;
                                    if (descartar == TurnoDescarte.retrucaAtaque || descartar == TurnoDescarte.retrucaDefensa)
                                    {
                                        GameStateExtension.instance.RetrucaNowIA();
                                    }
                                    Invoke("enviaJuegoAI", 1f);
                                }
                            }
                            else if (resultado.getCartaGanadora() != "Foul" && descartar != TurnoDescarte.retrucaAtaque && descartar != TurnoDescarte.retrucaDefensa && jb.getEnManoCount() > 0)
                            {
                                // If the AI finds no card outside a retruque, and the last winning
                                // card was not Foul, it plays a random card from its hand face
                                // down.
                                int f = jb.getCartasEnMano(UnityEngine.Random.Range(0, jb.getEnManoCount()));
                                int opt = TAPADA;
                                mensaje = EstadoJuego.jugarCartas + "," + jb.getIdPlyr() + "," + f + "," + opt;

                                Invoke("enviaJuegoAI", 1f);
                            }
                        }
                    }
                    else
                    {
                        if (isTutorial)
                        {
                            setCartelTuto();
                        }
                        else
                        {
                            setGlowCartas(true);
                        }
                    }
                }
                else if (jb.getEnManoCount() <= 0)
                {
                    // An empty hand in tiempo 2, tercio 3 marks the last turn of the match.
                    if (tYt.getTiempo() == 2 && tYt.getTercio() == 3) //ultimo turno
                    {
                        //sino va a mandar en cada turno este mensaje.
                        if (!OnlineOffline.isOnline())
                        {
                            if (isTutorial)
                            {
                                if (!habilitarModos.getChequearPrefExiste("OffTerminado"))
                                {
                                    habilitarModos.setEscribirPreferencias("OffTerminado", "ok");

                                }
                            }
                            else if (jugadores[lugarEnList].getTeam() == getEquipoGanador() && OnlineOffline.getNivelH() == OnlineOffline.getJugarNivelH())
                            {
                                // A story win on the highest unlocked level raises the saved level
                                // by one; for example, winning level 3 saves 4. Winning an earlier
                                // level changes nothing.
                                int nivelAct = 0;
                                if (habilitarModos.getChequearPrefExiste("nivelTerminado"))
                                {
                                    Debug.Log("OnlineOffline.getNivelH() para setNivelHistoria.... " + OnlineOffline.getNivelH());
                                    nivelAct = OnlineOffline.getNivelH();
                                }
                                nivelAct++;
                                OnlineOffline.setNivelH(nivelAct);

                                habilitarModos.setEscribirPreferencias("nivelTerminado", nivelAct + string.Empty);
                            }
                        }
                        // The isRFinalActive check keeps the analytics and the final screen from
                        // firing again on every later frame spent in chequearTurno.
                        if (!BarraManager.instance.isRFinalActive)
                        {
                            if (!isTutorial) {
                                if (isFakePlayer) {
                                    OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "PartidaFinalizadaConBot", "Completó exitosamente la partida multiplayer con un Bot", 10);
                                    Widow.Analytics.Analytics.LevelCompleted(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.LevelName, "PartidaFinalizadaConBot"));
                                    PlayerPrefs.SetString("OnlineDone", "Done");
                                } else if (OnlineOffline.IsOnlineNow) {
                                    OnlineOffline.googleAnalytics.LogEvent("Multiplayer", "PartidaFinalizada", "Completó exitosamente la partida multiplayer", 10);
                                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("PartidaFinalizada", 0f);
                                    PlayerPrefs.SetString("OnlineDone", "Done");
                                    int aux_Games = PlayerPrefs.GetInt("OnlineMatches");
                                    aux_Games++;
                                    PlayerPrefs.SetInt("OnlineMatches", aux_Games);
                                    Widow.Analytics.Analytics.LevelCompleted(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.LevelName, "Partida Multiplayer Finalizada"));
                                } else {
                                    OnlineOffline.googleAnalytics.LogEvent("SinglePlayer", "PartidaFinalizada", "Completó exitosamente la partida (nivel): " + OnlineOffline.getJugarNivelH(), 5);
                                    Widow.Analytics.Analytics.LevelCompleted(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.LevelName, "PartidaFinalizada " + OnlineOffline.getJugarNivelH()));
                                }
                            }
                            else {
                                OnlineOffline.googleAnalytics.LogEvent("SinglePlayer", "TutorialFinalizado", "Completó exitosamente el tutorial", 5);
                                Widow.Analytics.Analytics.TutorialCompleted(new Widow.Analytics.AnalyticsBuilder().Add(Widow.Analytics.DataType.LevelName, "Tutorial"));
                            }

                            matchEnded = true;
                            BarraManager.instance.setCartelSeguir(String.Empty);

                            setCartelMensaje(String.Empty);
                            setMostrarExplicacion(String.Empty);

                            BarraManager.instance.setRFinalInfo(OnlineOffline.getScoreA(), OnlineOffline.getScoreB());
                            BarraManager.instance.setRFinalVisible(true, isTutorial);
                        }
                    }
                    else
                    {
                        // A new deal waits until the running cutscene has finished.
                        if (CutscenesHandler.instance.running)
                            return;
                        //Tenía que esperar a que quede vacia la mano uno de los 2 jugadores antes de setear uno nuevo.
                        Debug.Log("                                 no termino el partido");
                        SetState(EstadoJuego.repartirCartas);

                        // The dealing notice is skipped for the halftime deal (tiempo 1, tercio
                        // 3).
                        if (tYt.getTiempo() != 1 || tYt.getTercio() != 3)
                        {
                            setCartelMensaje("repartiendo");
                        }

                        foreach (JugadorBase j in jugadores)
                        {
                            j.setTieneRoja(false);
                            j.setRemoveFullCartasMano();

                            // At halftime, yellow cards are cleared and each normal pile is
                            // rebuilt from every card in the reference deck that is neither
                            // special nor luck. The special piles are not touched here.
                            if (tYt.getTiempo() == 1 && tYt.getTercio() == 3)
                            {
                                j.setTieneAmarilla(false);
                                j.setRemoveFullIntNormales();
                                for (int i = 0; i < mazoReferencia.getLargoDeLista(); i++)
                                {
                                    if (mazoReferencia.getTipoCarta(i) != TipoCarta.isEspecial.ToString() && mazoReferencia.getTipoCarta(i) != TipoCarta.isSuerte.ToString())
                                    {
                                        j.setArmarNormales(mazoReferencia.getIdCarta(i));
                                    }
                                }
                            }
                        }
                        tYt.setNuevoTercioyTiempo();
                    }
                }
            }
        }

        

        // After each check, the extension moves the players: a change of attacking team gives a
        // fresh placement, otherwise players only update their phase.
        if (GameStateExtension.instance)
        {
            waitingForCutsceneToEnd = false;

            EquipoAoB lastEquipo = currentEquipo;
            currentEquipo = QuienTieneTurno();

            if (currentEquipo != lastEquipo)
            {
                GameStateExtension.instance.MakePlayersMoveToRespectivePlace(currentEquipo, GetFaseForCutscenes(), true);
            }
            else
            {
                GameStateExtension.instance.UpdatePlayersInPhaseIfNeeded(GetFaseForCutscenes());
            }   
        }
    }

    /// <summary>
    /// Lets other components queue the current mensaje as an AI move one second later.
    /// </summary>
    public void InvocarEnviaJuegoAI()
    {
        Invoke("enviaJuegoAI", 1f);
    }

    /// <summary>
    /// Debug shortcut on key H. It advances setNuevoTercioyTiempo twice and empties both hands, so
    /// the next chequearTurno finds empty hands and either deals again or ends the match.
    /// </summary>
    public void ForceNuevoTercio()
    {
        tYt.setNuevoTercioyTiempo();
        tYt.setNuevoTercioyTiempo();

        foreach (JugadorBase j in jugadores)
        {
            j.RemoveCartasEnMano();
        }
    }

    /// <summary>
    /// Sends the pending AI move that mensaje holds at this moment.
    /// </summary>
    void enviaJuegoAI()
    {
        Debug.Log("enviaJuegoAI " + mensaje);
        envioMensaje(mensaje, true);
    }

    string tempMSG = string.Empty;

    /// <summary>
    /// Setting the value also appends it to log, which keeps only the five most recent values.
    /// </summary>
    public string TempMsg
    {
        get
        {
            return tempMSG;
        }
        set
        {
            tempMSG = value;
            log.Add(tempMSG);
            if (log.Count > 5)
            {
                log.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Ends the room game when the application quits during an online match.
    /// </summary>
    void OnApplicationQuit()
    {
		Debug.Log("QUIT!");
        if (OnlineOffline.IsOnlineNow)
        {
            RoomWrap.endGame();
        }
    }

    /// <summary>
    /// Applies one played card; after the tag is removed, ls is [playerId, cardId, option], and the
    /// card must be a deck id or TIMEOUT_FOR_CARD_REPLY. This play uses up the player's pending
    /// yellow card or, if there is none, the forced face-down flag. A timeout only counts in a
    /// retruque, from the player who owes the card. A real card applies its effect, updates the
    /// hand and records the play. It then either ends that side's part of the turn or keeps the
    /// same side playing.
    /// </summary>
    void setReciboCartas(List<string> ls)
    {
        LogDebug("setReciboCartas");
        LogLista(ls);
        int cartaRecibida;
        if (ls.Count < 3 || !int.TryParse(ls[1], out cartaRecibida)
            || (cartaRecibida != TIMEOUT_FOR_CARD_REPLY && !esCartaValida(cartaRecibida)))
        {
            return;
        }
        string idJ = ls[0];

        if (isTutorial)
        {
            CartelIndicaciones.instance.mostrarIndicacion(string.Empty);
        }
        else
        {
            setCartelMensaje(string.Empty);
        }
        setGlowCartas(false);


        foreach (JugadorBase j in jugadores)
        {
            if (j.getIdPlyr() == idJ)
            {
                int c = int.Parse(ls[1]);
                // Options arrive either as digits or as OpcionA to OpcionD; getOpcionCartaToInt
                // maps both forms.
                int oC = getOpcionCartaToInt(ls[2]);

                if (j.getTieneAmarilla())
                {
                    j.setTieneAmarilla(false);
                }
                else if (j.getForzarTapada())
                {
                    j.setForzarTapada(false);
                }

                if (c == TIMEOUT_FOR_CARD_REPLY)
                {
                    //No tiro ninguna carta en retruque o ataque y se descarto x el.
                    if ((descartar == TurnoDescarte.retrucaAtaque && j.getIdPlyr() == tYt.getIDTurnoAtaca()) ||
                        (descartar == TurnoDescarte.retrucaDefensa && j.getIdPlyr() == tYt.getIDdefiende()))
                    {
                        turnoDescarte(c, oC);
                        flPosibles.setTurnoDescarte(descartar.ToString());
                        aiPlayer.setTurnoDescarte(descartar.ToString());
                    }
                }
                else
                {
                    string forma1 = mazoReferencia.getForma1(c, oC);
                    string forma2 = mazoReferencia.getForma2(c, oC);
                    string te = mazoReferencia.getTipoCarta(c);
                    int fu = mazoReferencia.getFuerza(c, oC);

                    // The card's attack-form effects land on the current defender: Amarilla gives
                    // a yellow card, Roja a red card, and ArqTiempo forces the next card face
                    // down. Estudioso shows the rival's hand only when the local player is the
                    // attacker, and blocks the AI while it is shown.
                    if (forma1 == FormasJugadas.Amarilla.ToString())
                    {
                        foreach (JugadorBase jugador in jugadores)
                        {
                            if (jugador.getIdPlyr() == tYt.getIDdefiende())
                            {
                                jugador.setTieneAmarilla(true);
                            }
                        }
                    }
                    else if (forma1 == FormasJugadas.Roja.ToString())
                    {
                        foreach (JugadorBase jugador in jugadores)
                        {
                            if (jugador.getIdPlyr() == tYt.getIDdefiende())
                            {
                                jugador.setTieneRoja(true);
                            }
                        }
                    }
                    else if (forma1 == FormasJugadas.ArqTiempo.ToString())
                    {
                        foreach (JugadorBase jugador in jugadores)
                        {
                            if (jugador.getIdPlyr() == tYt.getIDdefiende())
                            {
                                jugador.setForzarTapada(true);
                            }
                        }
                    }
                    else if (forma1 == FormasJugadas.Estudioso.ToString())
                    {
                        foreach (JugadorBase jugador in jugadores)
                        {
                            if (jugador.getIdPlyr() == tYt.getIDTurnoAtaca() && jugador.AmIThisPlayer())
                            {
                                jugaronDT(true);
                                aiPlayer.setbloqueadoXDT(true);
                            }
                        }
                    }

                    // These forms move the play-options logic to phase 4. Other forms set it back
                    // to 0, except while the situation is Simula, when only a Siga does.
                    if (forma1 == FormasJugadas.Bombazo.ToString() || forma1 == FormasJugadas.Simula.ToString() || forma1 == FormasJugadas.ArqAdelantado.ToString() || forma1 == FormasJugadas.ArqAdelantadoP.ToString() || forma1 == FormasJugadas.ArqAdelantadoA.ToString())
                    {
                        flPosibles.setForzarFaseJuego(4);//Siempre en fase 4 si juega esta carta
                        aiPlayer.setForzarFaseJuego(4);
                    }
                    else if (flPosibles.getSituacion() != "Simula" || (flPosibles.getSituacion() == "Simula" && forma1 == "Siga"))
                    {
                        flPosibles.setForzarFaseJuego(0);
                        aiPlayer.setForzarFaseJuego(0);
                    }

                    // An AI story card is taken from the first hand slot and from the AI's story
                    // cards. Any other play removes the matching card from the hand, or swaps it
                    // through setCambio when its form is Cambio.
                    if (aiPlayer.getJugoCartaHistoria() && j.getEsAI())
                    {
                        j.setRemoveCartasMano(j.getCartasEnMano(0));
                        aiPlayer.removeCartasHistoria(c);// la saco de cartas del mazo
                        aiPlayer.resetJugoCartaHistoria();
                    }
                    else
                    {
                        for (int k = 0; k < j.getEnManoCount(); k++)
                        {
                            if (j.getCartasEnMano(k) == c)
                            {
                                if (forma1 != "Cambio")
                                {
                                    j.setRemoveCartasMano(c);
                                }
                                else
                                {
                                    setCambio(c, oC, j, k);
                                }
                            }
                        }
                    }

                    // Attacker side: a card for which getIfEsUltima is true, or any face-down
                    // card, hands the turn on. Anything else keeps the attacker playing, and an
                    // Amague hides the next attacking card until the defender answers.
                    if (tYt.IsJugadorAttacking(j))
                    {
                        if (descartar == TurnoDescarte.ataque)
                        {
                            setUbicarJugadores(false);
                        }

                        if (!amagando)
                        {
                            BarraManager.instance.setCartaJugada(j.getTeam(), tYt.IsJugadorAttacking(j), forma1, forma2, te, j.getTeam(), fu, fu, c, mazoReferencia.getSpriteSheet(c));
                            BarraManager.instance.mostrarCJugada(j.getTeam(), true);
                        }
                        else
                        {
                            // During a feint the real card is stored and shown as Tapada; the
                            // defender's answer reveals it.
                            jugadaOculta = c;
                            opcionOculta = oC;
                            BarraManager.instance.setCartaJugada(j.getTeam(), tYt.IsJugadorAttacking(j), "Tapada", "Tapada", te, j.getTeam(), fu, fu, c, mazoReferencia.getSpriteSheet(c));
                            BarraManager.instance.mostrarCJugada(j.getTeam(), true);
                        }

                        resultado.setReciboDeAtacante(forma1, fu, te, c, j.getTeam());

                        if ((mazoReferencia.getIfEsUltima(c)) || oC == TAPADA)
                        {
                            aiPlayer.setFuerzaJugadaAtacante(resultado.getFuerzaAtaque());
                            if (!amagando)
                            {
                                flPosibles.setSituacionActual(forma1);
                                aiPlayer.setSituacionActual(forma1);
                            }
                            turnoDescarte(c, oC);
                        }
                        else
                        {
                            if (forma1 == FormasJugadas.Amague.ToString())
                            {
                                amagando = true;
                            }

                            flPosibles.setSituacionActual(forma1);
                            aiPlayer.setSituacionActual(forma1);

                            SetState(EstadoJuego.cartelTuto);
                        }

                        flPosibles.setTurnoDescarte(descartar.ToString());
                        aiPlayer.setTurnoDescarte(descartar.ToString());
                    }
                    else if (tYt.IsJugadorDefending(j))
                    {
                        // The defender side uses the defence form, forma2, and a pending feint is
                        // revealed from the stored card. While the defender keeps playing,
                        // Presion, PresionP, DefTiempista and Cambio leave the AI situation
                        // unchanged, and a Cambio never changes it.
                        BarraManager.instance.setCartaJugada(j.getTeam(), tYt.IsJugadorAttacking(j), forma1, forma2, te, j.getTeam(), fu, fu, c, mazoReferencia.getSpriteSheet(c));
                        resultado.setReciboDeDefensa(forma2, fu, te, c, j.getTeam());

                        if (amagando)
                        {
                            foreach (JugadorBase jugador in jugadores)
                            {
                                if (jugador.getIdPlyr() == tYt.getIDTurnoAtaca())
                                {
                                    BarraManager.instance.setCartaJugada(jugador.getTeam(), tYt.IsJugadorAttacking(jugador), mazoReferencia.getForma1(jugadaOculta, opcionOculta), mazoReferencia.getForma2(jugadaOculta, opcionOculta), mazoReferencia.getTipoCarta(jugadaOculta), jugador.getTeam(), mazoReferencia.getFuerza(jugadaOculta, opcionOculta), mazoReferencia.getFuerza(jugadaOculta, opcionOculta), jugadaOculta, mazoReferencia.getSpriteSheet(jugadaOculta));
                                    amagando = false;
                                }
                            }
                        }

                        BarraManager.instance.mostrarCJugada(j.getTeam(), true);

                        if ((mazoReferencia.getIfEsUltima(c)) || oC == TAPADA)
                        {
                            if (forma2 != "Cambio")
                            {
                                flPosibles.setSituacionActual(forma2);
                                aiPlayer.setSituacionActual(forma2);
                            }
                            turnoDescarte(c, oC);
                        }
                        else
                        {
                            if (forma2 != "Presion" && forma2 != "PresionP" && forma2 != "DefTiempista" && forma2 != "Cambio")
                            {
                                flPosibles.setSituacionActual(forma2);
                                aiPlayer.setSituacionActual(forma2);
                            }
                            SetState(EstadoJuego.cartelTuto);
                        }

                        flPosibles.setTurnoDescarte(descartar.ToString());
                        aiPlayer.setTurnoDescarte(descartar.ToString());
                    }
                }
            }

            BarraManager.instance.setCartasRestantes(j.getTeam(), j.getEnManoCount());
        }

        // Starts above any real hand size so that the loop finds the smallest hand.
        tiempoXCartas = 100;
        foreach (JugadorBase j in jugadores)
        {
            if (j.getEnManoCount() < tiempoXCartas)
            {
                tiempoXCartas = j.getEnManoCount();
            }

            if (j.getIdPlyr() == tYt.getIDTurnoAtaca())
            {
                BarraManager.instance.setFuerzaPentagono(j.getTeam(), resultado.getFuerzaEspecialAtaque());
            }
            else
            {
                BarraManager.instance.setFuerzaPentagono(j.getTeam(), resultado.getFuerzaEspecialDefensa());
            }
        }

        BarraManager.instance.setActualizaReloj(tYt.getTercio(), tYt.getTiempo(), tiempoXCartas);
    }

    /// <summary>
    /// For a Cambio card, asks the player for the replacement id through setCambioCartasMano. For
    /// the local player, it redraws carousel slot i with the new card, so the slot is reused rather
    /// than removed.
    /// </summary>
    private void setCambio(int jugada, int opcion, JugadorBase jb, int i)
    {
        if (mazoReferencia.getForma1(jugada, opcion) == FormasJugadas.Cambio.ToString())
        {
            jugada = jb.setCambioCartasMano(jugada);
            if (jb.AmIThisPlayer())
            {
                Carrousel.instance.setMisCartasEnMano(i, mazoReferencia.getForma1(jugada, 0), mazoReferencia.getForma2(jugada, 1), mazoReferencia.getTipoCarta(jugada), jb.getTeam(), mazoReferencia.getFuerza(jugada, 0), mazoReferencia.getFuerza(jugada, 1), jugada, mazoReferencia.getSpriteSheet(jugada), (jb.getIdPlyr() == tYt.getIDTurnoAtaca()));
            }
        }
    }

    /// <summary>
    /// Online, polls for the rival's card during every play sub-turn; resultado and nadie are not
    /// polled.
    /// </summary>
    void setChequeaCartaJugada()
    {
        if(OnlineOffline.isOnline())
        {
            if (descartar == TurnoDescarte.ataque || descartar == TurnoDescarte.amagueDefiende || descartar == TurnoDescarte.defiende || descartar == TurnoDescarte.retrucaAtaque || descartar == TurnoDescarte.retrucaDefensa)
            {
                chequearMensajes();
            }
        }
    }

    /// <summary>
    /// Moves descartar one step. From ataque, an Amague leads to amagueDefiende, a Simula to
    /// retrucaDefensa, and anything else to defiende; amagueDefiende returns to ataque. From
    /// defiende, an Intercepta, Offside or Foul win opens retrucaAtaque, but a tutorial Intercepta
    /// goes straight to the result, as does every other case. retrucaAtaque ends in the result
    /// after a Siga attack, a timeout or a FoulRapido; otherwise retrucaDefensa follows.
    /// retrucaDefensa always ends in the result, and resultado starts a new attack.
    /// </summary>
    void turnoDescarte(int jugada, int opcion)
    {
        LogDebug("turnoDescarte: " + jugada + ", " + opcion + " | decartar: " + descartar + ", " + estado, "TurnoDescarteCall");
        dedo.setSueltaTodasCartas();
        if (descartar == TurnoDescarte.ataque)
        {
            resolvioEnRetruque = false;

            if (mazoReferencia.getForma1(jugada, opcion) == FormasJugadas.Amague.ToString())
            {
                SetTurnoDescarte(TurnoDescarte.amagueDefiende);
            }
            else if (mazoReferencia.getForma1(jugada, opcion) == FormasJugadas.Simula.ToString())
            {
                if (GameStateExtension.instance)
                {
                    GameStateExtension.instance.Simula();
                }

                SetTurnoDescarte(TurnoDescarte.retrucaDefensa);
            }
            else
            {
                SetTurnoDescarte(TurnoDescarte.defiende);
            }

            SetState(EstadoJuego.cartelTuto);
        }
        else if (descartar == TurnoDescarte.amagueDefiende)
        {
            SetTurnoDescarte(TurnoDescarte.ataque);
            SetState(EstadoJuego.cartelTuto);
        }
        else if (descartar == TurnoDescarte.defiende)
        {
            BarraManager.instance.setTurnoEquipo(String.Empty);

            string cartaGanadora = resultado.getCartaGanadora();

            if (cartaGanadora == FormasJugadas.Intercepta.ToString() || cartaGanadora == FormasJugadas.Offside.ToString() || cartaGanadora == "Foul")
            {
                if (isTutorial && cartaGanadora == FormasJugadas.Intercepta.ToString())
                {
                    SetTurnoDescarte(TurnoDescarte.resultado);
                    SetState(EstadoJuego.resultado);
                }
                else
                {
                    SetTurnoDescarte(TurnoDescarte.retrucaAtaque);
                    flPosibles.setSituacionActual(cartaGanadora);
                    aiPlayer.setSituacionActual(cartaGanadora);

                    SetState(EstadoJuego.cartelTuto);
                }
            }
            else
            {
                SetTurnoDescarte(TurnoDescarte.resultado);
                SetState(EstadoJuego.resultado);
            }

            if (cartaGanadora != "Suerte")
            {
                currentEquipo = QuienTieneTurno();
                charSelect.setjugadoresAnim(cartaGanadora);
                charSelect.setCombatir();
            }

            if (GameStateExtension.instance)
            {
                bool isSecondHalfAndNotFinalPhase = ((currentEquipo == EquipoAoB.EquipoB && tYt.getTiempo() == 1) || (currentEquipo == EquipoAoB.EquipoA && tYt.getTiempo() == 2));
                GameStateExtension.instance.LaunchCutscene(GetFaseForCutscenes(), currentEquipo, resultado, isSecondHalfAndNotFinalPhase);
            }
        }
        else if (descartar == TurnoDescarte.retrucaAtaque)
        {
            Debug.Log("04 ***************************************************************************");
            resolvioEnRetruque = true;
            if (resultado.getEspecialAtaque() == FormasJugadas.Siga.ToString() || jugada == TIMEOUT_FOR_CARD_REPLY || mazoReferencia.getForma1(jugada, opcion) == FormasJugadas.FoulRapido.ToString())
            {
                SetTurnoDescarte(TurnoDescarte.resultado);
                SetState(EstadoJuego.resultado);
            }
            else
            {
                GameStateExtension.instance.ShowRetrucaNow();
                SetTurnoDescarte(TurnoDescarte.retrucaDefensa);
                SetState(EstadoJuego.cartelTuto);
            }

            // CancelWaiting clears waitingForCutsceneToEnd one second later.
            Invoke("CancelWaiting", 1);
        }
        else if (descartar == TurnoDescarte.retrucaDefensa)
        {
            Debug.Log("05 *****************************************************************************");
            resolvioEnRetruque = true;
            SetTurnoDescarte(TurnoDescarte.resultado);
            SetState(EstadoJuego.resultado);

            Invoke("CancelWaiting", 1);
        }
        else if (descartar == TurnoDescarte.resultado)
        {
            Debug.Log("06");
            SetTurnoDescarte(TurnoDescarte.ataque);
            resultado.ResetHand();
        }
    }

    public void CancelWaiting()
    {
        waitingForCutsceneToEnd = false;
    }

    /// <summary>
    /// Turns the settled turn into phase changes. If the attack wins, a special card advances by
    /// its getAvanzaFases value (a Siga uses the played card unless that was PASE_O_GAMBETA), and
    /// Simula past phase 3 is a penalty. Tiro scores after one second, and FairPlay resets to phase
    /// 1. Foul resets at phase 1 or 2 and is a penalty at phase 4 or more. Any other win adds one
    /// phase. If the defence wins, Foul works the same way, Suerte changes nothing, and anything
    /// else hands possession over.
    /// </summary>
    void setResultado()
    {
        LogDebug("SET RESULTADO");
        int fasesASumar = 0;

        bool esTirada = false;


        if (resultado.getIfGanaAtaque())
        {
            if (resultado.getCartaGanadora() != "Tapada" && mazoReferencia.getTipoCarta(resultado.getIdGanadora()) == TipoCarta.isEspecial.ToString())
            {
                if (resultado.getCartaGanadora() == FormasJugadas.Siga.ToString())
                {
                    if (resultado.getIdJugada() != ResultadoCartas.PASE_O_GAMBETA)
                    {
                        fasesASumar = mazoReferencia.getAvanzaFases(resultado.getIdJugada());
                    }
                    else
                    {
                        fasesASumar = mazoReferencia.getAvanzaFases(resultado.getIdGanadora());
                    }

                }
                else if (resultado.getCartaGanadora() == "Simula" && tYt.getFase() > 3)
                {
                    fasesASumar = 0;
                    esTirada = true;
                }
                else if (resultado.getCartaGanadora() == FormasJugadas.FairPlay.ToString())
                {
                    tYt.setResetFaseAUno();
                    separador = true;
                    fasesASumar = 0;
                }
                else
                {
                    fasesASumar = mazoReferencia.getAvanzaFases(resultado.getIdGanadora());
                }
            }
            else if (resultado.getCartaGanadora() == "Tiro")
            {
                Debug.Log("Gol01");
                StartCoroutine(SetScoreBoard());

                papelitosCancha.setCantidadPapelitos(3 * 10);
                fasesASumar = 0;
                separador = true;

                flPosibles.setForzarFaseJuego(0);
                aiPlayer.setForzarFaseJuego(0);
            }
            else if (resultado.getCartaGanadora() == "Foul")
            {
                
                if (tYt.getFase() <= 2)
                {
                    tYt.setResetFaseAUno();
                    separador = true;

                    fasesASumar = 0;
                }
                else
                {
                    fasesASumar = 0;

                    if (tYt.getFase() > 3)
                    {
                        esTirada = true;
                    }
                }

            }
            else if (resultado.getCartaGanadora() == FormasJugadas.FairPlay.ToString())
            {
                tYt.setResetFaseAUno();
                separador = true;
                fasesASumar = 0;

                //suma ninguna
            }
            else
            {
                fasesASumar = 1;
            }

            tYt.setSumaFase(fasesASumar);


        }
        else //Gana Defensa
        {
            separador = true;

            if (resultado.getCartaGanadora() != "Suerte")
            {
                //Tiempista y presion de defensa yo hago el cambio de puntero
                if (resultado.getCartaGanadora() == "Foul")
                {
                    if (tYt.getFase() <= 2)
                    {
                        tYt.setResetFaseAUno();
                        separador = true;

                        fasesASumar = 0;
                    }
                    else
                    {
                        fasesASumar = 0;

                        if (tYt.getFase() > 3)
                        {
                            esTirada = true;
                        }

                    }
                }
                else
                {
                    Debug.Log("ACAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
                    tYt.setProximoTurno();
                    tYt.setResetFaseAUno(); //kick off siempre en 1.
                    separador = true;
                }
            }
        }

        // Gaining two or more phases at once places the players instantly after the cutscene
        // instead of moving them.
        if (fasesASumar > 1)
        {
            separador = true;
            MakeInstantPositionSet = true;
        }

        // A normal result shows the result notice, and since descartar is resultado here,
        // turnoDescarte resets it to ataque. A Suerte win or a penalty opens the luck cards
        // instead, through mostrarSuerte, or goes to cartelTuto in the tutorial.
        if (resultado.getCartaGanadora() != "Suerte" && !esTirada)// SUERTE
        {
            if (resolvioEnRetruque && !separador)
            {
                charSelect.setJugadorConPelota(resultado.getEquipoGanador());
                charSelect.setjugadoresAnim("Corre");
                charSelect.setAvanzar(jugadores[tYt.getTurno()].getTeam(), tYt.getFase());
            }

            Debug.Log("ACAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA TAMBIEN");
            SetState(EstadoJuego.cartelResultado);

            flPosibles.setSituacionActual(resultado.getCartaGanadora());//Va a resultado y ya mando la carta que se ha ganado en el turno!
            aiPlayer.setSituacionActual(resultado.getCartaGanadora());

            turnoDescarte(-10, TAPADA);
        }
        else if (isTutorial)
        {
            SetState(EstadoJuego.cartelTuto);
        }
        else
        {
            SetState(EstadoJuego.mostrarSuerte);
        }

        // The result waits for its cutscene except after a tutorial Siga, which leaves the flag as
        // it was. A penalty then clears the flag again and starts the penalty kick.
        if (isTutorial)
        {
            if (resultado.getCartaGanadora() != "Siga" && resultado.getCartaGanadora() != "Suerte")
            {
                waitingForCutsceneToEnd = true;
            }
        }
        else
        {
            waitingForCutsceneToEnd = true;
        }
        if (!(isTutorial && resultado.getCartaGanadora() == "Siga"))
        {
            waitingForCutsceneToEnd = true;
        }
        
        // CASE ESPECIAL : tirada de penal.
        if (esTirada)
        {
            waitingForCutsceneToEnd = false;

            ResultadoGlow.instance.setResultadoGlow("Penal");
            GameStateExtension.instance.PateaPenal();
            resultado.ResetGanadoraForGlow();
            resultado.ResetHand();
        }

        LogDebug("WAINTING FOR CUTSCENE TO END " + waitingForCutsceneToEnd);
    }

    /// <summary>
    /// One second after a Tiro win, credits the goal to the team of the player at tYt.getTurno(),
    /// then gives the ball to the other side at phase 1.
    /// </summary>
    IEnumerator SetScoreBoard()
    {
        yield return new WaitForSeconds(1);
        setSumaGoles(jugadores[tYt.getTurno()].getTeam());
        tYt.setProximoTurno();
        tYt.setResetFaseAUno();
    }

    /// <summary>
    /// Leaves cartelResultado for esperaAReanudar so Update calls this only once, shows the winning
    /// glow, and runs setSacarCartas on the next Invoke tick.
    /// </summary>
    public void setMostrarCartelResultado()
    {
        SetState(EstadoJuego.esperaAReanudar);
        ResultadoGlow.instance.setResultadoGlow(resultado.getGanadoraForGlow());

        Invoke("setSacarCartas", 0);
    }

    /// <summary>
    /// Colours the glow for the winning team and shows the winning card, except for goal cards and
    /// for a Foul past phase 4.
    /// </summary>
    public void MostrarCartelGlowQueGira()
    {
        Debug.LogError("MostrarCartelGlowQueGira");
        ResultadoGlow.instance.setColorParticula(resultado.getEquipoGanador());

        if (resultado.getGanadoraForGlow() == "Foul" && tYt.getFase() > 4)
        {

        }
        else
        {
            if (resultado.getGanadoraForGlow() != "Tiro" && resultado.getGanadoraForGlow() != "Gol")
            {
                ResultadoGlow.instance.setResultadoGlow(resultado.getGanadoraForGlow());
            }
        }
    }

    void disparaSoundParticulas()
    {
        sonidoOnOff.setSonidos("stars", true);
    }

    /// <summary>
    /// Passes the last winning card to the options logic and the AI, and plays the goal effect for
    /// Tiro or Gol. It then schedules setReiniciarTurnos: 6 seconds after a shot, goal or save, in
    /// the tutorial, or after a winning AI attack other than Foul; 1.2 seconds otherwise.
    /// </summary>
    void setSacarCartas()
    {
        flPosibles.setUltimaGanadora(resultado.getUltimaGanadora());//Va a resultado y ya mando la carta que se ha ganado en el turno!
        aiPlayer.setUltimaGanadora(resultado.getUltimaGanadora());

        if (resultado.getCartaGanadora() == "Tiro" || resultado.getCartaGanadora() == "Gol")
        {
            Debug.LogError("Llamar a Tomas, no borrar consola!!!");
            ResultadoGlow.instance.setResultadoGlow("Tiro");
            sonidoOnOff.setSonidos("Gol", true);
        }
        bool isAIturn = false;
        foreach (JugadorBase jb in jugadores)
        {
            if (jb.getIdPlyr() == tYt.getIDTurnoAtaca() && jb.getEsAI())
            {
                isAIturn = true;
            }
        }


        if (resultado.getCartaGanadora() == "Tiro" || resultado.getCartaGanadora() == "Gol" || resultado.getCartaGanadora() == "Atajada")
        {
            Debug.Log("Invoke(setReiniciarTurnos, 6);");
            Invoke("setReiniciarTurnos", 6);
            Debug.Log("Gol03");
        }
        else if (isTutorial)
        {
            Invoke("setReiniciarTurnos", 6);
            Debug.Log("Invoke(setReiniciarTurnos, 6);");
        }
        else if (isAIturn && resultado.getIfGanaAtaque() && resultado.getCartaGanadora() != "Foul")
        {
            Invoke("setReiniciarTurnos", 6);
            Debug.Log("Invoke(setReiniciarTurnos, 6);");
        }
        else
        {
            Invoke("setReiniciarTurnos", 1.2f);
            Debug.Log("Invoke(setReiniciarTurnos, 1.2f);");
        }
    }

    public void setTerminoTuto()
    {
        abrirCartelExplicaTuto();

        BarraManager.instance.setRFinalInfo(OnlineOffline.getScoreA(), OnlineOffline.getScoreB());
        BarraManager.instance.setRFinalVisible(true, isTutorial);
    }

    /// <summary>
    /// Clears the table after a result: shows the winner, hides both played cards and the glow,
    /// resets the camera and the strength pentagons, unlocks animations, and returns to cartelTuto
    /// with the play record reset.
    /// </summary>
    void setReiniciarTurnos()
    {
        BarraManager.instance.setMuestraGanadora(jugadores[tYt.getTurno()].getTeam());

        BarraManager.instance.mostrarCJugada(EquipoAoB.EquipoA.ToString(), false);
        BarraManager.instance.mostrarCJugada(EquipoAoB.EquipoB.ToString(), false);

        ResultadoGlow.instance.setResultadoGlow(String.Empty);

        charSelect.setCamaraAPosBase();

        foreach (JugadorBase j in jugadores)
        {
            BarraManager.instance.setFuerzaPentagono(j.getTeam(), 0);
        }

        charSelect.setDesbloquearAnimaciones();
        SetState(EstadoJuego.cartelTuto);
        resultado.setResetJugadas();
    }

    /// <summary>
    /// Shows each player's card status, with red taking priority over yellow, and the team that
    /// must play. For the attacker it also shows the phase and sets the confetti colour and an
    /// amount of twice the phase, for example 8 at phase 4.
    /// </summary>
    void setHUDFaseYTurno()
    {
        foreach (JugadorBase j in jugadores)
        {
            if (j.getTieneRoja())
            {
                BarraManager.instance.setTarjetas(j.getTeam(), FormasJugadas.Roja.ToString());
            }
            else if (j.getTieneAmarilla())
            {
                BarraManager.instance.setTarjetas(j.getTeam(), FormasJugadas.Amarilla.ToString());
            }
            else
            {
                BarraManager.instance.setTarjetas(j.getTeam(), String.Empty);
            }

            if ((j.getIdPlyr() == tYt.getIDTurnoAtaca() && descartar == TurnoDescarte.ataque) ||
                (j.getIdPlyr() == tYt.getIDdefiende() && (descartar == TurnoDescarte.defiende || descartar == TurnoDescarte.amagueDefiende)))
            {
                BarraManager.instance.setTurnoEquipo(j.getTeam());

                if (j.getIdPlyr() == tYt.getIDTurnoAtaca())
                {
                    BarraManager.instance.setActualizarFase(j.getTeam(), tYt.getFase());
                    //Para enviar a la particula que cantidad de confetti enviar...
                    papelitosCancha.setColorPapelitos(j.getTeam());
                    papelitosCancha.setCantidadPapelitos(tYt.getFase() * 2);

                }
            }
        }
    }

    /// <summary>
    /// Except at tutorial step 15, waits until the cutscene extension allows luck cards. It then
    /// moves to recibirSuerte and starts mensaje as "recibirSuerte,&lt;attackerId&gt;,". A local
    /// attacker then picks a card in the carousel, and an AI attacker gets setRandomSuerte, which
    /// appends the card id and sends the message.
    /// </summary>
    void setMostrarCartasSuerte()
    {
        if (cTut.getExplTutorial() != 15 && GameStateExtension.instance != null && !GameStateExtension.instance.AvailableToShowLuckCards())
        {
            return;
        }

        if(OnlineOffline.isOnline())
        {
            chequearMensajes();
        }

        SetState(EstadoJuego.recibirSuerte);

        foreach (JugadorBase j in jugadores)
        {
            if (j.getIdPlyr() == tYt.getIDTurnoAtaca())
            {
                Debug.Log("setMostrarCartasSuerte 3");

                mensaje = EstadoJuego.recibirSuerte + "," + j.getIdPlyr() + ",";

                if (j.AmIThisPlayer() && !j.getEsAI())
                {
                    Carrousel.instance.setCartasSuerteEnabled(j.getSuerteCount());
                }
                else if (j.getEsAI())
                {
                    setRandomSuerte();
                }
            }
        }
    }

    /// <summary>
    /// Completes the mensaje prefix built in setMostrarCartasSuerte with a random luck card of the
    /// attacker, or with the card whose form matches the debug feeder's forced value. If no
    /// attacker is found, it sends 0.
    /// </summary>
    public void setRandomSuerte()
    {
        int suerte = 0;
        foreach (JugadorBase j in jugadores)
        {
            if (j.getIdPlyr() == tYt.getIDTurnoAtaca())
            {
                if (DebugDataFeeder.instance && DebugDataFeeder.instance.UseDebugForzarSuerte)
                {
                    List<int> ids = j.getSuerteCardsIDs();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        Debug.Log("_____ " + mazoReferencia.getForma1(ids[i], 0) + " | " + DebugDataFeeder.instance.DebugForzarSuerte.ToString());
                        if (mazoReferencia.getForma1(ids[i], 0) == DebugDataFeeder.instance.DebugForzarSuerte.ToString())
                        {
                            suerte = j.getSuerteId(i);
                        }
                    }
                    Debug.Log("nueva suerte " + suerte);
                }
                else
                {
                    suerte = j.getSuerteId(UnityEngine.Random.Range(0, j.getSuerteCount()));
                }

            }
        }

        mensaje += suerte;
        envioMensaje(mensaje, true);
    }

    /// <summary>
    /// Online, polls for the attacker's luck card.
    /// </summary>
    void setEsperandoSuerte()
    {
        if(OnlineOffline.isOnline())
        {
            chequearMensajes();
        }
    }

    /// <summary>
    /// After the tag is removed, ls is [attackerId, luckCardId]. Outside the tutorial the id must
    /// be valid, and in the tutorial the result is always Gol. It plays the sound, shows the card
    /// after 2 seconds, updates the situation, and applies the outcome 5 seconds later through
    /// animacionesTrasSuerte; the cutscene receives the form and resumes.
    /// </summary>
    void setRecibirSuerte(List<string> ls)
    {
        if (ls.Count < 1)
        {
            return;
        }
        if (!isTutorial)
        {
            int suerteRecibida;
            if (ls.Count < 2 || !int.TryParse(ls[1], out suerteRecibida) || !esCartaValida(suerteRecibida))
            {
                return;
            }
        }

        String forma = String.Empty;

        foreach (JugadorBase j in jugadores)
        {
            if (j.getIdPlyr() == ls[0])
            {
                ls.RemoveAt(0);

                if (isTutorial)
                {
                    forma = "Gol";
                    sonidoOnOff.setSonidos("Gol", true);

                    Debug.Log("Gol04");
                }
                else
                {
                    forma = mazoReferencia.getForma1(int.Parse(ls[0]), 0);
                    sonidoOnOff.setSonidos(forma, true);
                }

                Debug.Log("SUERTE " + forma);

                StartCoroutine(ShowCartaSuerteOnScreen(forma));

                flPosibles.setSituacionActual(forma);
                aiPlayer.setSituacionActual(forma);

                StartCoroutine(animacionesTrasSuerte(forma, j));
            }
        }

        if (GameStateExtension.instance)
        {
            GameStateExtension.instance.SendParticularInfoToCutscene(forma);
            GameStateExtension.instance.ResumeCutscene();
        }

        Carrousel.instance.setCartasSuerteUnable();
    }

    IEnumerator ShowCartaSuerteOnScreen(string jugada)
    {
        yield return new WaitForSeconds(2f);
        cs.setTexturaForma(jugada, TipoCarta.isSuerte.ToString());
    }

    /// <summary>
    /// Returns an empty string when the score is tied, so a draw never matches the local player's
    /// team.
    /// </summary>
    string getEquipoGanador()
    {
        String r = String.Empty;

        if (OnlineOffline.getScoreA() > OnlineOffline.getScoreB())
        {
            r = EquipoAoB.EquipoA.ToString();
        }
        else if (OnlineOffline.getScoreB() > OnlineOffline.getScoreA())
        {
            r = EquipoAoB.EquipoB.ToString();
        }

        return r;
    }

    /// <summary>
    /// Any team name other than EquipoA scores for EquipoB.
    /// </summary>
    void setSumaGoles(string t)
    {
        Debug.Log("Gol06");
        if (t == EquipoAoB.EquipoA.ToString())
        {
            OnlineOffline.setScore(OnlineOffline.getScoreA() + 1, OnlineOffline.getScoreB());
        }
        else
        {
            OnlineOffline.setScore(OnlineOffline.getScoreA(), OnlineOffline.getScoreB() + 1);
        }

        BarraManager.instance.setActualizarScore(OnlineOffline.getScoreA(), OnlineOffline.getScoreB());
    }

    /// <comentario1> Si es para enviar, lo numero, lo guardo para sincronizar si es mio y lo proceso localmente con reciboMensaje(); si estoy online tambien lo mando por AppWarp. <comentario1/>
    public void envioMensaje(string msj, bool enviar)
    {
        // The count is raised before local processing: each game message raises it once here, and
        // reciboMensaje skips its own increment for this player's id. Example: "jugarCartas,A,5,0"
        // sent by A raises the count to n+1 and buffers "FraseSincro,A,n+1,jugarCartas,A,5,0".
        if (enviar)
        {
            List<string> listaStringArr = UtilsWidow.getList(msj, ',');

            if (listaStringArr.Count > 0)
            {
                if (listaStringArr[0] != "alServer" && listaStringArr[0] != "NumeroSincro" && listaStringArr[0] != "FraseSincro")
                {
                    sinc.setMensajeNumero();

                    if (listaStringArr[1] == OnlineOffline.getID())
                    {
                        sinc.setSincroMensajes("FraseSincro" + "," + OnlineOffline.getID() + "," + sinc.getMensajeNumero() + "," + msj);
                    }
                }
                this.reciboMensaje(listaStringArr);

            }
        }

        // Online, the raw text is also sent to the room, even when enviar is false.
        if(OnlineOffline.isOnline())
        {
            RoomMenu.sendMsj(msj);
        }
        
    }

    /// <comentario1> Cuando el mensaje llega, en Update chequearMensajes() lo toma desde AppWarp y llama a reciboMensaje() que es donde decido que void() llamar basado en el indice0 de cada lista de mensajes. </comentario1>
    /// <comentario2> (At Update) chequearMensajes() <- (desde appWarp) reciboMensaje() -> void(); </comentario2>
    public void reciboMensaje(List<string> jArr)
    {
        // Removes the tag and dispatches on it. A message with nothing after the tag is ignored,
        // and an unknown tag does nothing.
        if (jArr.Count > 0)
        {
            String primerNum = jArr[0];
            jArr.RemoveAt(0);

            if (jArr.Count == 0)
            {
                return;
            }

            // Messages from the peer raise the count here; this player's own messages were already
            // counted in envioMensaje.
            if (primerNum != "alServer" && primerNum != "NumeroSincro" && primerNum != "FraseSincro")
            {
                if (jArr[0] != OnlineOffline.getID())
                {
                    sinc.setMensajeNumero();
                }
            }

            switch (primerNum)
            {
                case "FraseSincro":
                    {
                        setFraseSincro(jArr);
                    }
                    break;
                case "alServer":
                    {
                        setRegistradosEnRoom(jArr);
                    }
                    break;
                case "envioInfoPlyr":
                    {
                        setReciboInfoJugadores(jArr);
                    }
                    break;
                case "envioMazoPlyr":
                    {
                        setReciboMazoJugadores(jArr);
                    }
                    break;
                case "repartirCartas":
                    {
                        setReciboManosJugadores(jArr);
                    }
                    break;
                case "jugarCartas":
                    {
                        setReciboCartas(jArr);
                    }
                    break;
                case "recibirSuerte":
                    {
                        setRecibirSuerte(jArr);
                    }
                    break;
                case "recibieronAmbos":
                    {
                        setJugadoresRecibieronOK(jArr[0]);
                    }
                    break;
                case "NumeroSincro":
                    {
                        getNumeroSincro(jArr);
                    }
                    break;
            }

            
        }
    }

    /// <summary>
    /// Needs recibieronAmbos from two different ids. The first id is stored and a repeat of it is
    /// ignored; a different id clears the list and moves a setup wait on to its next step.
    /// </summary>
    void setJugadoresRecibieronOK(string idOK)
    {
        if (ok.Count == 0)
        {
            ok.Add(idOK);
        }
        else if (ok[0] != idOK)
        {
            ok.Clear();

            switch (estado)
            {
                case EstadoJuego.envioInfoPlyr:
                    {
                        SetState(EstadoJuego.armarMesa);
                    }
                    break;
                case EstadoJuego.recibirJugadores:
                    {
                        SetState(EstadoJuego.armarMesa);
                    }
                    break;
                case EstadoJuego.recibirMazos:
                    {
                        SetState(EstadoJuego.repartirCartas);
                    }
                    break;
                case EstadoJuego.recibirCartas:
                    {
                        SetState(EstadoJuego.primerTurno);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Called when the local player plays a card. It plays the swipe sound, removes the card's glow
    /// and advances the tutorial script. The carousel slot is removed unless the chosen form is
    /// Cambio, whose slot setCambio refills.
    /// </summary>
    public void setQuitarDeCarrousel(string n, string cardN, string opN)
    {
        int c = int.Parse(cardN);
        int optCi = getOpcionCartaToInt(opN);

        Debug.Log("GameState.setQuitarDeCarrousel()");

        AudioManager.instance.PlaySfx("Swipe");
        Carrousel.instance.setCartaGlow(c, false);
        
        if (getIfTuto())
        {
            cTut.setSiguienteCartaAJugar();
        }


        if (mazoReferencia.getForma1(c, optCi) != "Cambio")
        {
            Carrousel.instance.setRemovePosCarta(n);
        }
    }

    /// <summary>
    /// Turns the local player's chosen card into
    /// "jugarCartas,&lt;myId&gt;,&lt;card&gt;,&lt;option&gt;" and sends it; envioMensaje also
    /// applies it locally through setReciboCartas.
    /// </summary>
    public void reciboMiCarta(string jugada, string opcion)
    {
        Debug.Log("---------------------------------------reciboMiCarta jugada: " + jugada );

        mensaje = EstadoJuego.jugarCartas + "," + OnlineOffline.getID() + "," + jugada + "," + opcion;
        dedo.setResetJugada();
        envioMensaje(mensaje, true);
    }

    /// <summary>
    /// Maps "0" to "3" and OpcionA to OpcionD onto option indexes 0 to 3; any other text gives 0.
    /// Index 3 is TAPADA.
    /// </summary>
    int getOpcionCartaToInt(string op)
    {
        int r = 0;
        switch (op)
        {
            case "0":
                r = 0;
                break;
            case "OpcionA":
                r = 0;
                break;
            case "1":
                r = 1;
                break;
            case "OpcionB":
                r = 1;
                break;
            case "2":
                r = 2;
                break;
            case "OpcionC":
                r = 2;
                break;
            case "3":
                r = 3;
                break;
            case "OpcionD":
                r = 3;
                break;
        }

        return r;
    }

    /// <summary>
    /// Returns the flag last set by getIfFlechaJugable.
    /// </summary>
    public bool getIfColliderFlechaJugable()
    {
        return flechaCollider;
    }

    /// <summary>
    /// Decides whether the local player may play this card with this option. A carded or forced
    /// player may only play face down. Otherwise flPosibles checks the attacker on the attack form
    /// and the defender on the defence form, and option 1 of a special card is never allowed.
    /// Nothing is playable outside jugarCartas. In the tutorial flechaCollider is set only for the
    /// scripted card and option; elsewhere it copies the result.
    /// </summary>
    public bool getIfFlechaJugable(int jugada, int opcion)
    {
        bool r = false;

        flechaCollider = false;

        if (getIfTuto())
        {
            //Si la carta es la carta a jugar y la opción es la correcta...
            if (tutoCartaPlayerAjugar() == jugada)
            {
                // The scripted option is 1 at tutorial player-card steps 0 and 4, and 0 at every
                // step above 0, so step 4 accepts both.
                if ((opcion == 1 && cTut.getPlayerCard() == 0) || (opcion == 1 && cTut.getPlayerCard() == 4) || (opcion == 0 && cTut.getPlayerCard() > 0))
                {
                    flechaCollider = true;
                }
            }
        }

        JugadorBase j = jugadores[lugarEnList];

        if (j.getTieneAmarilla() || j.getTieneRoja() || j.getForzarTapada())
        {
            if (opcion == TAPADA)
            {
                r = true;
            }
        }
        else
        {
            if (j.getIdPlyr() == tYt.getIDTurnoAtaca())
            {
                if (mazoReferencia.getTipoCarta(jugada) == TipoCarta.isEspecial.ToString() && opcion == 1)
                {
                    r = false;
                }
                else
                {
                    //Aca me tiene que chequear las posibilidades de acuerdo a Forma ataque, Tipo de carta, jugador, Fase y turno
                    r = flPosibles.getIfFlechaJugable(mazoReferencia.getForma1(jugada, opcion), mazoReferencia.getTipoCarta(jugada), j.getIdPlyr(),
                        descartar.ToString(), tYt.getIDTurnoAtaca(), tYt.getIDdefiende(), tYt.getFase());
                }
            }
            else if (j.getIdPlyr() == tYt.getIDdefiende())
            {
                if (mazoReferencia.getTipoCarta(jugada) == TipoCarta.isEspecial.ToString() && opcion == 1)
                {
                    r = false;
                }
                else
                {
                    r = flPosibles.getIfFlechaJugable(mazoReferencia.getForma2(jugada, opcion), mazoReferencia.getTipoCarta(jugada), j.getIdPlyr(),
                        descartar.ToString(), tYt.getIDTurnoAtaca(), tYt.getIDdefiende(), tYt.getFase());
                }
            }
        }

        if (!getIfJugandoCartas())
        {
            r = false;
        }

        if (!getIfTuto())
        {
            flechaCollider = r;
        }

        return r;
    }

    public bool getIfJugandoCartas()
    {
        return (estado == EstadoJuego.jugarCartas);
    }

    public bool getIfAgarrables()
    {
        return true;
    }

    public string getFormaFlecha(int jugada, int opcion)
    {
        string r = String.Empty;
        if (jugadores[lugarEnList].getIdPlyr() == tYt.getIDTurnoAtaca())
        {
            r = mazoReferencia.getForma1(jugada, opcion);
        }
        else if (jugadores[lugarEnList].getIdPlyr() == tYt.getIDdefiende())
        {
            r = mazoReferencia.getForma2(jugada, opcion);
        }
        return r;
    }

    public string getEstado()
    {
        return estado.ToString();
    }

    public string GetDebugInfo()
    {
        string info = string.Empty;

        info += "Device: " + SystemInfo.deviceName + "\n";
        info += "GameState state: " + getEstado() + "\n";
        info += "Cartas states: " + "\n";
        info += Carrousel.instance.GetDebugInfo() + "\n";

        return info;
    }

    List<String> log = new List<string>();

    /// <summary>
    /// Opening the menu pauses the game with timeScale 0 and hides the notices; closing it resumes
    /// at timeScale 1.
    /// </summary>
    public void setMenuOpcionesOn(bool b)
    {

        if (b)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
        BarraManager.instance.setConfirmExit(false);
        BarraManager.instance.setMenuOpciones(b);
        CartelExplicacionTuto.instance.Hide(b);
        CartelIndicaciones.instance.Hide(b);
        ResultadoGlow.instance.Hide(b);
    }

    public void HideCarteles(bool hide)
    {
        CartelExplicacionTuto.instance.Hide(hide);
        CartelIndicaciones.instance.Hide(hide);
        ResultadoGlow.instance.Hide(hide);
    }


    public void setSonidosOn(bool b)
    {
        SonidoManager.instance.setSonidosOn(b);
    }

    public void setSonidoBoton()
    {
        sonidoOnOff.setSonidos("boton", true);
    }

    public bool getIfTuto()
    {
        return isTutorial;
    }

    public int tutoCartaPlayerAjugar()
    {
        return cTut.getCartaPlayerAJugar();
    }

    /// <summary>
    /// Shows the continue notice and clears both the indicator and the card explanation.
    /// </summary>
    public void setCartelSeguir(string st)
    {
        BarraManager.instance.setCartelSeguir(st);
        setCartelMensaje(String.Empty);
        setMostrarExplicacion(String.Empty);
    }



    /// <summary>
    /// Offline, outside the tutorial, it refreshes the connectivity timer. The indicator only
    /// changes when nothing is shown or the new text is empty, and never while the shield is
    /// visible, so a notice must be cleared with an empty string before another one can appear.
    /// </summary>
    public void setCartelMensaje(string st)
    {

        if (!isTutorial)
        {
            if (!OnlineOffline.isOnline())
            {
                ChequeoConectividad.instance.setRecibiMensaje();
            }
        }

        if (!isTutorial)
        {
            if (indicacionPartida == string.Empty || st == string.Empty)
            {
                if (!BarraManager.instance.getEscudoVisible())
                {
                    setMostrarExplicacion(String.Empty);

                    CartelIndicaciones.instance.mostrarIndicacion(st);
                    indicacionPartida = st;
                }
            }
        }

    }

    /// <summary>
    /// While cards are being played outside the tutorial, shows the explanation for card id nm: the
    /// option 0 form for the attacker and the option 1 form for the defender. An empty string
    /// clears it.
    /// </summary>
    public void setMostrarExplicacion(string nm)
    {
        if (estado == EstadoJuego.jugarCartas && !isTutorial)
        {
            if (nm == String.Empty)
            {
                BarraManager.instance.setExplicacionCartas(nm, "isNormal");
            }
            else
            {
                int c = int.Parse(nm);
                if (jugadores[lugarEnList].getIdPlyr() == tYt.getIDTurnoAtaca())
                {
                    BarraManager.instance.setExplicacionCartas(mazoReferencia.getForma1(c, 0), mazoReferencia.getTipoCarta(c));
                }
                else
                {
                    BarraManager.instance.setExplicacionCartas(mazoReferencia.getForma1(c, 1), mazoReferencia.getTipoCarta(c));
                }
            }
        }
    }

    /// <summary>
    /// Shows the explanation for a carousel card using its current form, under the same state and
    /// tutorial conditions.
    /// </summary>
    public void setMostrarExplicacion(Carta c)
    {

        if (estado == EstadoJuego.jugarCartas && !isTutorial)
        {
            BarraManager.instance.setExplicacionCartas(c.currentForma, c.tipoC);
        }
    }

    //Cartel de Indicacion

    public void setCartelTuto()
    {
        // Indicator 4 is where the scripted indicators stop advancing; at that point the glow
        // depends only on whether "4" is the text currently shown.
        if (cTut.getCartelIndicativo() != 4)
        {
            Debug.Log("setCartelTuto");
            CartelIndicaciones.instance.mostrarIndicacion(cTut.getCartelIndicativo() + string.Empty);
            cTut.setSiguienteCartelIndicativo();
            setGlowCartas((CartelIndicaciones.instance.getStringIndicativo() != string.Empty));
        }
        else
        {
            setGlowCartas((CartelIndicaciones.instance.getStringIndicativo() != "4"));
        }
    }

    /// <summary>
    /// Lights the local player's cards: in the tutorial only the scripted card, elsewhere only
    /// playable cards and only during a retruque. The last lit card id goes to the extension as the
    /// retruque card when it is above 0, or, in the tutorial, when it is SIGA_SIGA_1 or
    /// SIGA_SIGA_2.
    /// </summary>
    void setGlowCartas(bool b)
    {
        int ret = -1;
        foreach (JugadorBase j in jugadores)
        {
            if (j.AmIThisPlayer())
            {
                for (int i = 0; i < j.getEnManoCount(); i++)
                {
                    if (getIfTuto())
                    {
                        Carrousel.instance.setCartaGlow(j.getCartasEnMano(i), (b && j.getCartasEnMano(i) == tutoCartaPlayerAjugar()));

                        bool shoudlReturn = (b && j.getCartasEnMano(i) == tutoCartaPlayerAjugar());
                        if (shoudlReturn)
                        {
                            ret = j.getCartasEnMano(i);
                        }
                    }
                    else
                    {
                        Carrousel.instance.setCartaGlow(j.getCartasEnMano(i), (b && getIfFlechaJugable(j.getCartasEnMano(i), 0) && (descartar == TurnoDescarte.retrucaAtaque || descartar == TurnoDescarte.retrucaDefensa)));

                        bool shoudlReturn = (b && getIfFlechaJugable(j.getCartasEnMano(i), 0) && (descartar == TurnoDescarte.retrucaAtaque || descartar == TurnoDescarte.retrucaDefensa));
                        if (shoudlReturn)
                        {
                            ret = j.getCartasEnMano(i);
                        }
                    }
                }
            }
        }


        if (GameStateExtension.instance)
        {
            if ((ret > 0 && !isTutorial) || (isTutorial && (ret == SIGA_SIGA_1 || ret == SIGA_SIGA_2)))
            {
                GameStateExtension.instance.SetCartaDeRetruque(ret);
            }
        }
    }

    public void setCruceJugadores(string nmbr)
    {
        LogDebug("setCruceJugadores: " + nmbr);
        sonidoOnOff.setSonidos(resultado.getCartaGanadora(), true);//Sonidos posible cruce
        charSelect.setJugadoresSeCruzan(resultado.getEquipoGanador(), nmbr);
        sonidoOnOff.setSonidos(resultado.getCartaGanadora(), true);
    }

    /// <summary>
    /// Cutscene callback: puts the team's starters on the field with the ball, then repositions the
    /// players.
    /// </summary>
    public void setSwitchTitulares(string eq)
    {
        LogDebug("setSwitchTitulares: " + eq);
        charSelect.setTitularXEquipo(eq);

        charSelect.setJugadorConPelota(eq);
        setRedireccionarJugadores();
    }

    /// <summary>
    /// Gives the ball to the team; the existing comment notes that nothing happens if it already
    /// had it.
    /// </summary>
    public void setGanaPelota(string eq)
    {
        LogDebug("setGanaPelota: " + eq);
        charSelect.setJugadorConPelota(eq);//No hace nada si ya la tenía!
    }

    /// <summary>
    /// Consumes separador from setResultado. When it is set, the restart sound plays (except after
    /// Foul, Mano, Offside or FairPlay), the flag is cleared and players are placed from scratch.
    /// Otherwise players are redirected toward the current phase. The camera returns to its base in
    /// both cases.
    /// </summary>
    void setRedireccionarJugadores()
    {
        LogDebug("setRedireccionarJugadores: ");
        if (separador)
        {
            if (resultado.getCartaGanadora() != "Foul" && resultado.getCartaGanadora() != "Mano" && resultado.getCartaGanadora() != "Offside" && resultado.getCartaGanadora() != "FairPlay") //Ruido de separador... para que clickla el sonido de separador.
            {
                sonidoOnOff.setSonidos("separador", true);
            }

            separador = false;

            setCartelMensaje(string.Empty);
            setUbicarJugadores(false);
        }
        else
        {
            charSelect.setRedireccionarJ(jugadores[tYt.getTurno()].getTeam(), tYt.getFase());
        }

        charSelect.setCamaraAPosBase();
    }

    /// <summary>
    /// Places players for the current phase. When useCutscenes is set, the extension moves them
    /// first. Then the ball is shown only at phase 1, the starters of the team at tYt.getTurno()
    /// are placed, and the attacker gets the ball.
    /// </summary>
    public void setUbicarJugadores(bool useCutscenes, bool instant = true)
    {
        LogDebug("setUbicarJugadores: ");
        PelotaHandler.instance.fase = GetFaseForCutscenes();

        if (tYt != null)
        {
            if (GameStateExtension.instance && useCutscenes)
            {
                currentEquipo = QuienTieneTurno();
                GameStateExtension.instance.MakePlayersMoveToRespectivePlace(currentEquipo, GetFaseForCutscenes(), instant);
            }

            charSelect.setPelotaVisible(tYt.getFase() == 1);

            charSelect.setUbicarTitulares(jugadores[tYt.getTurno()].getTeam(), tYt.getFase());

            foreach (JugadorBase j in jugadores)
            {
                if (j.getIdPlyr() == tYt.getIDTurnoAtaca())
                {
                    charSelect.setJugadorConPelota(j.getTeam());
                }
            }
        }
    }

    /// <summary>
    /// Unpauses and, online, leaves the room first. "MH" resets the score and chooses the next
    /// scene: the start menu when online; after a first tutorial, TutoRealizado is saved and
    /// TutoNextScene decides; otherwise OfflineNextScene decides, with the start menu as the
    /// default. "Volver" destroys the persistent OnlineOffline object and loads the start menu.
    /// </summary>
    public void salirDelJuego(string btn)
    {
        Time.timeScale = 1f;

        if (OnlineOffline.isOnline())
        {
            RoomMenu.salirDelRoom();
        }

        if (btn == "MH")
        {

            OnlineOffline.setScore(0, 0);

            if (OnlineOffline.IsOnlineNow)
            {
                Application.LoadLevel("MenuInicio");
            }
            else if (!habilitarModos.getChequearPrefExiste("TutoRealizado"))
            {
                habilitarModos.setEscribirPreferencias("TutoRealizado", "ok");
                switch (PlayerPrefs.GetString("TutoNextScene"))
                {
                    case "MenuInicio":
                        Application.LoadLevel("MenuInicio");
                        break;
                    case "ModoHistoria":
                        Application.LoadLevel("ModoHistoria");
                        OnlineOffline.setDataMenu(OnlineOffline.isOnline(), 2, false, OnlineOffline.getNivelH());
                        break;
                    case "OnlineMode":
                        PlayerPrefs.SetString("BackFromTutoToOnlineMode", "ok");
                        Application.LoadLevel("MenuInicio");
                        break;
                    default:
                        Application.LoadLevel("MenuInicio");
                        break;
                }
            }
            else
            {
                switch (PlayerPrefs.GetString("OfflineNextScene"))
                {
                    case "ModoHistoria":
                        Application.LoadLevel("ModoHistoria");
                        OnlineOffline.setDataMenu(OnlineOffline.isOnline(), 2, false, OnlineOffline.getNivelH());
                        break;
                    case "OnlineMode":
                        Application.LoadLevel("MenuInicio");
                        break;
                    default:
                        Application.LoadLevel("MenuInicio");
                        break;
                }
            }
        }
        else if (btn == "Volver")
        {
            Destroy(OnlineOffline.GO);
            Application.LoadLevel("MenuInicio");
        }
    }

    IEnumerator TiempoEspera()
    {
        yield return new WaitForSeconds(2);
    }

    /// <summary>
    /// true shows the rival's hand face up in the carousel and starts the TIME_SHOWING_DT timer;
    /// false removes it. Update calls it with false when the time is up.
    /// </summary>
    public void jugaronDT(bool b)
    {
        muestraDT = b;
        if (muestraDT)
        {
            timerDT = Time.time;
            foreach (JugadorBase j in jugadores)
            {
                if (j.getIdPlyr() != OnlineOffline.getID())
                {
                    for (int i = 0; i < j.getEnManoCount(); i++)
                    {
                        Carrousel.instance.setMisCartasEnManoDT(i, mazoReferencia.getForma1(j.getCartasEnMano(i), 0), mazoReferencia.getForma2(j.getCartasEnMano(i), 1), mazoReferencia.getTipoCarta(j.getCartasEnMano(i)), j.getTeam(), mazoReferencia.getFuerza(j.getCartasEnMano(i), 0), mazoReferencia.getFuerza(j.getCartasEnMano(i), 1), j.getCartasEnMano(i), mazoReferencia.getSpriteSheet(j.getCartasEnMano(i)), (j.getIdPlyr() == tYt.getIDTurnoAtaca()));
                    }
                    Carrousel.instance.setRecentrarCartasDT(true);
                }
            }
        }
        else
        {
            Carrousel.instance.setSacarCartasDT();
            Debug.Log("TERMINO DT");
        }
    }

    /// <summary>
    /// Five seconds after a luck card, applies its outcome. Gol scores with confetti and hands over
    /// the ball at phase 1; Rebote moves to phase 4; Atajada hands over at phase 1; Palo keeps the
    /// phase; Corner moves to phase 3. descartar is still resultado, so turnoDescarte(-10, TAPADA)
    /// opens the next attack. CutsceneEnded then repositions the players, and the result notice
    /// follows, or in the tutorial the next explanation after 6 seconds.
    /// </summary>
    IEnumerator animacionesTrasSuerte(string jugada, JugadorBase jb)
    {
        Debug.Log("animacionesTrasSuerte YIELDING");
        yield return new WaitForSeconds(5);
        Debug.Log("animacionesTrasSuerte YIELDING DONE");

        switch (jugada)
        {
            case "Gol":
                Debug.Log("Gol05");
                papelitosCancha.setCantidadPapelitos(3 * 10);
                charSelect.setjugadoresAnim("Tiro");
                charSelect.setCombatir();
                setSumaGoles(jb.getTeam());

                tYt.setProximoTurno();
                tYt.setResetFaseAUno();
                flPosibles.setForzarFaseJuego(0);
                aiPlayer.setForzarFaseJuego(0);
                break;
            case "Rebote":
                tYt.setForzarAFase(4);
                waitingForCutsceneToEnd = false;
                break;
            case "Atajada":
                tYt.setProximoTurno();
                tYt.setResetFaseAUno();
                waitingForCutsceneToEnd = false;
                break;
            case "Palo":
                tYt.setSumaFase(0);
                waitingForCutsceneToEnd = false;
                break;
            case "Corner":
                tYt.setForzarAFase(3);
                waitingForCutsceneToEnd = false;
                break;
        }

        turnoDescarte(-10, TAPADA);

        CutsceneEnded();

        if (isTutorial)
        {
            Invoke("setCartelExplicaTuto", 6f);
            Debug.Log("Invoke(setCartelExplicaTuto, 6);");
        }
        else
        {
            SetState(EstadoJuego.cartelResultado);
        }
    }

    /// <summary>
    /// The only place where estado changes. Entering mostrarSuerte tells the extension that luck
    /// cards are due, entering recibirSuerte clears the cutscene wait, and entering terminarPartida
    /// hides the carousel and the animation canvas; other states are only logged.
    /// </summary>
    void SetState(EstadoJuego state)
    {
        LogDebug(state, "State");

        //Execute on enter
        switch (state)
        {
            case EstadoJuego.alServer:
                break;
            case EstadoJuego.envioInfoPlyr:
                break;
            case EstadoJuego.recibirJugadores:
                break;
            case EstadoJuego.armarMesa:
                break;
            case EstadoJuego.envioMazoPlyr:
                break;
            case EstadoJuego.recibirMazos:
                break;
            case EstadoJuego.repartirCartas:
                break;
            case EstadoJuego.recibirCartas:
                break;
            case EstadoJuego.primerTurno:
                break;
            case EstadoJuego.cartelTuto:
                break;
            case EstadoJuego.chequearTurno:
                break;
            case EstadoJuego.jugarCartas:
                break;
            case EstadoJuego.resultado:
                break;
            case EstadoJuego.mostrarSuerte:
                if (GameStateExtension.instance)
                {
                    GameStateExtension.instance.MustShowLuckCards();
                }
                break;
            case EstadoJuego.recibirSuerte:
                waitingForCutsceneToEnd = false;
                break;
            case EstadoJuego.cartelResultado:
                break;
            case EstadoJuego.cerrarTuto:
                break;
            case EstadoJuego.terminarPartida:
                Carrousel.instance.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("CanvasAnimaciones").SetActive(false);
                break;
        }

        //Update state
        estado = state;
    }

    /// <summary>
    /// The only place where descartar changes; it logs the new value.
    /// </summary>
    void SetTurnoDescarte(TurnoDescarte turnoDescarte)
    {
        LogDebug(turnoDescarte, "TurnoDescarte");
        //Execute on enter
        switch (turnoDescarte)
        {
            case TurnoDescarte.ataque:
                break;
            case TurnoDescarte.amagueDefiende:
                break;
            case TurnoDescarte.defiende:
                break;
            case TurnoDescarte.resultado:
                break;
            case TurnoDescarte.retrucaAtaque:
                break;
            case TurnoDescarte.retrucaDefensa:
                break;
            case TurnoDescarte.nadie:
                break;
        }


        //Update state
        descartar = turnoDescarte;
    }

    /// <summary>
    /// Returns the team of the player whose id is tYt.getIDTurnoAtaca(), or EquipoA when no player
    /// matches, for example before players are registered.
    /// </summary>
    public EquipoAoB QuienTieneTurno()
    {
        foreach (JugadorBase j in jugadores)
        {
            if (j.getIdPlyr() == tYt.getIDTurnoAtaca())
            {
                return j.getTeamAsEnum();
            }
        }

        return EquipoAoB.EquipoA;
    }


    /// <summary>
    /// Plays the given card with option "0" through the input manager.
    /// </summary>
    public void ForzarCartaDeRetruca(int cartaID)
    {
        dedo.ForzarJugarCarta(cartaID, "0");
    }

    /// <summary>
    /// Clears the cutscene wait and re-reads the attacking team. After Intercepta or Offside while
    /// cards are still being played, it stops there. Otherwise it repositions the players: after a
    /// Tiro2 cutscene placement is always instant, elsewhere only when the attacking team changed
    /// or MakeInstantPositionSet was set, and that flag is then cleared.
    /// </summary>
    public void CutsceneEnded()
    {
        Debug.Log("CutsceneEnded");

        waitingForCutsceneToEnd = false;

        var lastEquipo = currentEquipo;

        LogDebug("currentEquipo: " + currentEquipo);
        currentEquipo = QuienTieneTurno();
        LogDebug("currentEquipo2: " + currentEquipo);


        if(resultado.getCartaGanadora() == "Intercepta" || resultado.getCartaGanadora() == "Offside")
        {
            if (estado == EstadoJuego.jugarCartas)
            {
                return;
            }
        }

        if (CutscenesHandler.instance && CutscenesHandler.instance.CurrentCutScene && CutscenesHandler.instance.CurrentCutScene.Type == Cutscene.CutsceneType.Tiro2)
        {
            setRedireccionarJugadores();
            if (GameStateExtension.instance)
            {
                GameStateExtension.instance.MakePlayersMoveToRespectivePlace(currentEquipo, GetFaseForCutscenes(), true);
            }
        }
        else
        {
            setRedireccionarJugadores();

            if (GameStateExtension.instance)
            {
                GameStateExtension.instance.MakePlayersMoveToRespectivePlace(currentEquipo, GetFaseForCutscenes(), currentEquipo != lastEquipo || MakeInstantPositionSet);
                MakeInstantPositionSet = false;
            }
        }
    }

    public TiemposYTurnos getTiemposYTurnos()
    {
        return tYt;
    }
    public Mazo getMazoReferencia()
    {
        return mazoReferencia;
    }

    public ResultadoCartas getResultado()
    {
        return resultado;
    }


    /// <summary>
    /// Forwards the value to the debug panel, only when the panel exists in the scene.
    /// </summary>
    public void LogDebug(object p, string type = "")
    {
        if (DebuguerTallera.instance)
        {
            DebuguerTallera.instance.Log(p.ToString(), type);
        }

    }

    /// <summary>
    /// Maps tYt's 1-based phase to Placement.Phases. Phases 1 to 5 become 0 to 4, and beyond that
    /// the value alternates between 3 and 4. Example: phase 6 gives 5, then 3 + (6 % 2) = 3; phase
    /// 7 gives 3 + (7 % 2) = 4.
    /// </summary>
    public Placement.Phases GetFaseForCutscenes()
    {
        var resultado = tYt.getFase() - 1;
        if (resultado >= 5)
        {
            resultado = 3 + (resultado + 1) % 2;
        }
        return (Placement.Phases)resultado;
    }

    /// <summary>
    /// Writes each item of the list on its own line in a single console entry.
    /// </summary>
    public void LogLista(List<string> p)
    {
        var o = string.Empty;
        foreach (var item in p)
        {
            o += item + "\n";
        }
        Debug.Log("TOMAS list: " + o);
    }
}
