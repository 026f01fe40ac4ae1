/*
 * Backs the game table's popups with bindable properties held in one dictionary keyed by property
 * name, so each property needs only Get and Set instead of its own field. The three table
 * properties wrap static fields shared by every instance: whatever the table writes is what any
 * popup's instance reads. GetProfileDataOnTable fetches another player's career figures and copies
 * them into the bound properties.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MimeZo.ViewModels.GameTables
{
    /// <summary>The binding context of the game table's popups.</summary>
    public class GameTablePopupViewModel : BaseViewModel
    {
        /// <summary>
        /// The key is the caller's property name. A property never set gives default(T), e.g. null
        /// for strings, false for IsShowLoader and 0 for Career_VIPI.
        /// </summary>
        T Get<T>([CallerMemberName] string name = null) => values.TryGetValue(name, out var v) ? (T)v : default;

        /// <summary>
        /// Hides BaseViewModel's Set through a different signature. It stores the boxed value and
        /// notifies without comparing, so assigning the same value again still raises
        /// PropertyChanged.
        /// </summary>
        void Set(object value, [CallerMemberName] string name = null)
        {
            values[name] = value;
            OnPropertyChanged(name);
        }

        /// <summary>
        /// Holds only the properties that have been set; an absent key means the type's default.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        // The open table's game, kind and limit: the table sets them, every popup reads them.
        static string tableGameId = "", tableGameType = "", tableBetType = "";
        /// <summary>
        /// These setters raise no PropertyChanged. Because the fields are static, every instance
        /// sees the same game, kind and limit at once.
        /// </summary>
        public string TableGameId { get => tableGameId; set => tableGameId = value; }
        public string TableGameType { get => tableGameType; set => tableGameType = value; }
        public string TableBetType { get => tableBetType; set => tableBetType = value; }

        // Hand history
        public string HHCurentHandNo { get => Get<string>(); set => Set(value); }
        public string HHCurentHandStartDate { get => Get<string>(); set => Set(value); }
        public string HHCurentHandBlinds { get => Get<string>(); set => Set(value); }
        public string HHTourId { get => Get<string>(); set => Set(value); }

        // Another player's profile and notes
        public string FNoteColor { get => Get<string>(); set => Set(value); }
        public string SNoteColor { get => Get<string>(); set => Set(value); }
        public string TNoteColor { get => Get<string>(); set => Set(value); }
        public string FourNoteColor { get => Get<string>(); set => Set(value); }
        public string FifthNoteColor { get => Get<string>(); set => Set(value); }
        public string SixNoteColor { get => Get<string>(); set => Set(value); }
        public string TagText { get => Get<string>(); set => Set(value); }
        public string lblUserName { get => Get<string>(); set => Set(value); }
        public string lblUserId { get => Get<string>(); set => Set(value); }
        public string PlayerImageURL { get => Get<string>(); set => Set(value); }
        public string NoteColorCode { get => Get<string>(); set => Set(value); }
        public Color PlayerCodeColor { get => Get<Color>(); set => Set(value); }
        public bool IsPlayerMute { get => Get<bool>(); set => Set(value); }
        public double Career_VIPI { get => Get<double>(); set => Set(value); }
        public string Career_TotalHands { get => Get<string>(); set => Set(value); }
        public string Career_TotalGames { get => Get<string>(); set => Set(value); }

        // Hand replayer's filter
        public string V_StartDate { get => Get<string>(); set => Set(value); }
        public string V_EndDate { get => Get<string>(); set => Set(value); }
        public bool EnableVisualizerFilters { get => Get<bool>(); set => Set(value); }
        public string SelectedGameName { get => Get<string>(); set => Set(value); }
        public string MyWonHandImageSource { get => Get<string>(); set => Set(value); }
        public string MyLostHandImageSource { get => Get<string>(); set => Set(value); }
        public string AllHandsImageSource { get => Get<string>(); set => Set(value); }
        public bool IsShowLoader { get => Get<bool>(); set => Set(value); }

        /// <summary>Another player's career figures from the server, shown in the profile.</summary>
        public async Task<ProfileDataOnTable> GetProfileDataOnTable(string userId)
        {
            // Stays null when the request or the parsing fails, and that null is what callers
            // receive.
            ProfileDataOnTable data = null;
            try
            {
                // An answer of the JSON text "null" leaves data null, so the next line throws and
                // the catch below handles it. The career properties then keep their earlier
                // values.
                data = JsonConvert.DeserializeObject<ProfileDataOnTable>(await WebServiceCall.GetDataFromAPI("GetProfileDataOnTable", new { UserId = userId }));
                // Each career value is assigned separately and raises its own PropertyChanged.
                Career_VIPI = data.VPIP;
                Career_TotalHands = data.TotalHands;
                Career_TotalGames = data.TotalGames;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTablePopupViewModel-GetProfileDataOnTable " + ex.Message);
            }
            return data;
        }
    }
}
