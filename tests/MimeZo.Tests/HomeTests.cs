/*
 * Checks the home lobby and its menu through host sessions: values and tournaments after sign-in,
 * folding sections, the bell and gift popups, the play-money variant, menu pages, chip reload and
 * log-out. Kicks, maintenance and admin messages are pushed with TablePopupTests.Push. A second
 * raw socket login tests the logged-in-elsewhere notice. LocationOff builds a session home holding
 * a location-off file, with which sign-in opens the GPS popup.
 */
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace MimeZo.Tests
{
    public class HomeTests
    {
        /// <summary>Signs alice in and closes the notifications that open with the home page.</summary>
        static string HomeOfAlice(HostSession host)
        {
            host.SignIn("alice@mimezo.test", "alice123");
            return host.Send("tap ImgClosePopup");
        }

        [Fact]
        public void SignInShowsTheUsersValuesAndTheUpcomingTournaments()
        {
            using (var host = new HostSession())
            {
                string screen = HomeOfAlice(host);
                Assert.Contains("lblUsername Label  alice@mimezo.test", screen);
                Assert.Contains("lblVIPPoints Label  120", screen);
                Assert.Contains("lblVIPLevel Label Gold", screen);
                Assert.Contains("lblJackpot Label  15230.50", screen);
                Assert.Contains("lblPlayerCount Label  1", screen);
                Assert.Contains("lblTableCount Label  8", screen);
                Assert.Contains("Tournaments_List ListView 3 rows", screen);
                // Row order is checked through where the names appear in the printed screen. Only
                // three tournaments are listed, and Night Owl must not be one of them.
                Assert.True(screen.IndexOf("Daily Freeroll") < screen.IndexOf("Sunday Special") && screen.IndexOf("Sunday Special") < screen.IndexOf("Bounty Hunter"), "sorted by start");
                Assert.DoesNotContain("Night Owl", screen);
            }
        }

        [Fact]
        public void TheSectionHeadersFoldAndUnfoldTheTournamentList()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                // Tapping another section header folds the tournament list and switches its icon
                // to plus. Tapping the tournament header unfolds it with the minus icon.
                string screen = host.Send("tap lblPromotions");
                Assert.DoesNotContain("Tournaments_List", screen);
                Assert.Contains("img_tourry_expand_collaps Image icon_plus", screen);
                screen = host.Send("tap lblTournaments");
                Assert.Contains("Tournaments_List ListView 3 rows", screen);
                Assert.Contains("img_tourry_expand_collaps Image icon_minus", screen);
            }
        }

        [Fact]
        public void ATournamentRowOpensItsDetails()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                string screen = host.Send("pick Tournaments_List 1");
                Assert.Contains("modal: TournamentGameDetails", screen);
                Assert.Contains("lblTourName Label Sunday Special", screen);
            }
        }

        [Fact]
        public void BellAndGiftOpenTheNotificationsAndTheServersRewards()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                Assert.Contains("popup: NotificationBaners", host.Send("tap IconNotification"));
                host.Send("tap ImgClosePopup");
                host.Send("tap IconGift");
                // The rewards view appears only after a delay, so the test waits 1200 ms before
                // reading its header and its rewards page address.
                string screen = host.Send("wait 1200");
                Assert.Contains("lblNotifiHeader Label Weekly Rewards", screen);
                Assert.Contains("/app/rewards.asp?week=50", screen);
            }
        }

        [Fact]
        public void ThePlayMoneyHomeHasNoBellNoRewardsAndTheShortMenu()
        {
            using (var host = new HostSession())
            {
                // The bob account is the play-money case. Its home is HomeLobby, with no bell and
                // no reward request, and its menu has IPhoneMenuOption but no My Account.
                string screen = host.SignIn("bob@mimezo.test", "bob123");
                Assert.Contains("screen: HomeLobby", screen);
                Assert.DoesNotContain("IconNotification", screen);
                Assert.DoesNotContain("GetRewardDetails", screen);
                screen = host.Send("tap Menu");
                Assert.Contains("tabs: [Home] | Cash games | Tournaments | Menu", screen);
                Assert.Contains("IPhoneMenuOption", screen);
                Assert.DoesNotContain("My Account", screen);
            }
        }

        [Fact]
        public void MenuEntriesOpenTheirPages()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                host.Send("tap Menu");
                host.Send("tap My Account");
                // My Account opens a browser view that posts to setSession2.asp with the session
                // id, read after a 1200 ms wait. The regex accepts any server address before the
                // path.
                Assert.Matches(@"Browser WebView POST \S+/myaccount/setSession2\.asp \(sid\)", host.Send("wait 1200"));
                host.Send("tap ImgClosePopup");
                host.Send("tap Menu");
                Assert.Contains("modal: CashierHomePage", host.Send("tap Withdraw"));
                host.Send("back");
                host.Send("tap Menu");
                Assert.Contains("popup: SettingPopup", host.Send("tap Settings"));
                // The menu opened on Home is not open on the tournament lobby, and its entries open their pages there too.
                host.Send("back");
                Assert.DoesNotContain("MenuOption MenuOption", host.Send("pick tab 2"));
                // Tab 3 is the Menu tab, so Deposit can be reached there without the Home page's
                // Menu control.
                host.Send("pick tab 3");
                Assert.Contains("modal: CashierHomePage", host.Send("tap Deposit"));
            }
        }

        [Fact]
        public void ReloadChipsTopsUpThePlayMoneyBalance()
        {
            using (var host = new HostSession())
            {
                host.SignIn("bob@mimezo.test", "bob123");
                host.Send("tap Menu");
                string screen = host.Send("tap Reload Chips");
                Assert.Contains("server: REFILLPLAYMONEY bob@mimezo.test", screen);
                Assert.Contains("lblBalance Label Chips 10000.00", screen);
            }
        }

        [Fact]
        public void LogOutFromTheMenuTellsTheServerAndCloses()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                host.Send("tap Menu");
                // Logout asks first. Confirming sends LOGOUT, and the host prints "app closed",
                // which also ends HostSession's screen read.
                Assert.Contains("Do you really want to Logout?", host.Send("tap Logout"));
                string screen = host.Send("tap ImgYes");
                Assert.Contains("server: LOGOUT alice@mimezo.test", screen);
                Assert.Contains("app closed", screen);
            }
        }

        [Fact]
        public void AKickShowsTheNoticeAndItsOkLogsOut()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                // Push delivers a KICKED message for the account. The notice names the player, and
                // its ImgYes logs out just as the menu's Logout does.
                Assert.Contains("alice@mimezo.test, You are kicked by our administrator.", TablePopupTests.Push(host, "alice@mimezo.test", "KICKED"));
                string screen = host.Send("tap ImgYes");
                Assert.Contains("server: LOGOUT alice@mimezo.test", screen);
                Assert.Contains("app closed", screen);
            }
        }

        [Fact]
        public void SigningInElsewhereShowsTheNotice()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                // The socket port is parsed from the host's start output, and a second TCP client
                // logs in as the same account with a tab-separated LOGIN line. Reading one reply
                // line waits for the server to answer before the app gets 300 ms to show the
                // notice.
                int port = int.Parse(Regex.Match(host.Start, @"socket port (\d+)").Groups[1].Value);
                using (var other = new TcpClient("127.0.0.1", port))
                {
                    var writer = new StreamWriter(other.GetStream()) { AutoFlush = true };
                    writer.Write("LOGIN\talice@mimezo.test\talice123\t1.0\n");
                    new StreamReader(other.GetStream()).ReadLine();
                    string screen = host.Send("wait 300");
                    Assert.Contains("popup: LogoutPopup", screen);
                    Assert.Contains("Logged in elsewhere", screen);
                }
            }
        }

        [Fact]
        public void MaintenanceShowsTheNoticeAndItsOkCloses()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                Assert.Contains("MimeZo is under maintanance!", TablePopupTests.Push(host, "alice@mimezo.test", "MAINTANANCE"));
                Assert.Contains("app closed", host.Send("tap OK"));
            }
        }

        [Fact]
        public void AdminMessagesShowAsToasts()
        {
            using (var host = new HostSession())
            {
                HomeOfAlice(host);
                Assert.Contains("toast: Tables close at midnight", TablePopupTests.Push(host, "alice@mimezo.test", "ADMINMSG", "Tables close at midnight"));
            }
        }

        [Fact]
        public void LocationOffAtSignInAsksToOpenTheSettings()
        {
            // Two separate sessions, each with a fresh LocationOff home, try ImgAllow and
            // ImgCancel from the same GPS popup. Cancelling must reach HomeLobby without opening
            // the location settings.
            using (var host = new HostSession(LocationOff()))
            {
                Assert.Contains("popup: GPSPopup", host.SignIn("bob@mimezo.test", "bob123"));
                Assert.Contains("open: location settings", host.Send("tap ImgAllow"));
            }
            using (var host = new HostSession(LocationOff()))
            {
                host.SignIn("bob@mimezo.test", "bob123");
                string screen = host.Send("tap ImgCancel");
                Assert.Contains("screen: HomeLobby", screen);
                Assert.DoesNotContain("open: location settings", screen);
            }
        }

        static string LocationOff()
        {
            // Like HostSession's default home, this is a fresh temp folder, which the host reads
            // its preferences from through MIMEZO_HOME. Here it also holds an empty location-off
            // file.
            string home = Path.Combine(Path.GetTempPath(), "mimezo-test-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            File.WriteAllText(Path.Combine(home, "location-off"), "");
            return home;
        }
    }
}
