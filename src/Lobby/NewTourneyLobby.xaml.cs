/*
 * Shows a tournament lobby whose controls, built in code, bind to a TourneyViewModel set as the
 * binding context in the constructor. A tapped row whose tournament has status 4 and myStatus 0 is
 * remembered and a confirmation message is shown, with action passed as its callback. action sends
 * the tournament id and current price as JSON through CallServicegoService; on a non-null reply it
 * puts a new MainTabPage at the bottom of the navigation stack and pops to root. Each appearance
 * closes the overlays and, when App.IsNeedTouch is set, reloads the list and starts a download,
 * which disappearing cancels. LoadTourneyRow and its static helpers build a list row from bindings
 * and from converters found by key.
 */
using System;
using System.Linq;
using MimeZo.Models;
using MimeZo.NativeControls;
using MimeZo.ViewModels.Lobby;
using MimeZo.Views.Menu;
using DLToolkit.Forms.Controls;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourneyLobby : ContentPage
    {
        /// <summary>
        /// Written by OnTourneyBtnClicked and read by action, so action depends on a row having
        /// been tapped first; it is still null before any tap.
        /// </summary>
        callresult selectedTourney = null;
        public NewTourneyLobby()
        {
            // Must run first: the lines below use TourneyList2 and ImgNoDataFound, which it
            // creates.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            this.BackgroundImageSource = UtilityClasses.AnimationCLS.MenuBackImage;
            // The layout's source-less bindings (Items, IsRefreshing, RefreshCommand, IsBusy,
            // IsVisibleGestureAnimation) take their values from this inherited context.
            this.BindingContext = new TourneyViewModel();
            Title = "TourneyView";
            // The grid list gets its item source here, while the plain list binds ItemsSource in
            // InitializeComponent.
            TourneyList2.SetBinding(FlowListView.FlowItemsSourceProperty, "Items");
            ImgNoDataFound.SetBinding(IsVisibleProperty, "IsShowNoDataFoundIcon");
            Appearing += Page_Appearing;
            Disappearing += Page_Diappearing;
            // The main page's menu tab opens and closes the menu, as on the other lobbies.
            MessagingCenter.Subscribe<App>((App)Application.Current, "SetMenuOptionTabActive", (sender) => MenuOption_OnMenuClicked(!(MenuOption.IsVisible || IPhoneMenuOption.IsVisible)));
            
        }
        void OnTourneyBtnClicked(object sender, EventArgs e)
        {

            // The sender must be a Grid whose BindingContext is a TourneyClass; any other sender
            // or context makes these casts throw.
            var row = (Grid)sender;
            var context = (TourneyClass)row.BindingContext;
            // Stored before the status check, so even a tap that shows no prompt replaces the
            // remembered tournament.
            selectedTourney = context;
            // Only this status pair shows the message and prompt; every other combination does
            // nothing more.
            if (context.status == 4 && context.myStatus == 0)
            {
                string tid = Convert.ToString(context.tid);
                App.ShowMessage("Calling Tourney" + (tid ?? "Error: null"));
                // action is handed to the message service as the callback for the CallingTourney
                // prompt.
                DependencyService.Get<MessageInterface>().Show("CallingTourney", action);
            }
        }

        async void action()
        {
            string tid = Convert.ToString(selectedTourney.tid);
            long fee = selectedTourney.curprice;
            // The price is sent as a string in the otp field; for example, tid 42 and curprice 500
            // give tid "42" and otp "500".
            string param = JsonConvert.SerializeObject(new CallService { tid=tid, otp=fee.ToString() });
            App.ShowLoader("Loading...");
            var CallServiceObj = await this.CallServicegoService(param);
            // HideLoader runs only when the service call returns; if the call throws, this line is
            // not reached.
            App.HideLoader();
            // A null reply leaves the user on this page with no navigation.
            if (CallServiceObj != null)
            {
                if (CallServiceObj.message != null)
                    App.ShowMessage(CallServiceObj.message.ToString());
                /*Jump back to main menu*/
                try {
                    var mainPage = new MainTabPage();
                    // Placing a new MainTabPage under the current first page makes it the root
                    // that PopToRootAsync lands on; any exception from the insert is caught and
                    // the pop still runs.
                    Navigation.InsertPageBefore(mainPage, Navigation.NavigationStack.First());
                }
                catch (Exception e)
                {

                }

                // false turns off the pop animation.
                await Navigation.PopToRootAsync(false);
            }
        }

        public void Page_Appearing(object sender, System.EventArgs e)
        {
            // As the cash lobby: the menus and the filter close, the swipe hint shows as the settings say.
            OnImageBGTap(sender, e);
            // The hint's visibility comes from the settings on every appearance, through the
            // IsVisibleGestureAnimation binding.
            vm.IsVisibleGestureAnimation = UtilityClasses.SettingsImplementationChanges.IsShowGameLobbyGestures;
            // Without IsNeedTouch, the page only resets its overlays and starts no reload or
            // download.
            if (!App.IsNeedTouch)
                return;
            // The day selection is reset to 0 before the list is reloaded with the stored
            // tournament status.
            HomePageViewModel.SharedInstance.DaySel(0);
            ((TourneyViewModel)this.BindingContext).RePopulateTourney(UtilityClasses.AnimationCLS.Tourneystatus);
            // Paired with downloadCancel in Page_Diappearing, so the download runs only while the
            // page is shown.
            Interop.DownLoadHack.downloadStart();
        }
        public void Page_Diappearing(object sender, System.EventArgs e)
        {
            Interop.DownLoadHack.downloadCancel();
        }

        /// <summary>
        /// Repeats the Appearing reload with the stored status, but without the IsNeedTouch check.
        /// </summary>
        public void time30sec()
        {
            ((TourneyViewModel)this.BindingContext).RePopulateTourney(UtilityClasses.AnimationCLS.Tourneystatus);
        }

        /// <summary>
        /// Columns split the width 45:25:15:15, so a 400-wide row gives 180, 100, 60 and 60;
        /// content sits in the two 30-high rows below a zero-height first row.
        /// </summary>
        RippleViewCell LoadTourneyRow()
        {
            var grid = new Grid { RowSpacing = 1, ColumnSpacing = 0 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

            var rowBack = new Image
            {
                Opacity = 0.5,
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The backdrop covers rows 1–2 and all four columns at half opacity.
            rowBack.SetBinding(Image.SourceProperty, StaticImage(UtilityClasses.AnimationCLS.newrowbg));
            Grid.SetColumn(rowBack, 0);
            Grid.SetRow(rowBack, 1);
            Grid.SetRowSpan(rowBack, 2);
            Grid.SetColumnSpan(rowBack, 4);
            grid.Children.Add(rowBack);

            var nameLabel = new Label
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 5, 0, 0)
            };
            nameLabel.SetBinding(Label.TextProperty, "TourName");
            // When no resource with this key is found, FindConverter returns null and the binding
            // applies no conversion.
            nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: FindConverter("TourneyNameColor")));
            Grid.SetRow(nameLabel, 1);
            Grid.SetColumn(nameLabel, 0);
            grid.Children.Add(nameLabel);

            // Badges flow left to right in row 2, column 0; each hidden badge leaves no gap
            // because the stack skips invisible children.
            var badges = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(badges, 2);
            Grid.SetColumn(badges, 0);

            // The 35-wide SNG icon shows only when IsSTT is true.
            var sngIcon = StripIcon(35);
            sngIcon.SetBinding(Image.SourceProperty, StaticImage(UtilityClasses.AnimationCLS.Image_SNG));
            sngIcon.SetBinding(VisualElement.IsVisibleProperty, "IsSTT");
            badges.Children.Add(sngIcon);

            var gameTypeIcon = StripIcon(35);
            gameTypeIcon.SetBinding(Image.SourceProperty, "ShowGameType");
            badges.Children.Add(gameTypeIcon);

            badges.Children.Add(Badge(UtilityClasses.AnimationCLS.Image_LateReg, "IsLateReg"));
            badges.Children.Add(Badge(UtilityClasses.AnimationCLS.Image_Private, "IsPassword"));
            badges.Children.Add(Badge(UtilityClasses.AnimationCLS.Image_Turbo, "IsTourbo"));
            badges.Children.Add(Badge(UtilityClasses.AnimationCLS.Image_Fast, "IsFast"));
            badges.Children.Add(Badge(UtilityClasses.AnimationCLS.Image_Reentry, "IsReEntry"));
            badges.Children.Add(Badge(UtilityClasses.AnimationCLS.Image_Bounty, "IsBounty"));
            badges.Children.Add(Badge(UtilityClasses.AnimationCLS.Image_DoubleUp, "IsDoubleUp"));
            grid.Children.Add(badges);

            var startLabel = new Label
            {
                FontSize = 11,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                Margin = new Thickness(0, 5, 0, -5)
            };
            startLabel.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: FindConverter("UTCTimeConverter")));
            // The same IsSTT flag drives visibility here, through the StartTimeVisibility
            // converter rather than directly.
            startLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
            Grid.SetColumn(startLabel, 2);
            Grid.SetColumnSpan(startLabel, 2);
            Grid.SetRow(startLabel, 1);
            grid.Children.Add(startLabel);

            var cupIcon = new Image
            {
                WidthRequest = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, -5)
            };
            cupIcon.SetBinding(Image.SourceProperty, StaticImage(UtilityClasses.AnimationCLS.Image_Cup));
            Grid.SetColumn(cupIcon, 1);
            Grid.SetRow(cupIcon, 1);
            grid.Children.Add(cupIcon);

            // A left margin of 16 with a right margin of -16 shifts the text past the 15-wide cup
            // icon without narrowing the label.
            var winningLabel = InfoLabel("WinningAmt", TextAlignment.Start, new Thickness(16, 5, -16, -5));
            Grid.SetColumn(winningLabel, 1);
            Grid.SetRow(winningLabel, 1);
            grid.Children.Add(winningLabel);

            // The buy-in shares column 1 with the winnings but sits in row 2, nudged up by 5
            // instead of down.
            var buyInLabel = InfoLabel("BuyInPts", TextAlignment.Start, new Thickness(16, -5, -16, 5));
            Grid.SetColumn(buyInLabel, 1);
            Grid.SetRow(buyInLabel, 2);
            grid.Children.Add(buyInLabel);

            var userIcon = StripIcon(15);
            userIcon.SetBinding(Image.SourceProperty, StaticImage(UtilityClasses.AnimationCLS.Image_User));
            Grid.SetColumn(userIcon, 2);
            Grid.SetRow(userIcon, 2);
            grid.Children.Add(userIcon);

            // Centered in column 2 over the user icon and shifted 16 to the right like the other
            // info labels.
            var playersLabel = InfoLabel("Players", TextAlignment.Center, new Thickness(16, -5, -16, 5));
            Grid.SetColumn(playersLabel, 2);
            Grid.SetRow(playersLabel, 2);
            grid.Children.Add(playersLabel);

            var statusIcon = new Image
            {
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(5, -10, 5, 10)
            };
            // The InverseBoolConverter key holds a TournamentsStatusConverterTournament in the
            // page resources, which turns Status into the image source.
            statusIcon.SetBinding(Image.SourceProperty, new Binding("Status", converter: FindConverter("InverseBoolConverter")));
            Grid.SetColumn(statusIcon, 3);
            Grid.SetRow(statusIcon, 1);
            Grid.SetRowSpan(statusIcon, 2);
            grid.Children.Add(statusIcon);

            var cell = new RippleViewCell();
            cell.View = grid;
            return cell;
        }

        static Binding StaticImage(ImageSource source)
        {
            // The path "." with an explicit source binds to the image itself, so the picture stays
            // fixed whatever the row's context is.
            return new Binding(".", source: source);
        }

        /// <summary>
        /// The top margin of -5 and bottom margin of 5 lift each strip icon by 5 without changing
        /// its row height.
        /// </summary>
        static Image StripIcon(double width)
        {
            return new Image
            {
                WidthRequest = width,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, -5, 0, 5)
            };
        }

        /// <summary>
        /// Each badge is a 15-wide strip icon with a fixed image, and a boolean row property
        /// controls its visibility.
        /// </summary>
        static Image Badge(ImageSource source, string visiblePath)
        {
            var icon = StripIcon(15);
            icon.SetBinding(Image.SourceProperty, StaticImage(source));
            icon.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            return icon;
        }

        /// <summary>
        /// Every info label shares the 11-point white styling; only the bound path, alignment and
        /// margin differ.
        /// </summary>
        static Label InfoLabel(string path, TextAlignment horizontal, Thickness margin)
        {
            var label = new Label
            {
                FontSize = 11,
                TextColor = Color.White,
                HorizontalTextAlignment = horizontal,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = margin
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        IValueConverter FindConverter(string key)
        {
            object value;
            // The page's resources, filled in InitializeComponent, are checked before the
            // application's, so page keys take precedence.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            // A missing key, or a resource that is not an IValueConverter, gives null.
            return null;
        }
    }
}
