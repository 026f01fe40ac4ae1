/*
 * A popup that asks the user to confirm leaving a tournament. On confirm it sends an unregister
 * command and a credit info request through the shared socket client, raises TournyRegisterCommand
 * so a subscriber can react, then closes itself.
 */
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Tournament;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnregisterTournament : Rg.Plugins.Popup.Pages.PopupPage
    {
        TournamentViewModel vm;
        public bool IsPageOpen = false;
        public event RegisterCommandDelegate TournyRegisterCommand;

        public UnregisterTournament(object tourId)
        {
            // tourId is assigned through dynamic, so its runtime type must convert to TourID's
            // type or the constructor throws.
            vm = new TournamentViewModel(0) { TourID = (dynamic)tourId };
            this.BindingContext = vm;
            InitializeComponent();
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            // Popping only when the stack is non-empty avoids popping with no popup open.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            { 
                PopupNavigation.Instance.PopAsync();
            }
        }
        
        async void OnConfirm(object sender, EventArgs args)
        {
            try
            {
                // Without a SendCommand nothing is sent, the event is not raised and the popup
                // stays open.
                if (App.objMainUserViewModel.objAsyncSocketClient.SendCommand != null)
                {
                    // Fields are tab-separated and the command ends with a newline.
                    string command = string.Format("UNREGISTERPLAYER\t{0}\t{1}\n", vm.TourID, "M");
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(command);
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));

                    TournyRegisterCommand?.Invoke();

                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        await PopupNavigation.Instance.PopAsync();
                    }
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Tournament-OnConfirmButtonnClick " + ex.Message.ToString()); }
        }

        protected override bool OnBackButtonPressed()
        {
            // The back button raises the event too, without unregistering.
            TournyRegisterCommand?.Invoke();

            return false;
        }

        /// <summary>
        /// Called when the Page.Disappearing event occurs.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // This class never sets IsPageOpen to true; it only resets it here.
            IsPageOpen = false;
        }
    }
}
