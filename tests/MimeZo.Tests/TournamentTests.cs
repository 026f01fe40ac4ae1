/*
 * Checks the tournament lobby: the details modal, registering and unregistering with each way of
 * paying, refused registrations, the bounty info, the running-tournaments popup, and the lobby's
 * tabs and filter. InLobby runs all of a test's commands in one session and returns their joined
 * output, so most tests assert on the text of every step at once. The balance tests end on the
 * dashboard so that the figures the server reports after the change appear in that text.
 */
using System.Linq;
using Xunit;

namespace MimeZo.Tests
{
    public class TournamentTests
    {
        /// <summary>Signs in, opens the Tournaments tab and runs the commands; returns all they printed.</summary>
        static string InLobby(string email, params string[] commands)
        {
            using (var host = new HostSession())
            {
                // The password is the address's local part followed by 123, so an address starting
                // bob@ signs in with bob123. The notification popup is closed only when sign-in
                // showed it.
                if (host.SignIn(email, email.Split('@')[0] + "123").Contains("popup: NotificationBaners"))
                {
                    host.Send("tap ImgClosePopup");
                }
                // Tapping Cash games and then Tournaments switches the lobby to the tournament
                // list.
                host.Send("tap Cash games");
                host.Send("tap Tournaments");
                // Each command's screen text is concatenated in order, and the session is disposed
                // before the result is returned.
                return string.Concat(commands.Select(host.Send));
            }
        }

        [Fact]
        public void ATournamentOpenedFromTheLobbyShowsItsDetailsPlayersAndTables()
        {
            string screen = InLobby("bob@mimezo.test", "pick TourneyList2 3");
            Assert.Contains("modal: TournamentGameDetails", screen);
            Assert.Contains("lblTourName Label Night Owl", screen);
            Assert.Contains("lblStatus Label Status: Running", screen);
            Assert.Contains("Label Dave", screen);
            Assert.Contains("Label Chips: 4200", screen);
            Assert.Contains("TablesList ListView 1 rows", screen);
            Assert.Contains("Label Level 3 (50/100)", screen);
            // A running tournament offers no Register button.
            Assert.DoesNotContain("BtnRegister", screen);
        }

        [Theory]
        [InlineData("LblPayCash", "Chips 2390")]
        [InlineData("LblTournyChips", "Tourney chips 190")]
        [InlineData("LblVIPPoints", "lblVIPPoints Label  60")]
        [InlineData("LblUseTickets", "Chips 2500")]
        public void RegisteringWithEachWayOfPayingChangesTheBalanceTheServerReports(string way, string balance)
        {
            // The path back to the dashboard shows the balances. Against the 2500 chips, 300
            // tourney chips and 120 VIP points of other tests, they show a fee of 110 in cash or
            // tourney chips and 60 in VIP points, while a ticket leaves the chips at 2500.
            string screen = InLobby("alice@mimezo.test", "pick TourneyList2 0", "tap BtnRegister", "tap " + way, "tap BtnOk",
                "wait 300", "tap BtnBack", "tap Home", "tap Menu", "tap Dashboard");
            Assert.Contains("server: REGISTERPLAYER alice@mimezo.test", screen);
            Assert.Contains("toast: You are registered for Sunday Special", screen);
            Assert.Contains(balance, screen);
        }

        [Fact]
        public void DepositInTheRegistrationOpensTheCashier()
        {
            Assert.Contains("modal: CashierHomePage", InLobby("carol@mimezo.test", "pick TourneyList2 0", "tap BtnRegister", "tap BtnDeposit"));
        }

        [Fact]
        public void AFreerollRegistersWithoutPaying()
        {
            string screen = InLobby("bob@mimezo.test", "pick TourneyList2 2", "tap BtnRegister", "tap BtnOk", "wait 300");
            Assert.Contains("toast: You are registered for Daily Freeroll", screen);
            // Once the account is registered, the same button reads Unregister.
            Assert.Contains("BtnRegister Button Unregister", screen);
        }

        [Theory]
        [InlineData("tap BtnOk", "toast: Not Enough Balance to register")]
        [InlineData("tap LblUseTickets", "toast: You don't have any ticket for this tournament")]
        public void ARegistrationTheRulesRefuseShowsItsMessageAndSendsNothing(string choice, string message)
        {
            // Pay Cash is disabled for this account, so both Ok with no way chosen and choosing
            // tickets are refused in the app, and no REGISTERPLAYER is sent.
            string screen = InLobby("carol@mimezo.test", "pick TourneyList2 0", "tap BtnRegister", choice, "tap BtnOk");
            Assert.Contains("LblPayCash Label Pay Cash (disabled)", screen);
            Assert.Contains(message, screen);
            Assert.DoesNotContain("server: REGISTERPLAYER", screen);
        }

        [Fact]
        public void UnregisteringGivesTheFeeBack()
        {
            string screen = InLobby("alice@mimezo.test", "pick TourneyList2 0", "tap BtnRegister", "tap LblTournyChips", "tap BtnOk",
                "wait 300", "tap BtnRegister", "tap lblBtnConfirm", "wait 300", "tap BtnBack", "tap Home", "tap Menu", "tap Dashboard");
            // The 110 tourney chips paid on registering come back, so 190 becomes 300.
            Assert.Contains("server: UNREGISTERPLAYER alice@mimezo.test", screen);
            Assert.Contains("toast: You are unregistered from Sunday Special", screen);
            Assert.Contains("Tourney chips 300", screen);
        }

        [Fact]
        public void TheBountyInfoShowsTheServersBounty()
        {
            string screen = InLobby("alice@mimezo.test", "pick TourneyList2 1", "tap BtnBountyInfo");
            Assert.Contains("popup: BountyTournamentInfo", screen);
            Assert.Contains("LblBountyTypeTxt Label Progressive", screen);
            Assert.Contains("LblBountyPoolTxt Label 20", screen);
            Assert.Contains("LblBountyDescriptionTxt Label Half of each bounty you win goes on your own head.", screen);
        }

        [Fact]
        public void TheRunningTournamentsPopupJoinsTheTickedOnesThroughTheServer()
        {
            using (var host = new HostSession())
            {
                Assert.Contains("popup: NotificationBaners", host.SignIn("dave@mimezo.test", "dave123"));
                string screen = host.Send("tap ImgClosePopup");
                Assert.Contains("popup: AutoPopupTournament", screen);
                Assert.Contains("Label Night Owl", screen);
                // Joining with nothing ticked is refused with a toast.
                Assert.Contains("toast: Please select tournament to join!", host.Send("tap ImgJoin"));
                Assert.Contains("Tourney_TickOn", host.Send("pick ActiveTourneyList 0"));
                screen = host.Send("tap ImgJoin");
                // A ticked tournament is joined through GetRunningTourneyData and JOINTABLE, which
                // opens its table and closes the popup.
                Assert.Contains("server: API GetRunningTourneyData", screen);
                Assert.Contains("server: JOINTABLE dave@mimezo.test", screen);
                Assert.Contains("modal: GameTable \"Night Owl\"", screen);
                Assert.DoesNotContain("AutoPopupTournament", screen);
                // A tournament the player is not seated in: the server's refusal shows.
                TablePopupTests.Push(host, "dave@mimezo.test", "RUNNINGTOURNEY", "501", "Sunday Special", "TEXAS");
                host.Send("pick ActiveTourneyList 0");
                Assert.Contains("toast: not seated in this tournament", host.Send("tap ImgJoin"));
            }
        }

        [Fact]
        public void TheRunningTournamentsPopupDoesNotShowForAPlayerOutOfThem()
        {
            using (var host = new HostSession())
            {
                // An account in no running tournament gets no such popup after sign-in.
                Assert.DoesNotContain("AutoPopupTournament", host.SignIn("carol@mimezo.test", "carol123"));
            }
        }

        [Fact]
        public void TheTabsAndTheFilterNarrowTheLobby()
        {
            using (var host = new HostSession())
            {
                host.SignIn("bob@mimezo.test", "bob123");
                host.Send("tap Cash games");
                host.Send("tap Tournaments");
                string screen = host.Send("tap BtnOmaha");
                // The Omaha tab narrows the list to one tournament.
                Assert.Contains("TourneyList2 FlowListView 1 items", screen);
                Assert.Contains("Label Bounty Hunter", screen);
                host.Send("tap BtnAllGames");
                host.Send("tap BtnFilter");
                host.Send("tap BtnRunning");
                // The Running filter, applied by tapping BtnFilter again, leaves only the running
                // tournament; Reset brings back all four.
                screen = host.Send("tap BtnFilter");
                Assert.Contains("TourneyList2 FlowListView 1 items", screen);
                Assert.Contains("Label Night Owl", screen);
                host.Send("tap BtnFilter");
                Assert.Contains("TourneyList2 FlowListView 4 items", host.Send("tap BtnReset"));
            }
        }
    }
}
