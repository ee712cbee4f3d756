/*
 * Plays level 1 of story mode to the end with a fixed seed, using the card choices that Partida
 * makes. JugarNivelUno returns the final sign's screen followed by the screen after Volver, and
 * hands back all the output. The tests check the cutscenes and events along the way, and that only
 * a win unlocks level 2.
 */
using System.Collections.Generic;
using Xunit;

// Un partido entero del modo historia: cada jugada muestra su cutscene y vuelve, hasta el cartel final.
public class PartidoTests
{
    static List<string> JugarNivelUno(string prefs, int semilla, out string salida)
    {
        using (Partida p = new Partida(prefs, "--seed " + semilla))
        {
            // The 8-second wait lets the match start before the first screen is read.
            foreach (string c in new[] { "click Historia", "click Nivel1", "click Jugar", "wait 8" }) p.Enviar(c);
            List<string> final = p.JugarHastaElFinal();
            // Volver leaves the final sign, and that next screen is appended, so callers can check
            // both the sign and the scene it leads to.
            p.Enviar("click Volver");
            final.AddRange(p.Ver());
            salida = p.Salida.ToString();
            return final;
        }
    }

    [Fact]
    public void UnPartidoEnteroTerminaEnElCartelFinal()
    {
        string salida;
        List<string> final = JugarNivelUno(Jugar.NuevasPrefs(true), 8, out salida);
        Assert.Contains(final, l => l.Contains("Resultado/Volver/Text \"Continuar\""));
        Assert.Contains(final, l => l.Contains("Resultado/GolesA"));
        Assert.Contains("SUERTE", salida);
        Assert.Contains("Gol06", salida);
        Assert.Contains("PateaPenal!", salida);
        Assert.Contains("COMIENZA SEGUNDO TIEMPO", salida);
        // Each split gives one piece more than the matches, hence -2: launched cutscenes plus
        // penalty shots must be over 20, and the ended cutscenes must be at least as many.
        int lanzadas = salida.Split("\nLaunchCutscene\n").Length + salida.Split("PateaPenal!").Length - 2;
        Assert.True(lanzadas > 20 && salida.Split("\nCutsceneEnded\n").Length - 1 >= lanzadas);
        Assert.Contains(final, l => l.StartsWith("[ModoHistoria]"));
    }

    [Fact]
    public void GanarElNivelUnoAbreElDosYPerderloNo()
    {
        bool gano = false, perdio = false;
        // With seeds 3 and 1, the test needs one win and one loss, whichever seed gives which. A
        // draw counts as no win, since it takes GolesA > GolesB.
        foreach (int semilla in new[] { 3, 1 })
        {
            string prefs = Jugar.NuevasPrefs(true), salida;
            List<string> final = JugarNivelUno(prefs, semilla, out salida);
            bool ganador = Partida.Goles(final, "A") > Partida.Goles(final, "B");
            gano |= ganador;
            perdio |= !ganador;
            // `nivelTerminado` is saved only on a win. In a new session, Nivel2 is clickable only
            // then.
            Assert.Equal(ganador, Jugar.Prefs(prefs).ContainsKey("nivelTerminado"));
            string mapa = Jugar.Pantalla(Jugar.Sesion(prefs, "click Historia;show"), 0);
            Assert.Equal(ganador, mapa.Contains("Nivel2 [nivel] *"));
        }
        Assert.True(gano && perdio);
    }
}
