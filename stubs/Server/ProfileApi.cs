// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>The profile's APIs: the player's picture, password, mail binding, feedback and career sessions.</summary>
    public partial class GameServer
    {
        /// <summary>Codes mailed for binding a mail, by user: (address, code).</summary>
        readonly Dictionary<string, (string Email, string Code)> MailCodes = new Dictionary<string, (string, string)>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Uploaded pictures, by the address UploadProfileImage answers.</summary>
        readonly System.Collections.Concurrent.ConcurrentDictionary<string, byte[]> ProfilePictures = new();

        static JObject Status(bool ok, string message) => new JObject { ["statusCode"] = ok, ["message"] = message };

        JToken ProfileImageOf(JObject user) => new JObject { ["ProfileImage"] = (string)user["profileImage"] ?? "DefaultAvatar25" };

        // GetProfileImage {"UserEmail"} -> {"ProfileImage"}: an uploaded picture's address or an avatar's name
        JToken GetProfileImage(JObject request) => ProfileImageOf(RequireUser(request));

        // SavePlayerAvatar {"UserEmail","AvatarName"} -> {"ProfileImage"}
        JToken SavePlayerAvatar(JObject request)
        {
            var user = RequireUser(request);
            user["profileImage"] = (string)request["AvatarName"] ?? throw new ApiError(400, "no avatar");
            return ProfileImageOf(user);
        }

        // UploadProfileImage {"UserEmail","Image" (Base64)} -> {"ProfileImage"}: the picture's address, where a GET returns it
        JToken UploadProfileImage(JObject request)
        {
            var user = RequireUser(request);
            string path = "/profileimages/" + user["userId"] + ".jpg";
            try { ProfilePictures[path] = Convert.FromBase64String((string)request["Image"] ?? ""); }
            catch (FormatException) { throw new ApiError(400, "bad image"); }
            user["profileImage"] = BaseUrl + path;
            return ProfileImageOf(user);
        }

        /// <summary>Reads what the app's Encryption class made: Base64url of IV + AES-CBC cipher, key SHA-256 of the shared key.</summary>
        static string Decrypt(string text)
        {
            try
            {
                string b64 = (text ?? "").Replace('-', '+').Replace('_', '/');
                byte[] data = Convert.FromBase64String(b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '='));
                using var aes = Aes.Create();
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes("MimeZo-site-session"));
                aes.IV = data.AsSpan(0, 16).ToArray();
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16));
            }
            catch (Exception) { return null; }
        }

        // UpdatePassword {"UserEmail","currentpassword","newpassword"} (both encrypted) -> {"statusCode","message"}
        JToken UpdatePassword(JObject request)
        {
            var user = RequireUser(request);
            string current = Decrypt((string)request["currentpassword"]), next = Decrypt((string)request["newpassword"]);
            if (current != (string)user["password"])
                return Status(false, "The current password is wrong.");
            if (string.IsNullOrEmpty(next))
                return Status(false, "The new password is empty.");
            user["password"] = next;
            return Status(true, "Password changed.");
        }

        // POST /myaccount/setSession2.asp, form field sid = encrypted "email|password|skin|0|random" -> that player's account page
        void WriteAccountPage(System.Net.HttpListenerContext context)
        {
            string form = new StreamReader(context.Request.InputStream).ReadToEnd();
            string[] sid = (Decrypt(System.Web.HttpUtility.ParseQueryString(form)["sid"]) ?? "").Split('|');
            var user = FindUser(sid[0]);
            if (user == null || sid.Length < 2 || sid[1] != (string)user["password"])
            {
                WriteJson(context.Response, 403, new JObject { ["error"] = "no session" });
                return;
            }
            WriteLog("SESSION " + user["email"]);
            WritePage(context.Response, context.Request.Url.AbsolutePath);
        }

        // SendEmailOTP {"UserEmail","Email"} -> mails a code to Email (the log shows the mail)
        JToken SendEmailOTP(JObject request)
        {
            var user = RequireUser(request);
            string email = ((string)request["Email"] ?? "").Trim();
            if (!email.Contains('@'))
                return Status(false, "Please enter a valid email address.");
            string code = Random.Shared.Next(100000, 1000000).ToString();
            MailCodes[(string)user["email"]] = (email, code);
            WriteLog("MAIL " + email + " code " + code);
            return Status(true, "A verification code was sent to " + email);
        }

        // VerifyEmailOTP {"UserEmail","Email","OTP"} -> binds Email when OTP is the code mailed to it
        JToken VerifyEmailOTP(JObject request)
        {
            var user = RequireUser(request);
            if (!MailCodes.TryGetValue((string)user["email"], out var sent) || sent.Code != (string)request["OTP"]
                || !string.Equals(sent.Email, ((string)request["Email"] ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                return Status(false, "The verification code is wrong.");
            MailCodes.Remove((string)user["email"]);
            user["boundEmail"] = sent.Email;
            user["emailVerified"] = true;
            return Status(true, "Email verified successfully.");
        }

        JArray Feedback => (JArray)(Data["feedback"] ??= new JArray());

        // SendFeedback {"UserEmail","FeedbackType","Message"} -> kept for the player
        JToken SendFeedback(JObject request)
        {
            var user = RequireUser(request);
            string type = (string)request["FeedbackType"], message = (string)request["Message"];
            if (string.IsNullOrWhiteSpace(type) || string.IsNullOrWhiteSpace(message))
                return Status(false, "Feedback type and message are needed.");
            Feedback.Add(new JObject { ["email"] = user["email"], ["type"] = type, ["message"] = message });
            return Status(true, "Feedback sent.");
        }

        // GetFeedbackList {"UserEmail"} -> {"ObjFeedBackList":[{"FeedbackTypeDetail","Message"}]}, the player's own
        JToken GetFeedbackList(JObject request)
        {
            var user = RequireUser(request);
            return new JObject
            {
                ["ObjFeedBackList"] = new JArray(Feedback.OfType<JObject>().Where(f => (string)f["email"] == (string)user["email"])
                    .Select(f => new JObject { ["FeedbackTypeDetail"] = f["type"], ["Message"] = f["message"] }))
            };
        }

        // GetCareerSessions {"UserEmail","GameType"} -> [{"StartDate","Sessionid","HandsCount","Balance"}], the player's sessions of that game
        JToken GetCareerSessions(JObject request)
        {
            var user = RequireUser(request);
            var sessions = (Data["careerSessions"] as JArray ?? new JArray()).OfType<JObject>()
                .Where(s => (string)s["email"] == (string)user["email"] && (string)s["gameType"] == (string)request["GameType"]);
            return new JArray(sessions.Select(s => new JObject
            {
                ["StartDate"] = s["startDate"], ["Sessionid"] = s["sessionId"], ["HandsCount"] = s["hands"], ["Balance"] = s["balance"],
            }));
        }
    }
}
