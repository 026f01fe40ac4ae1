/*
 * Confirmation popup. On confirm, it sends a logout, unsubscribes messages and closes the socket,
 * then asks a platform service to close the app. Cancel and close both pop the top popup.
 */
using System;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmLanguageSetting : PopupPage
    {
        public ConfirmLanguageSetting()
        {
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against the page itself.
            BindingContext = this;
            InitializeComponent();
        }

        private async void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                DisableButton(true);

				// Logout errors are only logged, so the app still closes.
				try
				{
					await App.objMainUserViewModel.SendLogout();
					ModCommon.UnsubscribeMessage();
					App.objMainUserViewModel.CloseSocketConnection();
				}
				catch (Exception ex)
				{
					ModCommon.TraceLog($"ERROR ConfirmLanguageSetting OnBtnYes MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
				}
				// If no platform implementation is registered, closer is null and the app stays
				// open.
				Device.BeginInvokeOnMainThread(() =>
				{
					var closer = DependencyService.Get<ICloseApplication>();
					if (closer != null)
					{
						closer.closeApplication();
					}
				});

                // The button is re-enabled right after the close is queued, because the close runs
                // later on the main thread.
                DisableButton(false);
            }
            catch (Exception)
            {

            }
        }
        private void CancelHandle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // PopAsync is called only when a popup is on the stack, and it is not awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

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

        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the press as unhandled.
            return false;
        }
    }
}
