// Stand-in for the game server, which is not rebuilt: the tournaments, their registrations and tables.
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    public partial class GameServer
    {
        IEnumerable<JObject> Tournaments => (Data["tournaments"] as JArray ?? new JArray()).OfType<JObject>();

        JObject FindTournament(string id) => Tournaments.FirstOrDefault(t => Field(t, "tourId") == (id ?? "").Trim());

        JObject RequireTournament(JObject request) =>
            FindTournament((string)(request["TourID"] ?? request["TournamentId"])) ?? throw new ApiError(404, "unknown tournament");

        static JObject PlayerIn(JObject tour, string email) => (tour["players"] as JArray).OfType<JObject>()
            .FirstOrDefault(p => string.Equals((string)p["email"], email, StringComparison.OrdinalIgnoreCase));

        /// <summary>The cash fee: buy-in plus fee ("100-10" is 110); a freeroll costs nothing.</summary>
        static int CashFee(JObject tour) => (string)tour["freeRoll"] == "Y" ? 0 : ((string)tour["buyIn"]).Split('-').Sum(int.Parse);

        static bool Registering(JObject tour) => (string)tour["status"] == "Registering";

        JObject TourneyRow(JObject tour, string email) => new JObject
        {
            ["TourID"] = tour["tourId"], ["tid"] = tour["tourId"], ["TourName"] = tour["name"], ["GameType"] = tour["gameType"],
            ["ShowGameType"] = "Icon_" + tour["gameType"], ["Status"] = tour["status"], ["StartAndTime"] = tour["start"],
            ["BuyInPts"] = tour["buyIn"], ["WinningAmt"] = tour["prize"], ["Players"] = tour["players"].Count(),
            ["IsBounty"] = tour["bounty"] != null, ["IsPassword"] = (string)tour["password"] != "", ["Password"] = tour["password"],
            ["status"] = Registering(tour) ? 4 : 2, ["myStatus"] = PlayerIn(tour, email) != null ? 1 : 0, ["curprice"] = CashFee(tour),
        };

        // GetAllTournaments {"UserEmail"} -> {"MTTGameTables": [rows]}
        JToken GetAllTournaments(JObject request) => new JObject
        {
            ["MTTGameTables"] = new JArray(Tournaments.Select(t => TourneyRow(t, (string)request["UserEmail"]))),
        };

        // GetTournamentDetails {"UserEmail","TourID"} -> the row, the ways to pay, the bounty, the players and the tables
        JToken GetTournamentDetails(JObject request)
        {
            var tour = RequireTournament(request);
            string email = (string)request["UserEmail"];
            var details = TourneyRow(tour, email);
            details["Tournamentid"] = tour["tourId"];
            details["BuyIn"] = tour["buyIn"];
            details["TourneyChips"] = tour["tourneyChips"];
            details["VipPoints"] = tour["vipPoints"];
            details["IsFreeRoll"] = tour["freeRoll"];
            details["AcceptTicket"] = tour["acceptTicket"];
            details["IsAllowRegWithTournyChip"] = tour["allowTourneyChips"];
            details["IsAllowRegWithVIPPoints"] = tour["allowVIPPoints"];
            details["IsRegistered"] = PlayerIn(tour, email) != null;
            details["IsRegistering"] = Registering(tour);
            var players = tour["players"].OfType<JObject>().OrderByDescending(p => (int)p["chips"]).ToList();
            var bounty = tour["bounty"] as JObject;
            if (bounty != null)
                details["Bounty"] = new JObject
                {
                    ["BountyType"] = bounty["type"], ["BountyFees"] = bounty["fees"], ["BountyDesc"] = bounty["description"],
                    // a progressive bounty shows its pool, a fixed one the bounty on each player
                    [(string)bounty["type"] == "Progressive" ? "BountyPool" : "BountyPlayer"] = (string)bounty["type"] == "Progressive" ? (int)bounty["fees"] * players.Count : bounty["fees"],
                };
            details["PlayerList"] = new JArray(players.Select((p, i) => new JObject
            {
                ["Players"] = FindUser((string)p["email"])?["name"], ["Chips"] = p["chips"], ["Sr"] = i + 1,
                ["ShowTableId"] = p["table"] ?? "-", ["Bounty"] = bounty?["fees"], ["IsBounty"] = bounty != null, ["TicketPayout"] = "-",
            }));
            details["TableList"] = new JArray(tour["tables"].OfType<JObject>().Select(t =>
            {
                var seated = players.Where(p => Field(p, "table") == Field(t, "tableId")).ToList();
                return new JObject
                {
                    ["TableID"] = t["tableId"], ["Cnt"] = seated.Count, ["TTChips"] = seated.Sum(p => (int)p["chips"]),
                    ["CurrentLevel"] = t["level"], ["IsPlayerSeated"] = seated.Any(p => (string)p["email"] == email),
                };
            }));
            return details;
        }

        // GetTournamentRegStatus {"UserEmail","TourID"} -> {"REGALWD": Y|N, "MinLimit", "WithOutTicket"}
        JToken GetTournamentRegStatus(JObject request)
        {
            var tour = RequireTournament(request);
            bool open = Registering(tour) && PlayerIn(tour, (string)request["UserEmail"]) == null;
            return new JObject
            {
                ["REGALWD"] = open ? "Y" : "N", ["MinLimit"] = CashFee(tour).ToString(),
                ["WithOutTicket"] = (string)tour["freeRoll"] == "Y" ? "true" : "false",
            };
        }

        // GetTourTicketList {"UserEmail","TourID"} -> [{"TicketNo"}]
        JToken GetTourTicketList(JObject request)
        {
            var tickets = RequireTournament(request)["tickets"][RequireUser(request)["email"].ToString()] as JArray ?? new JArray();
            return new JArray(tickets.Select(t => new JObject { ["TicketNo"] = t }));
        }

        // GetRunningTourneyData {"UserEmail","TournamentId"} -> the player's table in that tournament, or {"error"} if not seated there
        JToken GetRunningTourneyData(JObject request)
        {
            var tour = RequireTournament(request);
            var player = PlayerIn(tour, (string)request["UserEmail"]);
            if ((string)tour["status"] != "Running" || player?["table"] == null)
                return new JObject { ["error"] = "not seated in this tournament" };
            return new JObject
            {
                ["tableid"] = player["table"], ["TourID"] = tour["tourId"], ["TableName"] = tour["name"], ["IsTourney"] = true,
                ["Chips"] = player["chips"], ["isFilterViewOpen"] = false,
            };
        }

        /// <summary>After sign-in: one RUNNINGTOURNEY line per running tournament the player is in.</summary>
        void SendRunningTourneys(Connection connection)
        {
            foreach (var tour in Tournaments.Where(t => (string)t["status"] == "Running" && PlayerIn(t, connection.UserEmail)?["table"] != null))
                connection.Send(string.Join("\t", "RUNNINGTOURNEY", Field(tour, "tourId"), Field(tour, "name"), Field(tour, "gameType")));
        }

        // REGISTERPLAYER \t tourId \t email \t ticket \t R \t ip \t pay (RM|TC|VP|TK|O) \t device
        void RegisterPlayer(Connection connection, string[] f)
        {
            var user = UserOf(connection);
            var tour = FindTournament(f.Length > 1 ? f[1] : null);
            string pay = f.Length > 6 ? f[6] : "", ticket = f.Length > 3 ? f[3] : "";
            string email = (string)user["email"], error = null, balance = null;
            int cost = 0;
            JToken used = null;
            JArray tickets = tour?["tickets"]?[email] as JArray;
            if (tour == null || !Registering(tour))
                error = "Registration is closed";
            else if (PlayerIn(tour, email) != null)
                error = "You are already Registered for this tournament";
            else if (pay == "RM") { balance = "chips"; cost = CashFee(tour); }
            else if (pay == "TC" && (bool)tour["allowTourneyChips"]) { balance = "tourneyChips"; cost = (int)tour["tourneyChips"]; }
            else if (pay == "VP" && (bool)tour["allowVIPPoints"]) { balance = "vipChips"; cost = (int)tour["vipPoints"]; }
            else if (pay == "TK" && (used = tickets?.FirstOrDefault(t => ((string)t).Split('|')[0].Trim() == ticket)) != null)
                used.Remove();
            else if (!(pay == "O" && (string)tour["freeRoll"] == "Y"))
                error = "This way of paying is not accepted for this tournament";
            if (error == null && balance != null && (double)user[balance] < cost)
                error = "Not Enough Balance to register";
            if (error != null)
            {
                connection.Send(string.Join("\t", "REGISTERPLAYER", "FAIL", f.Length > 1 ? f[1] : "", error));
                return;
            }
            if (balance != null)
                user[balance] = (double)user[balance] - cost;
            ((JArray)tour["players"]).Add(new JObject { ["email"] = email, ["pay"] = pay, ["paid"] = cost, ["ticket"] = used, ["chips"] = 0 });
            connection.Send(string.Join("\t", "REGISTERPLAYER", "SUCCESS", f[1], "You are registered for " + tour["name"]));
        }

        // UNREGISTERPLAYER \t tourId \t M: the fee goes back the way it was paid
        void UnregisterPlayer(Connection connection, string[] f)
        {
            var user = UserOf(connection);
            var tour = FindTournament(f.Length > 1 ? f[1] : null);
            string email = (string)user["email"];
            var player = tour == null ? null : PlayerIn(tour, email);
            if (player == null || !Registering(tour))
            {
                connection.Send(string.Join("\t", "UNREGISTERPLAYER", "FAIL", f.Length > 1 ? f[1] : "", "You can't unregister from this tournament"));
                return;
            }
            string balance = new Dictionary<string, string> { ["RM"] = "chips", ["TC"] = "tourneyChips", ["VP"] = "vipChips" }.GetValueOrDefault((string)player["pay"]);
            if (balance != null)
                user[balance] = (double)user[balance] + (double)(player["paid"] ?? CashFee(tour));
            if ((string)player["pay"] == "TK")
                ((JArray)(tour["tickets"][email] ?? (tour["tickets"][email] = new JArray()))).Add(player["ticket"]);
            player.Remove();
            connection.Send(string.Join("\t", "UNREGISTERPLAYER", "SUCCESS", f[1], "You are unregistered from " + tour["name"]));
        }
    }
}
