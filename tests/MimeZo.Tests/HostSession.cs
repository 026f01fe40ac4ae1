using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

// Each test runs a host process; one at a time, so a busy machine does not cut a screen short.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MimeZo.Tests
{
    /// <summary>
    /// Runs the host as a user would: one process, commands on its standard input, and what it
    /// prints after each. Each session has settings of its own unless it is handed a home.
    /// </summary>
    public sealed class HostSession : IDisposable
    {
        readonly Process host;
        public string Home { get; }
        /// <summary>What the host printed at start (the server's addresses, the first screen).</summary>
        public string Start { get; }

        public HostSession(string home = null)
        {
            Home = home ?? Path.Combine(Path.GetTempPath(), "mimezo-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment["MIMEZO_HOME"] = Home;
            host = Process.Start(start);
            host.ErrorDataReceived += (s, e) => { };
            host.BeginErrorReadLine();
            Start = ReadScreen();
        }

        /// <summary>Sends one command; returns all the host printed up to the end of the next screen.</summary>
        public string Send(string command)
        {
            host.StandardInput.WriteLine(command);
            host.StandardInput.Flush();
            return ReadScreen();
        }

        string ReadScreen()
        {
            var text = new StringBuilder();
            string line;
            while ((line = host.StandardOutput.ReadLine()) != null)
            {
                text.AppendLine(line);
                if (line == "== end ==" || line == "app closed")
                {
                    break;
                }
            }
            return text.ToString();
        }

        /// <summary>Posts a JSON body to the server stand-in (its API, or its operator's console at /admin/...).</summary>
        public void Post(string path, object body)
        {
            string url = Regex.Match(Start, @"listening at (\S+),").Groups[1].Value;
            using (var http = new HttpClient())
                http.PostAsync(url + path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
        }

        /// <summary>Signs in as a user of the server's data; returns the screen that follows.</summary>
        public string SignIn(string email, string password)
        {
            Send("type txtEmail " + email);
            Send("type txtPassword " + password);
            return Send("tap btnLogin");
        }

        public void Dispose()
        {
            try
            {
                host.StandardInput.Close();
                if (!host.WaitForExit(10000))
                {
                    host.Kill();
                }
            }
            catch (InvalidOperationException)
            {
            }
            host.Dispose();
        }
    }
}
