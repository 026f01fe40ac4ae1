/*
 * Shows a confirmation popup for switching user or logging out, with its prompt chosen from the
 * string given to the constructor. Yes sends a logout, unsubscribes messages and closes the socket
 * connection, then asks a platform service to close the application. No and the close control pop
 * the top popup only when the popup stack is not empty. On disappearing, the page clears its
 * content and resets IsPageOpen.
 */
using System;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using TouchEffect;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchAccountPopup : PopupPage
    {
        string message;
        public bool IsPageOpen = false;

        public SwitchAccountPopup(dynamic TempObj)
        {
            // The dynamic argument is converted to string at runtime, so a non-string argument
            // throws here; any value other than "SETTINGS" or "LOGOUT" leaves AlertMessage with
            // its XAML text.
            message = TempObj;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (message == "SETTINGS")
            {
                AlertMessage.Text = "Do you really want to switch user?";
            }
            else if (message == "LOGOUT")
            {
                AlertMessage.Text = "Do you really want to Logout?";
            }
        }

        async void OnBtnYes(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                DisableButton(true);

                // A failure in logout, unsubscribing or closing the socket is only logged, so the
                // application still closes afterwards.
                try
                {
                    await App.objMainUserViewModel.SendLogout();
                    
                    UtilityClasses.ModCommon.UnsubscribeMessage();
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                catch (Exception ex)
                {
                    UtilityClasses.ModCommon.TraceLog("ERROR SwitchAccountPopup OnBtnYes MESSAGE : " + ex.Message + " ,STACK TRACE : " + ex.StackTrace);
                }

                // Closing runs on the main thread; if no platform service is registered, the null
                // check skips it and the popup stays open.
                Device.BeginInvokeOnMainThread(() =>
                {
                    var closeApplicationService = DependencyService.Get<Models.ICloseApplication>();
                    closeApplicationService?.closeApplication();
                });

                DisableButton(false);
            }
            catch (Exception)
            {
            }
        }

        void OnBtnNo(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // PopAsync is not awaited, so an exception it raises after its first await escapes
                // this try.
                if(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {
            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {
            }
        }

        //V Imp to call every Time to Disable Button
        public void DisableButton(bool IsDisable)
        {
            if (IsDisable)
            {
                ImgYes.IsEnabled = false;
            }
            else
            {
                ImgYes.IsEnabled = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Content is dropped each time the page disappears, so showing this same instance
            // again would display no controls.
            Content = null;

            this.IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
