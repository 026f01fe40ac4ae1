/*
 * Shows a popup where the user switches four general settings: disable popup, enable sponsor,
 * block invite and the language popup. It holds edits in a view model and writes them to
 * SettingsImplementationChanges only on save or reset. Each setting is drawn as a pair of buttons,
 * and the one set to opacity 1 shows the state. OnAppearing loads the stored values into the view
 * model and sets each pair. The click handlers flip a pair and its view model field together.
 * Save, cancel and close end by popping the popup stack.
 */
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralSettingPopupPage : PopupPage
    {
        /// <summary>
        /// Each page instance gets its own view model, which is also the binding context. Edits
        /// live here until SaveGeneralSetting copies them out.
        /// </summary>
        private ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// This class only clears the flag, in OnDisappearing, and never sets it to true.
        /// </summary>
        public bool IsPageOpen = false;
        public GeneralSettingPopupPage()
        {
            // The binding context is assigned before InitializeComponent, so bindings built from
            // the XAML resolve against vm from the start.
            this.BindingContext = vm;
            InitializeComponent();
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Values are reloaded from storage each time the page appears, so unsaved edits
                // from an earlier showing of the same instance are dropped.
                vm.IsDisablePopup = SettingsImplementationChanges.IsDisablePopup;
                if (vm.IsDisablePopup == true)
                {
                    // In each pair, the button with the 1 suffix at opacity 1 means the setting is
                    // on. The plain button at opacity 1 means it is off.
                    DisableBtn1.Opacity = 1;
                    DisableBtn.Opacity = 0;
                }
                else
                {
                    DisableBtn1.Opacity = 0;
                    DisableBtn.Opacity = 1;
                }
                vm.IsEnableSponsor = SettingsImplementationChanges.IsEnableSponsor;
                if (vm.IsEnableSponsor == true)
                {
                    EnableSponsorBtn1.Opacity = 1;
                    EnableSponsorBtn.Opacity = 0;
                }
                else
                {
                    EnableSponsorBtn1.Opacity = 0;
                    EnableSponsorBtn.Opacity = 1;
                }

                vm.IsBlockInvite = SettingsImplementationChanges.IsBlockInvite;
                if (vm.IsBlockInvite == true)
                {
                    BinvitationBtn1.Opacity = 1;
                    BinvitationBtn.Opacity = 0;
                }
                else
                {
                    BinvitationBtn1.Opacity = 0;
                    BinvitationBtn.Opacity = 1;
                }


                // The language setting is stored as the string "YES" or "NO". Any value other than
                // exactly "YES", null included, shows the off state.
                vm.LangStatus = SettingsImplementationChanges.ShowLangPopup;
                if (vm.LangStatus == "YES")
                {
                    ExitBtn1.Opacity = 1;
                    ExitBtn.Opacity = 0;
                }
                else
                {
                    ExitBtn1.Opacity = 0;
                    ExitBtn.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. Pairs updated before the failure keep
                // their new opacity, and later pairs keep whatever they showed before.
                ModCommon.TraceLog("Error General Settings-OnAppearing " + ex.Message.ToString());
            }
        }

        public void OnDisableBtnClick(object sender, EventArgs args)
        {
            try
            {
                // State is read from the opacity of the 1-suffixed button, not from vm. Only an
                // opacity of exactly 0 counts as off and turns the setting on. Any other value,
                // for example 0.5, is treated as on and turns it off.
                if (DisableBtn1.Opacity == 0)
                {
                    DisableBtn1.Opacity = 1;
                    DisableBtn.Opacity = 0;
                    vm.IsDisablePopup = true;
                }
                else
                {
                    DisableBtn.Opacity = 1;
                    DisableBtn1.Opacity = 0;
                    vm.IsDisablePopup = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message.ToString());
            }
        }

        public void OnEnableSponsorBtnClick(object sender, EventArgs args)
        {
            try
            {
                if (EnableSponsorBtn1.Opacity == 0)
                {
                    EnableSponsorBtn1.Opacity = 1;
                    EnableSponsorBtn.Opacity = 0;
                    vm.IsEnableSponsor = true;
                }
                else
                {
                    EnableSponsorBtn.Opacity = 1;
                    EnableSponsorBtn1.Opacity = 0;
                    vm.IsEnableSponsor = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnEnableSponsorBtnClick " + ex.Message.ToString());
            }
        }

        public void OnBinvitationBtnClick(object sender, EventArgs args)
        {
            try
            {
                if (BinvitationBtn1.Opacity == 0)
                {
                    BinvitationBtn1.Opacity = 1;
                    BinvitationBtn.Opacity = 0;
                    vm.IsBlockInvite = true;
                }
                else
                {
                    BinvitationBtn.Opacity = 1;
                    BinvitationBtn1.Opacity = 0;
                    vm.IsBlockInvite = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnBinvitationBtnClick " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// This handler works like the others, but it writes the strings "YES" and "NO", which
        /// match the check in OnAppearing.
        /// </summary>
        void OnExitBtnClick(object sender, EventArgs args)
        {
            try
            {
                if (ExitBtn1.Opacity == 0)
                {
                    ExitBtn1.Opacity = 1;
                    ExitBtn.Opacity = 0;
                    vm.LangStatus = "YES";
                }
                else
                {
                    ExitBtn.Opacity = 1;
                    ExitBtn1.Opacity = 0;
                    vm.LangStatus = "NO";
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnExitBtnClick " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Nothing reaches storage until this runs. IsPopTable is also written from vm, and this
        /// page never changes it, so it carries whatever value the view model holds.
        /// </summary>
        public void SaveGeneralSetting()
        {
            try
            {
                SettingsImplementationChanges.IsEnableSponsor = vm.IsEnableSponsor;
                SettingsImplementationChanges.IsDisablePopup = vm.IsDisablePopup;
                SettingsImplementationChanges.IsBlockInvite = vm.IsBlockInvite;
                SettingsImplementationChanges.IsPopTable = vm.IsPopTable;
                SettingsImplementationChanges.ShowLangPopup = vm.LangStatus;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-SaveGeneralSetting " + ex.Message.ToString());
            }
        }


        void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Settings are saved and a toast is shown before closing. The pop only happens
                // when the popup stack is non-empty. PopAsync is not awaited, so the handler
                // returns before the close animation finishes.
                SaveGeneralSetting();

                CustomToast.ShortMessage("General settings saved successfully!!!");

                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-Handle_TouchCompleted " + ex.Message.ToString());
            }
        }


        /// <summary>
        /// Cancel closes the popup without saving. Any toggles made in vm are lost, because
        /// OnAppearing reloads from storage next time.
        /// </summary>
        void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// This closes the popup the same way as cancel, again without saving.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Reset turns every setting that is on to off and saves at once, unlike the toggles, which
        /// wait for the save button. The popup stays open afterwards.
        /// </summary>
        public void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                // Each check tests for exactly opacity 1, so a setting that is already off is left
                // alone.
                if (DisableBtn1.Opacity == 1)
                {
                    DisableBtn1.Opacity = 0;
                    DisableBtn.Opacity = 1;
                    vm.IsDisablePopup = false;
                }
                if (BinvitationBtn1.Opacity == 1)
                {
                    BinvitationBtn1.Opacity = 0;
                    BinvitationBtn.Opacity = 1;
                    vm.IsBlockInvite = false;
                }
                if (EnableSponsorBtn1.Opacity == 1)
                {
                    EnableSponsorBtn1.Opacity = 0;
                    EnableSponsorBtn.Opacity = 1;
                    vm.IsEnableSponsor = false;
                }
                if (ExitBtn1.Opacity == 1)
                {
                    ExitBtn1.Opacity = 0;
                    ExitBtn.Opacity = 1;
                    vm.LangStatus = "NO";
                }
                // The save runs even when nothing was on, which still rewrites every stored value
                // from vm.
                SaveGeneralSetting();
                CustomToast.ShortMessage("General settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnResetButton " + ex.Message.ToString());
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        /// <summary>
        /// Returning false leaves the back press to default handling, and no settings are saved on
        /// that path.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
