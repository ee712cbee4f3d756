// The program's start: the console host that does Unity's part. It builds each scene's objects
// (Scenes/*.cs), loads MenuInicio, runs the frames on the simulated clock and reads a person's
// commands from standard input: click, press, hold, release, key, wait, show, focus, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Both the default for new threads and this thread are set to the invariant culture. That
        // way `float.TryParse` in the command reader and `int.Parse` of the seed read "1.5" with a
        // dot on any machine locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Dictionary<string, string> options = new Dictionary<string, string>();
        // Arguments come in "--name value" pairs. A lone trailing argument is never read, and a
        // repeated name keeps its last value because the dictionary slot is overwritten. For
        // example, "--seed 7 --room sala1" gives seed "7" and room "sala1".
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            // A value standing where a name should be, such as "seed 7", ends the program with
            // exit code 2 before any scene is built.
            if (!args[i].StartsWith("--")) { Console.Error.WriteLine("Unknown argument " + args[i]); return 2; }
            options[args[i].Substring(2)] = args[i + 1];
        }
        string value;
        PlayerPrefs.Folder = options.TryGetValue("prefs", out value) ? value : Path.Combine(Environment.CurrentDirectory, "prefs");
        // Without --seed every run starts from seed 0. A seed that is not an integer makes
        // `int.Parse` throw here.
        UnityEngine.Random.InitState(options.TryGetValue("seed", out value) ? int.Parse(value) : 0);
        if (options.TryGetValue("room", out value)) RoomWrap.servidor = value;
        if (options.TryGetValue("profile", out value)) SignInService.LocalProfile = value;
        // Without --check-url the connectivity check is pointed at the loopback responder below,
        // so it gets an HTTP 200 reply without leaving the machine.
        ChequeoConectividad.direccionChequeo = options.TryGetValue("check-url", out value) ? value : StartCheckResponder();

        // Scenes must be registered before the first load. MenuInicio then gets one frame before
        // the session reads its first command, and the session's result (0) becomes the exit code.
        Scenes.Register();
        Engine.LoadNow("MenuInicio", false);
        Engine.Frame();
        return new Program.Session(Console.In).Run();
    }

    /// <summary>The internet check's address on this machine: a loopback responder that answers every request.</summary>
    static string StartCheckResponder()
    {
        // Port 0 lets the system pick a free loopback port, which is read back from
        // `LocalEndpoint` after `Start` to build the URL.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The background thread does not keep the process alive after `Main` returns. It serves
        // one connection at a time: it does one read of up to 4096 bytes, sends the same reply,
        // and the `using` block closes the connection.
        new Thread(() =>
        {
            while (true)
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    byte[] buffer = new byte[4096];
                    s.Read(buffer, 0, buffer.Length);
                    // Content-Length 2 matches the two bytes of "ok". `Connection: close` tells
                    // the client that the socket ends after this reply.
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    s.Write(reply, 0, reply.Length);
                }
            }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
    }

    public class Session
    {
        /// <summary>
        /// Any `TextReader` works as the command source. `Main` passes `Console.In`, and a
        /// `StringReader` over a script behaves the same way.
        /// </summary>
        readonly TextReader input;

        public Session(TextReader input) { this.input = input; }

        public int Run()
        {
            string line;
            // Reading stops at end of input. Blank lines and lines starting with "#" are skipped
            // without echo or frames, so scripts can carry their own comments.
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == string.Empty || line.StartsWith("#")) continue;
                // Each command is echoed with "> " so the log shows which command produced the
                // output that follows it.
                Console.WriteLine("> " + line);
                // The loop ends on "quit" or when game code asked to quit during this command's
                // frames. Otherwise, frames keep running while the last frame loaded a scene, so a
                // scene change settles before the next command is read.
                if (!Execute(line) || UnityEngine.Application.QuitRequested) break;
                while (Engine.LoadedInLastFrame) Engine.Frame();
            }
            // `OnApplicationQuit` is broadcast on every way out: end of input, "quit", or a quit
            // requested by the game.
            Engine.Broadcast("OnApplicationQuit");
            return 0;
        }

        static void Frames(float seconds)
        {
            // Seconds become a frame count rounded to the nearest whole frame, never fewer than
            // one. If `FrameTime` were 1/60, "wait 0.5" would run 30 frames and "wait 0" would
            // still run 1.
            int n = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
            for (int i = 0; i < n; i++) Engine.Frame();
        }

        bool Execute(string line)
        {
            // The line is split only at the first space, so a name containing spaces stays whole
            // in `arg`.
            string[] parts = line.Split(new[] { ' ' }, 2);
            string cmd = parts[0];
            string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            GameObject target;
            switch (cmd)
            {
                case "quit":
                    return false;
                case "show":
                    Show.Print();
                    break;
                case "wait":
                    float wait;
                    // An unparsable number prints the usage and runs no frames. `Execute` still
                    // returns true, so the session goes on; this holds for every failed command
                    // below as well.
                    if (!float.TryParse(arg, out wait)) { Console.WriteLine("wait SECONDS"); break; }
                    Frames(wait);
                    break;
                case "focus":
                    Engine.Broadcast("OnApplicationFocus", true);
                    Engine.Frame();
                    break;
                case "key":
                    KeyCode k;
                    // Key names match `KeyCode` members ignoring case, so "escape" gives
                    // `KeyCode.Escape`. The key is pressed and one frame runs.
                    if (!Enum.TryParse(arg, true, out k)) { Console.WriteLine("Unknown key " + arg); break; }
                    UnityEngine.Input.PressKey(k);
                    Engine.Frame();
                    break;
                // For "press", the finger goes down and one frame runs. For "click", the finger
                // goes down, two frames run, then the finger goes up and a third frame runs. For
                // "release", the finger goes up and one frame runs. All three first point at the
                // target, and do nothing when `Find` fails.
                case "press":
                case "release":
                case "click":
                    if ((target = Find(arg)) == null) break;
                    UnityEngine.Input.PointAt(target);
                    if (cmd != "release") { UnityEngine.Input.SetFinger(true); Engine.Frame(); }
                    if (cmd == "click") Engine.Frame();
                    if (cmd != "press") { UnityEngine.Input.SetFinger(false); Engine.Frame(); }
                    break;
                case "hold":
                    // The name is everything before the last space and the seconds come after it,
                    // so "hold Carta 3 1.5" holds "Carta 3" for 1.5 seconds. The finger stays down
                    // afterwards until a later "release".
                    int space = arg.LastIndexOf(' ');
                    float seconds;
                    if (space < 0 || !float.TryParse(arg.Substring(space + 1), out seconds)) { Console.WriteLine("hold NAME SECONDS"); break; }
                    if ((target = Find(arg.Substring(0, space))) == null) break;
                    UnityEngine.Input.PointAt(target);
                    UnityEngine.Input.SetFinger(true);
                    Frames(seconds);
                    break;
                default:
                    // Any word not listed, such as a misspelt command, prints the command list and
                    // keeps the session running.
                    Console.WriteLine("Commands: click NAME, press NAME, hold NAME SECONDS, release NAME, key KEYCODE, wait SECONDS, show, focus, quit");
                    break;
            }
            return true;
        }

        /// <summary>An active object by name, or by the end of its path where names repeat.</summary>
        static GameObject Find(string name)
        {
            // A name matches an object's whole path or the part of it after a "/". "Carta0"
            // matches "Mano/Lugar0/Carta0" but not "Mano/OtraCarta0", because the slash is
            // required.
            List<GameObject> found = Show.Active().Where(g => Show.PathOf(g) == name || Show.PathOf(g).EndsWith("/" + name)).ToList();
            // Exactly one match is needed. Zero or several matches print a message and return
            // null, so the calling command does nothing.
            if (found.Count == 1) return found[0];
            if (found.Count == 0) Console.WriteLine("Nothing named " + name + " on the screen");
            else Console.WriteLine("Several objects are named " + name + ": " + string.Join(", ", found.Select(Show.PathOf)));
            return null;
        }
    }
}
