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

        public App()
        {
            InitializeComponent();
            objMainUserViewModel = new MainUserViewModel();
            MainPage = new LoginPage(new MainTabPage());
        }

        public static void ShowMessage(string message) => UtilityClasses.CustomToast.ShortMessage(message);

        public static void ShowLoader(string message) => UtilityClasses.CustomToast.ShortMessage(message);

        public static void HideLoader()
        {
        }
    }
}
