/*
 * Builds the lobby page in code: game tabs, two tournament lists, overlays, filter and menus.
 */
using System;
using Xamarin.Forms;

using MimeZo.UtilityClasses;
using MimeZo.NativeControls;

using DLToolkit.Forms.Controls;

namespace MimeZo.Views.Lobby
{
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Creates a fresh resource dictionary of converters, then nests every control in MainGrid
        /// inside a gesture RelativeLayout that becomes the page content.
        /// </summary>
        private void InitializeComponent()
        {
            ContentPageLobby = this;
            Resources = new ResourceDictionary();
            Resources.Add("TourneyNameColor", new GameLobbyColorConverter());
            Resources.Add("AssignStarImage", new VIPStarImgConverter());
            Resources.Add("AssignRImage", new ConvertTourmentRImage());
            Resources.Add("UTCTimeConverter", new UTCDateTimeToDeviceDateTimeConverterClubMTT());
            Resources.Add("AssignLate", new ConvertTourmentLateImage());
            Resources.Add("SetTourneyHeaderImage", new TourneyListHeaderImageFromURL());
            Resources.Add("InverseBoolConverter", new TournamentsStatusConverterTournament());
            Resources.Add("StartTimeVisibility", new StartTimeVisibility());
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
            this.ControlTemplate = (ControlTemplate)Application.Current.Resources["NavigationBarTemplate"];
            MR.Gestures.RelativeLayout RLyt = new MR.Gestures.RelativeLayout();
            MainGrid = new Grid();
            RLyt.Rotated += Cell_Rotated;
            MainGrid.RowSpacing = 0;
            MainGrid.ColumnSpacing = 0;
            RelativeLayout.SetHeightConstraint(MainGrid, Constraint.RelativeToParent((parent) => { return parent.Height - 0; }));
            RelativeLayout.SetWidthConstraint(MainGrid, Constraint.RelativeToParent((parent) => { return parent.Width - 0; }));
            TapGestureRecognizer backgroundTap = new TapGestureRecognizer();
            backgroundTap.Tapped += OnImageBGTap;
            MainGrid.GestureRecognizers.Add(backgroundTap);
            #region Main Grid Layout Rows and columns Initializations

            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });

            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80, GridUnitType.Star) });

            #endregion

            #region Background Image control Initializations
            Image ImageBG = new Image
            {
                Aspect = Aspect.Fill
            };
            ImageBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.GameLobbyBG));
            Grid.SetRow(ImageBG, 0);
            Grid.SetRowSpan(ImageBG, 4);
            Grid.SetColumn(ImageBG, 0);
            Grid.SetColumnSpan(ImageBG, 3);
            RelativeLayout.SetWidthConstraint(ImageBG, Constraint.RelativeToParent((parent) => { return parent.Width; }));
            RelativeLayout.SetHeightConstraint(ImageBG, Constraint.RelativeToParent((parent) => { return parent.Height; }));
            MainGrid.Children.Add(ImageBG);

            #endregion

            Grid btn = new Grid();
            btn.ColumnSpacing = 0; btn.RowSpacing = 0;
            Grid.SetRow(btn, 0);
            Grid.SetRowSpan(btn, 2); Grid.SetColumn(btn, 0);
            Grid.SetColumnSpan(btn, 3);
            btn.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26.66, GridUnitType.Star) });
            btn.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26.66, GridUnitType.Star) });
            btn.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26.66, GridUnitType.Star) });
            btn.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });

            btn.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            
            #region Buttons & events
            BtnAllGames = new Image
            {
                Source = "btnAll_1",
                Opacity = 0,
                Aspect = Aspect.Fill,
            };
            Grid.SetRow(BtnAllGames, 0);
            Grid.SetColumn(BtnAllGames, 0);
            
            TapGestureRecognizer TapGestureRecog_btnAll = new TapGestureRecognizer();
            TapGestureRecog_btnAll.Tapped += OnAllTab_Tapped;
            BtnAllGames.GestureRecognizers.Add(TapGestureRecog_btnAll);
            btn.Children.Add(BtnAllGames);
            BtnAllGames_Over = new Image
            {
                Source = "btnAll_2",
                Opacity = 1,
                Aspect = Aspect.Fill,
            };
            Grid.SetRow(BtnAllGames_Over, 0);
            Grid.SetColumn(BtnAllGames_Over, 0);
            TapGestureRecognizer BtnAllGamesover = new TapGestureRecognizer();
            BtnAllGamesover.Tapped += OnAllTab_Tapped;
            BtnAllGames_Over.GestureRecognizers.Add(BtnAllGamesover);
            btn.Children.Add(BtnAllGames_Over);

            BtnTexas = new Image
            {
                Source = "btnTexas1",
                Opacity = 1,
                Aspect = Aspect.Fill,
            };
            Grid.SetRow(BtnTexas, 0);
            Grid.SetColumn(BtnTexas, 1);

            TapGestureRecognizer TapGestureRecogimg_Texas = new TapGestureRecognizer();
            TapGestureRecogimg_Texas.Tapped += OnBtnTexasTab_Tapped;
            BtnTexas.GestureRecognizers.Add(TapGestureRecogimg_Texas);
            btn.Children.Add(BtnTexas);
            BtnTexas_Over = new Image
            {
                Source = "btnTexas2",
                Opacity = 0,
                Aspect = Aspect.Fill,
            };
            Grid.SetRow(BtnTexas_Over, 0);
            Grid.SetColumn(BtnTexas_Over, 1);
            TapGestureRecognizer TapGestureRecognizer_TexasOver = new TapGestureRecognizer();
            TapGestureRecognizer_TexasOver.Tapped += OnBtnTexasTab_Tapped;
            BtnTexas_Over.GestureRecognizers.Add(TapGestureRecognizer_TexasOver);
            btn.Children.Add(BtnTexas_Over);

            BtnOmaha = new Image
            {
                Source = "btnOmaha_1",
                Opacity = 1,
                Aspect = Aspect.Fill,
            };
            Grid.SetRow(BtnOmaha, 0);
            Grid.SetColumn(BtnOmaha, 2);

            TapGestureRecognizer TapGestureRecogimg_Omaha = new TapGestureRecognizer();
            TapGestureRecogimg_Omaha.Tapped += OnBtnOmahaTab_Tapped;
            BtnOmaha.GestureRecognizers.Add(TapGestureRecogimg_Omaha);
            btn.Children.Add(BtnOmaha);

            BtnOmaha_Over = new Image
            {
                Source = "btnOmaha_2",
                Opacity = 0,
                Aspect = Aspect.Fill,
            };
            Grid.SetRow(BtnOmaha_Over, 0);
            Grid.SetColumn(BtnOmaha_Over, 2);
            TapGestureRecognizer TapGestureRecogimg_Omaha_over = new TapGestureRecognizer();
            TapGestureRecogimg_Omaha_over.Tapped += OnBtnOmahaTab_Tapped;
            BtnOmaha_Over.GestureRecognizers.Add(TapGestureRecogimg_Omaha_over);
            btn.Children.Add(BtnOmaha_Over);
            
            BtnFilter = new Image
            {
                Source = "GameLobbyBtnFilterOff",
                Aspect = Aspect.AspectFill,
            };
            Grid.SetRow(BtnFilter, 0); Grid.SetColumn(BtnFilter, 3);
            TapGestureRecognizer FilterTouch = new TapGestureRecognizer();
            FilterTouch.Tapped += OnBtnTourneyFilter_Tapped;
            BtnFilter.GestureRecognizers.Add(FilterTouch);
            btn.Children.Add(BtnFilter); MainGrid.Children.Add(btn);

            #endregion

            #region First Tournament List
            TourneyList1 = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                BackgroundColor = Color.Transparent,
                IsVisible = false,
            };
            Grid.SetRow(TourneyList1, 2);
            Grid.SetColumn(TourneyList1, 0);
            Grid.SetColumnSpan(TourneyList1, 3);
            TourneyList1.SetBinding(ListView.ItemsSourceProperty, new Binding("Items"));
            TourneyList1.SetValue(ListView.IsPullToRefreshEnabledProperty, true);
            TourneyList1.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
            TourneyList1.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshCommand"));
            TourneyList1.ItemTapped += Handle_ItemTapped;
            TourneyList1.SeparatorVisibility = SeparatorVisibility.Default;
            TourneyList1.SeparatorColor = Color.Transparent;
            TourneyList1.HasUnevenRows = true;
            TourneyList1.Margin = new Thickness(0, -5, 0, 0);
            TourneyListCellTemplateLoader TourneyListTemplateLoader = new TourneyListCellTemplateLoader();
            DataTemplate TourneyListTemplateCell = new DataTemplate(TourneyListTemplateLoader.LoadDataTemplate);
            TourneyListTemplateLoader.parentValues = new object[] { TourneyListTemplateCell, TourneyList1, MainGrid, RLyt, this };
            TourneyListTemplateLoader.root = this;
            TourneyList1.ItemTemplate = TourneyListTemplateCell;
            MainGrid.Children.Add(TourneyList1);
            #endregion
            #region Second Tournament List
            TourneyList2 = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                IsVisible = true,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,FlowColumnCount = 2
            };
            Grid.SetRow(TourneyList2, 2);
            Grid.SetColumn(TourneyList2, 0);
            Grid.SetColumnSpan(TourneyList2, 3);
            TourneyList2.FlowItemTapped += Handle_ItemTapped;
            TourneyList2.SetValue(ListView.IsPullToRefreshEnabledProperty, true);
            TourneyList2.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
            TourneyList2.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshCommand"));

            TourneyGridCellTemplateLoader TourneyListTemplateLoader2 = new TourneyGridCellTemplateLoader();
            DataTemplate TourneyListTemplateCell2 = new DataTemplate(TourneyListTemplateLoader2.LoadDataTemplate);
            TourneyListTemplateLoader2.parentValues = new object[] { TourneyListTemplateCell2, TourneyList2, MainGrid, RLyt, this };
            TourneyListTemplateLoader2.root = this;
            TourneyList2.FlowColumnTemplate = TourneyListTemplateCell2;
            MainGrid.Children.Add(TourneyList2);

            #endregion
            ActPageLoder = new ActivityIndicator()
            {
                Color = Color.White,
            };
            ActPageLoder.SetValue(Grid.RowProperty, 0);
            ActPageLoder.SetValue(Grid.RowSpanProperty, 3);
            ActPageLoder.SetValue(Grid.ColumnProperty, 0);
            ActPageLoder.SetValue(Grid.ColumnSpanProperty, 3);
            ActPageLoder.SetValue(ActivityIndicator.HorizontalOptionsProperty, LayoutOptions.Center);
            ActPageLoder.SetValue(ActivityIndicator.VerticalOptionsProperty, LayoutOptions.Center);
            ActPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            ActPageLoder.SetBinding(ActivityIndicator.IsVisibleProperty, new Binding("IsBusy"));
            MainGrid.Children.Add(ActPageLoder);

            FrameTourn = new BoxView
            {
                IsVisible = false,
                BackgroundColor = new Color(007/ 255.0, 008 / 255.0, 010 / 255.0, 0.6)
            };
            Grid.SetRow(FrameTourn, 0);
            Grid.SetColumn(FrameTourn, 0);
            Grid.SetColumnSpan(FrameTourn, 3);
            Grid.SetRowSpan(FrameTourn, 4);
            MainGrid.Children.Add(FrameTourn);
            ImgNoDataFound = new Image
            {
                Source = "NoDataFound",
                IsVisible = false,
                WidthRequest = 336,
                HeightRequest = 110,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(ImgNoDataFound, 2);
            Grid.SetColumn(ImgNoDataFound, 0);
            Grid.SetColumnSpan(ImgNoDataFound, 3);
            MainGrid.Children.Add(ImgNoDataFound);

            TourneyFilterOption = new Menu.TourneyFilters
            {
                HeightRequest = 700,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false,
                Margin = new Thickness(0, -10, 0, 10)
            };
            Grid.SetRow(TourneyFilterOption, 2);
            Grid.SetColumn(TourneyFilterOption, 1);
            Grid.SetColumnSpan(TourneyFilterOption, 2);
            TourneyFilterOption.ItemClicked_Reset += ItemClicked_Reset;
            MainGrid.Children.Add(TourneyFilterOption);

            MenuOption = new Menu.MenuOption
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 50),
                IsVisible = false
            };
            Grid.SetRow(MenuOption, 0);
            Grid.SetRowSpan(MenuOption, 3);
            Grid.SetColumn(MenuOption, 0);
            Grid.SetColumnSpan(MenuOption, 2);
            MenuOption.OnMenuClicked += MenuOption_OnMenuClicked;

            MainGrid.Children.Add(MenuOption);
            IPhoneMenuOption = new IPhone.IPhoneMenuOption
            {
                HeightRequest = 100,
                WidthRequest = 550,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                IsVisible = false
            };
            Grid.SetRow(IPhoneMenuOption, 0);
            Grid.SetRowSpan(IPhoneMenuOption, 3);
            Grid.SetColumn(IPhoneMenuOption, 0);
            Grid.SetColumnSpan(IPhoneMenuOption, 2);
            IPhoneMenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            MainGrid.Children.Add(IPhoneMenuOption);
            lblGeastureLable = new NativeLabel { Text = "Drag down to change view", TextColor = Color.White, FontSize = 15,
                Margin = new Thickness(0,-150,0,0),
                HorizontalTextAlignment = TextAlignment.Center,VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(lblGeastureLable, 2);
            Grid.SetColumn(lblGeastureLable, 0);
            Grid.SetColumnSpan(lblGeastureLable, 3);
            lblGeastureLable.SetBinding(IsVisibleProperty, new Binding("IsVisibleGestureAnimation"));
            MainGrid.Children.Add(lblGeastureLable);
            
            IconSwipeDownGesture = new Image {
                Source = "Navigator_DragDown.png",
                WidthRequest = 120,HeightRequest =120,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(IconSwipeDownGesture, 2);
            Grid.SetColumn(IconSwipeDownGesture, 0);
            Grid.SetColumnSpan(IconSwipeDownGesture, 3);
            IconSwipeDownGesture.SetBinding(Image.IsVisibleProperty, new Binding("IsVisibleGestureAnimation"));
            MainGrid.Children.Add(IconSwipeDownGesture);

            ((System.Collections.Generic.ICollection<View>)RLyt.Children).Add(MainGrid);
            this.Content = RLyt;
        }
    }
}
