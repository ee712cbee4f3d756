/*
 * Each test plays one scripted session through Jugar.Sesion and checks the printed screens and the
 * log. EnElPartido puts AlPartido in front of the test's own commands, so every test starts inside
 * the match. Jugar.Pantalla(salida, n) reads the screen printed by the n-th show, counting from
 * zero.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Los controles del partido: la explicacion de una carta, las opciones y la pausa, el sonido, abandonar,
// la carta del DT y la camara de realidad aumentada.
public class ControlesTests
{
    const string AlPartido = "click Historia;click Nivel1;click Jugar;wait 12;";

    /// <summary>
    /// With no prefs given, a fresh prefs folder comes from Jugar.NuevasPrefs(true). The seed
    /// reaches the host as --seed, so a test can pick its own, as the DT test does with 23.
    /// </summary>
    static string EnElPartido(string comandos, string prefs = null, int semilla = 3)
    {
        return Jugar.Sesion(prefs ?? Jugar.NuevasPrefs(true), AlPartido + comandos, "--seed " + semilla);
    }

    [Fact]
    public void SostenerUnaCartaLaExplicaYSoltarlaLaSaca()
    {
        // The card is held for 0.2 and must not be explained yet. After a further 0.3 hold its
        // name and text are shown, and after release they are gone.
        string salida = EnElPartido("hold 7 0.2;show;hold 7 0.3;show;release 7;show");
        Assert.DoesNotContain("CartelExplicaCarta/Nombre", Jugar.Pantalla(salida, 0));
        string explicada = Jugar.Pantalla(salida, 1);
        Assert.Contains("CartelExplicaCarta/Nombre \"Pase profundo\"", explicada);
        Assert.Contains("CartelExplicaCarta/Explicacion/Texto \"" + Jugar.Texto("CardExplication_PaseProf") + "\"", explicada);
        Assert.DoesNotContain("CartelExplicaCarta/Nombre", Jugar.Pantalla(salida, 2));
    }

    [Fact]
    public void LasOpcionesPausanElPartidoYCerrarLoSigue()
    {
        // Escape opens the panel and a second Escape closes it. The Opciones button opens it
        // again, and Cerrar with a wait of 1 closes it. The log must show both setOpcionesOn
        // values.
        string salida = EnElPartido("key Escape;show;key Escape;show;click Opciones;show;click Cerrar;wait 1;show");
        Assert.Contains("Resultado/Escudo [escudoOpciones]", Jugar.Pantalla(salida, 0));
        Assert.Contains("Resultado/Titulo \"" + Jugar.Texto("OptionsText_OptTitleText") + "\"", Jugar.Pantalla(salida, 0));
        Assert.DoesNotContain("Resultado/Escudo", Jugar.Pantalla(salida, 1));
        Assert.Contains("Resultado/Cerrar [boton] *", Jugar.Pantalla(salida, 2));
        Assert.DoesNotContain("Resultado/Escudo", Jugar.Pantalla(salida, 3));
        Assert.Contains("setOpcionesOn True", salida);
        Assert.Contains("setOpcionesOn False", salida);
    }

    [Fact]
    public void ElSonidoDelMenuSigueEnElPartidoYSeCambiaDesdeLasOpciones()
    {
        string prefs = Jugar.NuevasPrefs(true);
        // This menu-only session writes to the same prefs folder as the match session that
        // follows.
        Jugar.Sesion(prefs, "click SoundButtonOn");
        // SoundButtonOn mutes, so the match starts muted and offers SoundButtonOff. Clicking that
        // unmutes, and the pref is stored as "i:0".
        string salida = EnElPartido("show;key Escape;show;click SoundButtonOff;show", prefs);
        Assert.Contains("sound: off", Jugar.Pantalla(salida, 0));
        Assert.Contains("Resultado/SoundButtonOff [boton] *", Jugar.Pantalla(salida, 1));
        Assert.DoesNotContain("Resultado/SoundButtonOn", Jugar.Pantalla(salida, 1));
        Assert.Contains("sound: on", Jugar.Pantalla(salida, 2));
        Assert.Contains("Resultado/SoundButtonOn [boton] *", Jugar.Pantalla(salida, 2));
        Assert.Equal("i:0", Jugar.Prefs(prefs)["SoundAndMusicIsMuted"]);
    }

    [Fact]
    public void VolverPideConfirmarYDespuesSaleAlMenu()
    {
        // The first Volver shows the WannaLeave question and the second returns to MenuInicio.
        string salida = EnElPartido("key Escape;click Cerrar;wait 1;click Opciones;click Volver;show;click Volver;show");
        Assert.Contains("Resultado/Texto \"" + Jugar.Texto("WannaLeave") + "\"", Jugar.Pantalla(salida, 0));
        Assert.Contains("[MenuInicio]", Jugar.Pantalla(salida, 1));
    }

    [Fact]
    public void ElDtEstudiosoMuestraLaManoDelRivalOchoSegundos()
    {
        string salida = EnElPartido("click 22;click OpcionA;wait 1;show;wait 8;show", null, 23);
        string rival = Jugar.Pantalla(salida, 0);
        // Counts the rival-hand lines on the screen after the DT choice; there must be eight.
        Assert.Equal(8, rival.Split('\n').Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"ManoRival/LugarRival\d/\d+ \[")));
        Assert.Contains("RelojDT/Segundos \"7\"\"", rival);
        Assert.DoesNotContain("ManoRival", Jugar.Pantalla(salida, 1));
        Assert.Contains("TERMINO DT", salida);
    }

    [Fact]
    public void ElBotonDeRealidadAumentadaCambiaLaCamara()
    {
        // AR swaps the 3D and cutscene cameras for CamaraAR, and a second click swaps them back.
        string salida = EnElPartido("show;click AR;wait 2;show;click AR;show");
        Assert.Contains("cameras: Main Camera, Camara3D, CamaraCutscenes", Jugar.Pantalla(salida, 0));
        Assert.Contains("cameras: Main Camera, CamaraAR", Jugar.Pantalla(salida, 1));
        Assert.Contains("cameras: Main Camera, Camara3D, CamaraCutscenes", Jugar.Pantalla(salida, 2));
    }
}
