/*
 * Drives the app through a HostSession with text commands (tap, pick, type, back, wait, show) and
 * checks the screen text each command returns, covering the profile page, its settings popups and
 * the feedback form. SignIn and OpenSettings bring a test to the home lobby or to the settings
 * list. ChangePassword and SocketLogin serve the password test. Two tests open a second session on
 * the first one's Home so that what was saved before the first session was disposed is read again.
 * Every check is a substring or regex match on the text Send returns, so each step's output must
 * be taken right after the command that produced it.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace MimeZo.Tests
{
    /// <summary>The profile page (the player's name on the home page opens it) and the popups of its settings.</summary>
    public class ProfileTests
    {
        /// <summary>Signs in and closes the popups (notifications, own tournaments) the home page opens with.</summary>
        internal static void SignIn(HostSession host, string email, string password)
        {
            // Closes up to three popups, one tap each, and stops as soon as the lobby shows; a
            // home page that opens with more than three popups leaves the final assertion failing.
            string screen = host.SignIn(email, password);
            for (int i = 0; i < 3 && !screen.Contains("screen: HomeLobby"); i++)
            {
                screen = host.Send("tap ImgClosePopup");
            }
            Assert.Contains("screen: HomeLobby", screen);
        }

        /// <summary>
        /// Returns the screen after the settings icon is tapped, with the profile modal asserted on
        /// the way, so every caller starts at the settings list.
        /// </summary>
        static string OpenSettings(HostSession host, string email, string password)
        {
            SignIn(host, email, password);
            Assert.Contains("modal: ProfilePage", host.Send("tap lblUsername"));
            return host.Send("tap ProfileSettings.png");
        }

        [Fact]
        public void ProfileShowsThePlayerAndItsSettingsListEachPopup()
        {
            using (var host = new HostSession())
            {
                SignIn(host, "alice@mimezo.test", "alice123");
                string profile = host.Send("tap lblUsername");
                Assert.Contains("server: API GetProfileImage", profile);
                Assert.Contains("lblPlayerName Label alice@mimezo.test", profile);
                Assert.Contains("lblPlayerId Label User ID : 101", profile);
                // The output of both taps is joined, so the mailto may come from either the
                // contact icon or the email label in its popup.
                Assert.Contains("open: mailto:care@cardroom.example", host.Send("tap ProfileContact.png") + host.Send("tap lblPokerEmail"));
                host.Send("tap ImgClosePopup");
                Assert.Contains("popup: SettingPopup", host.Send("tap ProfileSettings.png"));
                // Each entry pairs the label tapped in the settings list with the popup it must
                // open; splitting on the colon separates them.
                foreach (var entry in new[] { "General:GeneralSettingPopupPage", "Sound:SoundSettingPopupPage", "Theme:ThemeSettingPopupPage", "Chat:ChatSettingPopup",
                    "Game:GameSettingPopupPage", "Language:LanguagePopup", "Password:Changepassword", "Mail:BindMailBox", "SwitchUser:SwitchAccountPopup" })
                {
                    Assert.Contains("popup: " + entry.Split(':')[1], host.Send("tap " + entry.Split(':')[0]));
                    // Back from each popup must return to the settings list, or the next entry's
                    // tap would land on a different screen.
                    Assert.Contains("popup: SettingPopup", host.Send("back"));
                }
            }
        }

        [Fact]
        public void GeneralAndThemeSettingsAreSavedKeptAfterARestartAndReset()
        {
            string home;
            using (var host = new HostSession())
            {
                // Home is kept so that the second session can start over the same stored files
                // after this one is disposed.
                home = host.Home;
                OpenSettings(host, "alice@mimezo.test", "alice123");
                host.Send("tap General");
                // Toggling this option and saving is what the reopened General popup must then
                // show as DisableBtn1 with CheckBox2.
                host.Send("tap lblPopuppg");
                Assert.Contains("toast: General settings saved", host.Send("tap lblSaveButton"));
                Assert.Contains("DisableBtn1 Image CheckBox2", host.Send("tap General"));
                host.Send("back");
                host.Send("tap Theme");
                host.Send("pick TableItemList 1");
                host.Send("tap lblSaveButton");
            }
            // Given the first session's Home, this session must show the General and Theme choices
            // saved before the first one closed.
            using (var host = new HostSession(home))
            {
                OpenSettings(host, "alice@mimezo.test", "alice123");
                string general = host.Send("tap General");
                Assert.Contains("DisableBtn1 Image CheckBox2", general);
                Assert.Contains("EnableSponsorBtn Image CheckBox1", general);
                // Reset shows the option as CheckBox1, and reopening General after going back must
                // show that the reset was kept.
                Assert.Contains("DisableBtn Image CheckBox1", host.Send("tap IconReset"));
                Assert.Contains("DisableBtn Image CheckBox1", host.Send("back") + host.Send("tap General"));
                host.Send("back");
                string theme = host.Send("tap Theme");
                // Item 1 is the theme picked before the restart; the whitespace in the pattern
                // lets the two image lines be split by any line break and indentation.
                Assert.Matches(@"item 1:\s+- Image GameTableTheme2\s+- Image SelectedTableTheme", theme);
                // Reset all moves the selection mark from item 1 to item 3.
                Assert.Matches(@"item 3:\s+- Image GameTableTheme4\s+- Image SelectedTableTheme", host.Send("tap IconResetAll"));
            }
        }

        [Fact]
        public void AskingForTheLanguageAtStartShowsTheChoiceBeforeSignInInTheStoredLanguage()
        {
            string home;
            using (var host = new HostSession())
            {
                home = host.Home;
                // The first start has no language prompt, so its later appearance comes from what
                // this session saves.
                Assert.DoesNotContain("LanguagePopup", host.Start);
                OpenSettings(host, "alice@mimezo.test", "alice123");
                host.Send("tap General");
                // The General option toggled and saved here, together with the Hindi choice saved
                // after it, is what the next start is checked against.
                host.Send("tap lblExit");
                host.Send("tap lblSaveButton");
                host.Send("tap Language");
                host.Send("tap HindiBtn");
                host.Send("tap lblSaveButton");
                // Saving a language asks to close the app, and Yes closes it before the second
                // session starts.
                Assert.Contains("app closed", host.Send("tap ImgYes"));
            }
            using (var host = new HostSession(home))
            {
                // The language prompt comes before the login page, and its label is in the stored
                // language, Hindi.
                Assert.Contains("popup: LanguagePopup", host.Start);
                Assert.Contains("LanguageLbl Label भाषा", host.Start);
                // Choosing English at the prompt must put the login page, and the popups after
                // sign-in, in English, as the labels that follow check.
                host.Send("tap EnglishBtn");
                string login = host.Send("tap lblConfirm");
                Assert.Contains("screen: LoginPage", login);
                Assert.Contains("btnLogin Button Login", login);
                Assert.Contains("lblNotifiHeader Label Notifications", host.SignIn("alice@mimezo.test", "alice123"));
                Assert.Contains("lblTournaments Label Tournaments", host.Send("tap ImgClosePopup"));
            }
        }

        [Fact]
        public void SoundChatAndLanguageChoicesAreSavedAndShownOnReopening()
        {
            using (var host = new HostSession())
            {
                OpenSettings(host, "alice@mimezo.test", "alice123");
                host.Send("tap Sound");
                // Picking row 0 marks its mute radio image, and the save then keeps that choice.
                Assert.Contains("RB_MuteImage1 Image RadioBtn1", host.Send("pick SoundList 0"));
                host.Send("tap lblSaveButton");
                // Reopened after the save, the Turn end row must still show RadioBtn1; the
                // trailing \s stops a longer image name such as RadioBtn10 from matching.
                Assert.Matches(@"row 0:\s+- Label Turn end\s+- Image RadioBtn1\s", host.Send("tap Sound"));
                // Reset shows the mute image as RadioBtn2.
                Assert.Contains("RB_MuteImage Image RadioBtn2", host.Send("tap IconReset"));
                host.Send("back");
                host.Send("tap Chat");
                host.Send("tap lblDisableEmo");
                Assert.Contains("toast: Chat settings saved", host.Send("tap lblSaveButton"));
                Assert.Contains("Check Image CheckBox2", host.Send("tap Chat"));
                host.Send("back");
                host.Send("tap Language");
                host.Send("tap HindiBtn");
                // Saving a language first asks for confirmation. The two backs dismiss that prompt
                // and close the language popup without confirming, yet the reopened popup must
                // still show Hindi marked.
                Assert.Contains("popup: ConfirmLanguageSetting", host.Send("tap lblSaveButton"));
                host.Send("back");
                host.Send("back");
                Assert.Contains("HindiBtn1 Image RadioBtn2", host.Send("tap Language"));
            }
        }

        /// <summary>
        /// Signs in over the game server's socket without going through the app. The port is read
        /// from the start screen text, one tab-separated LOGIN line is written, and the first reply
        /// line is returned. If the text has no port, the group is empty and int.Parse throws.
        /// </summary>
        static string SocketLogin(string start, string email, string password)
        {
            int port = int.Parse(Regex.Match(start, @"socket port (\d+)").Groups[1].Value);
            using (var client = new TcpClient("127.0.0.1", port))
            {
                var stream = client.GetStream();
                // AutoFlush sends the line at once; without it the request would stay in the
                // writer's buffer while ReadLine waited for an answer that never comes.
                var writer = new StreamWriter(stream) { AutoFlush = true };
                writer.Write("LOGIN\t" + email + "\t" + password + "\t1.0\n");
                return new StreamReader(stream).ReadLine();
            }
        }

        /// <summary>
        /// Fills all three fields, with the new password used for both the new and the confirm
        /// entry, and returns the screen after Save.
        /// </summary>
        static string ChangePassword(HostSession host, string current, string next)
        {
            host.Send("type EntryCurrentPass " + current);
            host.Send("type EntryNewpass " + next);
            host.Send("type EntryConpass " + next);
            return host.Send("tap lblSaveButton");
        }

        [Fact]
        public void PasswordChangeNeedsTheCurrentPasswordAndTheNewOneSignsIn()
        {
            using (var host = new HostSession())
            {
                OpenSettings(host, "carol@mimezo.test", "carol123");
                host.Send("tap Password");
                // With every field empty the check stays in the app: there is no UpdatePassword
                // call and the popup stays open.
                string empty = host.Send("tap lblSaveButton");
                Assert.DoesNotContain("API UpdatePassword", empty);
                Assert.Contains("popup: Changepassword", empty);
                Assert.Contains("toast: Enter a password", empty);
                host.Send("type EntryCurrentPass carol123");
                Assert.Contains("toast: Enter a password", host.Send("tap lblSaveButton"));
                // "abc" has 3 characters, one short of the 4 the toast names, so it is refused
                // before any server call.
                string tooShort = ChangePassword(host, "carol123", "abc");
                Assert.DoesNotContain("API UpdatePassword", tooShort);
                Assert.Contains("toast: The password needs at least 4 characters.", tooShort);
                string noCurrent = ChangePassword(host, "", "carolNew1");
                Assert.DoesNotContain("API UpdatePassword", noCurrent);
                Assert.Contains("toast: Enter a password", noCurrent);
                // A wrong current password passes the local checks and reaches the server, whose
                // refusal keeps the popup open with the entries still masked.
                string wrong = ChangePassword(host, "nope", "carolNew1");
                Assert.Contains("server: API UpdatePassword", wrong);
                Assert.Contains("popup: Changepassword", wrong);
                Assert.Contains("toast: The current password is wrong.", wrong);
                Assert.Contains("EntryNewpass NativeEntry ****", wrong);
                Assert.Contains("popup: SettingPopup", ChangePassword(host, "carol123", "carolNew1"));
                // No file under the session's Home may hold the new password as plain text.
                Assert.DoesNotContain("carolNew1", string.Concat(Directory.GetFiles(host.Home).Select(File.ReadAllText)));
                // A lost connection signs the player in again, with the new password.
                host.Post("/admin/drop", new { UserEmail = "carol@mimezo.test" });
                // The 500 ms wait catches the dropped state; by the end of the 3000 ms wait the
                // app must have reconnected.
                Assert.Contains("lblNoInternet", host.Send("wait 500"));
                Assert.DoesNotContain("lblNoInternet", host.Send("wait 3000"));
                // Raw socket logins show that the server itself now refuses the old password and
                // accepts the new one.
                Assert.StartsWith("LOGIN\tFAIL", SocketLogin(host.Start, "carol@mimezo.test", "carol123"));
                Assert.StartsWith("LOGIN\tSUCCESS", SocketLogin(host.Start, "carol@mimezo.test", "carolNew1"));
            }
        }

        [Fact]
        public void MailIsBoundOnlyWithTheCodeTheServerSent()
        {
            using (var host = new HostSession())
            {
                OpenSettings(host, "dave@mimezo.test", "dave123");
                host.Send("tap Mail");
                host.Send("type EmailAddress dave.home@mimezo.test");
                string sent = host.Send("tap Btn_SendEmailOTP");
                // The code is read from the server's MAIL line in the screen text; the unescaped
                // dots in the pattern match any character.
                string code = Regex.Match(sent, @"server: MAIL dave.home@mimezo.test code (\d+)").Groups[1].Value;
                // A code other than the sent one is typed first and must be refused.
                host.Send("type EmailOTP 000000");
                Assert.Contains("toast: The verification code is wrong.", host.Send("tap lblSaveButton"));
                host.Send("type EmailOTP " + code);
                string bound = host.Send("tap lblSaveButton");
                Assert.Contains("toast: Email verified successfully.", bound);
                Assert.Contains("MessageLbl Label Email Verified!!", bound);
                host.Send("back");
                host.Send("back");
                // After binding, the profile's player name shows the newly bound address.
                Assert.Contains("lblPlayerName Label dave.home@mimezo.test", host.Send("show"));
            }
        }

        [Fact]
        public void FeedbackSentFromTheMenuIsListedWithItsMessage()
        {
            using (var host = new HostSession())
            {
                SignIn(host, "alice@mimezo.test", "alice123");
                host.Send("pick tab 3");
                host.Send("tap Feedback");
                // Sending with no type picked and no text makes no SendFeedback call.
                Assert.DoesNotContain("API SendFeedback", host.Send("tap lblSendButton"));
                host.Send("pick FeedbackTypePicker 1");
                host.Send("type txtFeedback The table froze");
                Assert.Contains("toast: Feedback sent successfully!!!", host.Send("tap lblSendButton"));
                string list = host.Send("tap lblMyFeedback");
                Assert.Contains("FeedBackListView ListView 1 rows", list);
                // Picker index 1 is the Problem type, and the listed row shows it as its label.
                Assert.Contains("- Label Problem", list);
                Assert.Contains("- Label The table froze", host.Send("pick FeedBackListView 0"));
            }
        }
    }
}
