// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>What the game table's popups ask for: the player's hands and a hand's rounds, a tournament's facts,
    /// another player's figures, reports; and the answers to a tournament's offers.
    /// Data: "tablePopups" in data.json.</summary>
    public partial class GameServer
    {
        JObject Popups => (JObject)Data["tablePopups"];
        IEnumerable<JObject> HistoryHands => Popups["hands"].OfType<JObject>();

        void RegisterTablePopups()
        {
            Apis["GetHandHistoryNew_Limits"] = r => HandList(r, false);
            Apis["GetTourneyHandHistory"] = r => HandList(r, true);
            Apis["GetHandDetailsData"] = HandDetails;
            Apis["GetTourneyHandDetailsData"] = HandDetails;
            Apis["GetVisualizerHands"] = VisualizerHands;
            Apis["GetTourneyInfoData"] = r => Popups["tourneyInfo"][(string)r["TourId"] ?? ""] ?? throw new ApiError(404, "unknown tournament");
            Apis["GetProfileDataOnTable"] = r => Popups["profiles"].OfType<JProperty>().FirstOrDefault(p => p.Name == (string)r["UserId"] || (string)p.Value["Name"] == (string)r["UserId"])?.Value ?? throw new ApiError(404, "unknown player");
            Apis["SaveComplaint"] = SaveComplaint;
            Commands["REBUYBREAK1"] = (c, f) => BuyChips(c, f, "RubuyCost", 1);
            Commands["REBUYBREAK2"] = (c, f) => BuyChips(c, f, "RubuyCost", 2);
            Commands["ADDON"] = (c, f) => BuyChips(c, f, "AddOnAmount", 1);
            Commands["ICMACCEPT"] = DealAnswer;
            Commands["ICMDECLINED"] = DealAnswer;
        }

        /// <summary>A hand's start: "daysAgo" days before today, at its "time" of day.</summary>
        static DateTime HandStart(JObject hand) => DateTime.Today.AddDays(-(int)hand["daysAgo"]) + TimeSpan.Parse((string)hand["time"], CultureInfo.InvariantCulture);

        static DateTime RequestDate(JObject r, string key)
        {
            if (!DateTime.TryParseExact((string)r[key], "dd/MMM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
                throw new ApiError(400, "bad " + key);
            return d;
        }

        /// <summary>The user's hands of a kind of cash table in the date range, or of a kind of tournament table, with the
        /// user's cards; latest first.</summary>
        JToken HandList(JObject r, bool tourney)
        {
            var user = RequireUser(r);
            var hands = HistoryHands.Where(h => h["playerCards"][(string)user["email"]] != null && (int)h["gameId"] == (int?)r["GameId"] && (int)h["cashType"] == (int?)r["CashType"] && (h["tourId"] != null) == tourney);
            if (!tourney)
            {
                DateTime from = RequestDate(r, "StartDate"), to = RequestDate(r, "EndDate");
                hands = hands.Where(h => (string)h["limit"] == (string)r["Limit"] && HandStart(h) >= from && HandStart(h) <= to);
            }
            var rows = new JArray();
            foreach (var h in hands.OrderByDescending(h => (int)h["handNumber"]))
            {
                var row = new JObject { ["HandNumber"] = h["handNumber"], ["PlayerName"] = user["name"], ["Blinds"] = h["blinds"] };
                row[tourney ? "HandGameId" : "GameId"] = h["gameId"];
                if (tourney)
                    row["TourId"] = h["tourId"];
                var mine = ((string)h["playerCards"][(string)user["email"]]).Split(',');
                for (int i = 0; i < mine.Length; i++)
                    row["MyCard" + (i + 1)] = mine[i];
                var board = ((string)h["board"]).Split(',');
                for (int i = 0; i < board.Length; i++)
                    row["OpenCard" + (i + 1)] = board[i];
                rows.Add(row);
            }
            return rows;
        }

        JObject FindHand(JObject r) => HistoryHands.FirstOrDefault(h => (int)h["handNumber"] == (int?)r["HandId"] && (int)h["gameId"] == (int?)r["GameId"]
            && (r["TournamentId"] == null || (int?)r["TournamentId"] == 0 || (int?)h["tourId"] == (int?)r["TournamentId"])) ?? throw new ApiError(404, "unknown hand");

        /// <summary>A hand's rounds, each with its time, in the order they were played.</summary>
        JToken HandDetails(JObject r)
        {
            var hand = FindHand(r);
            var rounds = (JArray)hand["rounds"].DeepClone();
            for (int i = 0; i < rounds.Count; i++)
                rounds[i]["TransDate"] = HandStart(hand).AddMinutes(i).ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            return new JObject { ["ObjGamestatus"] = rounds };
        }

        /// <summary>The user's hands in the date range, of one game (0: any), won, lost or all; latest first.</summary>
        JToken VisualizerHands(JObject r)
        {
            string email = (string)RequireUser(r)["email"];
            DateTime from = RequestDate(r, "StartDate"), to = RequestDate(r, "EndDate");
            int game = (int?)r["GameId"] ?? 0;
            var rows = new JArray();
            foreach (var h in HistoryHands.Where(h => h["players"].Any(p => string.Equals((string)p, email, StringComparison.OrdinalIgnoreCase))).OrderByDescending(h => (int)h["handNumber"]))
            {
                bool won = string.Equals((string)h["winner"], email, StringComparison.OrdinalIgnoreCase);
                if ((game != 0 && (int)h["gameId"] != game) || HandStart(h) < from || HandStart(h) > to
                    || ((bool?)r["IsWinningHand"] == true && !won) || ((bool?)r["IsLosingHand"] == true && won))
                    continue;
                rows.Add(new JObject
                {
                    ["HandID"] = h["handNumber"], ["GameId"] = h["gameId"], ["PotValue"] = h["pot"], ["WinnerCards"] = h["winnerCards"],
                    ["WinnerName"] = (string)FindUser((string)h["winner"])?["name"] ?? h["winner"],
                });
            }
            return rows;
        }

        JToken SaveComplaint(JObject r)
        {
            RequireUser(r);
            if (string.IsNullOrWhiteSpace((string)r["Complaint"]))
                throw new ApiError(400, "empty complaint");
            ((JArray)(Popups["complaints"] ??= new JArray())).Add(r);
            return new JObject { ["Message"] = "Thank you. Your report about " + r["ComplaintUserName"] + " has been sent." };
        }

        /// <summary>The last rebuy or add-on offer pushed to each user (REBUYADDON), whose price the answer pays.</summary>
        readonly Dictionary<string, JObject> Offers = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);

        // REBUYBREAK1|REBUYBREAK2|ADDON \t tableId: the offer's price is taken from the player's balance; a refusal
        // comes as an admin message
        void BuyChips(Connection connection, string[] f, string price, int times)
        {
            var user = UserOf(connection);
            double? cost = (double?)Offers.GetValueOrDefault(connection.UserEmail)?[price] * times;
            if (cost == null || (double)user["chips"] < cost)
            {
                connection.Send("ADMINMSG\t" + (cost == null ? "Nothing is on offer" : "Not enough chips for this offer"));
                return;
            }
            user["chips"] = (double)user["chips"] - cost;
            CreditInfo(connection, f);
        }

        // ICMACCEPT|ICMDECLINED \t tableId: the player's answer to the proposed deal, kept
        void DealAnswer(Connection connection, string[] f)
        {
            ((JObject)(Popups["dealAnswers"] ??= new JObject()))[connection.UserEmail] = f[0];
        }
    }
}
