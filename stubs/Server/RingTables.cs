// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>The ring (cash) tables: the lobby's list, joining and leaving, and a plain hand with no poker
    /// engine: a player who sits is dealt two cards, and the hand ends when the player folds.</summary>
    public partial class GameServer
    {
        /// <summary>The hand each seated user holds ("tableid user" -> hand number); a table's last hand number.</summary>
        readonly Dictionary<string, int> Hands = new Dictionary<string, int>();
        readonly Dictionary<int, int> LastHand = new Dictionary<int, int>();
        readonly Random Deck = new Random();

        JObject FindTable(string id) =>
            (Data["ringTables"] as JArray)?.OfType<JObject>().FirstOrDefault(t => Field(t, "tableid") == id);

        // GetRingTables {"UserEmail","GameType","HideFullTables","HideEmptyTables"} -> {"RingGameTables": [...] or null when none}
        JToken GetRingTables(JObject request)
        {
            string gameType = (string)request["GameType"] ?? "AT";
            var rows = new JArray();
            foreach (var t in (Data["ringTables"] as JArray ?? new JArray()).OfType<JObject>())
            {
                int seated = ((JArray)t["players"]).Count, max = (int)t["maxPlayers"];
                if ((gameType != "AT" && (string)t["gameType"] != gameType)
                    || ((bool?)request["HideFullTables"] == true && seated >= max)
                    || ((bool?)request["HideEmptyTables"] == true && seated == 0))
                    continue;
                rows.Add(new JObject
                {
                    ["tableid"] = t["tableid"], ["TableName"] = t["name"], ["GameID"] = t["gameId"],
                    ["Blinds"] = Field(t, "smallBlind") + "/" + Field(t, "bigBlind"),
                    ["MinMax"] = Field(t, "minBuyIn") + "/" + Field(t, "maxBuyIn"),
                    ["Min_Limit"] = t["minBuyIn"], ["Max_Limit"] = t["maxBuyIn"],
                    ["Maxplayers"] = max, ["AvlPlayers"] = seated, ["TotalPlayers"] = seated + "/" + max,
                    ["IsPassword"] = (string)t["password"] != "", ["Password"] = t["password"],
                });
            }
            return new JObject { ["RingGameTables"] = rows.Count > 0 ? rows : null };
        }

        /// <summary>A running tournament's table as a ring table of the players seated there, none to join; its "rank"
        /// is the player's place by chips among those still in ("Rank:1/2").</summary>
        JObject FindTourneyTable(string id, string email)
        {
            var tour = Tournaments.FirstOrDefault(t => (string)t["status"] == "Running" && t["tables"].Any(x => Field((JObject)x, "tableId") == id));
            if (tour == null)
                return null;
            var seated = tour["players"].OfType<JObject>().Where(p => Field(p, "table") == id).ToList();
            var inPlay = tour["players"].Where(p => (double)p["chips"] > 0).OrderByDescending(p => (double)p["chips"]).ToList();
            var blinds = ((string)tour["tables"].First(x => Field((JObject)x, "tableId") == id)["blinds"]).Split('/');
            return new JObject
            {
                ["tableid"] = int.Parse(id), ["name"] = tour["name"], ["gameId"] = 1, ["smallBlind"] = blinds[0], ["bigBlind"] = blinds[1],
                ["minBuyIn"] = 0, ["maxBuyIn"] = 0, ["limit"] = "NL", ["rake"] = 0, ["rakeCap"] = 0, ["maxPlayers"] = seated.Count,
                ["players"] = new JArray(seated.Select(p => FindUser((string)p["email"])?["name"] ?? p["email"])),
                ["rank"] = "Rank:" + (inPlay.FindIndex(p => string.Equals((string)p["email"], email, StringComparison.OrdinalIgnoreCase)) + 1) + "/" + inPlay.Count,
            };
        }

        // JOINTABLE \t tableid -> JOINTABLE \t id \t SUCCESS \t name \t blinds \t players \t gameId \t minBuyIn \t maxBuyIn \t limit \t rake \t rakeCap
        // (\t rank at a tournament's table), then DEALCARDS; or JOINTABLE \t id \t FAIL \t reason
        void JoinTable(Connection connection, string[] f)
        {
            string id = f.Length > 1 ? f[1] : "";
            var table = FindTable(id) ?? FindTourneyTable(id, connection.UserEmail);
            var players = (JArray)table?["players"];
            string me = (string)UserOf(connection)["name"];
            if (table == null || (!players.Any(p => (string)p == me) && players.Count >= (int)table["maxPlayers"]))
            {
                connection.Send(string.Join("\t", "JOINTABLE", id, "FAIL", table == null ? "No such table" : "Table is full"));
                return;
            }
            if (!players.Any(p => (string)p == me))
                players.Add(me);
            connection.Send(string.Join("\t", "JOINTABLE", id, "SUCCESS", Field(table, "name"),
                Field(table, "smallBlind") + "/" + Field(table, "bigBlind"), string.Join(", ", players), Field(table, "gameId"),
                Field(table, "minBuyIn"), Field(table, "maxBuyIn"), Field(table, "limit"), Field(table, "rake"), Field(table, "rakeCap"), Field(table, "rank")).TrimEnd('\t'));
            int hand = LastHand[(int)table["tableid"]] = (LastHand.TryGetValue((int)table["tableid"], out int last) ? last : 0) + 1;
            Hands[id + " " + connection.UserEmail] = hand;
            connection.Send(string.Join("\t", "DEALCARDS", id, hand.ToString(), string.Join("\t", Cards(2))));
        }

        /// <summary>A hand's cards, from one shuffled deck: none twice.</summary>
        IEnumerable<string> Cards(int count) => "23456789TJQKA".SelectMany(r => "cdhs".Select(s => r + "" + s)).OrderBy(c => Deck.Next()).Take(count);

        // FOLD \t tableid -> HANDEND \t id \t hand \t text
        void Fold(Connection connection, string[] f)
        {
            string id = f.Length > 1 ? f[1] : "", key = id + " " + connection.UserEmail;
            if (!Hands.TryGetValue(key, out int hand))
            {
                connection.Send("ERROR\tFOLD\tNo hand to fold");
                return;
            }
            Hands.Remove(key);
            connection.Send(string.Join("\t", "HANDEND", id, hand.ToString(), UserOf(connection)["name"] + " folds"));
        }

        // LEAVETABLE \t tableid -> LEAVETABLE \t id
        void LeaveTable(Connection connection, string[] f)
        {
            string id = f.Length > 1 ? f[1] : "";
            var players = (JArray)FindTable(id)?["players"];
            players?.FirstOrDefault(p => (string)p == (string)UserOf(connection)["name"])?.Remove();
            Hands.Remove(id + " " + connection.UserEmail);
            connection.Send("LEAVETABLE\t" + id);
        }

        // EMOJI \t tableid \t to \t emoji -> to the others seated there: EMOJI \t id \t to \t emoji \t from
        void Emoji(Connection connection, string[] f)
        {
            var players = (JArray)FindTable(f[1])?["players"] ?? new JArray();
            string me = (string)UserOf(connection)["name"];
            foreach (var other in Connections.Where(c => c != connection && c.UserEmail != null && players.Any(p => (string)p == (string)UserOf(c)["name"])))
                other.Send(string.Join("\t", "EMOJI", f[1], f[2], f[3], me));
        }

        /// <summary>The operator's console: closes a user's connections, as a lost network would.</summary>
        int Drop(string userEmail)
        {
            WriteLog("DROP " + userEmail);
            List<Connection> mine;
            lock (Sync) mine = Connections.Where(c => string.Equals(c.UserEmail, userEmail, StringComparison.OrdinalIgnoreCase)).ToList();
            mine.ForEach(c => c.Close());
            return mine.Count;
        }
    }
}
