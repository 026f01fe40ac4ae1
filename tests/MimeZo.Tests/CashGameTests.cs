/*
 * Exercises the cash-game lobby and table screens with one host session per test, each started by
 * Lobby. The tests cover the table list in its flow and list views, filtering and sorting, and
 * joining with and without a password. They also cover the two-table limit, fold confirmation,
 * table settings, a dropped connection and leaving a table. Server traffic is checked through the
 * "server:" lines the host prints, and Count tallies repeated items such as card backs.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace MimeZo.Tests
{
    public class CashGameTests
    {
        /// <summary>Signed in as Alice, on the cash-game lobby.</summary>
        static HostSession Lobby()
        {
            var host = new HostSession();
            host.SignIn("alice@mimezo.test", "alice123");
            host.Send("tap ImgClosePopup");
            return host;
        }

        /// <summary>
        /// Counts literal, non-overlapping occurrences. Escape keeps characters in part from acting
        /// as regex syntax, so three card-back images give Count(screen, "Image backcard1") == 3.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void TheLobbyListsTheServersTablesByTabAndFilter()
        {
            using (var host = Lobby())
            {
                // Tab 1 is the cash-game lobby in the tab order Home, Cash games, Tournaments,
                // Menu. Unfiltered it lists six tables, BtnTexasGames narrows that to four, and
                // hiding full tables leaves three.
                string screen = host.Send("pick tab 1");
                Assert.Contains("GameTableList2 FlowListView 6 items", screen);
                screen = host.Send("tap BtnTexasGames");
                Assert.Contains("GameTableList2 FlowListView 4 items", screen);
                Assert.DoesNotContain("Cairo", screen);
                Assert.Contains("lblFilterGame Label Texas Hold'em", host.Send("tap BtnFilterGames"));
                host.Send("check chkHideFull");
                // The hide-full choice takes effect when MainGrid, outside the filter panel, is
                // tapped. Reset then brings back the four Texas tables and closes the panel, shown
                // by FilterOption leaving the screen.
                screen = host.Send("tap MainGrid");
                Assert.Contains("GameTableList2 FlowListView 3 items", screen);
                Assert.DoesNotContain("Essen", screen);
                host.Send("tap BtnFilterGames");
                screen = host.Send("tap Reset");
                Assert.Contains("toast: Game lobby settings set successfully!!!", screen);
                Assert.Contains("GameTableList2 FlowListView 4 items", screen);
                Assert.DoesNotContain("FilterOption", screen);
            }
        }

        [Fact]
        public void TheListViewSortsByBuyInAndRefreshesWhenPulled()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                // Rotating swaps the flow view GameTableList2 for the list view GameTableList with
                // its Buy-in header. Rotating again after the pull brings the six-item flow view
                // back.
                string screen = host.Send("rotate");
                Assert.Contains("GameTableList ListView 6 rows", screen);
                Assert.Contains("Label Buy-in", screen);
                // The two taps give opposite orders, checked only through the position of table
                // names in the printed screen: Dublin comes before Essen after the first tap, and
                // Essen before Dublin after the second.
                screen = host.Send("tap Buy-in");
                Assert.True(screen.IndexOf("Dublin") < screen.IndexOf("Amsterdam") && screen.IndexOf("Amsterdam") < screen.IndexOf("Essen"));
                screen = host.Send("tap Buy-in");
                Assert.True(screen.IndexOf("Essen") < screen.IndexOf("Berlin") && screen.IndexOf("Berlin") < screen.IndexOf("Dublin"));
                Assert.Contains("server: API GetRingTables", host.Send("pull GameTableList"));
                Assert.Contains("GameTableList2 FlowListView 6 items", host.Send("rotate"));
            }
        }

        [Fact]
        public void ATappedTableOpensJoinsAndIsDealtAHand()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                // Picking item 0 both sends JOINTABLE and opens the table. The same screen must
                // already show hand #1, two cards in rank-and-suit form and three card backs, with
                // no loading popup left.
                string screen = host.Send("pick GameTableList2 0");
                Assert.Contains("server: JOINTABLE alice@mimezo.test", screen);
                Assert.Contains("modal: GameTable \"Amsterdam\"", screen);
                Assert.Contains("lblPlayers Label Players: Kim, Lou, Alice", screen);
                Assert.Contains("lblHandNo Label Hand #1", screen);
                Assert.Matches("lblMyCards Label Your cards: [2-9TJQKA][cdhs] [2-9TJQKA][cdhs]", screen);
                Assert.Equal(3, Count(screen, "Image backcard1"));
                Assert.DoesNotContain("LoadingPagePopup", screen);
            }
        }

        [Fact]
        public void AProtectedTableAsksItsPasswordAndRefusesAWrongOne()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                // Item 5 is password protected. A wrong password keeps the panel up with a toast
                // and sends no JOINTABLE, and after ImgCancel the panel must open again and accept
                // the right password.
                Assert.Contains("PasswordProtectedPanel", host.Send("pick GameTableList2 5"));
                host.Send("type Password nope");
                string screen = host.Send("tap ImgOK");
                Assert.Contains("toast: Invalid Password !!!", screen);
                Assert.Contains("PasswordProtectedPanel", screen);
                Assert.DoesNotContain("JOINTABLE", screen);
                host.Send("tap ImgCancel");
                Assert.Contains("PasswordProtectedPanel", host.Send("pick GameTableList2 5"));
                host.Send("type Password vip7");
                screen = host.Send("tap ImgOK");
                Assert.Contains("server: JOINTABLE", screen);
                Assert.Contains("modal: GameTable \"Florence\"", screen);
            }
        }

        [Fact]
        public void SeveralTablesOpenUpToTheLimit()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                host.Send("pick GameTableList2 0");
                host.Send("back");
                // The tabs line brackets the table being shown. With two tables open, a third pick
                // gives the limit toast without joining, and picking an open table brings its tab
                // to the front.
                Assert.Contains("tabs: Amsterdam | [Berlin]", host.Send("pick GameTableList2 1"));
                host.Send("back");
                string screen = host.Send("pick GameTableList2 2");
                Assert.Contains("toast: You can play 2 tables at a time!!!", screen);
                Assert.DoesNotContain("JOINTABLE", screen);
                Assert.Contains("tabs: [Amsterdam] | Berlin", host.Send("pick GameTableList2 0"));
            }
        }

        [Fact]
        public void AFoldGoesToTheServerOnlyWhenConfirmed()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                host.Send("pick GameTableList2 1");
                // Folding while a check is possible asks first. Cancel must leave the fold button
                // with nothing sent; confirm sends FOLD, removes the button and clears the card
                // backs.
                Assert.Contains("You can check, still wish to fold?", host.Send("tap BtnFold"));
                string screen = host.Send("tap ImgCancel");
                Assert.DoesNotContain("FOLD", screen);
                Assert.Contains("BtnFold", screen);
                host.Send("tap BtnFold");
                screen = host.Send("tap ImgConfirm");
                Assert.Contains("server: FOLD alice@mimezo.test", screen);
                Assert.Contains("lblStatus Label Alice folds", screen);
                Assert.DoesNotContain("BtnFold", screen);
                Assert.DoesNotContain("backcard1", screen);
            }
        }

        [Fact]
        public void TheTableAppliesConfirmedSettingsOnly()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                host.Send("pick GameTableList2 1");
                host.Send("tap BtnSettings");
                // Changes in the settings popup are dropped when it closes through ImgClosePopup
                // and kept only through ImgConfirm. That is why auto muck reads off after the
                // first reopen and on after the second.
                host.Send("check chkAutoMuck");
                host.Send("tap ImgClosePopup");
                Assert.Contains("chkAutoMuck CSTCheckBox Auto muck off", host.Send("tap BtnSettings"));
                host.Send("check chkAutoMuck");
                host.Send("tap ImgConfirm");
                Assert.Contains("chkAutoMuck CSTCheckBox Auto muck on", host.Send("tap BtnSettings"));
            }
        }

        [Fact]
        public void ALostConnectionOffersToCloseTheTable()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                host.Send("pick GameTableList2 0");
                // The admin drop endpoint cuts this account's connection on the server side, and
                // within 500 ms the table must show the no-internet notice.
                host.Post("/admin/drop", new { UserEmail = "alice@mimezo.test" });
                Assert.Contains("lblNoInternet", host.Send("wait 500"));
                // The no-internet notice waits over the table while the app signs in again; then the table offers to close.
                Assert.Contains("lblNoInternet", host.Send("back"));
                // After 3000 ms the app has signed in again, the notice is gone and the
                // close-table prompt is up. Exiting returns to the lobby, and joining another
                // table must then succeed on the new connection.
                string screen = host.Send("wait 3000");
                Assert.Contains("server: LOGIN alice@mimezo.test", screen);
                Assert.DoesNotContain("lblNoInternet", screen);
                Assert.Contains("Could not connect to server!!", screen);
                screen = host.Send("tap ImgExit");
                Assert.Contains("NewGameLobby", screen);
                Assert.DoesNotContain("CloseGameTableView", screen);
                Assert.Contains("server: JOINTABLE alice@mimezo.test", host.Send("pick GameTableList2 1"));
            }
        }

        [Fact]
        public void LeavingATableTellsTheServerAndAFullTableIsRefused()
        {
            using (var host = Lobby())
            {
                host.Send("pick tab 1");
                host.Send("pick GameTableList2 0");
                // Leaving sends LEAVETABLE and returns to the lobby, where a seat count reads 2/6.
                // Item 4 is a full table: picking it gives a toast and keeps the lobby.
                string screen = host.Send("tap BtnLeave");
                Assert.Contains("server: LEAVETABLE alice@mimezo.test", screen);
                Assert.Contains("NewGameLobby", screen);
                Assert.Contains("Label 2/6", screen);
                screen = host.Send("pick GameTableList2 4");
                Assert.Contains("toast: Table is full", screen);
                Assert.Contains("NewGameLobby", screen);
            }
        }
    }
}
