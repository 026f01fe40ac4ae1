/*
 * Holds the signed-in player and owns the single socket to the game server. Login connects if
 * needed, sends LOGIN and awaits a TaskCompletionSource that OnServerMessage completes when the
 * LOGIN reply arrives. SendLogout waits the same way for LOGOUTOK, for at most three seconds.
 * OnServerMessage handles the messages that concern the whole account, such as credits, lobby
 * counts, kicks, admin text and starting tournaments. If the connection drops, any pending waits
 * end, and if the player was signed in, a blocking notice stays up while sign-in is retried every
 * two seconds with the stored email and password.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using MimeZo.UtilityClasses;
using MimeZo.Models;
using MimeZo.Views.CommanPages;
using MimeZo.Views.GlobalTournaments;
using MimeZo.WebCall;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MimeZo.ViewModels
{
    /// <summary>
    /// The signed-in player: the values the server gives at sign-in and in CREDITINFO, and the
    /// socket to the game server.
    /// </summary>
    public class MainUserViewModel : BaseViewModel
    {
        /// <summary>Raised with the text of each message the server's administrator sends.</summary>
        public event Action<string> DisplayAdminMessages;

        /// <summary>
        /// Public because other view models, such as GameTableViewModel, take their connection from
        /// here.
        /// </summary>
        public AsyncSocketClient objAsyncSocketClient = new AsyncSocketClient();
        /// <summary>
        /// Recreated by each Login before the LOGIN line is sent, so a reply that comes back at
        /// once still has a task to complete.
        /// </summary>
        TaskCompletionSource<string[]> loginReply;
        TaskCompletionSource<bool> logoutReply;
        /// <summary>
        /// One instance reused for every RUNNINGTOURNEY. Its IsPageOpen flag keeps it from being
        /// pushed twice.
        /// </summary>
        readonly AutoPopupTournament objAutoPopupTournament = new AutoPopupTournament();
        /// <summary>
        /// Non-null while the reconnect loop runs, which stops a second loss from starting another
        /// loop.
        /// </summary>
        PopupPage objNoInternetPopup;

        string userEmail = "";
        public string UserEmail { get => userEmail; set => Set(ref userEmail, value); }
        /// <summary>
        /// Kept so the reconnect loop can sign in again without asking the player.
        /// </summary>
        public string Password { get; set; } = "";
        public int UserId { get; set; }
        public int SkinID { get; set; }
        public bool IsEmailVerified { get; set; }
        public bool IsDirectLogin { get; set; }
        public bool isBackBtnVisible { get; set; }

        double playerChip, playerTourneyChips, vipChips;
        /// <summary>
        /// Also raises the change for PlayerChipDisplay, which has no setter of its own. With
        /// "0.##", 1250.5 shows as "1250.5", 3 as "3" and 2.456 as "2.46".
        /// </summary>
        public double PlayerChip { get => playerChip; set { Set(ref playerChip, value); OnPropertyChanged(nameof(PlayerChipDisplay)); } }
        public double PlayerTourneyChips { get => playerTourneyChips; set => Set(ref playerTourneyChips, value); }
        public double VIPChips { get => vipChips; set => Set(ref vipChips, value); }
        /// <summary>The chips as shown beside a price.</summary>
        public string PlayerChipDisplay => PlayerChip.ToString("0.##", CultureInfo.InvariantCulture);

        // The home page's values after sign-in: the VIP level (web API), the lobby's counts and jackpot (LOBBYINFO).
        string vipLevel;
        public string VIPLevel { get => vipLevel; set => Set(ref vipLevel, value); }
        double badBeatJackPot;
        public double BadBeatJackPot { get => badBeatJackPot; set => Set(ref badBeatJackPot, value); }
        int playerCount, tableCount;
        public int PlayerCount { get => playerCount; set => Set(ref playerCount, value); }
        public int TableCount { get => tableCount; set => Set(ref tableCount, value); }

        public MainUserViewModel()
        {
            objAsyncSocketClient.MessageReceived += OnServerMessage;
            objAsyncSocketClient.ConnectionLost += OnConnectionLost;
            // Runs LoadValuesAfterLogin whenever an App sends "LoadValuesAfterLogin".
            MessagingCenter.Subscribe<App>(this, "LoadValuesAfterLogin", sender => LoadValuesAfterLogin());
        }

        async void LoadValuesAfterLogin()
        {
            try
            {
                // The answer arrives later as LOBBYINFO and sets the counts in OnServerMessage.
                // Nothing is sent when SendCommand is null.
                objAsyncSocketClient.SendCommand?.Execute("LOBBYINFO\n");
                // Comparing with false means a missing location service (null) skips the GPS
                // popup, just as an enabled one does.
                if (DependencyService.Get<ILocationService>()?.IsLocationServiceEnabled() == false)
                {
                    await PopupNavigation.Instance.PushAsync(new GPSPopup(), true);
                }
                VIPLevel = (string)JObject.Parse(await WebServiceCall.GetDataFromAPI("GetUserDetails", new { UserEmail }))["VIPLevel"];
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel LoadValuesAfterLogin " + ex.Message);
            }
        }

        string profileImageSource;
        public string ProfileImageSource { get => profileImageSource; set => Set(ref profileImageSource, value); }

        /// <summary>
        /// Connects to the game server and signs in. Returns null when the server accepts, else
        /// the reason it gives.
        /// </summary>
        public async Task<string> Login(string email, string password)
        {
            try
            {
                // An existing connection is reused, which is the case in the reconnect loop.
                if (!objAsyncSocketClient.IsConnected)
                {
                    await objAsyncSocketClient.ConnectAsync(ModCommon.SocketHost, ModCommon.SocketPort);
                }
                loginReply = new TaskCompletionSource<string[]>();
                // The LOGIN line has the email, password and app version, separated by tabs and
                // ended by a newline.
                objAsyncSocketClient.SendCommand.Execute(string.Format("LOGIN\t{0}\t{1}\t{2}\n", email, password, ModCommon.CurrentVersion));
                // Completes only when OnServerMessage receives LOGIN or OnConnectionLost supplies
                // a FAIL reply.
                string[] reply = await loginReply.Task;
                if (reply[1] != "SUCCESS")
                {
                    // On failure the reason comes from field 2 if present, otherwise a generic
                    // text.
                    return reply.Length > 2 ? reply[2] : "Login failed";
                }
                // Success layout: 2 is the user id, 3 the email, 4 the skin, 5 the play-money flag
                // ("1"), 6 to 8 the three chip balances, and 9 the email-verified flag ("1").
                UserId = Convert.ToInt32(reply[2]);
                UserEmail = reply[3];
                Password = password;
                SkinID = Convert.ToInt32(reply[4]);
                ModCommon.IsPlayMoneyUser = reply[5] == "1";
                SetCredit(reply[6], reply[7], reply[8]);
                IsEmailVerified = reply[9] == "1";
                return null;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel Login " + ex.Message);
                // Every exception, including a failed connect or a short reply, returns this
                // non-null text, so the reconnect loop keeps trying.
                return "Could not connect to server!!";
            }
        }

        /// <summary>
        /// Parses with the invariant culture, so "1234.5" reads as 1234.5 on every device. Bad text
        /// throws FormatException.
        /// </summary>
        void SetCredit(string chips, string tourneyChips, string vip)
        {
            PlayerChip = double.Parse(chips, CultureInfo.InvariantCulture);
            PlayerTourneyChips = double.Parse(tourneyChips, CultureInfo.InvariantCulture);
            VIPChips = double.Parse(vip, CultureInfo.InvariantCulture);
        }

        void OnServerMessage(string[] fields)
        {
            try
            {
                switch (fields[0])
                {
                    case "LOGIN":
                        // TrySetResult ignores a reply that arrives after the task has already
                        // completed.
                        loginReply?.TrySetResult(fields);
                        break;
                    case "LOGOUTOK":
                        logoutReply?.TrySetResult(true);
                        break;
                    case "CREDITINFO":
                        SetCredit(fields[1], fields[2], fields[3]);
                        break;
                    case "LOGOUT":
                    case "KICKED":
                        // The server-initiated LOGOUT, unlike LOGOUTOK, shows a popup named by the
                        // message type, as KICKED does. The push is not awaited.
                        PopupNavigation.Instance.PushAsync(new LogoutPopup(fields[0]), true);
                        break;
                    case "UPDATE":
                    case "MAINTANANCE":
                        PopupNavigation.Instance.PushAsync(new UpdateAppVersion(fields[0]), true);
                        break;
                    case "LOBBYINFO":
                        // Field 1 is the player count, field 2 the table count and field 3 the
                        // jackpot.
                        PlayerCount = Convert.ToInt32(fields[1]);
                        TableCount = Convert.ToInt32(fields[2]);
                        BadBeatJackPot = double.Parse(fields[3], CultureInfo.InvariantCulture);
                        break;
                    case "ADMINMSG":
                        DisplayAdminMessages?.Invoke(fields[1]);
                        break;
                    case "REGISTERPLAYER":
                    case "UNREGISTERPLAYER":
                        // fields[3] carries the server's text for the registration change.
                        CustomToast.ShortMessage(fields[3]);
                        break;
                    case "RUNNINGTOURNEY":
                        // The game type is prefixed to form an icon name, so "TEXAS" becomes
                        // "Icon_TEXAS". While the popup is open, further tournaments are only
                        // added to the list.
                        ModCommon.RunningTourneyList.Add(new RunningTourney { TournamentId = fields[1], TournamentName = fields[2], TournamentGameType = "Icon_" + fields[3] });
                        if (!objAutoPopupTournament.IsPageOpen)
                        {
                            objAutoPopupTournament.IsPageOpen = true;
                            PopupNavigation.Instance.PushAsync(objAutoPopupTournament, true);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The whole message is logged with the error.
                ModCommon.TraceLog("Error MainUserViewModel OnServerMessage " + string.Join(" ", fields) + " " + ex.Message);
            }
        }

        async void OnConnectionLost()
        {
            // Ends a pending Login with a failure reply, so it returns this text instead of
            // waiting forever.
            loginReply?.TrySetResult(new[] { "LOGIN", "FAIL", "Could not connect to server!!" });
            // Ends SendLogout's wait early with false.
            logoutReply?.TrySetResult(false);
            // Lost after sign-in: the waiting notice stays while the app connects and signs the player in again.
            if (UserId != 0 && objNoInternetPopup == null)
            {
                objNoInternetPopup = new NoInternetPopup();
                await PopupNavigation.Instance.PushAsync(objNoInternetPopup);
                // Waits two seconds before each attempt and stops once Login returns null.
                do
                {
                    await Task.Delay(2000);
                }
                while (await Login(UserEmail, Password) != null);
                // Not awaited. Clearing the field lets a later loss show the notice again.
                PopupNavigation.Instance.RemovePageAsync(objNoInternetPopup);
                objNoInternetPopup = null;
            }
        }

        /// <summary>The no-internet notice: neither back nor a tap beside it closes it.</summary>
        class NoInternetPopup : PopupPage
        {
            public NoInternetPopup()
            {
                Content = new NoInternetView();
                CloseWhenBackgroundIsClicked = false;
            }

            /// <summary>
            /// Returning true consumes the back button, so the popup stays.
            /// </summary>
            protected override bool OnBackButtonPressed() => true;
        }

        /// <summary>Tells the server the player leaves, and waits for its answer.</summary>
        public async Task SendLogout()
        {
            // With no SendCommand there is no connection, so it returns at once.
            if (objAsyncSocketClient.SendCommand == null)
            {
                return;
            }
            logoutReply = new TaskCompletionSource<bool>();
            objAsyncSocketClient.SendCommand.Execute("LOGOUT\n");
            // Ends on LOGOUTOK or after 3000 ms, whichever comes first. The outcome is not
            // checked, so the method returns either way.
            await Task.WhenAny(logoutReply.Task, Task.Delay(3000));
        }

        public void CloseSocketConnection()
        {
            objAsyncSocketClient.Close();
        }
    }
}
