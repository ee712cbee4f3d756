// The ModoHistoria scene: the map of the three tournaments with their 15 levels (NivelCancha), the
// arrows, ✓ and X (BotonClasico), the level pop-up (PopUpNiveles) and the back button.
using UnityEngine;
using static Build;

public static partial class Scenes
{
    static Carta PopUpCard(string name, GameObject parent)
    {
        GameObject g = Obj(name, parent, "Carta", false);
        Carta c = g.AddComponent<Carta>();
        c.cartaSprite = Sprite<tk2dSprite>(g, "carta");
        Collider(g);
        CardFaces(c, g);
        return c;
    }

    /// <summary>The texts on a card: both plays' names and strengths.</summary>
    static void CardFaces(Carta c, GameObject g)
    {
        c.formaCarta1 = Text("Forma1", g).gameObject.AddComponent<FormaCarta>();
        c.formaCarta2 = Text("Forma2", g).gameObject.AddComponent<FormaCarta>();
        c.fCarta1 = Text("Valor1", g).gameObject.AddComponent<Valor>();
        c.fCarta2 = Text("Valor2", g).gameObject.AddComponent<Valor>();
        // Each text part looks up the tk2dTextMesh on its own object, which is the one made by
        // Text on that line, and stores it as textScript.
        foreach (Component part in new Component[] { c.formaCarta1, c.formaCarta2, c.fCarta1, c.fCarta2 })
            Set(part, "textScript", part.GetComponent<tk2dTextMesh>());
    }

    static void ModoHistoria()
    {
        Obj("HistoriaManager").AddComponent<HistoriaManager>();

        GameObject mapa = Obj("Mapa");
        GameObject camara = Camera("Main Camera", mapa, true).gameObject;
        BotonesYGestos gestos = mapa.AddComponent<BotonesYGestos>();
        gestos.trsl = camara.AddComponent<TrasladarXLerp>();
        // The tournament, flag and grey-text arrays hold 3 entries. The level array holds 15,
        // which is 3 tournaments times 5 levels.
        string[] torneos = { "Bronce", "Plata", "Oro" };
        gestos.torneos = new Transform[3];
        gestos.banderas = new Renderer[3];
        gestos.tg = new TextGris[3];
        gestos.niveles = new NivelCancha[15];
        for (int t = 0; t < 3; t++)
        {
            // Tournaments sit 20 units apart on x: Bronce at 0, Plata at 20, Oro at 40. Each one's
            // levels and flag are its children and move with it.
            GameObject torneo = At(Obj(torneos[t], mapa), t * 20, 0);
            gestos.torneos[t] = torneo.transform;
            GameObject bandera = Obj("Bandera", torneo);
            gestos.banderas[t] = bandera.AddComponent<MeshRenderer>();
            // The grey text is parented to the map, not to the tournament, so the tournament's
            // offset does not move it.
            GameObject gris = Obj("Gris" + torneos[t], mapa);
            gris.AddComponent<MeshRenderer>();
            gestos.tg[t] = gris.AddComponent<TextGris>();
            for (int n = 0; n < 5; n++)
            {
                // For example, Plata's third level has t = 1 and n = 2, so i = 7, and the button
                // is named "Nivel8" and labelled 8.
                int i = t * 5 + n;
                uiButton b = Button<uiButton>("Nivel" + (i + 1), torneo, null);
                b.gameObject.tag = "Nivel";
                b.text.text = (i + 1).ToString();
                b.released.SetSprite("nivel");
                gestos.niveles[i] = b.gameObject.AddComponent<NivelCancha>();
                gestos.niveles[i].botScript = b;
            }
        }
        // These buttons are children of the camera, so they stay on screen while the camera moves.
        // For i < 2 (Anterior, Siguiente) the renderer and collider start enabled. For Cerrar and
        // Jugar both start disabled, so those two begin hidden and unclickable.
        gestos.botones = new BotonClasico[4];
        string[] botones = { "Anterior", "Siguiente", "Cerrar", "Jugar" };
        for (int i = 0; i < 4; i++)
        {
            GameObject g = Obj(botones[i], camara, "BotonHistoria");
            g.AddComponent<MeshRenderer>().enabled = i < 2;
            Collider(g).enabled = i < 2;
            gestos.botones[i] = g.AddComponent<BotonClasico>();
        }

        GameObject pop = Obj("PopUpNiveles", camara, null, false);
        pop.AddComponent<MeshRenderer>();
        PopUpNiveles popUp = pop.AddComponent<PopUpNiveles>();
        popUp.spJ = Sprite<tk2dSlicedSprite>("BanderaJugar", pop, "banderaJugar");
        popUp.spT = Sprite<tk2dSlicedSprite>("BanderaTorneo", pop, "bandera");
        popUp.textHistoria = Text("Historia", pop);
        popUp.textCancha = Text("TextoCartas", pop);
        popUp.introCarta = Text("IntroCarta", pop);
        popUp.nombreEqp = Text("Equipo", pop);
        popUp.partidoN = Text("Partido", pop);
        popUp.torneoName = Text("Torneo", pop);
        popUp.fondoSprite = Sprite<tk2dSprite>("Fondo", pop, "popup");
        popUp.closeBtnSprite = Sprite<tk2dSprite>("CerrarSprite", pop, "cerrar");
        popUp.refPos = Obj("RefPos", pop).transform;
        // There are three sets of slots, for one, two and three cards. currentCartas starts as the
        // one-card set.
        popUp.cartaX1 = new[] { PopUpCard("Carta", pop) };
        popUp.cartaX2 = new[] { PopUpCard("CartaDeDos1", pop), PopUpCard("CartaDeDos2", pop) };
        popUp.cartaX3 = new[] { PopUpCard("CartaDeTres1", pop), PopUpCard("CartaDeTres2", pop), PopUpCard("CartaDeTres3", pop) };
        popUp.currentCartas = popUp.cartaX1;
        gestos.popUp = popUp;

        // Volver targets the map object with the handler "salirDelJuego".
        Button<uiButton>("Volver", camara, "Volver", mapa, "salirDelJuego");
    }

    static void Vestuario()
    {
        // Inside Scenes, the bare name Vestuario means this method, so global:: is needed to reach
        // the component type.
        Obj("Vestuario").AddComponent<global::Vestuario>();
    }
}
