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
        CloseApplicationPopup objCloseApplicationPopup = new CloseApplicationPopup();
        Page lastPage;

        public MainTabPage()
        {
            InitializeComponent();
            BindingContext = App.objMainUserViewModel;
            // The menu's Replayer opens the hand replayer's filter.
            MessagingCenter.Subscribe<App, string[]>(this, "OPENVISUALIZERFILTER", (sender, args) => PopupNavigation.Instance.PushAsync(new CocossharpGameTable.POPUPPAGES.SelectHandForVisualizer(), true));
            // The open game tables' host listens for its messages (the tables, their loading popup) from the start.
            _ = Views.Dashboard.Dashboard.Instance;
        }

        /// <summary>The menu tab opens the menu over the lobby that was shown, and stays on that lobby.</summary>
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            if (CurrentPage != MenuTab)
            {
                lastPage = CurrentPage;
                return;
            }
            CurrentPage = lastPage ?? Children[0];
            MessagingCenter.Send<App>((App)Application.Current, "SetMenuOptionTabActive");
        }

        /// <summary>Back on the main page asks whether to close the app, each time in a new popup (one clears itself as it goes).</summary>
        protected override bool OnBackButtonPressed()
        {
            if (!objCloseApplicationPopup.IsPageOpen)
            {
                objCloseApplicationPopup = new CloseApplicationPopup { IsPageOpen = true };
                PopupNavigation.Instance.PushAsync(objCloseApplicationPopup, true);
            }
            return true;
        }
    }
}
