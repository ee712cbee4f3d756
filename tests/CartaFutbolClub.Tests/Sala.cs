using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// El servidor de salas (stubs/RoomServer) en un puerto libre de esta maquina.
public sealed class Sala : IDisposable
{
    readonly Process p;
    public readonly int Puerto;

    public Sala()
    {
        // Port 0 lets the OS pick a free port. The listener is stopped so the server can bind that
        // port.
        TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
        libre.Start();
        Puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
        libre.Stop();
        // The server dll is found relative to CarpetaHost, reusing the name of CarpetaHost's
        // parent folder as a path segment.
        string dll = Path.GetFullPath(Path.Combine(Jugar.CarpetaHost, "../../../../stubs/RoomServer/bin", new DirectoryInfo(Jugar.CarpetaHost).Parent.Name, "net10.0/RoomServer.dll"));
        p = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + Puerto) { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
        // Blocks until the server writes its first line before any player connects.
        p.StandardOutput.ReadLine();
        // Drains the rest of the output so the pipe never fills and stalls the server. As a
        // background thread it does not keep the test process alive.
        new Thread(() => { while (p.StandardOutput.ReadLine() != null) { } }) { IsBackground = true }.Start();
    }

    public string Opciones(string perfil) { return "--profile " + perfil + " --room 127.0.0.1:" + Puerto; }

    /// <summary>Le corta el enlace a un jugador, como una mala conexion.</summary>
    public void Cortar(string id) { p.StandardInput.WriteLine("drop " + id); }

    /// <summary>Un jugador que ya hizo el tutorial, entra con su perfil y toca Online.</summary>
    public Partida Jugador(string perfil, int semilla)
    {
        Partida j = new Partida(Jugar.NuevasPrefs(true), Opciones(perfil) + " --seed " + semilla) { MiEquipo = "[AB]" };
        foreach (string c in new[] { "click Online", "click Registrarse", "click Ok" }) j.Enviar(c);
        j.Ver();
        return j;
    }

    public void Dispose()
    {
        // Kill throws if the server already exited. That is ignored so the handle is still
        // disposed.
        try { p.Kill(); } catch (Exception) { }
        p.Dispose();
    }
}
