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
    public readonly StringBuilder Salida = new StringBuilder();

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
        Enviar("show");
        string l;
        while ((l = p.StandardOutput.ReadLine()) != null && l != "> show") Salida.AppendLine(l);
        List<string> pantalla = new List<string>();
        while ((l = p.StandardOutput.ReadLine()) != null && l != string.Empty) pantalla.Add(l);
        Salida.AppendLine(string.Join("\n", pantalla));
        return pantalla;
    }

    public static bool Hay(List<string> pantalla, string patron) { return pantalla.Any(l => Regex.IsMatch(l, patron)); }

    /// <summary>Si es su turno, toca la carta mas fuerte que tenga una flecha habilitada y la juega; si no, espera.</summary>
    public bool JugarUnaCarta(List<string> pantalla)
    {
        if (!Hay(pantalla, "EquipoA/Turno/Flecha")) return false;
        var cartas = pantalla.Select(l => Regex.Match(l, @"Mano/Lugar\d/(\d+) \[.*\*$")).Where(m => m.Success).Select(m => m.Groups[1].Value)
            .OrderByDescending(c => pantalla.Select(l => Regex.Match(l, "Lugar\\d/" + c + "/Valor1 \"(\\d+)\"")).Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).First())
            .ThenByDescending(c => c, System.StringComparer.Ordinal);
        foreach (string c in cartas.ToList())
        {
            Enviar("click " + c);
            List<string> flechas = Ver().Where(l => Regex.IsMatch(l, "Lugar\\d/" + c + "/Opcion[ABCD] .*\\*$")).Select(l => l.Trim().Split(' ')[0]).ToList();
            if (flechas.Count == 0) continue;
            Enviar("click " + (flechas.FirstOrDefault(f => !f.EndsWith("OpcionD")) ?? flechas[0]));
            return true;
        }
        return false;
    }

    /// <summary>Juega hasta que aparece el cartel final; devuelve esa pantalla.</summary>
    public List<string> JugarHastaElFinal()
    {
        for (int i = 0; i < 3000; i++)
        {
            List<string> pantalla = Ver();
            if (Hay(pantalla, @"Resultado/Volver \[.*\*$")) return pantalla;
            string suerte = pantalla.Select(l => Regex.Match(l, @"(Carrousel/Suerte\d+) .*\*$")).Where(m => m.Success).Select(m => m.Groups[1].Value).FirstOrDefault();
            if (suerte != null) Enviar("click " + suerte);
            else if (!JugarUnaCarta(pantalla)) Enviar("wait 1");
        }
        throw new TimeoutException("El partido no termino:\n" + Salida);
    }

    public static int Goles(List<string> pantalla, string equipo)
    {
        return int.Parse(pantalla.Select(l => Regex.Match(l, "Resultado/Goles" + equipo + " \"(\\d+)\"")).First(m => m.Success).Groups[1].Value);
    }

    public void Dispose()
    {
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
