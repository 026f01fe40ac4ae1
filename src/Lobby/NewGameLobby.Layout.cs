/*
 * Builds the lobby page's visual tree in code: a four-row, three-column grid inside a
 * gesture-aware relative layout holds the background, game-type tab images, a hidden column
 * header, two table lists and overlays. Image sources and most visibility come from bindings to
 * the page's binding context, so that context and the tap handlers decide what shows.
 */
using DLToolkit.Forms.Controls;
using Newtonsoft.Json;
using MimeZo.UtilityClasses;
using Plugin.Settings;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Lobby
{
    public partial class NewGameLobby : Xamarin.Forms.ContentPage, IDisposable
    {
        private NewGameLobby ContentPageLobby;
        private Xamarin.Forms.Grid MainGrid;
        private Xamarin.Forms.Image BackgroungBG;
        private Xamarin.Forms.Image BtnAllGames;
        private Xamarin.Forms.Image BtnTexasGames;
        private Xamarin.Forms.Image BtnPLOGames;
        private Xamarin.Forms.Image Btn5CardsGames;
        private Xamarin.Forms.Image Btn6CardsGames;
        private Xamarin.Forms.Image Btn7CardsGames;
        private Xamarin.Forms.Image BtnFilterGames;
        private Xamarin.Forms.Grid TableColumnHeader;
        private Xamarin.Forms.ListView GameTableList;
        private FlowListView GameTableList2;
        private Xamarin.Forms.BoxView FrameTest;
        private Xamarin.Forms.Image lblGameLobbyNoDataFound;
        private MimeZo.Views.Menu.MainLobbyFilters FilterOption;
        private MimeZo.Views.Menu.MenuOption MenuOption;
        private MimeZo.Views.IPhone.IPhoneMenuOption IPhoneMenuOption;
        private Xamarin.Forms.ActivityIndicator ActPageLoder;
        private MimeZo.NativeControls.NativeLabel lblGeastureLable;
        private Xamarin.Forms.Image IconSwipeDownGesture;

        /// <summary>
        /// Grid children added later draw above earlier ones in shared cells, so the overlays after
        /// the lists cover them. Both lists sit in row 3: the two-column flow list starts visible
        /// and the plain list starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ContentPageLobby = this;

            Resources = new ResourceDictionary
            {
                { "TableNameColor", new GameLobbyColorConverter() },
                { "AssignStarImage", new VIPStarImgConverter() },
                { "ConverterDict2Img", new ConverterDict2Img() },
                { "SetProfileImage", new ProfileImageFromURL() },
                { "GameIDToGameTypeIconConverter", new GameIDToGameTypeIconConverter() },
                { "BigNumberToKMBConverter", new BigNumberToKMBConverter() }
            };
            BackgroundColor = Color.Black;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
            ControlTemplate = (ControlTemplate)Application.Current.Resources["NavigationBarTemplate"];

            var rootLayout = new MR.Gestures.RelativeLayout();
            rootLayout.Rotated += Cell_Rotated;

            MainGrid = new Xamarin.Forms.Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            Xamarin.Forms.RelativeLayout.SetWidthConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Width));
            Xamarin.Forms.RelativeLayout.SetHeightConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Height));
            var mainGridTap = new TapGestureRecognizer();
            mainGridTap.Tapped += OnImageBGTap;
            MainGrid.GestureRecognizers.Add(mainGridTap);
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(77, GridUnitType.Star) });

            BackgroungBG = new Xamarin.Forms.Image { Aspect = Aspect.Fill };
            BackgroungBG.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(".", source: AnimationCLS.GameLobbyBG));
            Xamarin.Forms.Grid.SetRow(BackgroungBG, 0);
            Xamarin.Forms.Grid.SetRowSpan(BackgroungBG, 4);
            Xamarin.Forms.Grid.SetColumn(BackgroungBG, 0);
            Xamarin.Forms.Grid.SetColumnSpan(BackgroungBG, 3);
            Xamarin.Forms.RelativeLayout.SetWidthConstraint(BackgroungBG, Constraint.RelativeToParent(parent => parent.Width));
            Xamarin.Forms.RelativeLayout.SetHeightConstraint(BackgroungBG, Constraint.RelativeToParent(parent => parent.Height));
            MainGrid.Children.Add(BackgroungBG);

            var gameTypeTabs = new Xamarin.Forms.Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Margin = new Thickness(0)
            };
            Xamarin.Forms.Grid.SetRow(gameTypeTabs, 1);
            Xamarin.Forms.Grid.SetColumn(gameTypeTabs, 0);
            Xamarin.Forms.Grid.SetColumnSpan(gameTypeTabs, 3);
            var gameTypeTabsTap = new TapGestureRecognizer();
            gameTypeTabsTap.Tapped += OnImageBGTap;
            gameTypeTabs.GestureRecognizers.Add(gameTypeTabsTap);
            gameTypeTabs.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            for (int i = 0; i < 6; i++)
            {
                gameTypeTabs.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18.66, GridUnitType.Star) });
            }
            gameTypeTabs.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12.66, GridUnitType.Star) });
            gameTypeTabs.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            gameTypeTabs.RowDefinitions.Add(new RowDefinition { Height = new GridLength(55) });

            BtnAllGames = new Xamarin.Forms.Image { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.Fill };
            BtnAllGames.SetBinding(Xamarin.Forms.Image.SourceProperty, "ImageAllSource");
            Xamarin.Forms.Grid.SetRow(BtnAllGames, 0);
            Xamarin.Forms.Grid.SetColumn(BtnAllGames, 1);
            var allGamesTap = new TapGestureRecognizer();
            allGamesTap.Tapped += OnTabAll_Tapped;
            BtnAllGames.GestureRecognizers.Add(allGamesTap);
            gameTypeTabs.Children.Add(BtnAllGames);

            BtnTexasGames = new Xamarin.Forms.Image { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.Fill };
            BtnTexasGames.SetBinding(Xamarin.Forms.Image.SourceProperty, "ImageTexasSource");
            Xamarin.Forms.Grid.SetRow(BtnTexasGames, 0);
            Xamarin.Forms.Grid.SetColumn(BtnTexasGames, 2);
            var texasGamesTap = new TapGestureRecognizer();
            texasGamesTap.Tapped += OnTabTexas_Tapped;
            BtnTexasGames.GestureRecognizers.Add(texasGamesTap);
            gameTypeTabs.Children.Add(BtnTexasGames);

            BtnPLOGames = new Xamarin.Forms.Image { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.Fill };
            BtnPLOGames.SetBinding(Xamarin.Forms.Image.SourceProperty, "ImagePLOSource");
            Xamarin.Forms.Grid.SetRow(BtnPLOGames, 0);
            Xamarin.Forms.Grid.SetColumn(BtnPLOGames, 3);
            var ploGamesTap = new TapGestureRecognizer();
            ploGamesTap.Tapped += OnTabPLO_Tapped;
            BtnPLOGames.GestureRecognizers.Add(ploGamesTap);
            gameTypeTabs.Children.Add(BtnPLOGames);

            Btn5CardsGames = new Xamarin.Forms.Image { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.Fill };
            Btn5CardsGames.SetBinding(Xamarin.Forms.Image.SourceProperty, "Image5CardsSource");
            Xamarin.Forms.Grid.SetRow(Btn5CardsGames, 0);
            Xamarin.Forms.Grid.SetColumn(Btn5CardsGames, 4);
            var fiveCardsTap = new TapGestureRecognizer();
            fiveCardsTap.Tapped += OnTab5Card_Tapped;
            Btn5CardsGames.GestureRecognizers.Add(fiveCardsTap);
            gameTypeTabs.Children.Add(Btn5CardsGames);

            Btn6CardsGames = new Xamarin.Forms.Image { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.Fill };
            Btn6CardsGames.SetBinding(Xamarin.Forms.Image.SourceProperty, "Image6CardsSource");
            Xamarin.Forms.Grid.SetRow(Btn6CardsGames, 0);
            Xamarin.Forms.Grid.SetColumn(Btn6CardsGames, 5);
            var sixCardsTap = new TapGestureRecognizer();
            sixCardsTap.Tapped += OnTab6Card_Tapped;
            Btn6CardsGames.GestureRecognizers.Add(sixCardsTap);
            gameTypeTabs.Children.Add(Btn6CardsGames);

            Btn7CardsGames = new Xamarin.Forms.Image { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.Fill };
            Btn7CardsGames.SetBinding(Xamarin.Forms.Image.SourceProperty, "Image7CardsSource");
            Xamarin.Forms.Grid.SetRow(Btn7CardsGames, 0);
            Xamarin.Forms.Grid.SetColumn(Btn7CardsGames, 6);
            var sevenCardsTap = new TapGestureRecognizer();
            sevenCardsTap.Tapped += OnTab7Card_Tapped;
            Btn7CardsGames.GestureRecognizers.Add(sevenCardsTap);
            gameTypeTabs.Children.Add(Btn7CardsGames);

            BtnFilterGames = new Xamarin.Forms.Image { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.Fill };
            BtnFilterGames.SetBinding(Xamarin.Forms.Image.SourceProperty, "ImageFilterSource");
            Xamarin.Forms.Grid.SetRow(BtnFilterGames, 0);
            Xamarin.Forms.Grid.SetColumn(BtnFilterGames, 7);
            var filterTap = new TapGestureRecognizer();
            filterTap.Tapped += OnTabFilter_Tapped;
            BtnFilterGames.GestureRecognizers.Add(filterTap);
            gameTypeTabs.Children.Add(BtnFilterGames);

            MainGrid.Children.Add(gameTypeTabs);

            var headerArea = new Xamarin.Forms.Grid
            {
                ColumnSpacing = 5,
                RowSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(10) },
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(10) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };
            Xamarin.Forms.Grid.SetRow(headerArea, 2);
            Xamarin.Forms.Grid.SetColumn(headerArea, 0);
            Xamarin.Forms.Grid.SetColumnSpan(headerArea, 3);

            TableColumnHeader = new Xamarin.Forms.Grid
            {
                IsVisible = false,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) }
                }
            };
            Xamarin.Forms.Grid.SetRow(TableColumnHeader, 1);
            Xamarin.Forms.Grid.SetColumn(TableColumnHeader, 1);
            Xamarin.Forms.Grid.SetColumnSpan(TableColumnHeader, 3);

            var tableNameLabel = new Xamarin.Forms.Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(20, 0, 0, 0),
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { FontFamily = "RobotoRegular", TextColor = Color.White, FontSize = 12, Text = "Table Name" }
                    }
                }
            };
            Xamarin.Forms.Grid.SetColumn(tableNameLabel, 0);
            TableColumnHeader.Children.Add(tableNameLabel);

            var blindsHeader = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = -2,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Xamarin.Forms.Grid.SetColumn(blindsHeader, 1);
            var blindsTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            blindsTap.Tapped += OnBlindAscDescTap;
            blindsHeader.GestureRecognizers.Add(blindsTap);
            blindsHeader.Children.Add(new Xamarin.Forms.Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { FontFamily = "RobotoRegular", TextColor = Color.White, FontSize = 12, Text = "Blinds" }
                    }
                }
            });
            blindsHeader.Children.Add(new Xamarin.Forms.Image
            {
                Source = "DropDownArrow",
                VerticalOptions = LayoutOptions.EndAndExpand,
                Scale = 0.6
            });
            TableColumnHeader.Children.Add(blindsHeader);

            var buyInHeader = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = -2,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Xamarin.Forms.Grid.SetColumn(buyInHeader, 2);
            var buyInTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            buyInTap.Tapped += OnBuyInAscDescTap;
            buyInHeader.GestureRecognizers.Add(buyInTap);
            buyInHeader.Children.Add(new Xamarin.Forms.Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { FontFamily = "RobotoRegular", TextColor = Color.White, FontSize = 12, Text = "Buy-in" }
                    }
                }
            });
            buyInHeader.Children.Add(new Xamarin.Forms.Image
            {
                Source = "DropDownArrow",
                VerticalOptions = LayoutOptions.EndAndExpand,
                Scale = 0.6
            });
            TableColumnHeader.Children.Add(buyInHeader);

            var playersLabel = new Xamarin.Forms.Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { FontFamily = "RobotoRegular", TextColor = Color.White, FontSize = 12, Text = "Players" }
                    }
                }
            };
            Xamarin.Forms.Grid.SetColumn(playersLabel, 3);
            TableColumnHeader.Children.Add(playersLabel);

            headerArea.Children.Add(TableColumnHeader);
            MainGrid.Children.Add(headerArea);

            GameTableList = new Xamarin.Forms.ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = Color.Transparent,
                IsVisible = false,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.Transparent,
                HasUnevenRows = true,
                Margin = new Thickness(0, 10, 0, 0)
            };
            Xamarin.Forms.Grid.SetRow(GameTableList, 3);
            Xamarin.Forms.Grid.SetColumn(GameTableList, 0);
            Xamarin.Forms.Grid.SetColumnSpan(GameTableList, 3);
            GameTableList.SetBinding(Xamarin.Forms.ListView.IsRefreshingProperty, "IsRefreshing");
            GameTableList.SetBinding(Xamarin.Forms.ListView.RefreshCommandProperty, "FlowListRefreshCommand");
            GameTableList.ItemTapped += Handle_ItemTapped;
            GameTableList.ItemTemplate = CreateGameTableListTemplate();
            MainGrid.Children.Add(GameTableList);

            GameTableList2 = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                IsVisible = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                FlowColumnCount = 2
            };
            Xamarin.Forms.Grid.SetRow(GameTableList2, 3);
            Xamarin.Forms.Grid.SetColumn(GameTableList2, 0);
            Xamarin.Forms.Grid.SetColumnSpan(GameTableList2, 3);
            GameTableList2.FlowItemTapped += Handle_ItemTapped;
            GameTableList2.FlowColumnTemplate = CreateGameTableFlowTemplate();
            MainGrid.Children.Add(GameTableList2);

            FrameTest = new Xamarin.Forms.BoxView
            {
                BackgroundColor = Color.FromRgba(7, 8, 10, 153)
            };
            FrameTest.SetBinding(VisualElement.IsVisibleProperty, "IsBGFrameVisible");
            Xamarin.Forms.Grid.SetRow(FrameTest, 0);
            Xamarin.Forms.Grid.SetColumn(FrameTest, 0);
            Xamarin.Forms.Grid.SetColumnSpan(FrameTest, 3);
            Xamarin.Forms.Grid.SetRowSpan(FrameTest, 4);
            MainGrid.Children.Add(FrameTest);

            lblGameLobbyNoDataFound = new Xamarin.Forms.Image
            {
                Source = "NoDataFound",
                WidthRequest = 218,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Xamarin.Forms.Grid.SetRow(lblGameLobbyNoDataFound, 3);
            Xamarin.Forms.Grid.SetColumn(lblGameLobbyNoDataFound, 0);
            Xamarin.Forms.Grid.SetColumnSpan(lblGameLobbyNoDataFound, 3);
            lblGameLobbyNoDataFound.SetBinding(VisualElement.IsVisibleProperty, "IsShowNoDataFoundIcon");
            MainGrid.Children.Add(lblGameLobbyNoDataFound);

            FilterOption = new MimeZo.Views.Menu.MainLobbyFilters
            {
                HeightRequest = 500,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(0, -10, 0, 10)
            };
            Xamarin.Forms.Grid.SetRow(FilterOption, 3);
            Xamarin.Forms.Grid.SetColumn(FilterOption, 1);
            Xamarin.Forms.Grid.SetColumnSpan(FilterOption, 2);
            FilterOption.SetBinding(VisualElement.IsVisibleProperty, "IsFilterVisible");
            FilterOption.ItemClicked_Reset += ItemClicked_Reset;
            MainGrid.Children.Add(FilterOption);

            MenuOption = new MimeZo.Views.Menu.MenuOption
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 50)
            };
            Xamarin.Forms.Grid.SetRow(MenuOption, 0);
            Xamarin.Forms.Grid.SetRowSpan(MenuOption, 4);
            Xamarin.Forms.Grid.SetColumn(MenuOption, 0);
            Xamarin.Forms.Grid.SetColumnSpan(MenuOption, 2);
            MenuOption.SetBinding(VisualElement.IsVisibleProperty, "IsMenuVisible");
            MenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            MainGrid.Children.Add(MenuOption);

            IPhoneMenuOption = new MimeZo.Views.IPhone.IPhoneMenuOption
            {
                HeightRequest = 100,
                WidthRequest = 550,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            Xamarin.Forms.Grid.SetRow(IPhoneMenuOption, 0);
            Xamarin.Forms.Grid.SetRowSpan(IPhoneMenuOption, 4);
            Xamarin.Forms.Grid.SetColumn(IPhoneMenuOption, 0);
            IPhoneMenuOption.SetBinding(VisualElement.IsVisibleProperty, "IsIPhoneMenuVisible");
            IPhoneMenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            MainGrid.Children.Add(IPhoneMenuOption);

            ActPageLoder = new Xamarin.Forms.ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.White
            };
            Xamarin.Forms.Grid.SetRow(ActPageLoder, 3);
            Xamarin.Forms.Grid.SetColumn(ActPageLoder, 0);
            Xamarin.Forms.Grid.SetColumnSpan(ActPageLoder, 3);
            ActPageLoder.SetBinding(Xamarin.Forms.ActivityIndicator.IsRunningProperty, "IsBusy");
            ActPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            MainGrid.Children.Add(ActPageLoder);

            lblGeastureLable = new MimeZo.NativeControls.NativeLabel
            {
                Text = "Drag down to change view",
                TextColor = Color.White,
                FontSize = 15,
                Margin = new Thickness(0, -150, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Xamarin.Forms.Grid.SetRow(lblGeastureLable, 3);
            Xamarin.Forms.Grid.SetColumn(lblGeastureLable, 0);
            Xamarin.Forms.Grid.SetColumnSpan(lblGeastureLable, 3);
            lblGeastureLable.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleGestureAnimation");
            MainGrid.Children.Add(lblGeastureLable);

            IconSwipeDownGesture = new Xamarin.Forms.Image
            {
                Source = "Navigator_DragDown.png",
                WidthRequest = 120,
                HeightRequest = 120,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Xamarin.Forms.Grid.SetRow(IconSwipeDownGesture, 3);
            Xamarin.Forms.Grid.SetColumn(IconSwipeDownGesture, 0);
            Xamarin.Forms.Grid.SetColumnSpan(IconSwipeDownGesture, 3);
            IconSwipeDownGesture.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleGestureAnimation");
            MainGrid.Children.Add(IconSwipeDownGesture);

            ((System.Collections.Generic.ICollection<View>)rootLayout.Children).Add(MainGrid);
            Content = rootLayout;
        }
    }
}
