/*
 * Builds the home lobby page in code: a three-row grid holds a header bound to the app's main user
 * view model, an advert web view, and collapsible tournament, promotion and VIP sections, with
 * hidden menus, a dimming box and a busy indicator layered over all rows.
 */
namespace MimeZo.Views.Home {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using MimeZo.LanguageHelpers;
    using MimeZo.UtilityClasses;

    public partial class HomeLobby : ContentPage {

        private Label lblVIPPoints, lblVIPLevel, lblJackpot, lblPlayerCount, lblTableCount, lblUsername, lblTournaments;
        private Image IconShowCashier, IconNotification, ImgNoDataFound, TourImg, TourImg1, img_tourry_expand_collaps;
        private WebView CV_AdvertiseBanner;
        private Grid mainGrid2;
        private AbsoluteLayout PageLoderParent;
        private ActivityIndicator ActPageLoder, LoginPageLoder;
        /// <summary>
        /// Its items, refresh state and refresh command bind to the page's own BindingContext, not
        /// to the user view model.
        /// </summary>
        private ListView Tournaments_List;
        private BoxView FrameTourn;
        private global::MimeZo.Views.Menu.MenuOption MenuOption;
        private global::MimeZo.Views.IPhone.IPhoneMenuOption IPhoneMenuOption;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            lblVIPPoints = new Label();
            lblVIPLevel = new Label();
            lblJackpot = new Label();
            lblPlayerCount = new Label();
            lblTableCount = new Label();
            lblUsername = new Label();
            IconShowCashier = new Image();
            IconNotification = new Image();
            CV_AdvertiseBanner = new WebView();
            mainGrid2 = new Grid();
            ImgNoDataFound = new Image();
            TourImg = new Image();
            TourImg1 = new Image();
            lblTournaments = new Label();
            img_tourry_expand_collaps = new Image();
            PageLoderParent = new AbsoluteLayout();
            ActPageLoder = new ActivityIndicator();
            Tournaments_List = new ListView(ListViewCachingStrategy.RecycleElement);
            FrameTourn = new BoxView();
            MenuOption = new global::MimeZo.Views.Menu.MenuOption();
            IPhoneMenuOption = new global::MimeZo.Views.IPhone.IPhoneMenuOption();
            LoginPageLoder = new ActivityIndicator();

            var rootLayout = new RelativeLayout();
            var mainGrid = new Grid();
            var headerGrid = new Grid();

            var resources = new ResourceDictionary();
            this.Resources = resources;
            resources.Add("TourneyNameColor", new GameLobbyColorConverter());
            resources.Add("AssignStarImage", new VIPStarImgConverter());
            resources.Add("UTCTimeConverter", new UTCDateTimeToDeviceDateTimeConverterClubMTT());
            resources.Add("InverseBoolConverter", new TournamentsStatusConverterTournament());
            this.SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            this.ControlTemplate = (ControlTemplate)Application.Current.Resources["NavigationBarTemplate"];

            rootLayout.SetValue(CompressedLayout.IsHeadlessProperty, true);

            mainGrid.RowSpacing = 0d;
            mainGrid.ColumnSpacing = 0d;
            RelativeLayout.SetHeightConstraint(mainGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(mainGrid, Constraint.RelativeToParent(parent => parent.Width));
            var backgroundTap = new TapGestureRecognizer();
            backgroundTap.Tapped += OnImageBGTap;
            mainGrid.GestureRecognizers.Add(backgroundTap);
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(14, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(71, GridUnitType.Star) });

            var backgroundImage = new Image();
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.HomeLobbyBG));
            backgroundImage.Aspect = Aspect.Fill;
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 3);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 2);
            RelativeLayout.SetWidthConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Height));
            mainGrid.Children.Add(backgroundImage);

            headerGrid.ColumnSpacing = 0d;
            headerGrid.RowSpacing = 0d;
            Grid.SetRow(headerGrid, 0);
            Grid.SetColumn(headerGrid, 0);
            Grid.SetColumnSpan(headerGrid, 2);
            foreach (var width in new double[] { 1, 5, 20, 5, 5, 20, 5, 19, 19, 1 }) {
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
            }
            foreach (var height in new double[] { 4, 15, 6, 12, 12, 6 }) {
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Star) });
            }

            var vipPointsBackground = new Image();
            Grid.SetRow(vipPointsBackground, 3);
            Grid.SetRowSpan(vipPointsBackground, 2);
            Grid.SetColumn(vipPointsBackground, 1);
            Grid.SetColumnSpan(vipPointsBackground, 2);
            vipPointsBackground.Source = ImageSource.FromFile("HomeLobbyStarBoxBG.png");
            vipPointsBackground.Aspect = Aspect.AspectFill;
            vipPointsBackground.HorizontalOptions = LayoutOptions.StartAndExpand;
            vipPointsBackground.VerticalOptions = LayoutOptions.StartAndExpand;
            headerGrid.Children.Add(vipPointsBackground);

            Grid.SetRow(lblVIPPoints, 3);
            Grid.SetRowSpan(lblVIPPoints, 2);
            Grid.SetColumn(lblVIPPoints, 2);
            lblVIPPoints.SetBinding(Label.TextProperty, new Binding("VIPChips", stringFormat: " {0:F0}", source: global::MimeZo.App.objMainUserViewModel));
            lblVIPPoints.FontSize = 13d;
            lblVIPPoints.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblVIPPoints.TextColor = Color.White;
            lblVIPPoints.VerticalOptions = LayoutOptions.CenterAndExpand;
            headerGrid.Children.Add(lblVIPPoints);

            Grid.SetRow(lblVIPLevel, 3);
            Grid.SetRowSpan(lblVIPLevel, 2);
            Grid.SetColumn(lblVIPLevel, 1);
            lblVIPLevel.SetBinding(Label.TextProperty, new Binding("VIPLevel", source: global::MimeZo.App.objMainUserViewModel));
            lblVIPLevel.FontSize = 10d;
            lblVIPLevel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblVIPLevel.TextColor = Color.Black;
            lblVIPLevel.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblVIPLevel.TranslationX = 3d;
            lblVIPLevel.TranslationY = -2d;
            lblVIPLevel.FontAttributes = FontAttributes.Bold;
            headerGrid.Children.Add(lblVIPLevel);

            var jackpotBackground = new Image();
            Grid.SetRow(jackpotBackground, 3);
            Grid.SetRowSpan(jackpotBackground, 2);
            Grid.SetColumn(jackpotBackground, 4);
            Grid.SetColumnSpan(jackpotBackground, 2);
            jackpotBackground.Source = ImageSource.FromFile("jackpotBG.png");
            jackpotBackground.Aspect = Aspect.AspectFill;
            jackpotBackground.HorizontalOptions = LayoutOptions.StartAndExpand;
            jackpotBackground.VerticalOptions = LayoutOptions.StartAndExpand;
            headerGrid.Children.Add(jackpotBackground);

            Grid.SetRow(lblJackpot, 3);
            Grid.SetRowSpan(lblJackpot, 2);
            Grid.SetColumn(lblJackpot, 5);
            lblJackpot.SetBinding(Label.TextProperty, new Binding("BadBeatJackPot", stringFormat: " {0:F2}", source: global::MimeZo.App.objMainUserViewModel));
            lblJackpot.FontSize = 13d;
            lblJackpot.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblJackpot.TextColor = Color.White;
            lblJackpot.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblJackpot.LineBreakMode = LineBreakMode.NoWrap;
            headerGrid.Children.Add(lblJackpot);

            var onlineStatusBackground = new Image();
            Grid.SetRow(onlineStatusBackground, 3);
            Grid.SetRowSpan(onlineStatusBackground, 2);
            Grid.SetColumn(onlineStatusBackground, 7);
            Grid.SetColumnSpan(onlineStatusBackground, 2);
            onlineStatusBackground.Source = ImageSource.FromFile("OnlineStatusBG.png");
            onlineStatusBackground.Aspect = Aspect.AspectFill;
            onlineStatusBackground.HorizontalOptions = LayoutOptions.StartAndExpand;
            onlineStatusBackground.VerticalOptions = LayoutOptions.StartAndExpand;
            headerGrid.Children.Add(onlineStatusBackground);

            Grid.SetRow(lblPlayerCount, 3);
            Grid.SetRowSpan(lblPlayerCount, 2);
            Grid.SetColumn(lblPlayerCount, 7);
            lblPlayerCount.SetBinding(Label.TextProperty, new Binding("PlayerCount", stringFormat: " {0}", source: global::MimeZo.App.objMainUserViewModel));
            lblPlayerCount.FontSize = 13d;
            lblPlayerCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblPlayerCount.TextColor = Color.White;
            lblPlayerCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            headerGrid.Children.Add(lblPlayerCount);

            Grid.SetRow(lblTableCount, 3);
            Grid.SetRowSpan(lblTableCount, 2);
            Grid.SetColumn(lblTableCount, 8);
            lblTableCount.SetBinding(Label.TextProperty, new Binding("TableCount", stringFormat: " {0}", source: global::MimeZo.App.objMainUserViewModel));
            lblTableCount.FontSize = 13d;
            lblTableCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblTableCount.TextColor = Color.White;
            lblTableCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            headerGrid.Children.Add(lblTableCount);

            Grid.SetRow(lblUsername, 1);
            Grid.SetRowSpan(lblUsername, 2);
            Grid.SetColumn(lblUsername, 1);
            Grid.SetColumnSpan(lblUsername, 8);
            lblUsername.SetBinding(Label.TextProperty, new Binding("UserEmail", stringFormat: " {0}", source: global::MimeZo.App.objMainUserViewModel));
            lblUsername.FontSize = 16d;
            lblUsername.HorizontalOptions = LayoutOptions.StartAndExpand;
            lblUsername.TextColor = Color.White;
            lblUsername.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblUsername.Margin = new Thickness(0d, 0d, 0d, 2d);
            var nicknameTap = new TapGestureRecognizer();
            nicknameTap.Tapped += OnNickname_Tapped;
            lblUsername.GestureRecognizers.Add(nicknameTap);
            headerGrid.Children.Add(lblUsername);

            Grid.SetRow(IconShowCashier, 1);
            Grid.SetRowSpan(IconShowCashier, 2);
            Grid.SetColumn(IconShowCashier, 7);
            IconShowCashier.Source = ImageSource.FromFile("Icon_bank");
            IconShowCashier.IsVisible = false;
            IconShowCashier.WidthRequest = 25d;
            IconShowCashier.HeightRequest = 25d;
            IconShowCashier.Margin = new Thickness(12d, 1d, -12d, -1d);
            IconShowCashier.HorizontalOptions = LayoutOptions.Start;
            IconShowCashier.VerticalOptions = LayoutOptions.CenterAndExpand;
            var cashierTap = new TapGestureRecognizer();
            cashierTap.Tapped += OnOpenCashierTapped;
            IconShowCashier.GestureRecognizers.Add(cashierTap);
            headerGrid.Children.Add(IconShowCashier);

            Grid.SetRow(IconNotification, 1);
            Grid.SetRowSpan(IconNotification, 2);
            Grid.SetColumn(IconNotification, 8);
            IconNotification.Source = ImageSource.FromFile("icon_bell");
            IconNotification.IsVisible = false;
            IconNotification.WidthRequest = 25d;
            IconNotification.HeightRequest = 25d;
            IconNotification.Margin = new Thickness(-2d, 1d, 2d, -1d);
            IconNotification.HorizontalOptions = LayoutOptions.CenterAndExpand;
            IconNotification.VerticalOptions = LayoutOptions.CenterAndExpand;
            var bellTap = new TapGestureRecognizer();
            bellTap.Tapped += OnBellTap;
            IconNotification.GestureRecognizers.Add(bellTap);
            headerGrid.Children.Add(IconNotification);

            var giftIcon = new Image { StyleId = "IconGift", Source = ImageSource.FromFile("icon_gift"), WidthRequest = 25d, HeightRequest = 25d };
            Grid.SetRow(giftIcon, 1);
            Grid.SetRowSpan(giftIcon, 2);
            Grid.SetColumn(giftIcon, 7);
            giftIcon.HorizontalOptions = LayoutOptions.End;
            giftIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
            var giftTap = new TapGestureRecognizer();
            giftTap.Tapped += OnGiftTap;
            giftIcon.GestureRecognizers.Add(giftTap);
            headerGrid.Children.Add(giftIcon);
            mainGrid.Children.Add(headerGrid);

            CV_AdvertiseBanner.IsEnabled = false;
            CV_AdvertiseBanner.HorizontalOptions = LayoutOptions.FillAndExpand;
            CV_AdvertiseBanner.VerticalOptions = LayoutOptions.FillAndExpand;
            Grid.SetRow(CV_AdvertiseBanner, 1);
            Grid.SetColumn(CV_AdvertiseBanner, 0);
            Grid.SetColumnSpan(CV_AdvertiseBanner, 2);
            mainGrid.Children.Add(CV_AdvertiseBanner);

            mainGrid2.RowSpacing = 2d;
            mainGrid2.ColumnSpacing = 0d;
            Grid.SetRow(mainGrid2, 2);
            mainGrid2.Margin = new Thickness(0d, -2d, 0d, 0d);
            Grid.SetColumn(mainGrid2, 0);
            Grid.SetColumnSpan(mainGrid2, 2);
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(34, GridUnitType.Star) });
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            mainGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            Grid.SetRow(ImgNoDataFound, 2);
            ImgNoDataFound.Source = ImageSource.FromFile("Tournament_Coming_Soon");
            ImgNoDataFound.IsVisible = false;
            ImgNoDataFound.HorizontalOptions = LayoutOptions.Center;
            ImgNoDataFound.VerticalOptions = LayoutOptions.Center;
            ImgNoDataFound.WidthRequest = 336d;
            ImgNoDataFound.HeightRequest = 110d;
            mainGrid2.Children.Add(ImgNoDataFound);

            Grid.SetRow(TourImg, 1);
            TourImg.Aspect = Aspect.Fill;
            TourImg.Opacity = 0d;
            TourImg.Source = ImageSource.FromFile("HomeTabs");
            TourImg.HorizontalOptions = LayoutOptions.FillAndExpand;
            TourImg.VerticalOptions = LayoutOptions.FillAndExpand;
            var tourImgTap = new TapGestureRecognizer();
            tourImgTap.Tapped += tournament_Expand;
            TourImg.GestureRecognizers.Add(tourImgTap);
            mainGrid2.Children.Add(TourImg);

            Grid.SetRow(TourImg1, 1);
            TourImg1.Aspect = Aspect.Fill;
            TourImg1.Opacity = 1d;
            TourImg1.Source = ImageSource.FromFile("HomeTabsOver");
            TourImg1.HorizontalOptions = LayoutOptions.FillAndExpand;
            TourImg1.VerticalOptions = LayoutOptions.FillAndExpand;
            var tourImg1Tap = new TapGestureRecognizer();
            tourImg1Tap.Tapped += tournament_Expand;
            TourImg1.GestureRecognizers.Add(tourImg1Tap);
            mainGrid2.Children.Add(TourImg1);

            Grid.SetRow(lblTournaments, 1);
            var tournamentsText = new TranslateExtension { Text = "lblHomeLobbyTourney" };
            lblTournaments.Text = (string)((IMarkupExtension)tournamentsText).ProvideValue(null);
            lblTournaments.FontSize = 20d;
            lblTournaments.TextColor = Color.FromRgba(228, 228, 228, 255);
            lblTournaments.HorizontalOptions = LayoutOptions.Center;
            lblTournaments.VerticalOptions = LayoutOptions.Center;
            lblTournaments.Margin = new Thickness(0d, 0d, 0d, 2d);
            var tournamentsTap = new TapGestureRecognizer();
            tournamentsTap.Tapped += tournament_Expand;
            lblTournaments.GestureRecognizers.Add(tournamentsTap);
            mainGrid2.Children.Add(lblTournaments);

            var tournamentsIcon = new Image();
            Grid.SetRow(tournamentsIcon, 1);
            tournamentsIcon.Source = ImageSource.FromFile("icon_tournaments");
            tournamentsIcon.WidthRequest = 20d;
            tournamentsIcon.HorizontalOptions = LayoutOptions.Start;
            tournamentsIcon.Margin = new Thickness(7d, 0d, -7d, 0d);
            tournamentsIcon.VerticalOptions = LayoutOptions.FillAndExpand;
            var tournamentsIconTap = new TapGestureRecognizer();
            tournamentsIconTap.Tapped += tournament_Expand;
            tournamentsIcon.GestureRecognizers.Add(tournamentsIconTap);
            mainGrid2.Children.Add(tournamentsIcon);

            Grid.SetRow(img_tourry_expand_collaps, 1);
            img_tourry_expand_collaps.Source = ImageSource.FromFile("icon_minus");
            img_tourry_expand_collaps.WidthRequest = 20d;
            img_tourry_expand_collaps.HorizontalOptions = LayoutOptions.End;
            img_tourry_expand_collaps.Margin = new Thickness(-7d, 0d, 7d, 0d);
            img_tourry_expand_collaps.VerticalOptions = LayoutOptions.FillAndExpand;
            var expandCollapseTap = new TapGestureRecognizer();
            expandCollapseTap.Tapped += tournament_Expand;
            img_tourry_expand_collaps.GestureRecognizers.Add(expandCollapseTap);
            mainGrid2.Children.Add(img_tourry_expand_collaps);

            // The promotion and VIP sections' headers: each opens its own row and folds the others.
            void AddSectionHeader(int row, string name, string text, System.EventHandler tapped) {
                var header = new Label { StyleId = name, Text = text, FontSize = 20d, TextColor = lblTournaments.TextColor };
                Grid.SetRow(header, row);
                header.HorizontalOptions = LayoutOptions.Center;
                header.VerticalOptions = LayoutOptions.Center;
                var headerTap = new TapGestureRecognizer();
                headerTap.Tapped += tapped;
                header.GestureRecognizers.Add(headerTap);
                mainGrid2.Children.Add(header);
            }
            AddSectionHeader(3, "lblPromotions", "Promotions", Promo_Expand);
            AddSectionHeader(5, "lblVIP", "VIP", VIP_Expand);

            PageLoderParent.HorizontalOptions = LayoutOptions.CenterAndExpand;
            PageLoderParent.VerticalOptions = LayoutOptions.CenterAndExpand;
            ActPageLoder.HorizontalOptions = LayoutOptions.Center;
            ActPageLoder.VerticalOptions = LayoutOptions.Center;
            ActPageLoder.Color = Color.White;
            AbsoluteLayout.SetLayoutBounds(ActPageLoder, new Rectangle(0.5, 0.5, 0.25, 0.25));
            AbsoluteLayout.SetLayoutFlags(ActPageLoder, AbsoluteLayoutFlags.All);
            PageLoderParent.Children.Add(ActPageLoder);
            mainGrid2.Children.Add(PageLoderParent);

            Tournaments_List.BackgroundColor = Color.Transparent;
            Grid.SetRow(Tournaments_List, 2);
            Tournaments_List.IsVisible = false;
            Tournaments_List.SetBinding(ListView.ItemsSourceProperty, new Binding("Items"));
            Tournaments_List.ItemTapped += Handle_ItemTapped;
            Tournaments_List.IsPullToRefreshEnabled = true;
            Tournaments_List.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
            Tournaments_List.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshCommand"));
            Tournaments_List.SeparatorVisibility = SeparatorVisibility.Default;
            Tournaments_List.SeparatorColor = Color.Transparent;
            Tournaments_List.HasUnevenRows = true;
            Tournaments_List.Margin = new Thickness(0d, -5d, 0d, 0d);
            var tournamentTemplate = new DataTemplate();
            var tournamentTemplateLoader = new TournamentItemTemplate();
            tournamentTemplateLoader.parentValues = new object[] { tournamentTemplate, Tournaments_List, mainGrid2, mainGrid, rootLayout, this };
            tournamentTemplateLoader.root = this;
            ((global::Xamarin.Forms.Internals.IDataTemplate)tournamentTemplate).LoadTemplate = tournamentTemplateLoader.LoadDataTemplate;
            Tournaments_List.ItemTemplate = tournamentTemplate;
            mainGrid2.Children.Add(Tournaments_List);
            mainGrid.Children.Add(mainGrid2);

            FrameTourn.IsVisible = false;
            Grid.SetRow(FrameTourn, 0);
            Grid.SetColumn(FrameTourn, 0);
            Grid.SetColumnSpan(FrameTourn, 2);
            Grid.SetRowSpan(FrameTourn, 3);
            FrameTourn.BackgroundColor = Color.FromRgba(7, 8, 10, 153);
            mainGrid.Children.Add(FrameTourn);

            Grid.SetRow(MenuOption, 0);
            Grid.SetRowSpan(MenuOption, 3);
            Grid.SetColumn(MenuOption, 0);
            MenuOption.HorizontalOptions = LayoutOptions.Start;
            MenuOption.VerticalOptions = LayoutOptions.StartAndExpand;
            MenuOption.Margin = new Thickness(0d, 0d, 0d, 50d);
            MenuOption.IsVisible = false;
            MenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            mainGrid.Children.Add(MenuOption);

            Grid.SetRow(IPhoneMenuOption, 0);
            Grid.SetRowSpan(IPhoneMenuOption, 3);
            Grid.SetColumn(IPhoneMenuOption, 0);
            IPhoneMenuOption.HeightRequest = 100d;
            IPhoneMenuOption.WidthRequest = 550d;
            IPhoneMenuOption.HorizontalOptions = LayoutOptions.Start;
            IPhoneMenuOption.VerticalOptions = LayoutOptions.Start;
            IPhoneMenuOption.IsVisible = false;
            IPhoneMenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            mainGrid.Children.Add(IPhoneMenuOption);

            Grid.SetRow(LoginPageLoder, 0);
            Grid.SetRowSpan(LoginPageLoder, 3);
            Grid.SetColumn(LoginPageLoder, 0);
            Grid.SetColumnSpan(LoginPageLoder, 2);
            LoginPageLoder.HorizontalOptions = LayoutOptions.Center;
            LoginPageLoder.VerticalOptions = LayoutOptions.Center;
            LoginPageLoder.Color = Color.White;
            LoginPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            LoginPageLoder.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            mainGrid.Children.Add(LoginPageLoder);

            ((System.Collections.Generic.ICollection<View>)rootLayout.Children).Add(mainGrid);
            this.Content = rootLayout;
        }
    }
}
