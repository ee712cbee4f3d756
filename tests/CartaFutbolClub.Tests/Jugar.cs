/*
 * Starts the built host as a child process and talks to it through redirected stdin and stdout, as
 * a person at a console would. Every test builds on Arrancar, Sesion and Pantalla. NuevasPrefs
 * gives each run its own prefs folder, and Prefs reads back what the host saved there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.Json;

// Juega como una persona: arranca el programa (el host) con sus opciones, le escribe los comandos y lee lo que muestra.
public static class Jugar
{
    /// <summary>
    /// The name of the folder above the test output folder, e.g. `Debug` for `bin/Debug/net10.0`.
    /// The host is looked up under the same configuration.
    /// </summary>
    static readonly string Configuracion = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;

    /// <summary>
    /// Five levels up from the test output folder, then into the host's build output for the same
    /// configuration and target.
    /// </summary>
    public static string CarpetaHost = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../host/bin", Configuracion, "net10.0"));

    public static string NuevasPrefs(bool tutoHecho = false)
    {
        // A new GUID-named temp folder per call, so no two runs share saved settings.
        string dir = Path.Combine(Path.GetTempPath(), "cfc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // With `tutoHecho`, a prefs file is written in advance with the `TutoRealizado` key.
        // Without it, the folder starts empty.
        if (tutoHecho)
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"TutoRealizado\":\"s:s:" + Convert.ToBase64String(Encoding.UTF8.GetBytes("ok")) + "\"}");
        return dir;
    }

    /// <summary>Un texto de lang.json.</summary>
    public static string Texto(string clave)
    {
        using (JsonDocument d = JsonDocument.Parse(File.ReadAllText(Path.Combine(CarpetaHost, "Resources", "Lang", "lang.json"))))
            return d.RootElement.GetProperty("data").GetProperty(clave)[0].GetString();
    }

    public static Dictionary<string, string> Prefs(string dir)
    {
        return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(dir, "playerprefs.json")));
    }

    public static Process Arrancar(string prefs, string opciones = "", string carpeta = null)
    {
        // The DLL and prefs paths are quoted. `opciones` is appended as is, so it can carry
        // several flags.
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(carpeta ?? CarpetaHost, "CartaFutbolClub.Host.dll") + "\" --prefs \"" + prefs + "\" " + opciones)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            StandardOutputEncoding = Encoding.UTF8
        };
        return Process.Start(psi);
    }

    /// <summary>Una sesion entera: los comandos, uno por linea, y todo lo que el programa escribio.</summary>
    public static string Sesion(string prefs, string comandos, string opciones = "", string carpeta = null)
    {
        using (Process p = Arrancar(prefs, opciones, carpeta))
        {
            // Commands are separated by `;`, one per line. A final `quit` is added and stdin is
            // closed, so the host reaches the end of its input.
            p.StandardInput.Write(comandos.Replace(";", "\n") + "\nquit\n");
            p.StandardInput.Close();
            // The output is read to the end before waiting, so a full output pipe cannot block the
            // host. A host still running after 300000 ms, five minutes, is killed.
            string salida = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(300000)) p.Kill();
            return salida;
        }
    }

    /// <summary>Lo que mostro el show numero n de la sesion (desde 0).</summary>
    public static string Pantalla(string salida, int n)
    {
        // Part 0 is everything before the first `show`, hence index n+1. For `a\n> show\nX\n>
        // quit`, n = 0 gives `X`: the block runs up to the next prompt. An n past the last show
        // throws.
        string[] partes = salida.Split("> show\n");
        string despues = partes[n + 1];
        int fin = despues.IndexOf("\n> ");
        return fin < 0 ? despues : despues.Substring(0, fin);
    }
}
