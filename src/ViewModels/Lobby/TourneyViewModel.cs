/*
 * Fills the tournament lobby: RePopulateTourney fetches every tournament from the web API, keeps
 * those of the chosen game type whose status passes the filter, and replaces Items.
 * TourneyServiceCalls adds an extension on Page that sends a CallService request.
 * HomePageViewModel holds a single shared selected day.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.Views.Menu;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MimeZo.ViewModels.Lobby
{
    /// <summary>The tournament lobby: the server's tournaments of the chosen game type ("ALL", "TEXAS", "OMAHA")
    /// that pass the filter.</summary>
    public class TourneyViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as an empty collection so the list has something to bind to before the first
        /// load.
        /// </summary>
        ObservableCollection<TourneyClass> items = new ObservableCollection<TourneyClass>();
        bool isRefreshing, isBusy, isVisibleGestureAnimation, isShowNoDataFoundIcon;
        public ObservableCollection<TourneyClass> Items { get => items; set => Set(ref items, value); }
        public bool IsRefreshing { get => isRefreshing; set => Set(ref isRefreshing, value); }
        public bool IsBusy { get => isBusy; set => Set(ref isBusy, value); }
        public bool IsVisibleGestureAnimation { get => isVisibleGestureAnimation; set => Set(ref isVisibleGestureAnimation, value); }
        public bool IsShowNoDataFoundIcon { get => isShowNoDataFoundIcon; set => Set(ref isShowNoDataFoundIcon, value); }
        /// <summary>
        /// A pull reloads with the game type held in AnimationCLS.Tourneystatus at that moment.
        /// </summary>
        public ICommand RefreshCommand => new Command(() => RePopulateTourney(AnimationCLS.Tourneystatus));

        /// <summary>
        /// async void, so callers cannot await it; all failures are caught inside.
        /// </summary>
        public async void RePopulateTourney(string GameType)
        {
            try
            {
                IsBusy = true;
                // Only UserEmail is sent here, unlike GameLobbyViewModel's call, which adds
                // SkinId.
                string answer = await WebServiceCall.GetDataFromAPI("GetAllTournaments", new { App.objMainUserViewModel.UserEmail });
                var tables = JsonConvert.DeserializeObject<MTTTables>(answer);
                // "ALL" matches any game type, and an empty TourneyFilters.Status matches any
                // status. For example, "TEXAS" with status "" keeps every Texas tournament.
                // Assigning a new collection raises Items' change notification.
                Items = new ObservableCollection<TourneyClass>(tables.MTTGameTables.Where(t =>
                    (GameType == "ALL" || t.GameType == GameType) && (TourneyFilters.Status == "" || t.Status == TourneyFilters.Status)));
                IsShowNoDataFoundIcon = Items.Count == 0;
            }
            catch (Exception ex)
            {
                // On failure, including a null answer, Items keeps its previous contents.
                ModCommon.TraceLog("Error TourneyViewModel RePopulateTourney " + ex.Message);
            }
            // Runs after both paths and stops both the loader and the pull spinner.
            IsBusy = IsRefreshing = false;
        }
    }

    public static class TourneyServiceCalls
    {
        /// <summary>Sends a CallService request (a tournament and its price) to the server's web API.</summary>
        public static async Task<CallServiceResult> CallServicegoService(this Page page, string param)
        {
            // param must be JSON text. It is parsed into an untyped object and sent as the request
            // body. Exceptions are not caught here and reach the caller.
            return JsonConvert.DeserializeObject<CallServiceResult>(await WebServiceCall.GetDataFromAPI("CallService", JsonConvert.DeserializeObject(param)));
        }
    }

    /// <summary>The day the tournament lists show (0: from today).</summary>
    public class HomePageViewModel
    {
        /// <summary>
        /// One instance for the whole app; SelectedDay changes only through DaySel.
        /// </summary>
        public static readonly HomePageViewModel SharedInstance = new HomePageViewModel();
        public int SelectedDay { get; private set; }

        public void DaySel(int Day)
        {
            SelectedDay = Day;
        }
    }
}
