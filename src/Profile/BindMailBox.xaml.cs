/*
 * Shows a popup where the user binds and verifies an email address, using a LoginViewModel it
 * creates itself as the binding context. The constructor decides from the app-wide user view model
 * whether the bind form appears. It also subscribes to the view model's loader event so the view
 * model can switch the OTP spinner on and off by name. Taps either close the popup or hand off to
 * the view model to verify and bind.
 */
using MimeZo.UtilityClasses;
using MimeZo.ViewModels;
using Rg.Plugins.Popup.Animations;
using System;
using System.Diagnostics;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BindMailBox : Rg.Plugins.Popup.Pages.PopupPage
    {

        public bool IsPageOpen = false;
        LoginViewModel vm = new LoginViewModel();

        public BindMailBox()
        {
            // The binding context is set before InitializeComponent, so XAML bindings resolve
            // against vm from the start.
            this.BindingContext = vm;
            InitializeComponent();

            if (!App.objMainUserViewModel.IsEmailVerified)
            {
                vm.IsEmailNotbind = true;
            }
            else
            {
                vm.IsEmailNotbind = false;
                // An already verified user gets the back label stretched across two columns.
                ShowPageLoders("EMAILVERIFIED", true);
            }

            // The view model raises this with a loader name; names other than the two checked in
            // ShowPageLoders change nothing.
            vm.ShowHideRegistrationLoader += (LoaderName, IsShow) =>
            {
                ShowPageLoders(LoaderName, IsShow);
            };
        }

        #region ButtonClick
        private void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        public event MimeZo.Views.CocossharpGameTable.POPUPPAGES.PopupCloseDelegate PopupClose;
        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Exceptions from the view model are only logged, so the popup stays open.
                vm.OnVerifyAndBindMail();
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error BindMailBox Handle_TouchCompleted " + Ex.Message.ToString() + Ex.StackTrace);
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }
        public void ClosePopup()
        {
            try
            {
                // The count check keeps PopAsync off an empty stack; the returned task is not
                // awaited.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error BindMailBox ClosePopup " + Ex.Message.ToString() + Ex.StackTrace);
            }
        }
        public async void ShowPageLoders(string LoderName, bool IsShow)
        {
            try
            {
                if (LoderName == "SENDEMAILOTP")
                {
                    if (IsShow)
                    {
                        LoderEmailParentOTP.IsVisible = true;
                        PageEmailLoderOTP.IsRunning = true;
                        // This gives a press pulse: shrink to 95% over 100 ms, then back to full
                        // size over 100 ms.
                        await Btn_SendEmailOTP.ScaleTo(0.95, 100);
                        await Btn_SendEmailOTP.ScaleTo(1, 100);
                    }
                    else
                    {
                        LoderEmailParentOTP.IsVisible = false;
                        PageEmailLoderOTP.IsRunning = false;
                    }
                }
                if (LoderName == "EMAILVERIFIED")
                {
                    Grid.SetColumnSpan(LblBack, 2);
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error Register-ShowPageLoders " + Ex.Message.ToString());
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the hardware back button to its default handling.
            return false;
        }
        #endregion

        #region PopupSetting
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The flag is reset and subscribers are notified before Content is cleared to release
            // the page's visual tree.
            IsPageOpen = false;
            PopupClose?.Invoke();
            this.Content = null;
        }
        #endregion
    }
}
