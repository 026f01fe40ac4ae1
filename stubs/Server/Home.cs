// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>The home page's part: rewards, the lobby's counts, play-money refills (data: "home").</summary>
    public partial class GameServer
    {
        JObject Home => Data["home"] as JObject ?? new JObject();

        // GetRewardDetails {"UserEmail"} -> {"Title", "PageLink" (absolute), "Version"}
        JToken GetRewardDetails(JObject request)
        {
            RequireUser(request);
            var rewards = (JObject)Home["rewards"].DeepClone();
            rewards["PageLink"] = BaseUrl + (string)rewards["PageLink"];
            return rewards;
        }

        // LOBBYINFO -> LOBBYINFO \t players online \t open tables \t bad-beat jackpot
        void LobbyInfo(Connection connection, string[] f)
        {
            int players = Connections.Where(c => c.UserEmail != null).Select(c => c.UserEmail.ToLowerInvariant()).Distinct().Count();
            connection.Send(string.Join("\t", "LOBBYINFO", players, Field(Home, "openTables"), Field(Home, "badBeatJackpot")));
        }

        // REFILLPLAYMONEY \t email \t skinId: a play-money balance below the refill level is topped up to it.
        void RefillPlayMoney(Connection connection, string[] f)
        {
            var user = UserOf(connection);
            if ((bool?)user["playMoney"] != true)
            {
                connection.Send("ERROR\tREFILLPLAYMONEY\tNot a play-money account");
                return;
            }
            user["chips"] = Math.Max((double)user["chips"], (double)Home["playMoneyRefill"]);
        }
    }
}
