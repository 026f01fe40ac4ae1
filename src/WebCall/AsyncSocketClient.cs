/*
 * Keeps one TCP connection to the game server. ConnectAsync opens it, creates the UTF-8 writer and
 * SendCommand, then starts the read loop on a background task. Send adds a missing newline and
 * writes under a lock on the writer, so lines sent from different threads do not interleave. The
 * read loop posts each received line, split on tabs, to MessageReceived on the main thread. When
 * the stream ends or fails, it clears SendCommand and raises ConnectionLost, unless Close cleared
 * SendCommand first.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using MimeZo.UtilityClasses;
using Xamarin.Forms;

namespace MimeZo.WebCall
{
    /// <summary>
    /// The connection to the game server: lines of tab-separated fields, each ending in "\n".
    /// Each line the server sends is handed on, split into its fields, on the main thread.
    /// </summary>
    public class AsyncSocketClient
    {
        TcpClient client;
        StreamWriter writer;

        /// <summary>Sends one command line; null until the connection is made.</summary>
        public ICommand SendCommand { get; private set; }

        public event Action<string[]> MessageReceived;
        public event Action ConnectionLost;

        public bool IsConnected => SendCommand != null;

        public async Task ConnectAsync(string host, int port)
        {
            client = new TcpClient();
            await client.ConnectAsync(host, port);
            NetworkStream stream = client.GetStream();
            // UTF8Encoding(false) writes no byte-order mark, so the server's first line starts
            // with its own text; AutoFlush puts each line on the wire at once.
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            SendCommand = new Command<string>(Send);
            _ = Task.Run(() => ReceiveLoop(new StreamReader(stream, Encoding.UTF8)));
        }

        void Send(string line)
        {
            try
            {
                lock (writer)
                {
                    // "A\tB" goes out as "A\tB\n", and a line already ending in "\n" is sent
                    // unchanged; a null line throws here and is only logged.
                    writer.Write(line.EndsWith("\n") ? line : line + "\n");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient Send " + ex.Message);
            }
        }

        async Task ReceiveLoop(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    string[] fields = line.Split('\t');
                    Device.BeginInvokeOnMainThread(() => MessageReceived?.Invoke(fields));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("AsyncSocketClient ReceiveLoop " + ex.Message);
            }
            if (SendCommand != null)
            {
                SendCommand = null;
                Device.BeginInvokeOnMainThread(() => ConnectionLost?.Invoke());
            }
        }

        public void Close()
        {
            SendCommand = null;
            client?.Close();
        }
    }
}
