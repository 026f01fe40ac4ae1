using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo.UtilityClasses;
using MimeZo.LanguageHelpers;


namespace MimeZo.Views.IPhone
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IPhoneMenuOption : ContentView
    {

        /// <summary>
        /// Raised with false once a menu action has been carried out.
        /// </summary>
        public event Views.Menu.GlobalMenunDelegate OnMenuClicked;
        public IPhoneMenuOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both commands and the toast are queued onto the main thread, so the handler returns
        /// before they run.
        /// </summary>
        void OnReloadChipsClick(object sender, EventArgs args)
        {
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    // The refill request is one newline-terminated line of tab-separated fields:
                    // command name, user email and skin ID.
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("REFILLPLAYMONEY" + '\t'
                              + App.objMainUserViewModel.UserEmail + '\t'
                              + App.objMainUserViewModel.SkinID.ToString() + '\n'));

                    // The credit information request is sent after the refill request.
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                    CustomToast.ShortMessage("Chips reload successfully");
                    OnMenuClicked(false);
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneMenuOption OnDashboardClick"+ex.Message.ToString());
            }
        }

        private void OnLogoutClick(object sender, EventArgs args)
        {

            Xamarin.Forms.Device.BeginInvokeOnMainThread(async() =>
            {
                try
                {
                    // The popup is opened in logout mode and awaited before the menu is notified,
                    // so a failed push skips OnMenuClicked and only the trace log records it.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance
                           .PushAsync(new Profile.SwitchAccountPopup("LOGOUT"));
                    OnMenuClicked(false);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error IPhoneMenuOption OnLogoutClick "+ex.Message.ToString());
                }

            });
           
        }
    }
}
