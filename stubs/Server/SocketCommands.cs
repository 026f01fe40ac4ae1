// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>The socket commands: one handler per command name, each given the connection and the fields
    /// (fields[0] is the command name). Handlers run under <see cref="Sync"/>.</summary>
    public partial class GameServer
    {
        delegate void CommandHandler(Connection connection, string[] fields);

        readonly Dictionary<string, CommandHandler> Commands = new Dictionary<string, CommandHandler>(StringComparer.Ordinal);
        /// <summary>Commands accepted before login; every other one needs a logged-in connection.</summary>
        readonly HashSet<string> CommandsBeforeLogin = new HashSet<string>(StringComparer.Ordinal);

        void RegisterCommands()
        {
            Commands["LOGIN"] = Login;
            CommandsBeforeLogin.Add("LOGIN");
            Commands["CREDITINFO"] = CreditInfo;
            Commands["LOGOUT"] = Logout;
            Commands["LOBBYINFO"] = LobbyInfo;
            Commands["REFILLPLAYMONEY"] = RefillPlayMoney;
            Commands["JOINTABLE"] = JoinTable;
            Commands["FOLD"] = Fold;
            Commands["LEAVETABLE"] = LeaveTable;
            Commands["EMOJI"] = Emoji;
            Commands["REGISTERPLAYER"] = RegisterPlayer;
            Commands["UNREGISTERPLAYER"] = UnregisterPlayer;
        }

        void HandleLine(Connection connection, string line)
        {
            var fields = line.TrimEnd('\r').Split('\t');
            string command = fields[0];
            string who = command == "LOGIN"
                ? (fields.Length > 1 ? fields[1] : "")
                : connection.UserEmail;
            WriteLog(string.IsNullOrEmpty(who) ? command : command + " " + who);

            lock (Sync)
            {
                if (!Commands.TryGetValue(command, out var handler))
                    connection.Send("ERROR\t" + command + "\tUnknown command");
                else if (connection.UserEmail == null && !CommandsBeforeLogin.Contains(command))
                    connection.Send("ERROR\t" + command + "\tNot logged in");
                else
                    handler(connection, fields);
            }
        }

        /// <summary>The user logged in on this connection (null if none).</summary>
        JObject UserOf(Connection connection) => FindUser(connection.UserEmail);

        // LOGIN \t email \t password \t appVersion
        void Login(Connection connection, string[] f)
        {
            string email = f.Length > 1 ? f[1] : "";
            string password = f.Length > 2 ? f[2] : "";
            string appVersion = f.Length > 3 ? f[3] : "";
            var user = FindUser(email);
            if (user == null || (string)user["password"] != password)
            {
                connection.Send("LOGIN\tFAIL\tInvalid email or password");
                return;
            }
            string userEmail = (string)user["email"];

            // Logged in elsewhere: the older connection is told and forgotten.
            foreach (var other in Connections)
                if (other != connection && string.Equals(other.UserEmail, userEmail, StringComparison.OrdinalIgnoreCase))
                {
                    other.Send("LOGOUT");
                    other.UserEmail = null;
                }
            connection.UserEmail = userEmail;

            connection.Send(string.Join("\t", "LOGIN", "SUCCESS",
                Field(user, "userId"), userEmail, Field(user, "skinId"), Field(user, "playMoney"),
                Field(user, "chips"), Field(user, "tourneyChips"), Field(user, "vipChips"), Field(user, "emailVerified")));

            if (VersionLower(appVersion, (string)Data["minVersion"]))
                connection.Send("UPDATE");
            if ((bool?)Data["maintenance"] == true)
                connection.Send("MAINTANANCE");
            SendRunningTourneys(connection);
        }

        /// <summary>True if version a is below b; missing parts count as 0; an unreadable version never is.</summary>
        static bool VersionLower(string a, string b)
        {
            var va = ParseVersion(a);
            var vb = ParseVersion(b);
            return va != null && vb != null && va < vb;
        }

        static Version ParseVersion(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;
            var parts = s.Trim().Split('.').ToList();
            while (parts.Count < 4) parts.Add("0");
            return Version.TryParse(string.Join(".", parts.Take(4)), out var v) ? v : null;
        }

        // CREDITINFO
        void CreditInfo(Connection connection, string[] f)
        {
            var user = UserOf(connection);
            connection.Send(string.Join("\t", "CREDITINFO",
                Field(user, "chips"), Field(user, "tourneyChips"), Field(user, "vipChips")));
        }

        // LOGOUT
        void Logout(Connection connection, string[] f)
        {
            connection.UserEmail = null;
            connection.Send("LOGOUTOK");
        }
    }
}
