/*
 * A language picker page offering English ("en") and Hindi ("hi"). When the page appears, it reads
 * the shared Lang value into the view model and highlights the matching tab. The language buttons
 * and Reset only change the pending choice in vm.SelectedLang and swap the button visuals. Confirm
 * or a completed touch saves the choice, switches the culture, and replaces the whole app root
 * with a new LoginPage.
 */
using MimeZo.ViewModels.Profile;
using MimeZo.Views.LOGIN;
using MimeZo.Views.Lobby;
using Plugin.Multilingual;
using System;
using System.Globalization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static MimeZo.UtilityClasses.ModCommon;
using static MimeZo.UtilityClasses.SettingsImplementationChanges;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePageIOS : ContentPage
    {
        string callFrom;
        public bool IsPageOpen = false;
        /// <summary>
        /// The view model is the page's BindingContext and holds the pending selection until it is
        /// saved.
        /// </summary>
        readonly ProfilePageViewModel vm = new ProfilePageViewModel();
        public LanguagePageIOS(string CallFrom)
        {
            callFrom = CallFrom;
            BindingContext = vm;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {

                // Any value other than "en" or "hi" is still copied into SelectedLang, but
                // SetLangTab then leaves every button's opacity as the XAML set it.
                vm.SelectedLang = Lang;
                SetLangTab(vm.SelectedLang);
            }
            catch (Exception ex)
            {
                TraceLog("Error General Settings-OnAppearing " + ex.Message.ToString());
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
                TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message.ToString());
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
                TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message.ToString());
            }
        }
        void SetLangTab(string StrBtnName)
        {
            try
            {
                // Each language has a pair of overlapping buttons, and exactly one of each pair is
                // made visible. Codes that match neither branch change nothing.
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
                TraceLog("Error Language Settings-SetLangTab " + ex.Message.ToString());
            }
        }
        public async void OnConfirm(object sender, EventArgs args)
        {
            try
            {
                // Confirm and Handle_TouchCompleted both end up in the same save-and-restart path.
                OnSaveClick();
            }
            catch (Exception ex)
            {
                TraceLog("Error Language Settings-OnConfirm " + ex.Message.ToString());
            }
        }
        void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                OnSaveClick();
            }
            catch (Exception ex)
            {
                TraceLog("Error Language Settings-Handle_TouchCompleted " + ex.Message.ToString());
            }
        }

        public async void OnSaveClick()
        {
            try
            {
                // Saving runs first, so the culture has already switched before the new pages are
                // constructed.
                SaveLanguageSetting();
                // Assigning MainPage replaces the entire navigation stack, so this page and
                // anything beneath it are discarded.
                Xamarin.Forms.Application.Current.MainPage = new LoginPage(new MainTabPage());
            }
            catch (Exception ex)
            {
                TraceLog("Error Language Settings-OnSaveClick " + ex.Message.ToString());
            }
        }
        public void SaveLanguageSetting()
        {
            try
            {
                Lang = vm.SelectedLang;
                // ShowLangPopup is only filled in when it is empty, so an existing value is kept.
                if (ShowLangPopup == "")
                {
                    ShowLangPopup = "NO";
                }
                // If the code is not a valid culture, the CultureInfo constructor throws and the
                // error is logged, but by then Lang has already been assigned.
                CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(vm.SelectedLang);
            }
            catch (Exception ex)
            {
                TraceLog("Error Language Settings-SaveLanguageSetting " + ex.Message.ToString());
            }
        }
        public void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                // Reset only selects English as the pending choice. Nothing is saved until
                // confirm, even though the toast reports success.
                SetLangTab("en");
                UtilityClasses.CustomToast.ShortMessage("Language settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                TraceLog("Error Language Settings-OnResetButton " + ex.Message.ToString());
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Only cleared here, because nothing on this page sets IsPageOpen to true.
            IsPageOpen = false;
        }
    }
}
