// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>HTTP: POST /api/{name} (JSON in, JSON out, one handler per name), POST /admin/push (the
    /// operator's console), GET of an uploaded profile picture, and a small HTML page for any other GET or the
    /// account page's session form (the site's pages a WebView opens).</summary>
    public partial class GameServer
    {
        delegate JToken ApiHandler(JObject request);

        /// <summary>Thrown by an API handler to answer with that status and {"error": message}.</summary>
        class ApiError : Exception
        {
            public int Status { get; }
            public ApiError(int status, string message) : base(message) { Status = status; }
        }

        readonly Dictionary<string, ApiHandler> Apis = new Dictionary<string, ApiHandler>(StringComparer.OrdinalIgnoreCase);

        void RegisterApis()
        {
            Apis["GetUserDetails"] = GetUserDetails;
            Apis["GetAllTournaments"] = GetAllTournaments;
            Apis["GetRewardDetails"] = GetRewardDetails;
            Apis["GetRingTables"] = GetRingTables;
            RegisterCashierApis();
            Apis["GetTournamentDetails"] = GetTournamentDetails;
            Apis["GetTournamentRegStatus"] = GetTournamentRegStatus;
            Apis["GetTourTicketList"] = GetTourTicketList;
            Apis["GetRunningTourneyData"] = GetRunningTourneyData;
            Apis["GetProfileImage"] = GetProfileImage;
            Apis["SavePlayerAvatar"] = SavePlayerAvatar;
            Apis["UploadProfileImage"] = UploadProfileImage;
            Apis["UpdatePassword"] = UpdatePassword;
            Apis["SendEmailOTP"] = SendEmailOTP;
            Apis["VerifyEmailOTP"] = VerifyEmailOTP;
            Apis["SendFeedback"] = SendFeedback;
            Apis["GetFeedbackList"] = GetFeedbackList;
            Apis["GetCareerSessions"] = GetCareerSessions;
            RegisterTablePopups();
        }

        void StartHttp()
        {
            for (int attempt = 0; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                var http = new HttpListener();
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    http.Start();
                }
                catch (Exception) when (attempt < 10)
                {
                    http.Close();
                    continue;
                }
                Http = http;
                HttpPort = port;
                break;
            }
            _ = Task.Run(HttpLoop);
        }

        async Task HttpLoop()
        {
            while (!Stopping.IsCancellationRequested)
            {
                HttpListenerContext context;
                try { context = await Http.GetContextAsync(); }
                catch { return; }
                _ = Task.Run(() => HandleHttp(context));
            }
        }

        void HandleHttp(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                string method = context.Request.HttpMethod;
                if (path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase))
                    HandleApi(context, path.Substring("/api/".Length).Trim('/'));
                else if (method == "POST" && string.Equals(path.TrimEnd('/'), "/admin/push", StringComparison.OrdinalIgnoreCase))
                    HandleAdminPush(context);
                else if (method == "POST" && string.Equals(path.TrimEnd('/'), "/admin/drop", StringComparison.OrdinalIgnoreCase))
                    WriteJson(response, 200, new JObject { ["dropped"] = Drop((string)ReadBody(context.Request)["UserEmail"] ?? "") });
                else if (method == "POST" && string.Equals(path, "/myaccount/setSession2.asp", StringComparison.OrdinalIgnoreCase))
                    WriteAccountPage(context);
                else if (method == "GET" && ProfilePictures.TryGetValue(path, out var picture))
                {
                    response.ContentType = "image/jpeg";
                    response.OutputStream.Write(picture);
                }
                else if (method == "GET" || method == "HEAD")
                    WritePage(response, path);
                else
                    WriteJson(response, 404, new JObject { ["error"] = "not found" });
            }
            catch (Exception e)
            {
                try { WriteJson(response, 500, new JObject { ["error"] = e.Message }); } catch { }
            }
            finally
            {
                try { response.Close(); } catch { }
            }
        }

        void HandleApi(HttpListenerContext context, string name)
        {
            WriteLog("API " + name);
            if (!Apis.TryGetValue(name, out var handler))
            {
                WriteJson(context.Response, 404, new JObject { ["error"] = "unknown api" });
                return;
            }
            JObject request;
            try { request = ReadBody(context.Request); }
            catch (JsonException)
            {
                WriteJson(context.Response, 400, new JObject { ["error"] = "bad json" });
                return;
            }
            JToken answer;
            try
            {
                lock (Sync) answer = handler(request);
            }
            catch (ApiError e)
            {
                WriteJson(context.Response, e.Status, new JObject { ["error"] = e.Message });
                return;
            }
            WriteJson(context.Response, 200, answer ?? new JObject());
        }

        void HandleAdminPush(HttpListenerContext context)
        {
            JObject request;
            try { request = ReadBody(context.Request); }
            catch (JsonException)
            {
                WriteJson(context.Response, 400, new JObject { ["error"] = "bad json" });
                return;
            }
            int sent = PushCount((string)request["UserEmail"] ?? "", (string)request["Message"] ?? "");
            WriteJson(context.Response, 200, new JObject { ["sent"] = sent });
        }

        static JObject ReadBody(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                body = reader.ReadToEnd();
            if (string.IsNullOrWhiteSpace(body))
                return new JObject();
            return JToken.Parse(body) as JObject ?? throw new JsonReaderException("body is not a JSON object");
        }

        static void WriteJson(HttpListenerResponse response, int status, JToken json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static void WritePage(HttpListenerResponse response, string path)
        {
            var bytes = Encoding.UTF8.GetBytes("<html><body><h1>" + WebUtility.HtmlEncode(path) + "</h1></body></html>");
            response.StatusCode = 200;
            response.ContentType = "text/html; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        // ---- APIs ----

        JObject RequireUser(JObject request)
        {
            return FindUser((string)request["UserEmail"]) ?? throw new ApiError(404, "unknown user");
        }

        // GetUserDetails {"UserEmail"} -> the user's public fields
        JToken GetUserDetails(JObject request)
        {
            var user = RequireUser(request);
            return new JObject
            {
                ["UserId"] = user["userId"],
                ["UserEmail"] = user["email"],
                ["Name"] = user["name"],
                ["VIPLevel"] = user["vipLevel"],
                ["VIPChips"] = user["vipChips"],
                ["Chips"] = user["chips"],
                ["TourneyChips"] = user["tourneyChips"],
            };
        }
    }
}
