/*
 * A popup that collects filters, sends them to the GetVisualizerHands web call and lists the
 * returned hands. One calendar serves both dates, with IsPickingEndDate saying which field the
 * next picked date fills, and the calendar and game list hide each other so only one shows.
 * HandFilter holds ALL, WON or LOST and drives both the three toggle images and the two flags
 * sent. During a search the filters are disabled and the loader shows until the call ends,
 * whatever its outcome.
 */
using System;
using System.Collections.Generic;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.GameTables;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamForms.Controls;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// The hand replayer's filter: a date range picked on the calendar, a game, won, lost or all hands;
    /// Search lists the player's hands that match, and a tapped hand opens with its rounds.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectHandForVisualizer : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Used with the invariant culture, so month abbreviations stay English whatever the device
        /// language and the dates always take one fixed form.
        /// </summary>
        const string DateFormat = "dd/MMM/yyyy";
        private GameTablePopupViewModel vm = new GameTablePopupViewModel();
        private bool IsPickingEndDate;
        /// <summary>
        /// Sent as GameId in the search; set only when a game is picked from the list.
        /// </summary>
        private int SelectedGameId;
        private string HandFilter = "ALL";

        private sealed partial class HandRowTemplate
        {
            internal SelectHandForVisualizer root;
            internal object[] parentValues;
        }

        public SelectHandForVisualizer()
        {
            // The range opens HHDateInterval days back: with 7 it starts seven days before today
            // and ends today.
            vm.V_StartDate = DateTime.Now.AddDays(-ModCommon.HHDateInterval).ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture);
            vm.V_EndDate = DateTime.Now.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture);
            vm.SelectedGameName = Menu.GameTypeList.GameTypes[0].Name;
            vm.EnableVisualizerFilters = true;
            BindingContext = vm;
            InitializeComponent();
            // Set after InitializeComponent, so this row template replaces any the markup gave;
            // each row is built by the HandRowTemplate instance's LoadDataTemplate.
            HandDetailList.ItemTemplate = new DataTemplate(new HandRowTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate);
            // The field already holds ALL; the call is needed to set the three toggle images.
            SetHandFilter("ALL");
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            // PopAsync removes whichever popup is on top; the count check avoids popping an empty
            // stack.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync(true);
        }

        void OnShowCalendar(object sender, EventArgs args) => ShowCalendar(false);

        void OnShowCalendarForEndDate(object sender, EventArgs args) => ShowCalendar(true);

        void ShowCalendar(bool endDate)
        {
            IsPickingEndDate = endDate;
            ObjGameTypeList.IsVisible = false;
            CalendarCtrl.IsVisible = true;
        }

        void StartDate_DateClicked(object sender, DateTimeEventArgs e)
        {
            string date = e.DateTime.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture);
            if (IsPickingEndDate)
                vm.V_EndDate = date;
            else
                vm.V_StartDate = date;
            CalendarCtrl.IsVisible = false;
        }

        void OnShowGameTypeList(object sender, EventArgs args)
        {
            CalendarCtrl.IsVisible = false;
            // A second tap on the game button hides the list again.
            ObjGameTypeList.IsVisible = !ObjGameTypeList.IsVisible;
        }

        void ObjGameTypeList_OnSelectGameType(string gameName, int gameId)
        {
            vm.SelectedGameName = gameName;
            SelectedGameId = gameId;
            ObjGameTypeList.IsVisible = false;
        }

        void OnWonHandsTap(object sender, EventArgs args) => SetHandFilter("WON");

        void OnLostHandsTap(object sender, EventArgs args) => SetHandFilter("LOST");

        void OnAllHandsTap(object sender, EventArgs args) => SetHandFilter("ALL");

        void SetHandFilter(string filter)
        {
            HandFilter = filter;
            // Exactly one toggle shows its On image: for LOST, won and all are Off and lost is On.
            vm.MyWonHandImageSource = filter == "WON" ? "VisualizerWonOn" : "VisualizerWonOff";
            vm.MyLostHandImageSource = filter == "LOST" ? "VisualizerLostOn" : "VisualizerLostOff";
            vm.AllHandsImageSource = filter == "ALL" ? "VisualizerAllOn" : "VisualizerAllOff";
        }

        async void OnSearch_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            vm.IsShowLoader = true;
            // Disabling the filters stops a second search from starting while this one runs.
            vm.EnableVisualizerFilters = false;
            try
            {
                // The times widen the dates to whole days, from the start day's first second to
                // the end day's last; ALL sends both hand flags false.
                string result = await WebServiceCall.GetDataFromAPI("GetVisualizerHands", new
                {
                    App.objMainUserViewModel.UserEmail,
                    StartDate = vm.V_StartDate + " 00:00:00",
                    EndDate = vm.V_EndDate + " 23:59:59",
                    GameId = SelectedGameId,
                    IsWinningHand = HandFilter == "WON",
                    IsLosingHand = HandFilter == "LOST"
                });
                var hands = JsonConvert.DeserializeObject<List<VisualizerHand>>(result);
                HandDetailList.ItemsSource = hands;
                // If the response parses to null, the list is cleared and Count throws, which ends
                // in the log with no toast.
                if (hands.Count == 0)
                    CustomToast.ShortMessage("No hands found for these filters.");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SelectHandForVisualizer-OnSearch_TouchCompleted " + ex.Message);
            }
            // These run after the catch, so the loader hides and the filters return even when the
            // call or parsing fails.
            vm.IsShowLoader = false;
            vm.EnableVisualizerFilters = true;
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var hand = (VisualizerHand)e.Item;
                var handHistory = new PlayerHandHistory { HandGameId = hand.GameId };
                // The history popup gets a single row for the tapped hand, with the hand's winner
                // as its player name, and opens above this popup.
                handHistory.objHandHistoryList.Add(new HandHistoryRow { HandNumber = hand.HandID, GameId = hand.GameId, PlayerName = hand.WinnerName });
                await PopupNavigation.Instance.PushAsync(handHistory, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SelectHandForVisualizer-Handle_ItemTapped " + ex.Message);
            }
        }

        /// <summary>A hand's row comes into view: it needs nothing more than its bindings.</summary>
        void Cell_OnAppearing(object sender, EventArgs e)
        {
        }
    }
}
