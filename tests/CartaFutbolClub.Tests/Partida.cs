using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

// Una persona frente al programa: le escribe un comando, mira la pantalla (show) y decide; sabe jugar un partido
// entero tocando la carta mas fuerte que tenga una flecha habilitada.
public sealed class Partida : IDisposable
{
    readonly Process p;
    /// <summary>
    /// All output read so far, screens included; it also fills the failure messages.
    /// </summary>
    public readonly StringBuilder Salida = new StringBuilder();

    /// <summary>El equipo de este jugador en la barra ("A", o "[AB]" online, donde puede tocarle cualquiera).</summary>
    public string MiEquipo = "A";

    public Partida(string prefs, string opciones = "")
    {
        p = Jugar.Arrancar(prefs, opciones);
    }

    public void Enviar(string comando)
    {
        p.StandardInput.WriteLine(comando);
    }

    public List<string> Ver()
    {
        // Everything before the echoed "> show" is log; the screen is the lines up to the next
        // empty line. If the program ends, the loops stop at null and the screen may be partial.
        Enviar("show");
        string l;
        while ((l = p.StandardOutput.ReadLine()) != null && l != "> show") Salida.AppendLine(l);
        List<string> pantalla = new List<string>();
        while ((l = p.StandardOutput.ReadLine()) != null && l != string.Empty) pantalla.Add(l);
        Salida.AppendLine(string.Join("\n", pantalla));
        return pantalla;
    }

    /// <summary>Mira la pantalla cada segundo hasta que aparece lo que busca.</summary>
    public List<string> Esperar(string patron, int segundos = 30)
    {
        // Each try costs one "wait 1", so segundos counts game seconds; on running out it throws
        // with the whole output.
        for (int i = 0; i < segundos; i++)
        {
            List<string> pantalla = Ver();
            if (Hay(pantalla, patron)) return pantalla;
            Enviar("wait 1");
        }
        throw new TimeoutException("No aparecio " + patron + ":\n" + Salida);
    }

    public static bool Hay(List<string> pantalla, string patron) { return pantalla.Any(l => Regex.IsMatch(l, patron)); }

    static List<string> Mano(List<string> pantalla)
    {
        // Only cards whose line ends in "*" can be touched.
        return pantalla.Select(l => Regex.Match(l, @"Mano/Lugar\d/(\d+) \[.*\*$")).Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();
    }

    /// <summary>Toca la carta y, si tiene una flecha habilitada, la juega (la de abajo primero, si se pide).</summary>
    bool JugarFlecha(string carta, bool abajoPrimero)
    {
        Enviar("click " + carta);
        List<string> flechas = Ver().Where(l => Regex.IsMatch(l, "Lugar\\d/" + carta + "/Opcion[ABCD] .*\\*$")).Select(l => l.Trim().Split(' ')[0]).ToList();
        if (flechas.Count == 0) return false;
        // With abajoPrimero, false sorts before true, so an arrow ending in "B" goes first;
        // otherwise the first that is not OpcionD is taken, or OpcionD if it is the only one.
        string flecha = abajoPrimero ? flechas.OrderBy(f => !f.EndsWith("B")).First() : flechas.FirstOrDefault(f => !f.EndsWith("OpcionD")) ?? flechas[0];
        Enviar("click " + flecha);
        return true;
    }

    /// <summary>Si es su turno, toca la carta mas fuerte que tenga una flecha habilitada y la juega; si no, espera.</summary>
    public bool JugarUnaCarta(List<string> pantalla)
    {
        // MiEquipo may be a pattern like "[AB]", since it is matched as a regex.
        if (!Hay(pantalla, "Equipo" + MiEquipo + "/Turno/Flecha")) return false;
        // Cards are ordered by Valor1, highest first, and a card with no Valor1 counts as 0. Ties
        // are broken by id in ordinal order, so "9" comes before "10".
        var cartas = Mano(pantalla)
            .OrderByDescending(c => pantalla.Select(l => Regex.Match(l, "Lugar\\d/" + c + "/Valor1 \"(\\d+)\"")).Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).First())
            .ThenByDescending(c => c, System.StringComparer.Ordinal);
        // Any stops at the first card with an enabled arrow; each card tried before it has still
        // been touched and its screen read.
        return cartas.ToList().Any(c => JugarFlecha(c, false));
    }

    const string CartelFinal = @"Resultado/Volver \[.*\*$";

    /// <summary>La carta de suerte que se puede tocar, o null.</summary>
    static string Suerte(List<string> pantalla)
    {
        return pantalla.Select(l => Regex.Match(l, @"(Carrousel/Suerte\d+) .*\*$")).Where(m => m.Success).Select(m => m.Groups[1].Value).FirstOrDefault();
    }

    /// <summary>Un paso del partido: toca la carta de suerte si la hay, si no juega una carta o espera; true si ya esta el cartel final.</summary>
    public bool JugarUnPaso(List<string> pantalla)
    {
        // The final panel is checked first, so nothing is touched on it.
        if (Hay(pantalla, CartelFinal)) return true;
        string suerte = Suerte(pantalla);
        if (suerte != null) { Enviar("click " + suerte); Enviar("wait 1"); }
        else if (!JugarUnaCarta(pantalla)) Enviar("wait 1");
        return false;
    }

    /// <summary>Juega hasta que aparece el cartel final; devuelve esa pantalla.</summary>
    public List<string> JugarHastaElFinal()
    {
        for (int i = 0; i < 3000; i++)
        {
            List<string> pantalla = Ver();
            if (JugarUnPaso(pantalla)) return pantalla;
        }
        throw new TimeoutException("El partido no termino:\n" + Salida);
    }

    /// <summary>Sigue el tutorial: acepta cada cartel, juega la carta que brilla por la flecha que se habilita
    /// (la de abajo primero), toca la carta de retruque y una de suerte; devuelve la pantalla del cartel final.</summary>
    public List<string> JugarTutorial()
    {
        for (int i = 0; i < 1000; i++)
        {
            List<string> pantalla = Ver();
            if (Hay(pantalla, CartelFinal)) return pantalla;
            string suerte = Suerte(pantalla);
            List<string> brillan = pantalla.Select(l => Regex.Match(l, @"Mano/Lugar\d/(\d+)/Glow")).Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();
            // The order matters: tutorial notice, then luck card, then retruque card, then glowing
            // cards. Any card is tried only on team A's turn; otherwise it waits.
            if (Hay(pantalla, @"OkTuto \[.*\*$")) Enviar("click OkTuto");
            else if (suerte != null) { Enviar("click " + suerte); Enviar("wait 1"); }
            else if (Hay(pantalla, @"CartaRetruca .*\*$")) Enviar("click CartaRetruca");
            else if (!brillan.Any(c => JugarFlecha(c, true)) && !(Hay(pantalla, "EquipoA/Turno/Flecha") && Mano(pantalla).Any(c => JugarFlecha(c, true)))) Enviar("wait 1");
        }
        throw new TimeoutException("El tutorial no termino:\n" + Salida);
    }

    public static int Goles(List<string> pantalla, string equipo)
    {
        // Throws if the screen has no goals line for that team.
        return int.Parse(pantalla.Select(l => Regex.Match(l, "Resultado/Goles" + equipo + " \"(\\d+)\"")).First(m => m.Success).Groups[1].Value);
    }

    public void Dispose()
    {
        // The process may already have ended, so errors while quitting are ignored, but it is
        // always disposed.
        try
        {
            Enviar("quit");
            p.StandardInput.Close();
            Salida.Append(p.StandardOutput.ReadToEnd());
            if (!p.WaitForExit(30000)) p.Kill();
        }
        catch (Exception) { }
        p.Dispose();
    }
}
