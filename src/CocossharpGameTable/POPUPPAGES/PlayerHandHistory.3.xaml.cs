using DLToolkit.Forms.Controls;
using Newtonsoft.Json;
using MimeZo.Tab;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage
    {
        private async Task LoadHandHistory()
        {
            try
            {
                if (objHandHistoryList.Count > 0)
                {
                    lblNoHandsPlayed.IsVisible = false;
                    lblHandNumber.IsVisible = true;
                    lblHandBlinds.IsVisible = true;
                    // The tournament id label is shown only for tournament games.
                    if (IsTourney)
                        lblTourId.IsVisible = true;

                    vm.HHCurentHandBlinds = Blinds;
                    vm.HHTourId = TourneyId;
                    HandHistoryListview.ItemsSource = objHandHistoryList;
                    // The first list item's hand number picks which hand's details open; a
                    // non-numeric or out-of-range value throws, so only the log records it.
                    int x = Convert.ToInt32(objHandHistoryList[0].HandNumber);
                    OnHandTap(x);
                }
                else
                {
                    LastHandDetails.IsVisible = false;
                    HandHistoryListGrid.IsVisible = false;
                    lblNoHandsPlayed.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the popup keeps whatever visibility
                // changes were already made.
                ModCommon.TraceLog($"Hand History LoadHandHistory() {ex.Message} {ex.StackTrace}");

            }
        }
      
        
    }
}
