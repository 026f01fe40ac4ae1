// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using System.Net.Sockets;
using System.Text;

namespace MimeZo.Server
{
    /// <summary>One client's socket and the user logged in on it (null before login).</summary>
    class Connection
    {
        readonly TcpClient Client;
        readonly object WriteLock = new object();
        public NetworkStream Stream { get; }
        public string UserEmail { get; set; }

        public Connection(TcpClient client)
        {
            Client = client;
            Client.NoDelay = true;
            Stream = client.GetStream();
        }

        /// <summary>Writes one protocol line ("\n" added if missing); false if the socket is gone.</summary>
        public bool Send(string line)
        {
            if (!line.EndsWith("\n"))
                line += "\n";
            var bytes = Encoding.UTF8.GetBytes(line);
            try
            {
                lock (WriteLock)
                    Stream.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Close()
        {
            try { Client.Close(); } catch { }
        }
    }
}
