/*
 * Lets the user pick English or Hindi, then stores the choice and applies it as the app's culture.
 * The pending choice lives in the view model's SelectedLang. OnAppearing loads it from the stored
 * setting, the language buttons and reset change it through SetLangTab, and OnSaveClick writes it
 * back through SaveLanguageSetting. The callFrom string selects one of two modes. "Settings" shows
 * the reset, back, save and note controls and pushes a confirmation popup after saving. Any other
 * value shows the background image and a confirm button, and closing the popup replaces the main
 * page.
 */
namespace MimeZo.Views.Profile
{
    using System;
    using Rg.Plugins.Popup.Pages;
    using MimeZo.UtilityClasses;
    using MimeZo.ViewModels.Profile;
    using MimeZo.Views.LOGIN;
    using MimeZo.Views.Lobby;
    using Rg.Plugins.Popup.Services;
    using TouchEffect.EventArgs;
    using TouchEffect;
    using Plugin.Multilingual;
    using System.Globalization;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePopup : PopupPage
    {
        /// <summary>
        /// Fixed in the constructor; only the exact string "Settings" selects settings mode, and
        /// any other value, null included, takes the other path.
        /// </summary>
        private string callFrom;
        public bool IsPageOpen;
        /// <summary>
        /// One view model per popup, also used as the binding context, so an unsaved pick is lost
        /// when the popup goes away.
        /// </summary>
        private ProfilePageViewModel vm = new ProfilePageViewModel();

        public LanguagePopup(string CallFrom)
        {
            this.callFrom = CallFrom;
            // Set before InitializeComponent so bindings made while loading the XAML find vm
            // already in place.
            BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // If the stored value is neither "en" nor "hi", for example empty, SetLangTab
                // changes nothing: no tab is highlighted and SelectedLang keeps that value.
                vm.SelectedLang = SettingsImplementationChanges.Lang;
                SetLangTab(vm.SelectedLang);
                if (callFrom == "Settings")
                {
                    IconReset.IsVisible = true;
                    ImgBackgroundImagePopup.IsVisible = false;
                    LblBack.IsVisible = true;
                    lblSaveButton.IsVisible = true;
                    LblLanguageNote.IsVisible = true;
                }
                else
                {
                    ImgBackgroundImagePopup.IsVisible = true;
                    btnConfirm.IsVisible = true;
                    lblConfirm.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnAppearing " + ex.Message);
            }
        }

        public void OnEnglishBtnClick(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("en");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message);
            }
        }

        public void OnHindiBtnClick(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("hi");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message);
            }
        }

        private void SetLangTab(string StrBtnName)
        {
            try
            {
                // Each language has two stacked buttons whose opacities swap so one of each pair
                // shows. For "en", EnglishBtn goes to 0 and EnglishBtn1 to 1, with Hindi reversed.
                // Any other string leaves the opacities and SelectedLang untouched.
                if (StrBtnName == "en")
                {
                    EnglishBtn.Opacity = 0;
                    EnglishBtn1.Opacity = 1;
                    HindiBtn.Opacity = 1;
                    HindiBtn1.Opacity = 0;
                    vm.SelectedLang = "en";
                }
                else if (StrBtnName == "hi")
                {
                    EnglishBtn.Opacity = 1;
                    EnglishBtn1.Opacity = 0;
                    HindiBtn.Opacity = 0;
                    HindiBtn1.Opacity = 1;
                    vm.SelectedLang = "hi";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-SetLangTab " + ex.Message);
            }
        }


        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when the popup stack is non-empty; PopAsync is not awaited, so a
                // failure inside it is not caught here.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnBtnClosePopup " + ex.Message);
            }
        }

        private void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }
        public async void OnConfirm(object sender, EventArgs args)
        {
            try
            {
                // Shrinks to 0.6 then 0.7 as press feedback, so saving starts after about 200 ms
                // and the button is left at 0.7 scale.
                await btnConfirm.ScaleTo(0.6, 100);
                await btnConfirm.ScaleTo(0.7, 100);
                OnSaveClick();
            }
            catch(Exception)
            {

            }
        }
        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                OnSaveClick();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-Handle_TouchCompleted " + ex.Message);
            }
        }

        /// <summary>
        /// Saves before navigating so the new culture is set before the next page is built; being
        /// async void, callers cannot await it.
        /// </summary>
        public async void OnSaveClick()
        {
            try
            {
                SaveLanguageSetting();
                if (callFrom == "Settings")
                {
                    // In settings mode this popup stays open under the confirmation. Otherwise it
                    // is removed, which runs OnDisappearing.
                    await PopupNavigation.Instance.PushAsync(new ConfirmLanguageSetting(), true);
                }
                else
                {
                    await PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnSaveClick " + ex.Message);
            }
        }


        public void SaveLanguageSetting()
        {
            try
            {                 
                SettingsImplementationChanges.Lang = vm.SelectedLang;
                // Sets "NO" only when the value is empty; any value already stored is kept.
                if (SettingsImplementationChanges.ShowLangPopup == "")
                {
                    SettingsImplementationChanges.ShowLangPopup = "NO";
                }
                // An invalid culture name makes CultureInfo throw, and the error is logged, but
                // Lang has already been stored by then.
                CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(vm.SelectedLang);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-SaveLanguageSetting " + ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returns false, so the back press is not marked as handled by this page.
            return false;
        }
        public void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                // Only selects English on screen; nothing is stored until the user saves.
                SetLangTab("en");
                CustomToast.ShortMessage("Language settings Reset successfully!!!");
            }
            catch(Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnResetButton " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // Asked at start, as LanguagePageIOS: the sign-in page is built once the popup closes, in the language then set.
            if (callFrom != "Settings")
                Application.Current.MainPage = new LoginPage(new MainTabPage());
        }
    }
}
