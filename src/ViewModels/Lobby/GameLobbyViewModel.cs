/*
 * Serves the tournament and cash-game lobby pages from the web API. Each fetch posts an anonymous
 * object and deserializes the JSON answer with Newtonsoft; any exception is logged and turns into
 * a null result. The pull-to-refresh commands load nothing themselves. They raise
 * UpdateTournamentLobby or UpdateGameLobby so the page can reload, then clear IsRefreshing. Most
 * other members are bindable flags and image sources that the page sets and reads for its tabs,
 * menus and filters.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MimeZo.ViewModels.Lobby
{
    /// <summary>
    /// The leaderboard kinds; SelectedLeaderBoardType stores the page's choice.
    /// </summary>
    public enum LeaderBoardTypes { FreePlay, Weekly }

    /// <summary>The lobbies' data from the server.</summary>
    public class GameLobbyViewModel : BaseViewModel
    {
        /// <summary>Asks the page to reload its tournament list.</summary>
        public event Action UpdateTournamentLobby;

        bool isBusy, isRefreshing;
        public bool IsBusy { get => isBusy; set => Set(ref isBusy, value); }
        public bool IsRefreshing { get => isRefreshing; set => Set(ref isRefreshing, value); }
        public LeaderBoardTypes SelectedLeaderBoardType { get; set; }

        /// <summary>Pull to refresh: the page reloads its list.</summary>
        public ICommand RefreshCommand => new Command(() =>
        {
            // IsRefreshing is cleared as soon as the handlers return, even if a reload they
            // started is still running. The property getter builds a new Command on each read.
            UpdateTournamentLobby?.Invoke();
            IsRefreshing = false;
        });

        /// <summary>The server's tournaments (the home page keeps the upcoming ones); null when it gives none.</summary>
        public async Task<MTTTables> GetAllTournaments()
        {
            try
            {
                // Set before the call so the page shows a loader. The finally block clears it on
                // every path, including the null return.
                IsBusy = true;
                // The request carries the properties UserEmail and SkinId. A failed call or JSON
                // that does not match MTTTables throws, and the catch below returns null.
                return JsonConvert.DeserializeObject<MTTTables>(await WebServiceCall.GetDataFromAPI("GetAllTournaments",
                    new { App.objMainUserViewModel.UserEmail, SkinId = App.objMainUserViewModel.SkinID }));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel GetAllTournaments " + ex.Message);
                return null;
            }
            finally
            {
                // Runs after both the return of data and the return of null.
                IsBusy = false;
            }
        }

        public async Task<RewardDetails> GetRewardDetails()
        {
            try
            {
                // Unlike GetAllTournaments, this call does not touch IsBusy.
                return JsonConvert.DeserializeObject<RewardDetails>(await WebServiceCall.GetDataFromAPI("GetRewardDetails",
                    new { App.objMainUserViewModel.UserEmail, SkinId = App.objMainUserViewModel.SkinID }));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel GetRewardDetails " + ex.Message);
                return null;
            }
        }

        #region Cash-game lobby (NewGameLobby, PasswordProtectedPanel)

        /// <summary>Raised when the lobby's tables must be loaded again (pull to refresh).</summary>
        public event Action UpdateGameLobby;

        /// <summary>
        /// One image source for each game-type tab and for the filter button, set by the page to
        /// show which one is selected.
        /// </summary>
        string imageAllSource, imageTexasSource, imagePLOSource, imageHILOSource, image5CardsSource, image6CardsSource, image7CardsSource, imageFilterSource;
        public string ImageAllSource { get => imageAllSource; set => Set(ref imageAllSource, value); }
        public string ImageTexasSource { get => imageTexasSource; set => Set(ref imageTexasSource, value); }
        public string ImagePLOSource { get => imagePLOSource; set => Set(ref imagePLOSource, value); }
        public string ImageHILOSource { get => imageHILOSource; set => Set(ref imageHILOSource, value); }
        public string Image5CardsSource { get => image5CardsSource; set => Set(ref image5CardsSource, value); }
        public string Image6CardsSource { get => image6CardsSource; set => Set(ref image6CardsSource, value); }
        public string Image7CardsSource { get => image7CardsSource; set => Set(ref image7CardsSource, value); }
        public string ImageFilterSource { get => imageFilterSource; set => Set(ref imageFilterSource, value); }

        /// <summary>
        /// Plain fields rather than Set-backed properties, so changing them raises no change
        /// notification.
        /// </summary>
        public bool BtnAllSelected, BtnTexasSelected, BtnPLOSelected, BtnHiLoSelected, Btn5CardsSelected, Btn6CardsSelected, Btn7CardsSelected, BtnFilterSelected;

        bool isIPhoneMenuVisible, isMenuVisible, isBGFrameVisible, isFilterVisible, isShowNoDataFoundIcon, isVisibleGestureAnimation;
        public bool IsIPhoneMenuVisible { get => isIPhoneMenuVisible; set => Set(ref isIPhoneMenuVisible, value); }
        public bool IsMenuVisible { get => isMenuVisible; set => Set(ref isMenuVisible, value); }
        public bool IsBGFrameVisible { get => isBGFrameVisible; set => Set(ref isBGFrameVisible, value); }
        public bool IsFilterVisible { get => isFilterVisible; set => Set(ref isFilterVisible, value); }
        public bool IsShowNoDataFoundIcon { get => isShowNoDataFoundIcon; set => Set(ref isShowNoDataFoundIcon, value); }
        public bool IsVisibleGestureAnimation { get => isVisibleGestureAnimation; set => Set(ref isVisibleGestureAnimation, value); }

        /// <summary>The password typed for a protected table.</summary>
        string password = "";
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string Password { get => password; set => Set(ref password, value); }

        /// <summary>
        /// Works like RefreshCommand but raises UpdateGameLobby.
        /// </summary>
        public ICommand FlowListRefreshCommand => new Command(() =>
        {
            UpdateGameLobby?.Invoke();
            IsRefreshing = false;
        });

        /// <summary>The server's ring tables for the lobby's tab and filters; null if it could not be reached.</summary>
        public async Task<RingTables> GetLobbyTables()
        {
            try
            {
                // The static LobbyFilters are read at the moment of the call, and their member
                // names become the request's property names. Unlike the tournament calls, no
                // SkinId is sent.
                string result = await WebServiceCall.GetDataFromAPI("GetRingTables", new
                {
                    App.objMainUserViewModel.UserEmail,
                    LobbyFilters.GameType,
                    LobbyFilters.HideFullTables,
                    LobbyFilters.HideEmptyTables
                });
                return JsonConvert.DeserializeObject<RingTables>(result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-GetLobbyTables " + ex.Message);
                return null;
            }
        }

        #endregion
    }
}
