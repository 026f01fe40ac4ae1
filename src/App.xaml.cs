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

        public App()
        {
            InitializeComponent();
            objMainUserViewModel = new MainUserViewModel();
            MainPage = new LoginPage(new MainTabPage());
        }
    }
}
