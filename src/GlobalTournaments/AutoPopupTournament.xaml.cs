/*
 * Shows the running tournaments held in the shared ModCommon.RunningTourneyList as a tickable list
 * and requests data for each ticked tournament when Join is touched. On appearing, the list itself
 * is bound as the ListView source, so taps change the ticks on the shared items and Join reads
 * them back from that same list. Close, Cancel and Join all leave through ClosePopup, and leaving
 * the page clears the shared list.
 */
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.CommanPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoPopupTournament : PopupPage
    {
        /// <summary>
        /// Public flag; this page only ever sets it back to false, when it disappears.
        /// </summary>
        public bool IsPageOpen = false;
        private CommonPagesViewModel vm = new CommonPagesViewModel();
        
        public AutoPopupTournament()
        {
            InitializeComponent();
         }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                BindRunningTourneyList();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-OnAppearing " + ex.Message.ToString());
            }
        }
          
        public void BindRunningTourneyList()
        {
            try
            {
                // The shared list is assigned directly rather than copied, so ticks set by taps
                // live on the same items that Join filters and OnDisappearing clears.
                ActiveTourneyList.ItemsSource= ModCommon.RunningTourneyList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-BindRunningTourneyList " + ex.Message.ToString());
            }
        }

        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item != null)
                {
                    // Properties are resolved at runtime, so an item without these members throws
                    // and the catch below logs it.
                    dynamic item = e.Item;
                    // The flag and the image name are flipped together, which keeps the shown tick
                    // in step with the checked state.
                    if (item.IsTourneyChecked)
                    {
                        item.IsTourneyChecked = false;
                        item.TournamentCheckBoxImage = "Tourney_TickOff";
                    }
                    else
                    {
                        item.IsTourneyChecked = true;
                        item.TournamentCheckBoxImage = "Tourney_TickOn";
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-Handle_ItemTapped " + ex.Message.ToString());
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

        void OnBtnCancelClick(VisualElement sender, TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        async void OnBtnJoinClick(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // For example, three running tournaments with the first and third ticked give two
                // ids, so two data requests follow.
                List<string> CheckedTourelist = ModCommon.RunningTourneyList.Where(m => m.IsTourneyChecked == true).Select(m => m.TournamentId).ToList();
                if (CheckedTourelist.Count > 0)
                {
                    // The popup is closed and the loading page is requested before any tournament
                    // data is fetched.
                    ClosePopup();
                    MessagingCenter.Send((App)Application.Current, "AddGameLoadingPage");
                    for (int i = 0; i < CheckedTourelist.Count; i++)
                    {
                        vm.GetRunningTourneyData(CheckedTourelist[i].ToString());
                    }
                    
                    // The guard avoids popping from an empty modal stack.
                    if (Navigation.ModalStack.Count > 0)
                        await Navigation.PopModalAsync();
                }
                else
                {
                    CustomToast.ShortMessage("Please select tournament to join!");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnBtnJoinClick " + ex.Message.ToString());
            }
        }
        public void ClosePopup()
        {
            try
            {
                // The page is removed only while it is still on the popup stack, so repeated close
                // paths do not remove it twice.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    PopupNavigation.Instance.RemovePageAsync(this, true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament ClosePopup "+ex.Message.ToString()+ ex.StackTrace);
            }
            
        }
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                IsPageOpen = false;
                // Emptying the shared list means a later popup lists only tournaments added after
                // this one closed.
                ModCommon.RunningTourneyList.Clear();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
