// The Cutscenes scene, loaded beside the match: both teams (two players and a keeper each) and the
// referee with their animator states (the "Run" state carries the players forward, as root motion
// did), the ball, the 30 placements on "Waypoint" colliders, the camera positions, one cutscene of
// each kind with its waypoints and "ActionCollider", the data of the cutscene each card shows, the
// cards that fly in, the retruque card and the thinking balloon.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Layer numbers given to the trigger boxes below: `Waypoint` for the phase placements and the
    /// start end points, `ActionCollider` for each cutscene's action zone.
    /// </summary>
    const int Waypoint = 8, ActionCollider = 9;

    /// <summary>
    /// Gives the attacker's x for phases 0 to 4: -40, -25, -10, 5, 20. The placements, the
    /// per-phase cutscene waypoints and the camera spots are all built from it.
    /// </summary>
    static float AtaqueX(int fase) { return -40 + 15 * fase; }

    /// <summary>
    /// Stores the state under its name, replacing any earlier state with that name. An event name
    /// is added with its time `at` (0.3 unless given). The state is returned so callers can set
    /// extra flags on it.
    /// </summary>
    static Animator.State State(Animator a, string name, float speed = 0, float length = 0, string evento = null, float at = 0.3f)
    {
        Animator.State s = new Animator.State { Name = name, ForwardSpeed = speed, Length = length };
        if (evento != null) s.Events.Add(new KeyValuePair<float, string>(at, evento));
        a.States[name] = s;
        return s;
    }

    /// <summary>
    /// Each player gets a 1 by 2 by 1 trigger box, the same set of animator states, Idle as its
    /// current state, and a head point 1.7 up. Only `Shoot` and `Pase` carry events, named
    /// "patearPelota" and "PassBall".
    /// </summary>
    static JugadorReferences Player(string name, GameObject parent, float x, bool keeper)
    {
        GameObject g = At(Obj(name, parent), x, 0);
        BoxCollider c = Collider(g, true);
        c.size = new Vector3(1, 2, 1);
        Animator a = g.AddComponent<Animator>();
        State(a, "Idle");
        State(a, "Back");
        State(a, "Run", 4);
        State(a, "Shoot", 0, 1, "patearPelota");
        State(a, "Pase", 0, 1, "PassBall");
        // These eight actions last one second and carry no event.
        foreach (string s in new[] { "Gambeta", "Barrida", "Intercepta", "Foul", "Simula", "Atajar", "Atajar2", "Atajar3" }) State(a, s, 0, 1);
        a.States["Simula"].HandsBack = true;
        // The two reactions, `Festeja` and `Putea`, last three seconds.
        State(a, "Festeja", 0, 3);
        State(a, "Putea", 0, 3);
        a.Current = a.States["Idle"];
        JugadorReferences r = g.AddComponent<JugadorReferences>();
        r.IsKeeper = keeper;
        r.BoneToLookTo = At(Obj("Cabeza", g), 0, 1.7f);
        return r;
    }

    /// <summary>
    /// Places a trigger box of the given size at (x, 0, z) on the given layer, under the parent.
    /// </summary>
    static GameObject Trigger(string name, GameObject parent, int layer, float x, float z, Vector3 size)
    {
        GameObject g = At(Obj(name, parent), x, 0, z);
        g.layer = layer;
        Collider(g, true).size = size;
        return g;
    }

    /// <summary>
    /// The three points share the same z. For example, `Stuff(w, "A01", -6, -10, -2)` makes
    /// A01First at x -6, A01Second at -10 and A01Action at -2, all at z 0. The camera offsets and
    /// the one second of showing are the same for every player built here.
    /// </summary>
    static Cutscene.PlayerStuff Stuff(GameObject parent, string name, float first, float second, float action, float z = 0)
    {
        return new Cutscene.PlayerStuff
        {
            FirstPos = At(Obj(name + "First", parent), first, 0, z),
            SecondPos = At(Obj(name + "Second", parent), second, 0, z),
            ActionPos = At(Obj(name + "Action", parent), action, 0, z),
            CameraDistanceTo = new Vector3(-4, 2, -4),
            CameraOffsetToLookAt = new Vector3(2, 0, 0),
            TimeShowing = 1
        };
    }

    /// <summary>What every cutscene has: its waypoints (placed on the attacker's phase), bars, camera spot and effect.</summary>
    static T Cutscene<T>(string name, GameObject parent, FXBase fx, GameObject bars) where T : Cutscene, new()
    {
        GameObject g = Obj(name, parent);
        T c = g.AddComponent<T>();
        c.Waypoints = Obj(name + "Waypoints", parent);
        c.WaypointsByPhaseParent = Obj(name + "Fases", parent);
        c.WaypointsByPhase = new GameObject[5];
        // The five phase waypoints sit at `AtaqueX(f) + 10`, that is x -30, -15, 0, 15 and 30.
        for (int f = 0; f < 5; f++) c.WaypointsByPhase[f] = At(Obj("Fase" + (f + 1), c.WaypointsByPhaseParent), AtaqueX(f) + 10, 0);
        // The action camera spot hangs under the waypoints, 3 up and 12 back.
        c.CameraActionPos = At(Obj("CameraActionPos", c.Waypoints), 0, 3, -12);
        c.FX = fx;
        // The bars are looked up by the names BarraArriba and BarraAbajo under `bars`, so those
        // children must exist before this call. `Cutscenes()` creates them first. The bars curve
        // rises linearly from 0 to 1.
        c.Bars = new Cutscene.BarsProps
        {
            BarsCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)),
            BarUp = bars.transform.Find("BarraArriba").GetComponent<UnityEngine.UI.Image>(),
            BarDown = bars.transform.Find("BarraAbajo").GetComponent<UnityEngine.UI.Image>(),
            BarsApperTime = 0.5f
        };
        return c;
    }

    static Cutscene.BulletTime Bullet()
    {
        // Time starts at 0.2 on the curve and returns to 1, over one second in bullet time.
        return new Cutscene.BulletTime { Timecurve = new AnimationCurve(new Keyframe(0, 0.2f), new Keyframe(1, 1)), TimeInBullet = 1 };
    }

    /// <summary>Where the ball ends up after a shot, on the attacked goal (the cutscene turns around when the attack goes the other way).</summary>
    static GameObject[] Destinos(GameObject cut)
    {
        // Callers read these by index: 0 and 1 are the two goal spots at x 50 (z -2 and 2), 2 is
        // the post, higher and at z 3.5, and 3 is the save at x 48, where the keepers stand.
        return new[] { At(Obj("Gol01", cut), 50, 1, -2), At(Obj("Gol02", cut), 50, 1, 2), At(Obj("Palo", cut), 50, 2, 3.5f), At(Obj("Ataja", cut), 48, 1, 0) };
    }

    static CutsceneCard FlyingCard(string name, GameObject canvas)
    {
        // Builds a card that flies over the canvas: its image and animator, its number on a
        // background, its name, star and smoke particles, the tk2d card sprite, and a pentagon
        // with its own sprite and text.
        GameObject g = UI(name, canvas);
        g.AddComponent<UnityEngine.UI.Image>();
        g.AddComponent<Animator>();
        CutsceneCard c = g.AddComponent<CutsceneCard>();
        c.CardNumberImage = UI("FondoNumero", g).AddComponent<UnityEngine.UI.Image>();
        c.Number = UIText("Numero", g).transform;
        c.CardName = UIText("Nombre", g).transform;
        c.Stars = Obj("Estrellas", g).AddComponent<ParticleSystem>();
        c.Smoke = Obj("Humo", g).AddComponent<ParticleSystem>();
        c.ImagenTK2D = Sprite<tk2dSprite>("Carta", g, "carta");
        c.Pentagono = Obj("Pentagono", g);
        Sprite<tk2dSprite>("Sprite", c.Pentagono, "pentagono_plus");
        Text("Texto", c.Pentagono);
        return c;
    }

    static CutscenesAnimData.CutscenesData Data(string carta, Cutscene.CutsceneType tipo, FXBase fx, string ataque, string defensa, string sonido = "")
    {
        // The name and the string ID are both the card name. `isSpecialCard` is false only for the
        // seven basic names Pase, Gambeta, Tiro, Intercepta, Barrida, Atajada and Tapada. The
        // sound is empty unless given.
        return new CutscenesAnimData.CutscenesData
        {
            name = carta, CartaStringID = carta, CutsceneType = tipo, FxToUse = fx, isSpecialCard = !(carta == "Pase" || carta == "Gambeta" || carta == "Tiro" || carta == "Intercepta" || carta == "Barrida" || carta == "Atajada" || carta == "Tapada"),
            AnimAttacker01 = ataque, AnimDefender01 = defensa, SoundStringID = sonido
        };
    }

    static void Cutscenes()
    {
        GameObject root = Obj("Cutscenes");
        Camera cam = Camera("CamaraCutscenes", root, false);
        GameObject scenery = Obj("Scenery", root);
        GameObject canvas = UI("CanvasAnimaciones", root);
        canvas.tag = "CanvasAnimaciones";
        // The bar objects are made here, before any `Cutscene<T>` call, because `Cutscene<T>`
        // finds them by name under `bars`.
        GameObject bars = UI("Barras", canvas);
        UI("BarraArriba", bars).AddComponent<UnityEngine.UI.Image>();
        UI("BarraAbajo", bars).AddComponent<UnityEngine.UI.Image>();

        GameObject marker = Obj("VuforiaMarkerPosition", root, "VuforiaMarkerPosition");
        // The marker object is tagged VuforiaMarkerPosition and points at the cutscene camera.
        marker.AddComponent<MainCameraReference>().mainCamera = cam.gameObject;

        // Los equipos y la pelota.
        GameObject equipos = Obj("Equipos", root);
        // The ball rests 0.3 above the ground with a 0.3 trigger box and a rigidbody. Its trail
        // starts disabled.
        GameObject ballGo = At(Obj("Pelota", root, "Pelota"), 0, 0.3f);
        ballGo.AddComponent<MeshRenderer>();
        Collider(ballGo, true).size = Vector3.one * 0.3f;
        ballGo.AddComponent<Rigidbody>();
        ballGo.AddComponent<TrailRenderer>().enabled = false;
        GameObject handlerGo = Obj("PelotaHandler", root);
        PelotaHandler ph = handlerGo.AddComponent<PelotaHandler>();
        ph.PelotaVisible = ballGo;
        // Kicks take 1.5. The X curve is flat at zero. The Y and Z curves rise to 1 at the
        // midpoint and fall back to 0. The shot speed grows linearly.
        ph.tPateando = 1.5f;
        ph.CombaEnX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
        ph.CombaEnY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        ph.CombaEnZ = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        ph.ShootVel = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

        GameObject gseGo = Obj("GameStateExtension", root);
        GameStateExtension gse = gseGo.AddComponent<GameStateExtension>();
        GameObject equipoA = Obj("EquipoA", equipos), equipoB = Obj("EquipoB", equipos);
        // Team A stands on negative x (players at -10 and -15, keeper at -48) and team B mirrors
        // it. This matches `TeamAtLeft` being team A. The referee stands at 0.
        gse.TeamA = new GameStateExtension.Team { equipo = EquipoAoB.EquipoA, Player01 = Player("TA_P01", equipoA, -10, false), Player02 = Player("TA_P02", equipoA, -15, false), Keeper = Player("TA_Arquero", equipoA, -48, true) };
        gse.TeamB = new GameStateExtension.Team { equipo = EquipoAoB.EquipoB, Player01 = Player("TB_P01", equipoB, 10, false), Player02 = Player("TB_P02", equipoB, 15, false), Keeper = Player("TB_Arquero", equipoB, 48, true) };
        gse.Referee = Player("Arbitro", root, 0, false);
        gse.Ball = ballGo;
        gse.BallHandler = ph;
        gse.TeamAtLeft = EquipoAoB.EquipoA;

        // Los lugares de cada fase, y donde entran los jugadores.
        GameObject placements = Obj("PlayersPlacements", root);
        // The loops make 5 phases by 2 kinds by 3 players, which is 30 placement triggers. For the
        // second phase (f = 1, x -25): attack Player01 at -25, attack Player02 at (-30, 8), defend
        // Player01 at -5, defend Player02 at (-10, -8). The keepers sit at -48 when attacking and
        // 48 when defending, whatever the phase.
        for (int f = 0; f < 5; f++)
            foreach (Placement.PlacementType tipo in new[] { Placement.PlacementType.Attack, Placement.PlacementType.Defend })
                foreach (Placement.PlayerTypes jugador in new[] { Placement.PlayerTypes.Player01, Placement.PlayerTypes.Player02, Placement.PlayerTypes.Keeper })
                {
                    float x = AtaqueX(f), z = 0;
                    bool ataca = tipo == Placement.PlacementType.Attack;
                    if (jugador == Placement.PlayerTypes.Keeper) x = ataca ? -48 : 48;
                    else if (jugador == Placement.PlayerTypes.Player01) x += ataca ? 0 : 20;
                    else { x += ataca ? -5 : 15; z = ataca ? 8 : -8; }
                    // The name joins phase number, kind and player, for example
                    // "Fase2AttackPlayer01". The phase is cast from `f`, so the first five
                    // `Phases` values are used in order.
                    Placement p = Trigger("Fase" + (f + 1) + tipo + jugador, placements, Waypoint, x, z, Vector3.one * 1.5f).AddComponent<Placement>();
                    p.phase = (Placement.Phases)f;
                    p.type = tipo;
                    p.playerType = jugador;
                }
        // `PlayersPlacements` is added only after all 30 placement children exist.
        placements.AddComponent<PlayersPlacements>();
        StartGamePositions sg = Obj("StartGamePositions", root).AddComponent<StartGamePositions>();
        // Players start at z -30 and walk to end triggers near the centre on the `Waypoint` layer.
        // Team A is on negative x, team B on positive.
        sg.TAP01Pos = At(Obj("TAP01Pos", sg.gameObject), -6, 0, -30);
        sg.TAP02Pos = At(Obj("TAP02Pos", sg.gameObject), -8, 0, -30);
        sg.TBP01Pos = At(Obj("TBP01Pos", sg.gameObject), 6, 0, -30);
        sg.TBP02Pos = At(Obj("TBP02Pos", sg.gameObject), 8, 0, -30);
        sg.TAP01PosEnd = Trigger("TAP01PosEnd", sg.gameObject, Waypoint, -6, -2, Vector3.one * 1.5f);
        sg.TAP02PosEnd = Trigger("TAP02PosEnd", sg.gameObject, Waypoint, -12, 6, Vector3.one * 1.5f);
        sg.TBP01PosEnd = Trigger("TBP01PosEnd", sg.gameObject, Waypoint, 6, -2, Vector3.one * 1.5f);
        sg.TBP02PosEnd = Trigger("TBP02PosEnd", sg.gameObject, Waypoint, 12, 6, Vector3.one * 1.5f);

        CameraHandler ch = Obj("CameraHandler", root).AddComponent<CameraHandler>();
        ch.cam = cam;
        ch.LastCameraPos = Obj("LastCameraPos", ch.gameObject);
        ch.NewCameraPos = Obj("NewCameraPos", ch.gameObject);
        // There are ten camera spots, 12 up and 25 back. Spots 0 to 4 are at `AtaqueX + 10` for
        // each phase, and spots 5 to 9 mirror them on the other side. Spot 1 is at x -15 and spot
        // 6 at x 15.
        ch.CameraPosByPhase = new GameObject[10];
        for (int i = 0; i < 10; i++) ch.CameraPosByPhase[i] = At(Obj("CamaraFase" + i, ch.gameObject), (i < 5 ? 1 : -1) * (AtaqueX(i % 5) + 10), 12, -25);

        // Los efectos, el festejo, las cartas que vuelan, el retruque y el globo.
        GameObject fxGo = Obj("FXJapan", root, null, false);
        FXBase fx = fxGo.AddComponent<FXBase>();
        FestejaGolAnimation festejo = Obj("FestejaGol", root).AddComponent<FestejaGolAnimation>();
        // The goal celebration moves its camera towards (40, 3, -8) over a total of 3.
        festejo.DestinyCam = At(Obj("DestinyCam", festejo.gameObject), 40, 3, -8);
        festejo.TotalT = 3;

        GameObject handler = Obj("CutscenesHandler", root);
        CutscenesHandler cutscenes = handler.AddComponent<CutscenesHandler>();
        cutscenes.Scenery = scenery;
        // There are four flying cards, a first and a second for each side.
        cutscenes.CutsceneCard01 = FlyingCard("CutsceneCard01", canvas);
        cutscenes.CutsceneCard02 = FlyingCard("CutsceneCard02", canvas);
        cutscenes.CutsceneCard01OtherSide = FlyingCard("CutsceneCard01OtherSide", canvas);
        cutscenes.CutsceneCard02OtherSide = FlyingCard("CutsceneCard02OtherSide", canvas);

        // In the dribble, the action trigger sits at x -2, the same x as Attacker01's action
        // point. Its box is 6 deep in z.
        C_Gambeta gambeta = Cutscene<C_Gambeta>("C_Gambeta", handler, fx, bars);
        gambeta.Type = global::Cutscene.CutsceneType.Gambeta;
        gambeta.Attacker01 = Stuff(gambeta.Waypoints, "A01", -6, -10, -2);
        gambeta.Defender01 = Stuff(gambeta.Waypoints, "D01", 6, 10, 2);
        gambeta.Attacker02 = Stuff(gambeta.Waypoints, "A02", -12, -15, -12, 8);
        gambeta.Defender02 = Stuff(gambeta.Waypoints, "D02", 12, 5, 5, -8);
        gambeta.bulletTime = Bullet();
        Trigger("ActionCollider", gambeta.Waypoints, ActionCollider, -2, 0, new Vector3(1, 3, 6));

        C_Pase pase = Cutscene<C_Pase>("C_Pase", handler, fx, bars);
        pase.Type = global::Cutscene.CutsceneType.Pase;
        pase.Attacker01 = Stuff(pase.Waypoints, "A01", -6, -10, -2);
        pase.Defender01 = Stuff(pase.Waypoints, "D01", 6, 10, 2);
        // In the pass, the second attacker runs forward, from x -12 through -4 to 4, at z 8.
        pase.Attacker02 = Stuff(pase.Waypoints, "A02", -12, -4, 4, 8);
        pase.Defender02 = Stuff(pase.Waypoints, "D02", 12, 5, 5, -8);
        pase.bulletTime = Bullet();
        Trigger("ActionCollider", pase.Waypoints, ActionCollider, -2, 0, new Vector3(1, 3, 6));

        C_TiroAlArco tiro = Cutscene<C_TiroAlArco>("C_TiroAlArco", handler, fx, bars);
        tiro.Type = global::Cutscene.CutsceneType.Tiro2;
        // `Shooter` and `Attacker01` are the same object. The shooter goes from -10 to -6 and then
        // to an action point at x 20. The action trigger here is at x -3.
        tiro.Attacker01 = tiro.Shooter = Stuff(tiro.Waypoints, "Shooter", -10, -6, 20);
        tiro.Defender01 = Stuff(tiro.Waypoints, "D01", 6, 10, 2);
        tiro.Attacker02 = Stuff(tiro.Waypoints, "A02", -12, -15, -12, 8);
        tiro.Defender02 = Stuff(tiro.Waypoints, "D02", 12, 5, 5, -8);
        // The keeper has only a first position, at x 48. Its camera offset has no z component.
        tiro.Arquero = new global::Cutscene.PlayerStuff { FirstPos = At(Obj("ArqueroFirst", tiro.gameObject), 48, 0), CameraDistanceTo = new Vector3(-4, 2, 0), TimeShowing = 1 };
        tiro.bulletTime = Bullet();
        Trigger("ActionCollider", tiro.Waypoints, ActionCollider, -3, 0, new Vector3(1, 3, 6));
        GameObject[] destinos = Destinos(tiro.gameObject);
        tiro.PelotaDestinyGol01 = destinos[0]; tiro.PelotaDestinyGol02 = destinos[1]; tiro.PelotaDestinyPalo = destinos[2]; tiro.PelotaDestinyAtaja = destinos[3];
        tiro.GolAnimation = festejo;

        C_TiroFromAnywhere lejos = Cutscene<C_TiroFromAnywhere>("C_TiroFromAnywhere", handler, fx, bars);
        lejos.Type = global::Cutscene.CutsceneType.Tiro_From_Anywhere;
        lejos.Attacker01 = lejos.Shooter = Stuff(lejos.Waypoints, "Shooter", -10, -2, 2);
        lejos.Defender01 = Stuff(lejos.Waypoints, "D01", 6, 10, 2);
        lejos.Attacker02 = Stuff(lejos.Waypoints, "A02", -12, -15, -12, 8);
        lejos.Defender02 = Stuff(lejos.Waypoints, "D02", 12, 5, 5, -8);
        lejos.Arquero = new global::Cutscene.PlayerStuff { FirstPos = At(Obj("ArqueroFirst", lejos.gameObject), 48, 0), CameraDistanceTo = new Vector3(-4, 2, 0), TimeShowing = 1 };
        lejos.bulletTime = Bullet();
        // This action trigger is parented to the shooter's action point, at its local origin, with
        // a wider 5 by 5 box.
        Trigger("ActionCollider", lejos.Shooter.ActionPos, ActionCollider, 0, 0, new Vector3(5, 3, 5));
        destinos = Destinos(lejos.gameObject);
        lejos.PelotaDestinyGol01 = destinos[0]; lejos.PelotaDestinyGol02 = destinos[1]; lejos.PelotaDestinyPalo = destinos[2]; lejos.PelotaDestinyAtaja = destinos[3];
        lejos.GolAnimation = festejo;
        // `ArcoTarget` is set through `Set` by that name, at the goal (x 50, height 1).
        Set(lejos, "ArcoTarget", At(Obj("ArcoTarget", lejos.gameObject), 50, 1).transform);

        C_Penalty penal = Cutscene<C_Penalty>("C_Penalty", handler, fx, bars);
        penal.Type = global::Cutscene.CutsceneType.Penalty;
        // The empty array replaces the five phase waypoints `Cutscene<T>` made, so the penalty has
        // no per-phase placement. Its players are placed under the cutscene object rather than
        // under `Waypoints`.
        penal.WaypointsByPhase = new GameObject[0];
        penal.Attacker01 = Stuff(penal.gameObject, "A01", 33, 35, 39);
        penal.Attacker02 = Stuff(penal.gameObject, "A02", 30, 30, 30, 10);
        penal.Defender01 = Stuff(penal.gameObject, "D01", 32, 32, 32, -10);
        penal.Defender02 = Stuff(penal.gameObject, "D02", 30, 30, 30, -14);
        penal.Arquero = new global::Cutscene.PlayerStuff { FirstPos = At(Obj("ArqueroFirst", penal.gameObject), 48, 0), CameraDistanceTo = new Vector3(-4, 2, 0), TimeShowing = 1 };
        // The ball sits on the penalty spot at x 39, the same x as Attacker01's action point. The
        // trigger below is placed there too.
        penal.BallStartPos = At(Obj("PuntoPenal", penal.gameObject), 39, 0.3f);
        penal.bulletTime = Bullet();
        Trigger("ActionCollider", penal.Attacker01.ActionPos, ActionCollider, 0, 0, new Vector3(3, 3, 3));
        destinos = Destinos(penal.gameObject);
        penal.PelotaDestinyGol01 = destinos[0]; penal.PelotaDestinyGol02 = destinos[1]; penal.PelotaDestinyPalo = destinos[2]; penal.PelotaDestinyAtaja = destinos[3];
        penal.GolAnimation = festejo;
        // The order of the cutscenes in the handler's array: dribble, pass, shot, long shot,
        // penalty.
        cutscenes.Cutscenes = new global::Cutscene[] { gambeta, pase, tiro, lejos, penal };

        // Que cutscene muestra cada carta del mazo.
        CutscenesAnimData data = Obj("CutscenesAnimData", root).AddComponent<CutscenesAnimData>();
        data.Cutscenes = new List<CutscenesAnimData.CutscenesData>();
        // There are eight pass-type cards, all animated Pase against Intercepta. Only Intercepta
        // and Offside also play the "Interceptar" sound.
        foreach (string c in new[] { "Pase", "Intercepta", "PaseProf", "PaseAlto", "Cabezazo", "DejaPasar", "Offside", "Mano" })
            data.Cutscenes.Add(Data(c, global::Cutscene.CutsceneType.Pase, fx, "Pase", "Intercepta", c == "Intercepta" || c == "Offside" ? "Interceptar" : ""));
        // Cards in the shot-type groups use Shoot against Atajar. The first four use `Tiro2`, and
        // the next three use `Tiro_From_Anywhere`.
        foreach (string c in new[] { "Tiro", "Atajada", "AsPalos", "DesdeLinea" })
            data.Cutscenes.Add(Data(c, global::Cutscene.CutsceneType.Tiro2, fx, "Shoot", "Atajar"));
        foreach (string c in new[] { "Bombazo", "ArqAdelantadoA", "ArqAdelantadoP" })
            data.Cutscenes.Add(Data(c, global::Cutscene.CutsceneType.Tiro_From_Anywhere, fx, "Shoot", "Atajar"));
        // There are twenty-five dribble-type cards, animated Gambeta against Barrida, except Foul,
        // which uses its own Foul animation for the attacker.
        foreach (string c in new[] { "Gambeta", "Barrida", "Tapada", "Foul", "Amague", "Apilada", "Canio", "Sombrerito", "AutoPase", "Pisada", "Taquito", "SuperDef",
            "Presion", "PresionP", "DefTiempista", "FairPlay", "Siga", "Simula", "Roja", "Amarilla", "Cambio", "Estudioso", "FoulRapido", "JugadaPrep", "ArqTiempo" })
            data.Cutscenes.Add(Data(c, global::Cutscene.CutsceneType.Gambeta, fx, c == "Foul" ? "Foul" : "Gambeta", "Barrida"));

        // The retruque card starts inactive. Clicking it calls `gse.RetrucaNow`, and the first and
        // second mover cards built in the loop are kept on it.
        GameObject retruca = UI("CartaRetruca", canvas, false);
        retruca.AddComponent<UnityEngine.UI.Image>();
        retruca.AddComponent<Animator>();
        CutsceneRetrucaCard rc = retruca.AddComponent<CutsceneRetrucaCard>();
        rc.Tk2DSprite = Sprite<tk2dSprite>("Carta", retruca, "carta");
        rc.texto = UIText("Nombre", retruca);
        foreach (string n in new[] { "Primera", "Segunda" })
        {
            GameObject m = UI("CartaRetruca" + n, canvas, false);
            CardMover mover = m.AddComponent<CardMover>();
            mover.sprite = Sprite<tk2dSprite>("Carta", m, "carta");
            mover.texto = UIText("Nombre", m);
            if (n == "Primera") rc.FirstRetrucaCard = mover; else rc.SecondRetrucaCard = mover;
        }
        retruca.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(gse.RetrucaNow);
        gse.RetrucaCard = rc;
        gse.CartaRetruca = retruca;
        // The balloon starts inactive. Its four card panels hang on the canvas itself, not under
        // the balloon.
        GameObject globo = UI("ThinkingBaloon", canvas, false);
        ThinkingBaloon tb = globo.AddComponent<ThinkingBaloon>();
        tb.PanelCarta01 = UI("PanelCarta01", canvas);
        tb.PanelCarta02 = UI("PanelCarta02", canvas);
        tb.PanelCarta01_OtherSide = UI("PanelCarta01_OtherSide", canvas);
        tb.PanelCarta02_OtherSide = UI("PanelCarta02_OtherSide", canvas);
        gse.ThinkingBaloon = tb;
    }
}
