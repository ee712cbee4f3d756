/*
 * Plays and skips the tutorial match through the game's scripted input. The full run uses a
 * Partida so commands can be sent one at a time while reacting to the screen, answering each sign
 * with OkTuto. The skip tests run one fixed script through Saltear and read its five printed
 * screens and the saved preferences. Reusing one preferences folder carries TutoRealizado into
 * later sessions, which shows that Historia and level 1 no longer go through the tutorial.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// El partido del tutorial: manos fijas, carteles que esperan "OkTuto", la carta pedida, la suerte y el final.
public class TutorialTests
{
    [Fact]
    public void ElTutorialSigueSuGuionHastaElCartelFinal()
    {
        string prefs = Jugar.NuevasPrefs();
        using (Partida p = new Partida(prefs))
        {
            p.Enviar("click Tutorial");
            p.Enviar("wait 2");
            List<string> pantalla = p.Ver();
            // The tutorial hand is fixed, so the six card ids are expected on the Mano lines.
            foreach (string carta in new[] { "/48 [", "/54 [", "/8 [", "/45 [", "/39 [", "/61 [" }) Assert.Contains(pantalla, l => l.Contains("Mano/Lugar") && l.Contains(carta));
            p.Enviar("wait 5");
            Assert.Contains(p.Ver(), l => l.Contains("Explicacion/Texto \"¡Bienvenido a Carta Fútbol Club!"));
            p.Enviar("wait 5");
            Assert.Contains(p.Ver(), l => l.Contains("Explicacion/Texto \"¡Bienvenido"));
            // For each of three signs, the test waits until an OkTuto line ends with * and then
            // clicks it.
            for (int i = 0; i < 3; i++) { p.Esperar(@"OkTuto \[.*\*$"); p.Enviar("click OkTuto"); }
            pantalla = p.Esperar("Indicacion/Texto \"Tocá la carta que brilla\"");
            Assert.Contains(pantalla, l => l.Contains("Mano/Lugar2/48/Glow"));
            // Clicking 54 instead of the glowing 48 must not open that card's options.
            p.Enviar("click 54");
            Assert.DoesNotContain(p.Ver(), l => Regex(l, "/54/Opcion.*\\*$"));
            List<string> final = p.JugarTutorial();
            Assert.Contains(final, l => l.Contains("Resultado/Volver/Text \"Continuar\""));
            string salida = p.Salida.ToString();
            // The first message sent to the computer player must be the tutorial's fixed play. It
            // is checked from the first enviaJuegoAI in the log.
            Assert.StartsWith("enviaJuegoAI jugarCartas,wdw_*/*_wdw,49,0", salida.Substring(salida.IndexOf("enviaJuegoAI")));
            for (int n = 0; n < 12; n++) Assert.Contains(Jugar.Texto("Explica_Tuto_" + n), salida);
            // The animation pause is logged after the sixth explanation.
            Assert.Contains("Pause Anim handler", salida.Substring(salida.IndexOf(Jugar.Texto("Explica_Tuto_5"))));
            Assert.Contains("SUERTE Gol", salida);
        }
    }

    static bool Regex(string l, string patron) { return System.Text.RegularExpressions.Regex.IsMatch(l, patron); }

    /// <summary>
    /// Prints five screens: the tutorial scene, the skip sign, the scene after Cancelar, the result
    /// after skipping, and the scene reached through Volver. Index 4 is the destination.
    /// </summary>
    static string Saltear(string prefs, string boton, string opciones = "")
    {
        return Jugar.Sesion(prefs, "click " + boton + ";wait 2;show;click Saltear;show;click Cancelar;show;click Saltear;click Aceptar;wait 1;show;click Volver;show", opciones);
    }

    [Fact]
    public void SaltearAbreSuCartelYTerminaElTutorial()
    {
        string prefs = Jugar.NuevasPrefs();
        string salida = Saltear(prefs, "Tutorial");
        Assert.Contains("GameState/Saltear *", Jugar.Pantalla(salida, 0));
        Assert.Contains("PopUpSaltear/Titulo \"¿Querés saltear el tutorial?\"", Jugar.Pantalla(salida, 1));
        Assert.DoesNotContain("PopUpSaltear", Jugar.Pantalla(salida, 2));
        Assert.Contains("Resultado/Volver/Text \"Continuar\"", Jugar.Pantalla(salida, 3));
        Assert.Contains("[MenuInicio]", Jugar.Pantalla(salida, 4));
        Assert.True(Jugar.Prefs(prefs).ContainsKey("TutoRealizado"));
        // A later session in the same folder starts level 1 without the Saltear option.
        string despues = Jugar.Sesion(prefs, "click Historia;click Nivel1;click Jugar;wait 2;show");
        Assert.DoesNotContain("Saltear", Jugar.Pantalla(despues, 0));
    }

    [Fact]
    public void ElTutorialVuelveAHistoriaOAlCaminoOnline()
    {
        // Started from Historia, the skip returns to ModoHistoria. Started from Online, it returns
        // to MenuInicio with the registration sign open and stores BackFromTutoToOnlineMode as
        // "s:".
        Assert.Contains("[ModoHistoria]", Jugar.Pantalla(Saltear(Jugar.NuevasPrefs(), "Historia"), 4));
        string prefs = Jugar.NuevasPrefs();
        string online = Jugar.Pantalla(Saltear(prefs, "Online"), 4);
        Assert.Contains("[MenuInicio]", online);
        Assert.Contains("PopUpRegistro/Registrarse", online);
        Assert.Equal("s:", Jugar.Prefs(prefs)["BackFromTutoToOnlineMode"]);
    }

    [Fact]
    public void DespuesDelTutorialHistoriaVaDirectoAlMapa()
    {
        string prefs = Jugar.NuevasPrefs();
        Saltear(prefs, "Tutorial");
        Assert.Contains("[ModoHistoria]", Jugar.Pantalla(Jugar.Sesion(prefs, "click Historia;show"), 0));
    }
}
