using MimeZo.Views.CommanPages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Lobby
{
    /// <summary>The main page after sign-in: the lobbies, one tab each.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabPage : TabbedPage
    {
        readonly CloseApplicationPopup objCloseApplicationPopup = new CloseApplicationPopup();

        public MainTabPage()
        {
            InitializeComponent();
            BindingContext = App.objMainUserViewModel;
            // The menu's Replayer opens the hand replayer's filter.
            MessagingCenter.Subscribe<App, string[]>(this, "OPENVISUALIZERFILTER", (sender, args) => PopupNavigation.Instance.PushAsync(new CocossharpGameTable.POPUPPAGES.SelectHandForVisualizer(), true));
        }

        /// <summary>Back on the main page asks whether to close the app.</summary>
        protected override bool OnBackButtonPressed()
        {
            if (!objCloseApplicationPopup.IsPageOpen)
            {
                objCloseApplicationPopup.IsPageOpen = true;
                PopupNavigation.Instance.PushAsync(objCloseApplicationPopup, true);
            }
            return true;
        }
    }
}
