/*
 * Builds one tournament's details page in code, binding labels, buttons and two lists to the view
 * model's Details, which is fetched again each time the page appears. The Register button's text
 * follows Details.IsRegistered and opens either the unregistration or the registration popup.
 * Either popup calls LoadDetails when it acts. Socket messages that register or unregister a
 * player for this tournament id also reload the page. The socket subscription made in the
 * constructor is removed in Dispose, which runs on Back.
 */
using System;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Tournament;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MimeZo.Views.GlobalTournaments
{
    /// <summary>A tournament's details from the server, its players and tables; registers, unregisters and shows
    /// the bounty info.</summary>
    public partial class TournamentGameDetails
    {
        TournamentViewModel vm;
        Label lblTourName, lblStatus, lblStartTime, lblBuyIn, lblPrize, lblPlayers;
        Button BtnBack, BtnRegister, BtnBountyInfo;
        ListView PlayersList, TablesList;

        private sealed partial class PlayerRowTemplate { internal object[] parentValues; }

        public TournamentGameDetails(object TourID, bool IsBackVisible, string Password)
        {
            // TourID arrives as an object; Convert.ToInt32 takes 15 or "15" alike, and a
            // non-numeric value throws here.
            vm = new TournamentViewModel(Convert.ToInt32(TourID));
            BindingContext = vm;
            InitializeComponent();
            // BtnBack exists only after InitializeComponent, so this line must follow it.
            BtnBack.IsVisible = IsBackVisible;
            App.objMainUserViewModel.objAsyncSocketClient.MessageReceived += OnServerMessage;
        }

        /// <summary>
        /// Each Info label binds a path under Details through a format, so a Status of "Running"
        /// shows as "Status: Running". The player row template receives the list and the page as
        /// parentValues.
        /// </summary>
        void InitializeComponent()
        {
            BackgroundColor = Color.FromHex("#0C0C0C");
            Resources = new ResourceDictionary { { "SetProfileImage", new ProfileImageFromURL() }, { "WinnerTextColor", new WinnerTextColor() } };
            Label Info(string path, string format)
            {
                var label = new Label { TextColor = Color.White, FontSize = 14 };
                label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
                return label;
            }
            lblTourName = Info("Details.TourName", "{0}");
            lblTourName.FontSize = 20;
            lblStatus = Info("Details.Status", "Status: {0}");
            lblStartTime = Info("Details.StartAndTime", "Start: {0}");
            lblBuyIn = Info("Details.BuyIn", "Buy In: {0}");
            lblPrize = Info("Details.WinningAmt", "Prize: {0}");
            lblPlayers = Info("Details.Players", "Players: {0}");
            BtnBack = new Button { Text = "Back" };
            BtnBack.Clicked += OnBackClicked;
            BtnRegister = new Button();
            BtnRegister.SetBinding(IsVisibleProperty, "Details.IsRegistering");
            BtnRegister.Clicked += OnRegisterClicked;
            BtnBountyInfo = new Button { Text = "Bounty Info" };
            BtnBountyInfo.SetBinding(IsVisibleProperty, "Details.IsBounty");
            BtnBountyInfo.Clicked += OnBountyInfoClicked;

            PlayersList = new ListView { HasUnevenRows = true, BackgroundColor = Color.Transparent };
            PlayersList.SetBinding(ListView.ItemsSourceProperty, "Details.PlayerList");
            var players = new PlayerRowTemplate();
            players.parentValues = new object[] { PlayersList, this };
            PlayersList.ItemTemplate = new DataTemplate(players.LoadDataTemplate);
            TablesList = new ListView { HasUnevenRows = true, BackgroundColor = Color.Transparent };
            TablesList.SetBinding(ListView.ItemsSourceProperty, "Details.TableList");
            TablesList.ItemTemplate = new DataTemplate(new TableRowTemplate().LoadDataTemplate);

            Content = new StackLayout
            {
                Padding = 10,
                Children = { BtnBack, lblTourName, lblStatus, lblStartTime, lblBuyIn, lblPrize, lblPlayers, BtnRegister, BtnBountyInfo,
                    new Label { Text = "Players", TextColor = Color.White }, PlayersList, new Label { Text = "Tables", TextColor = Color.White }, TablesList }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloading on every appearance refreshes the page when it returns from a popup or
            // another page.
            LoadDetails();
        }

        async void LoadDetails()
        {
            try
            {
                await vm.GetTournamentDetails();
                if (vm.Details != null)
                {
                    // The text is set here rather than bound, so it changes only after a reload.
                    BtnRegister.Text = vm.Details.IsRegistered ? "Unregister" : "Register";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails LoadDetails " + ex.Message);
            }
        }

        /// <summary>The server's answer to a registration or unregistration changes the players: shown again.</summary>
        void OnServerMessage(string[] fields)
        {
            // The id is compared as text: fields ["REGISTERPLAYER", x, "15"] reload the page for
            // tournament 15, and messages for other tournaments are ignored.
            if ((fields[0] == "REGISTERPLAYER" || fields[0] == "UNREGISTERPLAYER") && fields.Length > 2 && fields[2] == vm.TourID.ToString())
            {
                LoadDetails();
            }
        }

        async void OnRegisterClicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing opens while details are unloaded or while any popup is showing, so
                // repeated taps cannot stack popups.
                if (vm.Details == null || PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    return;
                }
                if (vm.Details.IsRegistered)
                {
                    var popup = new UnregisterTournament(vm.TourID) { IsPageOpen = true };
                    // Subscribing LoadDetails lets the page refresh its players and button after
                    // the popup acts.
                    popup.TournyRegisterCommand += LoadDetails;
                    await PopupNavigation.Instance.PushAsync(popup, true);
                }
                else
                {
                    var popup = new TournamentRegistration { tournamentInfo = vm.Details, IsPageOpen = true };
                    popup.TournyRegisterCommand += LoadDetails;
                    await PopupNavigation.Instance.PushAsync(popup, true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails OnRegisterClicked " + ex.Message);
            }
        }

        async void OnBountyInfoClicked(object sender, EventArgs e)
        {
            // The bounty popup opens only when the details carry a bounty and no other popup is
            // showing.
            if (vm.Details?.Bounty != null && PopupNavigation.Instance.PopupStack.Count == 0)
            {
                await PopupNavigation.Instance.PushAsync(new BountyTournamentInfo(vm.Details.Bounty), true);
            }
        }

        async void OnBackClicked(object sender, EventArgs e)
        {
            // Unsubscribing first means socket messages stop reaching this page once it leaves.
            Dispose();
            if (Navigation.ModalStack.Count > 0)
            {
                await Navigation.PopModalAsync();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            OnBackClicked(this, EventArgs.Empty);
            // Returning true stops the platform's own back handling; OnBackClicked does the pop
            // instead.
            return true;
        }

        public void Dispose()
        {
            App.objMainUserViewModel.objAsyncSocketClient.MessageReceived -= OnServerMessage;
        }
    }
}
