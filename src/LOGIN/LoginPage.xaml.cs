using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.LOGIN
{
    /// <summary>
    /// Signs the player in through the game server's socket; on success shows the page it was
    /// given and tells the pages to load the player's values.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        readonly Page nextPage;

        public LoginPage(Page NextPage)
        {
            nextPage = NextPage;
            InitializeComponent();
        }

        async void OnLoginClicked(object sender, EventArgs e)
        {
            btnLogin.IsEnabled = false;
            lblError.Text = "";
            string refusal = await App.objMainUserViewModel.Login(txtEmail.Text?.Trim() ?? "", txtPassword.Text ?? "");
            btnLogin.IsEnabled = true;
            if (refusal != null)
            {
                lblError.Text = refusal;
                return;
            }
            Application.Current.MainPage = nextPage;
            MessagingCenter.Send<App>((App)Application.Current, "LoadValuesAfterLogin");
        }
    }
}
