// Stand-in for the online game's room server (the service RoomWrap talks to): a small loopback server
// that takes players by id, puts two into a room, tells both who is in it (USERS), relays each message
// to the other in order (MSG), tells the other when a player's link drops (PAUSE) and comes back
// (BACK), and tells the one left when the other goes (LEFT). Typing "drop ID" on its standard input
// cuts that player's link, as a bad connection would. Line protocol: JOIN id, MSG text, LEAVE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class RoomServer
{
    const int SecondsToComeBack = 60;

    class Player
    {
        public string Id;
        public Room Room;
        public StreamWriter Writer;
        public TcpClient Client;
        public DateTime DroppedAt;
    }

    class Room
    {
        public readonly List<Player> Players = new List<Player>();
    }

    static readonly object gate = new object();
    static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();

    public static void Main(string[] args)
    {
        int port = args.Length > 1 && args[0] == "--port" ? int.Parse(args[1]) : 27015;
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Room server on 127.0.0.1:" + port);
        new Thread(Admin) { IsBackground = true }.Start();
        new Thread(Sweep) { IsBackground = true }.Start();
        while (true)
        {
            TcpClient c = listener.AcceptTcpClient();
            new Thread(() => Serve(c)) { IsBackground = true }.Start();
        }
    }

    static void Send(Player p, string line)
    {
        try { if (p.Writer != null) p.Writer.WriteLine(line); }
        catch (Exception) { }
    }

    static void SendUsers(Room r)
    {
        string ids = string.Join(",", r.Players.Select(x => x.Id));
        foreach (Player p in r.Players) Send(p, "USERS " + ids);
    }

    static Player Other(Player p) { return p.Room.Players.FirstOrDefault(x => x != p); }

    static void Serve(TcpClient client)
    {
        StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
        StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        Player me = null;
        try
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lock (gate)
                {
                    if (line.StartsWith("JOIN ")) me = Join(line.Substring(5), client, writer);
                    else if (me != null && line.StartsWith("MSG ")) { Player o = Other(me); if (o != null) Send(o, line); }
                    else if (me != null && line == "LEAVE") { Leave(me); me = null; break; }
                }
            }
        }
        catch (Exception) { }
        lock (gate)
        {
            if (me != null && me.Client == client) Drop(me);
        }
        client.Close();
    }

    static Player Join(string id, TcpClient client, StreamWriter writer)
    {
        Player p;
        if (players.TryGetValue(id, out p))
        {
            p.Client = client;
            p.Writer = writer;
            SendUsers(p.Room);
            Player o = Other(p);
            if (o != null) Send(o, "BACK " + id);
            Console.WriteLine(id + " came back");
            return p;
        }
        p = new Player { Id = id, Client = client, Writer = writer };
        Room room = players.Values.Select(x => x.Room).FirstOrDefault(r => r.Players.Count == 1) ?? new Room();
        room.Players.Add(p);
        p.Room = room;
        players[id] = p;
        SendUsers(room);
        Console.WriteLine(id + " joined a room of " + room.Players.Count);
        return p;
    }

    static void Leave(Player p)
    {
        players.Remove(p.Id);
        p.Room.Players.Remove(p);
        foreach (Player o in p.Room.Players) { Send(o, "LEFT " + p.Id); }
        SendUsers(p.Room);
        p.Client.Close();
        Console.WriteLine(p.Id + " left");
    }

    static void Drop(Player p)
    {
        if (p.Writer == null) return;
        p.Writer = null;
        p.DroppedAt = DateTime.UtcNow;
        Player o = Other(p);
        if (o != null) Send(o, "PAUSE " + p.Id);
        Console.WriteLine(p.Id + " dropped");
    }

    /// <summary>A player whose link stays down too long leaves the room.</summary>
    static void Sweep()
    {
        while (true)
        {
            Thread.Sleep(1000);
            lock (gate)
                foreach (Player p in players.Values.ToList())
                    if (p.Writer == null && (DateTime.UtcNow - p.DroppedAt).TotalSeconds > SecondsToComeBack) Leave(p);
        }
    }

    static void Admin()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!line.StartsWith("drop ")) continue;
            lock (gate)
            {
                Player p;
                if (players.TryGetValue(line.Substring(5).Trim(), out p) && p.Writer != null)
                {
                    TcpClient c = p.Client;
                    Drop(p);
                    c.Close();
                }
            }
        }
    }
}
