// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>
    /// The game server stand-in: a TCP socket for the app's commands and HTTP for its API calls and web pages,
    /// both on 127.0.0.1. Its data is one JSON file, loaded once; what a command changes stays in memory.
    /// The parts live in partial files: SocketCommands.cs (socket commands), HttpApi.cs (HTTP, APIs, pages), and one
    /// per area: Home.cs, RingTables.cs, Tournaments.cs, Cashier.cs, ProfileApi.cs, TablePopups.cs.
    /// </summary>
    public partial class GameServer : IDisposable
    {
        /// <summary>Guards <see cref="Data"/> and the connection list; every handler runs under it.</summary>
        readonly object Sync = new object();
        readonly JObject Data;
        readonly List<Connection> Connections = new List<Connection>();
        readonly CancellationTokenSource Stopping = new CancellationTokenSource();
        TcpListener Socket;
        HttpListener Http;
        bool Disposed;

        public int SocketPort { get; private set; }
        public int HttpPort { get; private set; }
        public string BaseUrl => "http://127.0.0.1:" + HttpPort;

        /// <summary>One line per command received ("LOGIN alice@mimezo.test", "API GetUserDetails" ...).</summary>
        public event Action<string> Log;

        GameServer(JObject data)
        {
            Data = data;
            RegisterCommands();
            RegisterApis();
        }

        /// <summary>Loads the data file (null or empty: data.json beside this assembly) and starts listening.</summary>
        public static GameServer Start(string dataFile)
        {
            var server = new GameServer(LoadData(dataFile));
            try
            {
                server.StartSocket();
                server.StartHttp();
            }
            catch
            {
                server.Dispose();
                throw;
            }
            return server;
        }

        static JObject LoadData(string dataFile)
        {
            if (string.IsNullOrEmpty(dataFile))
                dataFile = "data.json";
            string path = dataFile;
            if (!File.Exists(path) && !Path.IsPathRooted(path))
                path = Path.Combine(AppContext.BaseDirectory, dataFile);
            if (!File.Exists(path))
                throw new FileNotFoundException("Game server data file not found", dataFile);
            return JObject.Parse(File.ReadAllText(path));
        }

        void StartSocket()
        {
            Socket = new TcpListener(IPAddress.Loopback, 0);
            Socket.Start();
            SocketPort = ((IPEndPoint)Socket.LocalEndpoint).Port;
            _ = Task.Run(AcceptLoop);
        }

        async Task AcceptLoop()
        {
            while (!Stopping.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await Socket.AcceptTcpClientAsync(Stopping.Token); }
                catch { return; }
                var connection = new Connection(client);
                lock (Sync) Connections.Add(connection);
                _ = Task.Run(() => ReceiveLoop(connection));
            }
        }

        async Task ReceiveLoop(Connection connection)
        {
            try
            {
                using var reader = new StreamReader(connection.Stream, new System.Text.UTF8Encoding(false));
                while (!Stopping.IsCancellationRequested)
                {
                    string line = await reader.ReadLineAsync(Stopping.Token);
                    if (line == null)
                        break;
                    if (line.Length == 0)
                        continue;
                    HandleLine(connection, line);
                }
            }
            catch { }
            finally
            {
                lock (Sync) Connections.Remove(connection);
                connection.Close();
            }
        }

        /// <summary>Sends a server message to every connection where that user is logged in.</summary>
        public void Push(string userEmail, string line) => PushCount(userEmail, line);

        int PushCount(string userEmail, string line)
        {
            WriteLog("PUSH " + userEmail + " " + line);
            int sent = 0;
            lock (Sync)
            {
                if (line.StartsWith("REBUYADDON\t"))
                    Offers[userEmail] = JObject.Parse(line.Split('\t')[2]);
                foreach (var c in Connections)
                    if (c.UserEmail != null && string.Equals(c.UserEmail, userEmail, StringComparison.OrdinalIgnoreCase)
                        && c.Send(line))
                        sent++;
            }
            return sent;
        }

        void WriteLog(string line)
        {
            try { Log?.Invoke(line); } catch { }
        }

        // ---- data helpers ----

        JArray Users => Data["users"] as JArray ?? new JArray();

        JObject FindUser(string email)
        {
            if (string.IsNullOrEmpty(email))
                return null;
            return Users.OfType<JObject>().FirstOrDefault(u =>
                string.Equals((string)u["email"], email, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A data field as a protocol field: booleans 1|0, numbers in invariant form, missing as "".</summary>
        static string Field(JObject obj, string key)
        {
            var token = obj?[key];
            if (token == null || token.Type == JTokenType.Null)
                return "";
            if (token.Type == JTokenType.Boolean)
                return (bool)token ? "1" : "0";
            return (string)token;
        }

        public void Dispose()
        {
            lock (Sync)
            {
                if (Disposed)
                    return;
                Disposed = true;
            }
            Stopping.Cancel();
            try { Socket?.Stop(); } catch { }
            try { Http?.Close(); } catch { }
            List<Connection> open;
            lock (Sync)
            {
                open = Connections.ToList();
                Connections.Clear();
            }
            foreach (var c in open)
                c.Close();
        }
    }
}
