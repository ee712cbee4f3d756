/*
 * Drives story mode as a player would, through the host's command loop, and checks what each
 * screen shows. Each test builds fresh prefs with the tutorial marked as done, so the map opens
 * directly. The one-shot Sesion tests read the n-th `show` block with Jugar.Pantalla. The last
 * test instead uses an interactive Partida, because its next click depends on which card and
 * arrows are on screen.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// El modo historia hasta la jugada: el mapa, el vestuario, el partido, la mano y la respuesta de la computadora.
public class HistoriaTests
{
    [Fact]
    public void ElMapaAbreElNivelUnoYLosOtrosTienenCandado()
    {
        // Six `show` commands give screens 0 to 5: the map, the level pop-up, the map after
        // closing it, the next page, the page before, and the match scene. Each `wait 1` lets the
        // page change finish before the screen is read.
        string salida = Jugar.Sesion(Jugar.NuevasPrefs(true), "click Historia;show;click Nivel1;show;click Cerrar;show;click Siguiente;wait 1;show;click Anterior;wait 1;show;click Nivel1;click Jugar;show");
        string mapa = Jugar.Pantalla(salida, 0);
        Assert.Contains("Mapa/Bronce/Nivel1 [nivel] *", mapa);
        // The newline right after `[Candado]` checks that Nivel2 has no trailing `*`, the mark
        // these tests treat as clickable.
        Assert.Contains("Mapa/Bronce/Nivel2 [Candado]\n", mapa);
        string popUp = Jugar.Pantalla(salida, 1);
        Assert.Contains("PopUpNiveles/Partido \"Partido 1\"", popUp);
        Assert.Contains("PopUpNiveles/Historia \"Partido contra Los Potreros.", popUp);
        Assert.Contains("PopUpNiveles/Carta [paseAlto_eqA]", popUp);
        Assert.DoesNotContain("PopUpNiveles", Jugar.Pantalla(salida, 2));
        string plata = Jugar.Pantalla(salida, 3);
        Assert.Contains("Mapa/Plata/Nivel6 [Candado]", plata);
        Assert.Contains("Main Camera/Anterior *", plata);
        Assert.Contains("Main Camera/Volver [boton] *", plata);
        // The Plata page must replace the Bronce one, not sit beside it.
        Assert.DoesNotContain("Bronce", plata);
        Assert.Contains("Mapa/Bronce/Nivel1 [nivel] *", Jugar.Pantalla(salida, 4));
        Assert.Contains("[" + MenuOnOffline.MainGameSceneName + "]", Jugar.Pantalla(salida, 5));
        Assert.Contains("GoogleAnalytics: screen Vestuario", salida);
        // Una flecha soltada fuera de ella no queda tocada: la siguiente vez actua al soltarla.
        string fuera = Jugar.Sesion(Jugar.NuevasPrefs(true), "click Historia;press Siguiente;release GrisBronce;press Siguiente;wait 1;show;release Siguiente;wait 1;show");
        Assert.Contains("Mapa/Bronce/Nivel1 [nivel] *", Jugar.Pantalla(fuera, 0));
        Assert.Contains("Mapa/Plata/Nivel6 [Candado]", Jugar.Pantalla(fuera, 1));
    }

    [Fact]
    public void VolverDelMapaLlevaAlMenu()
    {
        Assert.Contains("[MenuInicio]", Jugar.Pantalla(Jugar.Sesion(Jugar.NuevasPrefs(true), "click Historia;click Volver;show"), 0));
    }

    [Fact]
    public void ElPartidoRepartelaManoYMuestraElMarcador()
    {
        // Seed 3 fixes the deal. The 12-second wait gives the hand time to be dealt before the
        // single `show`.
        string pantalla = Jugar.Pantalla(Jugar.Sesion(Jugar.NuevasPrefs(true), "click Historia;click Nivel1;click Jugar;wait 12;show", "--seed 3"), 0);
        // Counts the hand slots whose line ends in `*`: exactly 8 cards must be playable.
        Assert.Equal(8, pantalla.Split('\n').Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"Mano/Lugar\d/\d+ \[.*\*$")));
        Assert.Contains("EquipoA/Nombre \"Jugador\"", pantalla);
        Assert.Contains("EquipoB/Nombre \"Los Potreros\"", pantalla);
        Assert.Contains("EquipoA/Goles \"0\"", pantalla);
        Assert.Contains("EquipoB/Goles \"0\"", pantalla);
        Assert.Contains("Reloj/Texto \"Tiempo 1 - 1/3", pantalla);
        Assert.Contains("Fases/Texto \"Fase 1\"", pantalla);
        Assert.Contains("/Turno/Flecha [turno]", pantalla);
    }

    [Fact]
    public void UnaCartaMuestraSusFlechasYSoloLaHabilitadaSeJuega()
    {
        // Partida keeps the host running, so each click can be chosen from the screen just read.
        using (Partida p = new Partida(Jugar.NuevasPrefs(true), "--seed 3"))
        {
            foreach (string c in new[] { "click Historia", "click Nivel1", "click Jugar", "wait 12" }) p.Enviar(c);
            List<string> pantalla = p.Ver();
            // The player can only act on their own turn: this waits up to 30 one-second steps for
            // team A's turn arrow.
            for (int i = 0; i < 30 && !Partida.Hay(pantalla, "EquipoA/Turno/Flecha"); i++) { p.Enviar("wait 1"); pantalla = p.Ver(); }
            // Takes the number of the first card found in the hand.
            string carta = pantalla.Select(l => System.Text.RegularExpressions.Regex.Match(l, @"Mano/Lugar\d/(\d+) \[")).First(m => m.Success).Groups[1].Value;
            p.Enviar("click " + carta);
            List<string> flechas = p.Ver().Where(l => l.Contains("/" + carta + "/Opcion")).ToList();
            Assert.Contains(flechas, l => l.EndsWith("*"));
            // If some arrow of the card is not enabled, clicking it must leave the card in the
            // hand.
            string apagada = flechas.FirstOrDefault(l => !l.EndsWith("*"));
            if (apagada != null)
            {
                p.Enviar("click " + apagada.Trim().Split(' ')[0]);
                Assert.Contains(p.Ver(), l => l.Contains("/" + carta + " ["));
            }
            // The first enabled arrow is played. Half a second later the card must be gone from
            // the hand and shown as played by team A.
            p.Enviar("click " + flechas.First(l => l.EndsWith("*")).Trim().Split(' ')[0]);
            p.Enviar("wait 0.5");
            pantalla = p.Ver();
            Assert.DoesNotContain(pantalla, l => l.Contains("/" + carta + " ["));
            Assert.Contains(pantalla, l => l.Contains("CartaJugadaA ["));
            // Twenty more seconds give the computer time to answer. The full output must show the
            // message sent for its move and a cutscene launch.
            p.Enviar("wait 20");
            p.Ver();
            Assert.Contains("enviaJuegoAI jugarCartas,wdw_*/*_wdw,", p.Salida.ToString());
            Assert.Contains("LaunchCutscene", p.Salida.ToString());
        }
    }
}
