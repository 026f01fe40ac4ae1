using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>
    /// Values and helpers shared by the whole app.
    /// </summary>
    public static class ModCommon
    {
        // The server's addresses: settings that the platform may change before the app starts.
        public static string BaseURL = "http://localhost:8080";
        public static string SocketHost = "localhost";
        public static int SocketPort = 8081;
        public static string UpdateURL = "http://localhost:8080/download";
        public static string IOSDownloadLink = "http://localhost:8080/download/ios";
        public static bool IsIOSApproved = false;

        public static string CurrentVersion = "1.0";
        public static string CurrentDevice => Device.RuntimePlatform;
        public static string MyIPAddress = "127.0.0.1";

        public static bool IsPlayMoneyUser;
        public static bool IsGameTableOpen;
        /// <summary>The game tables the player has open, by table id, and how many may be open at once.</summary>
        public static System.Collections.Generic.Dictionary<string, Views.GameTables.GameTable> ActiveGameList = new System.Collections.Generic.Dictionary<string, Views.GameTables.GameTable>();
        public static int MaxTableOpenCount = 2;
        public static Views.Lobby.ObjInvokeGameTable ImplemultiTable = new Views.Lobby.ObjInvokeGameTable();
        /// <summary>The hand history lists the hands of this many days back.</summary>
        public static int HHDateInterval = 7;
        /// <summary>The open table's hand in play ("0" or empty: none) and whether the player holds cards in it (1).</summary>
        public static string TableCurrentHandNo = "0";
        public static int IsPlayerHasCards;
        public static uint AnimationTime = 250;
        /// <summary>The running tournaments the player is in, shown by AutoPopupTournament.</summary>
        public static System.Collections.ObjectModel.ObservableCollection<Models.RunningTourney> RunningTourneyList = new System.Collections.ObjectModel.ObservableCollection<Models.RunningTourney>();

        /// <summary>The face-card deck the tables draw, as the theme settings chose it.</summary>
        public static string FaceCardName;
        public static void SetFaceCard() => FaceCardName = SettingsImplementationChanges.CARDDECK;

        public static void TraceLog(string message) => Console.Error.WriteLine(message);

        public static void ConsoleWriteLine(string message) => Console.Error.WriteLine(message);

        static readonly Random random = new Random();

        public static string GetRandomString()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            lock (random)
            {
                return new string(Enumerable.Range(0, 8).Select(i => chars[random.Next(chars.Length)]).ToArray());
            }
        }

        /// <summary>
        /// Drops the app's MessagingCenter subscriptions before it closes.
        /// </summary>
        public static void UnsubscribeMessage()
        {
            MessagingCenter.Unsubscribe<App>(Application.Current, "LoadValuesAfterLogin");
        }

        public static async Task ClosePopupPage()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAllAsync();
            }
        }
    }
}
