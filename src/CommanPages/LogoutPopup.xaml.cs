/*
 * Shows a popup saying the session has ended, with wording picked by the caller's case string, and
 * waits for confirmation. Confirming sends a logout through the shared user view model,
 * unsubscribes messages, then closes the app on the main thread through a platform service.
 */
using Newtonsoft.Json;
using MimeZo.LanguageHelpers;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogoutPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
       
        public LogoutPopup(string FromCase)
        {
            // The page is its own binding context, set before InitializeComponent so the XAML
            // bindings resolve against its members.
            BindingContext = this;
            InitializeComponent();
            try
            {
                // Any case other than these two leaves the label with its XAML text.
                switch (FromCase)
                {
                    case "LOGOUT":
                        {
                            lblLogoutBodyMsg.Text = "Logged in elsewhere";
                        }
                        break;
                    case "KICKED":
                        {
                            // If the shared view model is null, the exception is caught and
                            // logged, and the label keeps its XAML text.
                            lblLogoutBodyMsg.Text = App.objMainUserViewModel.UserEmail + ", You are kicked by our administrator.";
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("ERROR LogoutPopup switch CMD={2}  MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace, FromCase));
            }
        }


        async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // The button is disabled first, so a second tap cannot start another logout while
            // SendLogout is awaited.
            DisableButton(true);
            try
            {

                await App.objMainUserViewModel.SendLogout();
                ModCommon.UnsubscribeMessage();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // If no ICloseApplication is registered, the app stays open and IsDirectLogin
                    // is left unchanged.
                    ICloseApplication _closeApplication = DependencyService.Get<ICloseApplication>();
                    if (_closeApplication != null)
                    {
                        App.objMainUserViewModel.IsDirectLogin = false;
                        _closeApplication.closeApplication();
                    }
                });
                // This line is reached only when no exception occurs; if SendLogout throws, the
                // catch logs the error and the button stays disabled.
                DisableButton(false);
            }
            catch(Exception ex)
            {
                ModCommon.TraceLog(string.Format("ERROR LogoutPopup OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
            }
        }


        public void DisableButton(bool IsDisable)
        {
            if (IsDisable)
            {
                this.ImgYes.IsEnabled = false;
            }
            else
            {
                this.ImgYes.IsEnabled = true;
            }
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing Content drops the popup's visual tree once it is no longer shown.
            Content = null;


        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the back button cannot dismiss
            // the popup.
            return true;
        }

    }
}
