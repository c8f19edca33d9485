// Stand-in for the game's servers, not a game: the account server accepts any login and hands the
// client on to the game server, which sends the player's data from the player file. Every command
// received is printed; every line typed on standard input, "<message name> <LPC arguments>", is sent
// to the clients in game. No game rules are computed here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        readonly string player;
        readonly TcpListener aaa, gs;
        readonly List<Socket> clients = new List<Socket>();
        readonly TextWriter output;
        volatile bool running = true;

        /// <summary>Each command received, as its LPC text, for whoever watches.</summary>
        public event Action<string> Received;

        public Server(string playerText, string ip, int aaaPort, int gsPort, TextWriter output)
        {
            player = playerText.Trim();
            this.output = output;
            aaa = new TcpListener(IPAddress.Parse(ip), aaaPort);
            gs = new TcpListener(IPAddress.Parse(ip), gsPort);
        }

        public int GSPort { get { return ((IPEndPoint)gs.LocalEndpoint).Port; } }
        public string IP { get { return ((IPEndPoint)gs.LocalEndpoint).Address.ToString(); } }

        public void Start()
        {
            aaa.Start();
            gs.Start();
            Listen(aaa, false);
            Listen(gs, true);
            Print("account server on " + aaa.LocalEndpoint + ", game server on " + gs.LocalEndpoint);
        }

        public void Stop()
        {
            running = false;
            aaa.Stop();
            gs.Stop();
            lock (clients)
            {
                foreach (Socket c in clients) c.Close();
                clients.Clear();
            }
        }

        void Print(string line)
        {
            lock (output) output.WriteLine(line);
        }

        void Listen(TcpListener listener, bool game)
        {
            new Thread(() =>
            {
                while (running)
                {
                    Socket s;
                    try { s = listener.AcceptSocket(); }
                    catch (Exception) { return; }
                    new Thread(() => Serve(s, game)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(Socket s, bool game)
        {
            string who = game ? "game" : "account";
            try
            {
                while (running)
                {
                    byte[] head = Read(s, 4);
                    if (head == null) break;
                    int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    byte[] body = Read(s, len);
                    if (body == null) break;
                    string text = Encoding.UTF8.GetString(body);
                    Print(who + " server received: " + text);
                    if (Received != null) Received(text);
                    string cmd = Regex.Match(text, "^\\(\\{\\s*\"([^\"]*)\"").Groups[1].Value;
                    if (cmd == "CMD_LOGIN_AAA")
                    {
                        Send(s, "MSG_LOGIN_NOTIFY_GS", "1, \"" + IP + "\", " + GSPort + ", \"" + Guid.NewGuid().ToString("N") + "\"");
                    }
                    else if (cmd == "CMD_LOGIN_GS")
                    {
                        lock (clients) clients.Add(s);
                        Send(s, "MSG_SERVER_TIME", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
                        Send(s, "MSG_ENTER_GAME", player);
                    }
                    else if (cmd == "CMD_LOGOUT")
                    {
                        break;
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            lock (clients) clients.Remove(s);
            s.Close();
            Print(who + " server: connection closed");
        }

        static byte[] Read(Socket s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n; )
            {
                int r = s.Receive(b, got, n - got, SocketFlags.None);
                if (r <= 0) return null;
                got += r;
            }
            return b;
        }

        static void Send(Socket s, string name, string args)
        {
            byte[] body = Encoding.UTF8.GetBytes("({\"" + name + "\"," + (args.Length == 0 ? string.Empty : args + ",") + "})");
            byte[] head = { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length };
            lock (s)
            {
                s.Send(head);
                s.Send(body);
            }
        }

        /// <summary>Sends "&lt;message name&gt; &lt;LPC arguments&gt;" to every client in game.</summary>
        public void SendLine(string line)
        {
            line = line.Trim();
            if (line.Length == 0) return;
            int i = line.IndexOf(' ');
            string name = i < 0 ? line : line.Substring(0, i);
            string args = i < 0 ? string.Empty : line.Substring(i + 1).Trim();
            List<Socket> all;
            lock (clients) all = new List<Socket>(clients);
            if (all.Count == 0) Print("no client in game");
            foreach (Socket c in all)
            {
                try { Send(c, name, args); }
                catch (SocketException) { }
            }
        }

        /// <summary>GameServer &lt;player file&gt; [settings file]: ports from the game's settings.</summary>
        public static void Main(string[] argv)
        {
            if (argv.Length < 1)
            {
                Console.WriteLine("usage: GameServer <player file> [Assets/StreamingAssets/setting.ini]");
                return;
            }
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string l in File.ReadAllLines(argv.Length > 1 ? argv[1] : "Assets/StreamingAssets/setting.ini"))
            {
                int eq = l.IndexOf('=');
                if (eq > 0) settings[l.Substring(0, eq).Trim()] = l.Substring(eq + 1).Trim();
            }
            Server server = new Server(File.ReadAllText(argv[0]), settings["aaa_ip"], int.Parse(settings["aaa_port"]), int.Parse(settings["gs_port"]), Console.Out);
            server.Start();
            string line;
            while ((line = Console.ReadLine()) != null) server.SendLine(line);
            server.Stop();
        }
    }
}
