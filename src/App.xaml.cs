using MimeZo.ViewModels;
using MimeZo.Views.LOGIN;
using MimeZo.Views.Lobby;
using Xamarin.Forms;

namespace MimeZo
{
    public partial class App : Application
    {
        /// <summary>The signed-in player, read by every page.</summary>
        public static MainUserViewModel objMainUserViewModel;
        /// <summary>The tournament lobby refreshes itself each time it is shown.</summary>
        public static bool IsNeedTouch = true;
        /// <summary>The screen's measures, as the platform gives them.</summary>
        public static double DisplayScreenHeight, DisplayScreenWidth, DSF, DisplayScaleX, DisplayScaleY, BarHeight;
        public static LanguageHelpers.LanguageServices Languageservices = new LanguageHelpers.LanguageServices();

        public App()
        {
            InitializeComponent();
            // The stored language, for the sign-in page and for the language asked for at start alike.
            Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo = new System.Globalization.CultureInfo(UtilityClasses.SettingsImplementationChanges.Lang);
            objMainUserViewModel = new MainUserViewModel();
            // "Ask for the language at start" (general settings): the language is chosen before signing in,
            // and the sign-in and main pages are built once, after that choice.
            if (UtilityClasses.SettingsImplementationChanges.ShowLangPopup == "YES")
            {
                if (Device.RuntimePlatform == Device.iOS)
                    MainPage = new Views.Profile.LanguagePageIOS("Login");
                else
                {
                    MainPage = new ContentPage();
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Views.Profile.LanguagePopup("Login"));
                }
            }
            else
                MainPage = new LoginPage(new MainTabPage());
        }

        /// <summary>The back arrow of a page opened over the lobby (NavigationBarTemplateCashier).</summary>
        void OnNavigationBackTapped(object sender, System.EventArgs args)
        {
            MainPage.Navigation.PopModalAsync();
        }

        public static void ShowMessage(string message) => UtilityClasses.CustomToast.ShortMessage(message);

        public static void ShowLoader(string message) => UtilityClasses.CustomToast.ShortMessage(message);

        public static void HideLoader()
        {
        }
    }
}
