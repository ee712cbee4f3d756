// The match scene (MenuOnOffline.MainGameSceneName): GameState with InputManager and the network
// pieces on its object, the signs, the hand of eight cards with their arrows, the luck cards, the
// coach's view of the rival's hand, the HUD bar with the final/options board, the table cards, the
// sounds, and the older 3D players that ManajerJugadores still moves. Objects are made in the order
// their Awake needs (GameState's Awake reads the signs; StadiumLoader's reads GameState).
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// There are twelve effect names. Each becomes an `Audio` with a clip of the same name, added
    /// to the audio manager's effect list.
    /// </summary>
    static readonly string[] Sfx = { "Gambeta", "GritoGol", "GritoUh", "HinchadaEnojada", "Interceptar", "PelotaPalo", "PitidoArbitro", "Red", "Stars2", "Swipe", "TiroArco", "AmbienteHinchada" };

    /// <summary>
    /// The clip carries only its name.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static ResultadoScreen Sign(string name, GameObject parent)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<MeshRenderer>().enabled = false;
        // The sign's own renderer is hidden. Its text is an object named "Texto", passed `false`
        // as its last argument.
        ResultadoScreen rs = g.AddComponent<ResultadoScreen>();
        rs.texto = Text("Texto", g, "", false);
        return rs;
    }

    /// <summary>A card of the hand (or the coach's view of the rival's): its sprite, texts, glow and four arrows.</summary>
    static CartaTrigger HandCard(string name, GameObject parent, bool active = true)
    {
        // The card is tagged "Carta" and is active or not as the argument says. Its glow starts
        // off. The four arrows are tagged "Flecha" and fill `ct.flechas` at indexes 0 to 3, in the
        // order OpcionA to OpcionD. The array is filled by index here, not created, so it must
        // already hold four slots.
        GameObject g = Obj(name, parent, "Carta", active);
        Carta c = g.AddComponent<Carta>();
        c.cartaSprite = Sprite<tk2dSprite>(g, "carta");
        Collider(g);
        CardFaces(c, g);
        c.glow = Sprite<tk2dSprite>("Glow", g, "glow");
        c.glow.gameObject.SetActive(false);
        CartaTrigger ct = g.AddComponent<CartaTrigger>();
        ct.thisCarta = c;
        string[] flechas = { "OpcionA", "OpcionB", "OpcionC", "OpcionD" };
        for (int i = 0; i < 4; i++)
        {
            GameObject f = Obj(flechas[i], g, "Flecha");
            f.AddComponent<MeshRenderer>();
            f.AddComponent<tk2dTextMesh>();
            Collider(f);
            ct.flechas[i] = f.AddComponent<FlechasPizarra>();
        }
        return ct;
    }

    static Carta TableCard(string name, GameObject parent, float x, Carrousel car)
    {
        // The table card is tagged "CartaJugada". Its In point (height 0.5) and Out point (height
        // 9) share its x and are siblings under `parent`. `c.tc` links the card back to its mover.
        GameObject g = Obj(name, parent, "CartaJugada");
        Carta c = g.AddComponent<Carta>();
        c.cartaSprite = Sprite<tk2dSprite>(g, "carta");
        Collider(g);
        CardFaces(c, g);
        TrasladaCarta tc = g.AddComponent<TrasladaCarta>();
        tc.inC = At(Obj(name + "In", parent), x, 0.5f).transform;
        tc.outC = At(Obj(name + "Out", parent), x, 9).transform;
        tc.car = car;
        c.tc = tc;
        return c;
    }

    static GameObject Slot(string name, GameObject parent, int n)
    {
        // Makes an object with `n` empty children named Pos0 up to Pos(n-1).
        GameObject g = Obj(name, parent);
        for (int i = 0; i < n; i++) Obj("Pos" + i, g);
        return g;
    }

    /// <summary>A player of the older 3D view that ManajerJugadores moves (setAnimaciones).</summary>
    static setAnimaciones LegacyPlayer(string name, GameObject parent, string team, PelotaManager pelota, Transform rival)
    {
        // The player is tagged with its team name. `s.anim` reads back the Animator just added.
        GameObject g = Obj(name, parent, team);
        g.AddComponent<Animator>();
        BoxCollider bx = Collider(g, true);
        setAnimaciones s = g.AddComponent<setAnimaciones>();
        s.anim = g.GetComponent<Animator>();
        s.bxC = bx;
        s.pelota = pelota;
        s.ArqueroRival = rival;
        s.puntero = Obj("Puntero", g).transform;
        s.pp = Pointer(g);
        s.PosTitular = new Transform[6];
        s.PosSuplente = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            // The six starter spots are 8 apart, built under the parent and prefixed with the
            // player's name. For EquipoA they run -20, -12, -4, 4, 12, 20. For the other team they
            // run 20, 12, 4, -4, -12, -20.
            s.PosTitular[i] = At(Obj(name + "Titular" + i, parent), (team == "EquipoA" ? -20 : 20) + i * 8 * (team == "EquipoA" ? 1 : -1), 0).transform;
            // The substitute spots are 2 further out and at z 6. EquipoA gets -22 up to 18, and
            // the other team gets 22 down to -18.
            s.PosSuplente[i] = At(Obj(name + "Suplente" + i, parent), (team == "EquipoA" ? -22 : 22) + i * 8 * (team == "EquipoA" ? 1 : -1), 0, 6).transform;
        }
        return s;
    }

    static PointrPosition Pointer(GameObject owner)
    {
        GameObject g = Obj("Pointer", owner);
        PointrPosition pp = g.AddComponent<PointrPosition>();
        // The six named body points are created under the owner, not under the Pointer object.
        pp.posBase = Obj("Base", owner).transform;
        pp.posCabeza = Obj("Cabeza", owner).transform;
        pp.posMano = Obj("Mano", owner).transform;
        pp.posManoMirror = Obj("ManoMirror", owner).transform;
        pp.posPie = Obj("Pie", owner).transform;
        pp.guante = Obj("Guante", owner).transform;
        return pp;
    }

    static AnimArquero LegacyKeeper(string name, GameObject parent, string team, PelotaManager pelota, Transform rival, float x)
    {
        GameObject g = At(Obj(name, parent, team), x, 0);
        g.AddComponent<Animator>();
        Collider(g, true);
        AnimArquero a = g.AddComponent<AnimArquero>();
        a.anim = g.GetComponent<Animator>();
        a.pp = Pointer(g);
        a.pelota = pelota;
        a.ArqueroRival = rival;
        // Each keeper gets two goal trigger colliders, Arco0 and Arco1, and five named positions.
        a.colArco = new CollidersArco[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject col = Obj("Arco" + i, g);
            Collider(col, true);
            a.colArco[i] = col.AddComponent<CollidersArco>();
        }
        a.posCentral = Obj("Central", g).transform;
        a.posAdelantado = Obj("Adelantado", g).transform;
        a.posFaseUno = Obj("FaseUno", g).transform;
        a.posIzqoDer = new[] { Obj("Izq", g).transform, Obj("Der", g).transform };
        a.posQuitaPelota = Obj("QuitaPelota", g).transform;
        return a;
    }

    static void Juego()
    {
        // "Main Camera" is the HUD camera, with a `tk2dCamera` added. The 3D camera starts
        // disabled and the AR camera starts inactive. Both are handed to the AR buttons and to
        // `InputManager` further down.
        Camera hud = Camera("Main Camera", null, true);
        hud.gameObject.AddComponent<tk2dCamera>();
        GameObject cam3D = Camera("Camara3D", null, false).gameObject;
        GameObject camAR = Camera("CamaraAR", null, false).gameObject;
        camAR.SetActive(false);

        GameObject audio = Obj("AudioManager");
        AudioManager am = audio.AddComponent<AudioManager>();
        foreach (string s in Sfx)
        {
            Audio a = new Audio(s, Clip(s));
            // Only the crowd ambience plays on awake.
            a.audioOptions.playOnAwake = s == "AmbienteHinchada";
            // Each effect is registered for the match scene, found by its index in `Engine.Scenes`
            // under `MenuOnOffline.MainGameSceneName`.
            a.scenesUsed.Add(Engine.Scenes.IndexOf(MenuOnOffline.MainGameSceneName));
            am.sfxList.Add(a);
        }
        // The background music list holds a single track.
        am.bgmList.Add(new Audio("Inmaculate", Clip("Inmaculate")));

        GameObject root = Obj("GameState");

        GameObject carteles = Obj("Carteles", root);
        CartelIndicaciones indicaciones = At(Obj("CartelIndicaciones", carteles), 0, 1).AddComponent<CartelIndicaciones>();
        indicaciones.rs = Sign("Indicacion", indicaciones.gameObject);
        CartelExplicacionTuto explica = At(Obj("CartelExplicacionTuto", carteles), 0, 1).AddComponent<CartelExplicacionTuto>();
        explica.gameObject.AddComponent<MeshRenderer>().enabled = false;
        explica.rs = Sign("Explicacion", explica.gameObject);
        uiButtonSliced okTuto = Button<uiButtonSliced>("OkTuto", explica.rs.gameObject, "Aceptar");
        // The OK button is the only entry in the explanation's `conFrase` list. It starts hidden.
        explica.rs.conFrase = new[] { okTuto.gameObject };
        okTuto.gameObject.SetActive(false);

        GameObject escaleras = Obj("Escaleras", root);
        escaleras.AddComponent<MeshRenderer>().enabled = false;
        // The hint pop-up starts inactive and carries the waiting text with the key "Cargando".
        GameObject hint = Obj("PopUpHint", root, null, false);
        PopUpHint popUpHint = hint.AddComponent<PopUpHint>();
        LangText("WaitingText", hint, "Cargando");

        // The bar sits at height 4.2. The loading wheel holds the indication sign, a stairs sprite
        // added to the Escaleras object, and a score sprite on the bar.
        GameObject barra = At(Obj("Barra", root), 0, 4.2f);
        GameObject wheel = At(Obj("LoadingWheel", root), 0, 0);
        wheel.AddComponent<MeshRenderer>().enabled = false;
        LoadingWheel loading = wheel.AddComponent<LoadingWheel>();
        loading.indica = indicaciones;
        loading.escaleras = escaleras.AddComponent<tk2dSprite>();
        loading.score = Sprite<tk2dSprite>("Score", barra, "score");

        GameObject circlet = Obj("LoadingCirclet", root);
        circlet.AddComponent<MeshRenderer>().enabled = false;
        circlet.AddComponent<LoadingCirclet>();

        // La mano: ocho lugares, cada uno con su carta; las cartas del DT del rival; las cartas de suerte.
        GameObject carrouselGo = Obj("Carrousel", root);
        GameObject hud2 = Obj("AlineadoHUD", carrouselGo);
        AlineadoHUD alineado = hud2.AddComponent<AlineadoHUD>();
        alineado.mIzq = Obj("MargenIzq", hud2).transform;
        alineado.mDer = Obj("MargenDer", hud2).transform;
        alineado.mUp = Obj("MargenArriba", hud2).transform;
        alineado.mDown = Obj("MargenAbajo", hud2).transform;
        Carrousel car = carrouselGo.AddComponent<Carrousel>();
        car.anchoMano = alineado;
        car.playerCardsT = Obj("Mano", carrouselGo).transform;
        car.dtCardsT = Obj("ManoRival", carrouselGo).transform;
        // Only `posCartasDT` is allocated here. `car.tr`, `ctr`, `ctrDT`, `srt` and `rm` are
        // filled by index, so each must already have room: eight slots for the first four and
        // three for `rm`.
        car.posCartasDT = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            car.tr[i] = Obj("Lugar" + i, car.playerCardsT.gameObject).transform;
            // The hand cards and the rival's cards start inactive, each one under its own place.
            car.ctr[i] = HandCard("Carta" + i, car.tr[i].gameObject, false);
            car.posCartasDT[i] = Obj("LugarRival" + i, car.dtCardsT.gameObject).transform;
            car.ctrDT[i] = HandCard("CartaRival" + i, car.posCartasDT[i].gameObject, false);
            GameObject suerte = Obj("Suerte" + i, carrouselGo, "Suerte");
            CartaSuerteTrigger st = suerte.AddComponent<CartaSuerteTrigger>();
            st.sprite = Sprite<tk2dSprite>(suerte, "suerte_eqA");
            Collider(suerte);
            // `st` is declared inside the loop body, so each lambda given to `Engine.BuildAsset`
            // captures that iteration's luck card and not the last one.
            Engine.BuildAsset(() => st.cartaSuerteSmoke = Obj("HumoSuerte"));
            car.srt[i] = st;
        }
        car.banderaDT = Obj("BanderaDT", carrouselGo).transform;
        car.cartasDTBackground = Obj("FondoDT", carrouselGo, null, false);
        car.cartasDTBackground.AddComponent<SpriteRenderer>();
        // The coach's background, clock and smoke belong to the rival hand's view. The background
        // and the clock start with their active flag false.
        Engine.BuildAsset(() => car.cartaDTSmoke = Obj("HumoDT"));
        car.cartasDTClock = Obj("RelojDT", carrouselGo, null, false);
        car.cartasDTClockText = Obj("Segundos", car.cartasDTClock).AddComponent<TextMesh>();
        car.cartasDTClockText.gameObject.AddComponent<MeshRenderer>();
        car.MargenIzquierdo = Obj("MargenIzquierdo", carrouselGo);
        car.MargenDerecho = Obj("MargenDerecho", carrouselGo);
        car.BarraInfo = barra;
        // The three flags fill `car.rm` in the order left, right, centre. Only the centre flag
        // gets `EscalarBandera`.
        for (int i = 0; i < 3; i++)
        {
            string[] banderas = { "BanderaIzq", "BanderaDer", "BanderaCtral" };
            GameObject b = Obj(banderas[i], barra);
            b.AddComponent<MeshRenderer>().enabled = false;
            if (i == 2) b.AddComponent<EscalarBandera>();
            car.rm[i] = b.AddComponent<RibbonManager>();
        }

        // La barra: nombres, marcador, turno, fases, reloj, tarjetas, pentagonos; las cartas jugadas; el cartel final y de opciones.
        BarraManager bm = barra.AddComponent<BarraManager>();
        // Each team gets a side of the bar, with A at x -4 and B at 4. A gets the blue bars,
        // head_1 and a table card at x -2. B gets the red bars, head_2 and a table card at x 2.
        foreach (EquipoAoB eq in new[] { EquipoAoB.EquipoA, EquipoAoB.EquipoB })
        {
            string s = eq == EquipoAoB.EquipoA ? "A" : "B";
            float x = eq == EquipoAoB.EquipoA ? -4 : 4;
            GameObject lado = At(Obj("Equipo" + s, barra), x, 0);
            Turno turno = Obj("Turno", lado).AddComponent<Turno>();
            turno.equipo = eq;
            turno.sprite = Sprite<tk2dSprite>("Flecha", turno.gameObject, "turno");
            Fases fases = Obj("Fases", lado).AddComponent<Fases>();
            fases.equipo = eq;
            fases.texto = Text("Texto", fases.gameObject);
            GameObject penta = Obj("Pentagono", lado);
            penta.AddComponent<MeshRenderer>().enabled = false;
            Pentagono pentagono = penta.AddComponent<Pentagono>();
            pentagono.texto = Text("Fuerza", penta, "", false);
            Etiqueta etiqueta = At(Obj("Etiqueta", lado), 0, -1.5f).AddComponent<Etiqueta>();
            etiqueta.gameObject.AddComponent<MeshRenderer>().enabled = false;
            etiqueta.sprite = etiqueta.gameObject.AddComponent<tk2dSlicedSprite>();
            etiqueta.formaEt = Text("Forma", etiqueta.gameObject).gameObject.AddComponent<FormaCarta>();
            if (eq == EquipoAoB.EquipoA)
            {
                bm.turnoA = turno; bm.fasesA = fases; bm.pentaA = pentagono; bm.etiquetaA = etiqueta;
                bm.tarjetasA = Sprite<tk2dSprite>("Tarjetas", lado, "tarjetas_back");
                bm.scoreA = Text("Goles", lado, "0");
                bm.cRestantesA = Text("CartasRestantes", lado);
                bm.avatarA = Sprite<tk2dSprite>("Avatar", lado, "head_1");
                bm.barraAzul = Sprite<tk2dSlicedSprite>("Barra", lado, "barra_azul");
                bm.barraAzulChica = Sprite<tk2dSlicedSprite>("BarraChica", lado, "barra_azul_chica");
                bm.faceA = Obj("Foto", lado).AddComponent<MeshRenderer>();
                bm.faceA.enabled = false;
                bm.nameA = Text("Nombre", lado);
                bm.nameA_resultado = Text("NombreResultado", lado, "", false);
                bm.cartaA = TableCard("CartaJugadaA", root, -2, car);
            }
            else
            {
                bm.turnoB = turno; bm.fasesB = fases; bm.pentaB = pentagono; bm.etiquetaB = etiqueta;
                bm.tarjetasB = Sprite<tk2dSprite>("Tarjetas", lado, "tarjetas_back");
                bm.scoreB = Text("Goles", lado, "0");
                bm.cRestantesB = Text("CartasRestantes", lado);
                bm.avatarB = Sprite<tk2dSprite>("Avatar", lado, "head_2");
                bm.barraRoja = Sprite<tk2dSlicedSprite>("Barra", lado, "barra_roja");
                bm.barraRojaChica = Sprite<tk2dSlicedSprite>("BarraChica", lado, "barra_roja_chica");
                bm.faceB = Obj("Foto", lado).AddComponent<MeshRenderer>();
                bm.faceB.enabled = false;
                bm.nameB = Text("Nombre", lado);
                bm.nameB_resultado = Text("NombreResultado", lado, "", false);
                bm.cartaB = TableCard("CartaJugadaB", root, 2, car);
            }
        }
        // This runs after both sides exist, since each of the four bars is set by one team's pass.
        // All four are set to 600 by 64.
        foreach (tk2dSlicedSprite b in new[] { bm.barraAzul, bm.barraAzulChica, bm.barraRoja, bm.barraRojaChica }) b.dimensions = new Vector2(600, 64);
        bm.rlj = Obj("Reloj", barra).AddComponent<Reloj>();
        bm.rlj.texto = Text("Texto", bm.rlj.gameObject);
        GameObject cec = At(Obj("CartelExplicaCarta", root), 0, 1);
        // The card explanation sign has a sign for its text and a `FormaCarta` on its name.
        bm.cec = cec.AddComponent<CartelExplicaCarta>();
        bm.cec.rs = Sign("Explicacion", cec);
        bm.cec.fc = Text("Nombre", cec).gameObject.AddComponent<FormaCarta>();

        // The final board hides its renderer and starts with its collider disabled. Its texts are
        // passed `false` as their last argument, and its avatars start inactive.
        GameObject final = At(Obj("Resultado", root), 0, 0);
        final.AddComponent<MeshRenderer>().enabled = false;
        Collider(final).enabled = false;
        Resultado rFinal = final.AddComponent<Resultado>();
        rFinal.sprite = final.AddComponent<tk2dSprite>();
        rFinal.scrA = Text("GolesA", final, "", false);
        rFinal.scrB = Text("GolesB", final, "", false);
        rFinal.nameA = Text("NombreA", final, "", false);
        rFinal.nameB = Text("NombreB", final, "", false);
        rFinal.av1 = Sprite<tk2dSprite>("AvatarA", final, "head_1");
        rFinal.av2 = Sprite<tk2dSprite>("AvatarB", final, "head_2");
        rFinal.av1.gameObject.SetActive(false);
        rFinal.av2.gameObject.SetActive(false);
        rFinal.faceA = Obj("FotoA", final, null, false).AddComponent<MeshRenderer>();
        rFinal.faceB = Obj("FotoB", final, null, false).AddComponent<MeshRenderer>();
        GameObject escudoGo = Obj("Escudo", final);
        escudoGo.AddComponent<MeshRenderer>().enabled = false;
        rFinal.escudo = escudoGo.AddComponent<Escudo>();
        rFinal.escudo.sprite = escudoGo.AddComponent<tk2dSlicedSprite>();
        // The shield sprite is scaled 12 times. Its options point Opc is kept on the shield.
        rFinal.escudo.sprite.scale = Vector3.one * 12;
        GameObject opc = Obj("Opc", escudoGo);
        opc.AddComponent<MeshRenderer>().enabled = false;
        rFinal.escudo.opc = opc.transform;
        rFinal.optionsTitle = LangText("Titulo", final, "OptionsText_OptTitleText");
        rFinal.optionsText = Text("Texto", final, "", false);
        rFinal.volver = Button<uiButtonSliced>("Volver", final, null);
        rFinal.posVolver = rFinal.volver.gameObject.AddComponent<Reubicar>();
        // The Back button's other spot is 2 below the board's centre.
        rFinal.posVolver.nuevaPos = At(Obj("PosVolverOpciones", final), 0, -2).transform;
        rFinal.cerrar = Button<uiButton>("Cerrar", final, null);
        // Close and both sound buttons start inactive. Find, Continue and Leave keep the defaults
        // of `Button`.
        rFinal.cerrar.gameObject.SetActive(false);
        rFinal.buscar = Button<uiButtonSliced>("Buscar", final, null);
        rFinal.seguir = Button<uiButtonSliced>("Seguir", final, null);
        rFinal.salir = Button<uiButtonSliced>("Salir", final, null);
        rFinal.soundOn = Button<uiButtonSliced>("SoundButtonOn", final, null);
        rFinal.soundOff = Button<uiButtonSliced>("SoundButtonOff", final, null);
        rFinal.soundOn.gameObject.SetActive(false);
        rFinal.soundOff.gameObject.SetActive(false);
        // The options toggle lives on the bar, not on the board, while the board still holds it.
        rFinal.optionsButton = Toggle("Opciones", barra);
        bm.rFinal = rFinal;

        GameObject glowGo = At(Obj("ResultadoGlow", root), 0, 1.5f);
        glowGo.AddComponent<MeshRenderer>().enabled = false;
        ResultadoGlow glow = glowGo.AddComponent<ResultadoGlow>();
        glow.sprite = glowGo.AddComponent<tk2dSprite>();
        glow.pivote = Obj("Pivote", glowGo).transform;
        glow.resultText = UIText("Resultado", glowGo);
        // The glow's curve rises linearly from 0 to 1. Its particle manager holds one star emitter
        // and a colour point.
        glow.NewAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        GameObject particulas = Obj("Particulas", glowGo);
        glow.pm = particulas.AddComponent<ParticulasManager>();
        glow.pm.particula = new[] { Obj("Estrellas", particulas).AddComponent<ParticleEmitter>() };
        glow.pm.partColor = Obj("Color", particulas).transform;
        glow.pm.partColor.gameObject.AddComponent<MeshRenderer>();
        GameObject papelitos = Obj("Papelitos", root);
        papelitosManager pap = papelitos.AddComponent<papelitosManager>();
        pap.papelitos = papelitos.AddComponent<ParticleSystem>();
        // The same confetti manager is given to the glow's particles and, below, to `GameState` as
        // `papelitosCancha`.
        glow.pm.papelitosGol = pap;

        GameObject suerteGo = At(Obj("CartaSuerte", root), 0, 0);
        suerteGo.AddComponent<MeshRenderer>().enabled = false;
        CartaSuerte cs = suerteGo.AddComponent<CartaSuerte>();
        cs.sprite = suerteGo.AddComponent<tk2dSprite>();
        cs.texto = Text("Jugada", suerteGo, "", false);

        GameObject cancha = Obj("Cancha", root);
        cancha.AddComponent<MeshRenderer>();
        CanchaTexture cText = cancha.AddComponent<CanchaTexture>();
        // The field textures are ordered barrio, regional, nacional.
        cText.texturas = new Texture[] { new Texture { name = "cancha_barrio" }, new Texture { name = "cancha_regional" }, new Texture { name = "cancha_nacional" } };

        // La vista 3D anterior, que ManajerJugadores sigue moviendo.
        GameObject jugadores = Obj("Jugadores", root);
        GameObject pelotaGo = Obj("PelotaLegacy", jugadores);
        PelotaManager pelota = pelotaGo.AddComponent<PelotaManager>();
        pelota.ball = Obj("Pelota", pelotaGo, "Pelota").transform;
        pelota.ball.gameObject.AddComponent<MeshRenderer>();
        pelota.particulas = Obj("Particulas", pelotaGo).AddComponent<pelotaParticulas>();
        pelota.particulas.particula1 = Obj("P1", pelotaGo).AddComponent<ParticleEmitter>();
        pelota.particulas.particula2 = Obj("P2", pelotaGo).AddComponent<ParticleEmitter>();
        Transform arcoA = At(Obj("ArcoA", jugadores), -50, 0).transform, arcoB = At(Obj("ArcoB", jugadores), 50, 0).transform;
        ManajerJugadores mj = jugadores.AddComponent<ManajerJugadores>();
        mj.pelota = pelota;
        // The ball and `ManajerJugadores` point at each other.
        pelota.jugadores = mj;
        mj.targetArcoA = arcoA;
        mj.targetArcoB = arcoB;
        // Each outfield player gets the rival goal: team A aims at ArcoB (x 50) and team B at
        // ArcoA (x -50). The keepers stand at -48 and 48.
        mj.JugadorEquipoA1 = LegacyPlayer("JugadorEquipoA1", jugadores, "EquipoA", pelota, arcoB);
        mj.JugadorEquipoA2 = LegacyPlayer("JugadorEquipoA2", jugadores, "EquipoA", pelota, arcoB);
        mj.JugadorEquipoB1 = LegacyPlayer("JugadorEquipoB1", jugadores, "EquipoB", pelota, arcoA);
        mj.JugadorEquipoB2 = LegacyPlayer("JugadorEquipoB2", jugadores, "EquipoB", pelota, arcoA);
        mj.ArqueroA = LegacyKeeper("ArqueroA", jugadores, "EquipoA", pelota, arcoB, -48);
        mj.ArqueroB = LegacyKeeper("ArqueroB", jugadores, "EquipoB", pelota, arcoA, 48);
        List<Transform> punteros = new List<Transform>();
        // The ball's pointer list has six entries in this order: the four outfield players'
        // pointers, then keeper A's glove, then keeper B's glove.
        foreach (setAnimaciones s in new[] { mj.JugadorEquipoA1, mj.JugadorEquipoA2, mj.JugadorEquipoB1, mj.JugadorEquipoB2 }) punteros.Add(s.puntero);
        punteros.Add(mj.ArqueroA.pp.guante);
        punteros.Add(mj.ArqueroB.pp.guante);
        pelota.punterosPelota = punteros.ToArray();
        GameObject camara = Obj("CamaraLegacy", jugadores);
        MovimientosCamara mc = camara.AddComponent<MovimientosCamara>();
        mc.posCancha = Obj("PosCancha", jugadores).transform;
        // The base camera spot is 20 up and 30 back. The two shots sit 10 up and 20 back on either
        // side of the centre.
        mc.posBase = At(Obj("PosBase", jugadores), 0, 20, -30).transform;
        mc.posPivot = Obj("PosPivot", jugadores).transform;
        mc.posTomas = new[] { At(Obj("Toma0", jugadores), -10, 10, -20).transform, At(Obj("Toma1", jugadores), 10, 10, -20).transform };
        mc.target = Obj("Target", jugadores).transform;
        mc.tripode = Obj("Tripode", jugadores).transform;
        mj.camara = mc;

        GameObject sonidos = Obj("SonidoManager", root);
        SonidoManager sm = sonidos.AddComponent<SonidoManager>();
        sm.audioAmbiente = sonidos.AddComponent<AudioSource>();

        // El objeto del GameState: su sonido, la conexion, la sala, la foto del rival, el dedo y el estado.
        SonidoOnOff sonido = root.AddComponent<SonidoOnOff>();
        sonido.audio = root.AddComponent<AudioSource>();
        sonido.audio2 = root.AddComponent<AudioSource>();
        // Three button clips go in `sonidos`. The ten named clips are assigned through `Set` by
        // field name. This component is the only entry in the sound manager's list.
        sonido.sonidos = new[] { Clip("boton"), Clip("suma"), Clip("resta") };
        foreach (string f in new[] { "swipe", "stars", "separador", "silbato", "gol", "uhhh", "festejo", "gambeta", "enojo", "boton" })
            Set(sonido, f, Clip(f));
        sm.son = new[] { sonido };
        // Connectivity check, room menu and rival photo all sit on the GameState object. The
        // check's address was set in `Main` before any scene was built.
        root.AddComponent<ChequeoConectividad>();
        root.AddComponent<RoomMenu>();
        root.AddComponent<FotoContrario>();
        InputManager dedo = root.AddComponent<InputManager>();
        dedo.car = car;
        // The input manager's cards are the same array as the hand's `car.ctr`.
        dedo.cartas = car.ctr;
        dedo.cam3D = cam3D;
        dedo.camAR = camAR;
        // The marker starts inactive and is shared with both AR buttons.
        dedo.marker = Obj("Marker", null, null, false);
        // The menu button list is left empty. The seven sliced buttons and the toggle are the
        // board's, plus the tutorial OK button.
        dedo.botones = new MenuOnOffline[0];
        dedo.uiButtonsSliced = new[] { rFinal.buscar, rFinal.seguir, rFinal.salir, okTuto, rFinal.volver, rFinal.soundOn, rFinal.soundOff };
        dedo.cerrarBtn = rFinal.cerrar;
        dedo.toggleButtons = new[] { rFinal.optionsButton };
        dedo.buttonSoundOn = rFinal.soundOn.gameObject;
        dedo.buttonSoundOff = rFinal.soundOff.gameObject;
        GameState gs = root.AddComponent<GameState>();
        gs.UseCutsceneSystem = true;
        gs.hintPopup = popUpHint;
        gs.charSelect = mj;
        gs.cs = cs;
        gs.papelitosCancha = pap;
        gs.cText = cText;
        gs.escaleras = escaleras;
        // The input manager is linked back to the `GameState` just made.
        dedo.estado = gs;

        // Los botones del tutorial (saltear, opciones) y los de la camara de realidad aumentada.
        GameObject canvas = UI("CanvasTutorial", root);
        // The skip button sits at (7, -3.5). Its pop-up's Accept and Cancel buttons call the skip
        // component's two methods, and the pop-up's texts are handed to `CanvasTexts`.
        CanvasTexts textos = canvas.AddComponent<CanvasTexts>();
        GameObject saltear = At(Obj("Saltear", root), 7, -3.5f);
        saltear.AddComponent<MeshRenderer>();
        Collider(saltear);
        SkipButtonBehaviour skip = saltear.AddComponent<SkipButtonBehaviour>();
        skip.gameState = gs;
        skip.exitPopUp = UI("PopUpSaltear", canvas, false);
        textos.Salir_Tuto_text = UIText("Titulo", skip.exitPopUp);
        UnityEngine.UI.Button aceptar = UIButton("Aceptar", skip.exitPopUp);
        textos.Aceptar_text = UIText("Text", aceptar.gameObject);
        aceptar.onClick.AddListener(skip.AceptarSkip);
        UnityEngine.UI.Button cancelar = UIButton("Cancelar", skip.exitPopUp);
        textos.Cancelar_text = UIText("Text", cancelar.gameObject);
        cancelar.onClick.AddListener(skip.CancelarSkip);
        // The tutorial options button sits at (-7, -3.5) and is marked as the tutorial's.
        GameObject opcionesTuto = At(Obj("OpcionesTuto", root), -7, -3.5f);
        opcionesTuto.AddComponent<MeshRenderer>();
        Collider(opcionesTuto);
        ConfigButtonBehavior config = opcionesTuto.AddComponent<ConfigButtonBehavior>();
        config.isTutoButton = true;
        config.inputManager = dedo;
        config.gameState = gs;
        // The AR loading panel starts inactive.
        GameObject panelRA = UI("PanelRA", canvas, false);
        textos.CargandroRA_text = UIText("Cargando", panelRA);
        ARButtonManager arManager = Obj("ARButtonManager", root).AddComponent<ARButtonManager>();
        arManager.gameState = gs;
        // There are two AR buttons, one for the tutorial and one for the game. Both start inactive
        // at the same spot (7, -2.5) and share the cameras, marker and panel. The manager keeps
        // each under its own field.
        foreach (bool tuto in new[] { true, false })
        {
            GameObject ar = At(Obj(tuto ? "ARTuto" : "AR", root, null, false), 7, -2.5f);
            ar.AddComponent<MeshRenderer>();
            Collider(ar);
            ARButtonBehaviour arb = ar.AddComponent<ARButtonBehaviour>();
            arb.isTutoButton = tuto;
            arb.gameState = gs;
            arb.NormalCamera = cam3D;
            arb.ARCamera = camAR;
            arb.Marker = dedo.marker;
            arb.ARPanel = panelRA;
            if (tuto) arManager.ARTuto = ar; else arManager.ARGame = ar;
        }

        GameObject estadios = Obj("StadiumLoader");
        StadiumLoader stadium = estadios.AddComponent<StadiumLoader>();
        // `SceneryRef` is the Scenery child of a new Escenario object.
        stadium.SceneryRef = Obj("Scenery", Obj("Escenario"));
        // The list is created before the build step fills it. The lambda adds fifteen stadiums,
        // Estadio1 to Estadio15, each with one base child.
        stadium.stadiums = new List<GameObject>();
        Engine.BuildAsset(() =>
        {
            for (int i = 0; i < 15; i++)
            {
                GameObject e = Obj("Estadio" + (i + 1));
                Obj("Estadio-BASE_light (1)", e);
                stadium.stadiums.Add(e);
            }
        });
    }
}
