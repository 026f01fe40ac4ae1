/*
 * Takes the test account to a cash table or the lobby and checks each table popup through the
 * screen text HostSession returns. SignedIn and AtTable build the starting point and return a
 * session that is not yet disposed, which each test wraps in using. Push has the operator's
 * console send a tab-separated message to an account and returns the screen after a short wait.
 * Server-driven offers (rebuy, add-on, deal, winner) are tested by pushing their message and then
 * tapping the popup's buttons, so the order of push, wait and tap matters.
 */
using Xunit;

namespace MimeZo.Tests
{
    /// <summary>The game table's popups and overlays, from Alice's seat at Amsterdam (Texas Hold'em, no limit).</summary>
    public class TablePopupTests
    {
        /// <summary>Signed in as Alice, the home page's notifications closed.</summary>
        static HostSession SignedIn()
        {
            // Unlike ProfileTests.SignIn, this closes exactly one popup and checks nothing, so a
            // second popup on the home page would stay open.
            var host = new HostSession();
            host.SignIn("alice@mimezo.test", "alice123");
            host.Send("tap ImgClosePopup");
            return host;
        }

        static HostSession AtTable()
        {
            var host = SignedIn();
            host.Send("pick tab 1");
            // The first table in tab 1's list must open Amsterdam, or the helper fails before the
            // test body runs.
            Assert.Contains("GameTable \"Amsterdam\"", host.Send("pick GameTableList2 0"));
            return host;
        }

        /// <summary>The operator's console pushes a line to the user; returns the screen once it has come.</summary>
        internal static string Push(HostSession host, string email, params string[] fields)
        {
            // The fields become one tab-joined message. The 300 ms wait gives it time to reach the
            // app; a slower delivery would leave the returned screen without it.
            host.Post("/admin/push", new { UserEmail = email, Message = string.Join("\t", fields) });
            return host.Send("wait 300");
        }

        [Fact]
        public void HandHistoryShowsThePlayersLastHandAndATappedHandsRounds()
        {
            using (var host = AtTable())
            {
                // Tapped at the table, the history opens on the account's last hand, 5002, fetched
                // by GetHandHistoryNew_Limits.
                string screen = host.Send("tap BtnHandHistory");
                Assert.Contains("server: API GetHandHistoryNew_Limits", screen);
                Assert.Contains("lblHandNumber Label Hand Id : 5002", screen);
                Assert.Contains("Label Three Kings", screen);
                // The Hand History tab lists two hands, and 5003 must not appear among them.
                screen = host.Send("tap Hand History");
                Assert.Contains("HandHistoryListview ListView 2 rows", screen);
                Assert.DoesNotContain("5003", screen);
                // Row 1 opens hand 5001 with its cards and winning hand.
                screen = host.Send("pick HandHistoryListview 1");
                Assert.Contains("lblHandNumber Label Hand Id : 5001", screen);
                Assert.Contains("Image facecards1_KH", screen);
                Assert.Contains("Label Pair of Aces", screen);
            }
        }

        [Fact]
        public void AtATournamentsTableTheInfoIsTheTournamentsAndTheHistoryWaitsForTheHandsEnd()
        {
            using (var host = new HostSession())
            {
                host.SignIn("dave@mimezo.test", "dave123");
                host.Send("tap ImgClosePopup");
                host.Send("pick ActiveTourneyList 0");
                Assert.Contains("modal: GameTable \"Night Owl\"", host.Send("tap ImgJoin"));
                // At a tournament table the info comes from GetTourneyInfoData and shows the
                // player's position and the prize pool.
                string screen = host.Send("tap BtnTableInfo");
                Assert.Contains("server: API GetTourneyInfoData", screen);
                // Carriage returns are removed so that the expected \n line break matches whether
                // the screen text uses CRLF or LF.
                Assert.Contains("Label My Position : \n    - Label 1/1", screen.Replace("\r", ""));
                Assert.Contains("Label Prize Pool : \n    - Label 800", screen.Replace("\r", ""));
                host.Send("tap ImgClosePopup");
                // At a tournament table, auto post blind is shown off and disabled.
                Assert.Contains("chkAutoPostBlind CSTCheckBox Auto post blind off (disabled)", host.Send("tap BtnSettings"));
                host.Send("back");
                // Dealt in, the history lists the hands but opens none.
                screen = host.Send("tap BtnHandHistory");
                Assert.Contains("server: API GetTourneyHandHistory", screen);
                Assert.DoesNotContain("GetTourneyHandDetailsData", screen);
                host.Send("back");
                host.Send("tap BtnFold");
                host.Send("tap ImgConfirm");
                // Once the hand is folded and confirmed, the history opens its details: hand 7001
                // of TID#504, with two rows.
                screen = host.Send("tap BtnHandHistory");
                Assert.Contains("server: API GetTourneyHandDetailsData", screen);
                Assert.Contains("lblHandNumber Label Hand Id : 7001", screen);
                Assert.Contains("lblTourId Label TID#504", screen);
                Assert.Contains("LastHandDetailsListView ListView 2 rows", screen);
                // The list is Dave's own: his name and his cards, not Alice's.
                screen = host.Send("tap Hand History");
                Assert.Contains("- Label Dave", screen);
                Assert.Contains("- Image KS", screen);
                Assert.DoesNotContain("- Image 7H", screen);
            }
        }

        [Fact]
        public void TableInfoShowsTheTablesFactsUntilOk()
        {
            using (var host = AtTable())
            {
                string screen = host.Send("tap BtnTableInfo");
                Assert.Contains("popup: GameTableInfoPopup", screen);
                Assert.Contains("Label Amsterdam", screen);
                Assert.Contains("Label Table Name", screen);
                // Confirming closes the info popup, leaving no popup in the screen text.
                Assert.DoesNotContain("popup:", host.Send("tap ImgConfirm"));
            }
        }

        [Fact]
        public void AnotherPlayersProfileShowsTheirFiguresKeepsTheNotesAndSendsAnEmoji()
        {
            using (var host = AtTable())
            {
                // Tapping a seated player by name opens their profile, with figures from
                // GetProfileDataOnTable.
                string screen = host.Send("tap Kim");
                Assert.Contains("server: API GetProfileDataOnTable", screen);
                Assert.Contains("Label 31 %", screen);
                Assert.Contains("Label 640", screen);
                // Picking a note colour turns the avatar background to sea green.
                Assert.Contains("BG_PlayerAvatar Image AvatarSeaGreen", host.Send("tap SNoteColor"));
                host.Send("type ColorNote calls every river and never folds");
                host.Send("tap chkMutePlayer");
                host.Send("tap ImgClosePopup");
                // Reopening must show the note, the mute and the colour kept. The expected note is
                // a prefix of the typed one, so the check passes whether or not the entry shortens
                // it.
                screen = host.Send("tap Kim");
                Assert.Contains("ColorNote NativeEntry calls every river and never", screen);
                Assert.Contains("chkMutePlayer CSTCheckBox Mute Player on", screen);
                Assert.Contains("BG_PlayerAvatar Image AvatarSeaGreen", screen);
                // Sending an emoji from the profile goes to the server and closes the popup.
                screen = host.Send("pick EmojiItemList 2");
                Assert.Contains("server: EMOJI alice@mimezo.test", screen);
                Assert.DoesNotContain("popup:", screen);
                // Another player's emoji shows, until emoticons are disabled.
                Assert.Contains("lblStatus Label Bob to Alice: wink", Push(host, "alice@mimezo.test", "EMOJI", "1", "Alice", "wink", "Bob"));
                host.Send("tap BtnSettings");
                // chkEmoji, checked in the table settings, stops the next pushed emoji from
                // showing. A different emoji, smile, is pushed so that the earlier wink still on
                // screen cannot make the check fail.
                host.Send("check chkEmoji");
                host.Send("tap ImgClosePopup");
                Assert.DoesNotContain("Bob to Alice: smile", Push(host, "alice@mimezo.test", "EMOJI", "1", "Alice", "smile", "Bob"));
            }
        }

        [Fact]
        public void AReportNeedsItsTextAndReachesTheServer()
        {
            using (var host = AtTable())
            {
                host.Send("tap Kim");
                host.Send("tap btnreportplayer");
                // An empty report is refused in the app, with no SaveComplaint call.
                string screen = host.Send("tap btnSendComplaint");
                Assert.Contains("toast: Please write what happened.", screen);
                Assert.DoesNotContain("SaveComplaint", screen);
                host.Send("type txtComplaint Insults in the chat");
                screen = host.Send("tap btnSendComplaint");
                Assert.Contains("server: API SaveComplaint", screen);
                Assert.Contains("toast: Thank you. Your report about Kim has been sent.", screen);
                // After the report is sent, the player's profile popup stays open.
                Assert.Contains("popup: ShowOtherProfileData", screen);
            }
        }

        [Fact]
        public void TheReplayerListsTheHandsWonOrLostInTheGameAndDatesAndOpensOne()
        {
            using (var host = SignedIn())
            {
                host.Send("tap Menu");
                // The replayer is reached from the menu and starts with the hand filter popup.
                Assert.Contains("popup: SelectHandForVisualizer", host.Send("tap Replayer"));
                host.Send("tap lblGameType");
                host.Send("tap Texas Hold'em");
                // Each Visualizer tap toggles a result filter, and the row counts pin what each
                // combination keeps: first two rows without Lou, then one row with Lou.
                host.Send("tap VisualizerWonOff");
                string screen = host.Send("tap btnSearch");
                Assert.Contains("HandDetailList ListView 2 rows", screen);
                Assert.DoesNotContain("Label Lou", screen);
                host.Send("tap VisualizerLostOff");
                screen = host.Send("tap btnSearch");
                Assert.Contains("HandDetailList ListView 1 rows", screen);
                Assert.Contains("Label Lou", screen);
                host.Send("tap lblGameType");
                host.Send("tap Omaha");
                host.Send("tap VisualizerAllOff");
                // Omaha with the All filter toggled finds nothing and says so in a toast.
                Assert.Contains("toast: No hands found for these filters.", host.Send("tap btnSearch"));
                host.Send("tap lblGameType");
                host.Send("tap All Games");
                // All Games brings back three hands within the default start date.
                Assert.Contains("HandDetailList ListView 3 rows", host.Send("tap btnSearch"));
                // From the 1st of two months back: the Omaha hand of 40 days ago comes in.
                host.Send("tap BoxStartDate");
                // The 1st of the month two months back is at least 59 days ago (from March 1 it is
                // January 1, 31 + 28 days), so the 40-day-old hand always falls in range.
                host.Send("tap leftArrow");
                host.Send("tap leftArrow");
                host.Send("tap 1");
                Assert.Contains("HandDetailList ListView 4 rows", host.Send("tap btnSearch"));
                // Row 2 of the four opens hand 5002, the same hand the table's history showed.
                screen = host.Send("pick HandDetailList 2");
                Assert.Contains("lblHandNumber Label Hand Id : 5002", screen);
                Assert.Contains("Label Three Kings", screen);
            }
        }

        [Fact]
        public void TheAvatarPopupSavesAChosenAvatarAndUploadsTheCamerasPicture()
        {
            using (var host = SignedIn())
            {
                host.Send("tap lblUsername");
                // The avatar popup offers 8 default avatars; picking one saves it with
                // SavePlayerAvatar and closes the popup.
                Assert.Contains("DefaultAvatarList FlowListView 8 items", host.Send("tap ImgPlayerAvatar"));
                string screen = host.Send("pick DefaultAvatarList 2");
                Assert.Contains("server: API SavePlayerAvatar", screen);
                Assert.DoesNotContain("popup:", screen);
                host.Send("tap ImgPlayerAvatar");
                // The camera icon uploads a picture with UploadProfileImage and also closes the
                // popup.
                screen = host.Send("tap CameraIcon");
                Assert.Contains("server: API UploadProfileImage", screen);
                Assert.DoesNotContain("popup:", screen);
            }
        }

        [Fact]
        public void RebuyAndAddOnOffersChargeTheChipsAndAnAddOnBeyondThemIsRefused()
        {
            using (var host = AtTable())
            {
                string screen = Push(host, "alice@mimezo.test", "REBUYADDON", "1", "{\"HeaderText\":\"Rebuy\",\"TotalTime\":30,\"EligibleBalance\":\"2500\",\"RubuyCost\":\"10\",\"ChipsToAdded\":\"1000\",\"TotalRebuys\":\"1\"}");
                Assert.Contains("lblRebuyCostValue Label 10", screen);
                // ImgRebuy2 takes the rebuy twice and sends REBUYBREAK2, and the offer then
                // closes.
                screen = host.Send("tap ImgRebuy2");
                Assert.Contains("server: REBUYBREAK2 alice@mimezo.test", screen);
                Assert.DoesNotContain("ImgRebuy2 SubmitImage", screen);
                // The rebuy took 2 x 10 of Alice's 2500 chips, so an add-on for 2500 is beyond them.
                Push(host, "alice@mimezo.test", "REBUYADDON", "1", "{\"HeaderText\":\"Add on\",\"TotalTime\":30,\"AddOnChips\":\"2000\",\"AddOnAmount\":\"2500\"}");
                // 2500 - 2 x 10 leaves 2480 chips, below the 2500 add-on, so the app refuses it
                // and sends no ADDON.
                screen = host.Send("tap ImgAddOn");
                Assert.Contains("toast: You do not have enough chips for ADD ON.", screen);
                Assert.DoesNotContain("server: ADDON", screen);
                // An add-on of 20 fits and is sent; 2480 - 20 leaves 2460, the balance the next
                // offer carries.
                Push(host, "alice@mimezo.test", "REBUYADDON", "1", "{\"HeaderText\":\"Add on\",\"TotalTime\":30,\"AddOnChips\":\"2000\",\"AddOnAmount\":\"20\"}");
                Assert.Contains("server: ADDON alice@mimezo.test", host.Send("tap ImgAddOn"));
                // The server charges the offer's price: 2 x 1500 is beyond Alice's chips, and its refusal shows.
                Push(host, "alice@mimezo.test", "REBUYADDON", "1", "{\"HeaderText\":\"Rebuy\",\"TotalTime\":30,\"EligibleBalance\":\"2460\",\"RubuyCost\":\"1500\",\"ChipsToAdded\":\"1000\",\"TotalRebuys\":\"2\"}");
                Assert.Contains("toast: Not enough chips for this offer", host.Send("tap ImgRebuy2"));
            }
        }

        [Fact]
        public void ADealOfferTakesTheAnswerAndTheWinnerNoticeShowsThePlace()
        {
            using (var host = AtTable())
            {
                // The two |-separated entries in the deal field give the player list its two rows.
                string screen = Push(host, "alice@mimezo.test", "ICMDEAL", "1", "1]alice@mimezo.test-600|2]Kim-400", "30", "5", "2");
                Assert.Contains("TourneyDealPlayerList ListView 2 rows", screen);
                Assert.Contains("lblReadyToDeal Label Ready to deal : 2", screen);
                // The offer again while it shows: its countdown still takes a second a second.
                Push(host, "alice@mimezo.test", "ICMDEAL", "1", "1]alice@mimezo.test-600|2]Kim-400", "30", "5", "2");
                // After three seconds the label must still begin with 00:2, which a countdown
                // ticking twice per second would already have passed.
                Assert.Contains("lblTimeSpan Label 00:2", host.Send("wait 3000"));
                // Rejecting sends ICMDECLINED and closes the deal list.
                screen = host.Send("tap ImgReject");
                Assert.Contains("server: ICMDECLINED alice@mimezo.test", screen);
                Assert.DoesNotContain("TourneyDealPlayerList", screen);
                // An offer whose time has already run out closes at once.
                Push(host, "alice@mimezo.test", "ICMDEAL", "1", "1]alice@mimezo.test-600|2]Kim-400", "30", "40", "2");
                // This is the same offer with its 5 replaced by 40, past the 30, and the list must
                // be gone within 1.5 seconds.
                Assert.DoesNotContain("TourneyDealPlayerList", host.Send("wait 1500"));
                // The winner notice shows the place and the amount from the message, and Ok closes
                // it.
                screen = Push(host, "alice@mimezo.test", "TOURNEYWINNER", "1", "Sunday Special", "250", "2nd");
                Assert.Contains("You placed 2nd in the tournament and won 250", screen);
                Assert.DoesNotContain("lblMessageHeader", host.Send("tap ImgOk"));
            }
        }
    }
}
