/*
 * Builds in code a menu with two sections: a ring-game list of seven options and a tournament list
 * of two, each under a header row. InitializeComponent assembles the view tree from small factory
 * helpers, and Place positions every child in a grid. Each option stacks two radio images in one
 * cell with opposite opacities. Each row's transparent tap area sends taps to the matching
 * On...Click handler.
 */
using System;
using Xamarin.Forms;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MimeZo.Views.Menu {

    public partial class CareerMainMenu : ContentView {

        private Grid CareerAllMainMenu, LobbyMenu, GlobalMenu;
        private Image DownLG, UpLG, DownGT, UpGT;
        /// <summary>
        /// The paired images share one cell. At start only Texas Holdem shows its second image
        /// (opacity 1), and every other option shows its first.
        /// </summary>
        private Image RB_TexasImageLB, RB_TexasImageLB1, RB_OmahaImageLB, RB_OmahaImageLB1, RB_TRIT, RB_TRIT1, RB_ORIT, RB_ORIT1;
        private Image RB_O5Card, RB_O5Card1, RB_ORIT5Card, RB_ORIT5Card1, RB_O6Card, RB_O6Card1;
        private Image RB_SNGGTImage, RB_SNGGTImage1, RB_MTTGTImage, RB_MTTGTImage1;
        private RoundedBox tornament;

        /// <summary>
        /// The panel grey is slightly lighter than the divider grey.
        /// </summary>
        private static readonly Color PanelColor = new Color(0.1921568661928177, 0.1921568661928177, 0.1921568661928177, 1d);
        private static readonly Color DividerColor = new Color(0.15294118225574493, 0.15294118225574493, 0.15294118225574493, 1d);

        /// <summary>
        /// Children added later draw on top. That is why the background box is placed first and
        /// each row's tap area is placed last, so it covers the icons and label and receives the
        /// taps. The outer columns split 0.5:15:84:0.5 of 100 stars. Both arrows of a header share
        /// column 1: the ring-game header starts with its down arrow opaque, and the tournament
        /// header with its right arrow opaque.
        /// </summary>
        private void InitializeComponent() {
            StackLayout root = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Spacing = 0
            };

            CareerAllMainMenu = new Grid {
                ColumnSpacing = 0,
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            for (int row = 0; row < 5; row++) {
                CareerAllMainMenu.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            CareerAllMainMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            CareerAllMainMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            CareerAllMainMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84, GridUnitType.Star) });
            CareerAllMainMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            Place(CareerAllMainMenu, new RoundedBox {
                BackgroundColor = PanelColor,
                CornerRadius = 1,
                Margin = new Thickness(0, -5, 0, 13)
            }, 0, 0, 4, 5);

            // Ring game section header
            DownLG = CreateIcon("IconDownArrow", 1, 30, 30, LayoutOptions.Start, new Thickness(5, 2, 0, -2));
            Place(CareerAllMainMenu, DownLG, 1, 1);
            UpLG = CreateIcon("IconrightArrow", 0, 20, 30, LayoutOptions.Start, new Thickness(5, 0, 0, 0));
            Place(CareerAllMainMenu, UpLG, 1, 1);
            Place(CareerAllMainMenu, CreateMenuLabel("Ring Game", 15, LayoutOptions.Start, new Thickness(5, 2, 0, -2)), 1, 2);
            RoundedBox lobbyDivider = CreateDivider(LayoutOptions.End);
            lobbyDivider.Margin = new Thickness(1, 0, 1, 10);
            Place(CareerAllMainMenu, lobbyDivider, 1, 0, 4);
            Place(CareerAllMainMenu, CreateTapArea(OnLobbyClick), 1, 1, 4);

            // Ring game options
            LobbyMenu = CreateSubMenu(7);

            RB_TexasImageLB = CreateRadioImage("RadioBtn1", 0, LayoutOptions.Center);
            RB_TexasImageLB1 = CreateRadioImage("RadioBtn2", 1, LayoutOptions.Center);
            AddOption(LobbyMenu, 0, RB_TexasImageLB, RB_TexasImageLB1, "Texas Holdem", LayoutOptions.Center);
            Place(LobbyMenu, CreateDivider(LayoutOptions.Center), 0, 0, 4, 2);
            Place(LobbyMenu, CreateTapArea(OnCashGameTexasClick), 0, 0, 4);

            RB_OmahaImageLB = CreateRadioImage("RadioBtn1", 1, LayoutOptions.Center);
            RB_OmahaImageLB1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.Center);
            AddOption(LobbyMenu, 1, RB_OmahaImageLB, RB_OmahaImageLB1, "Omaha", LayoutOptions.CenterAndExpand);
            Place(LobbyMenu, CreateDivider(LayoutOptions.End), 1, 0, 4);
            Place(LobbyMenu, CreateTapArea(OnCashGameOmahaClick), 1, 0, 4);

            RB_TRIT = CreateRadioImage("RadioBtn1", 1, LayoutOptions.Center);
            RB_TRIT1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.Center);
            AddOption(LobbyMenu, 2, RB_TRIT, RB_TRIT1, "Texas RIT", LayoutOptions.CenterAndExpand);
            Place(LobbyMenu, CreateDivider(LayoutOptions.End), 2, 0, 4);
            Place(LobbyMenu, CreateTapArea(OnCashGameTexasRITClick), 2, 0, 4);

            RB_ORIT = CreateRadioImage("RadioBtn1", 1, LayoutOptions.Center);
            RB_ORIT1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.Center);
            AddOption(LobbyMenu, 3, RB_ORIT, RB_ORIT1, "Omaha RIT", LayoutOptions.CenterAndExpand);
            Place(LobbyMenu, CreateDivider(LayoutOptions.End), 3, 0, 4);
            Place(LobbyMenu, CreateTapArea(OnCashGameOmahaRITClick), 3, 0, 4);

            RB_O5Card = CreateRadioImage("RadioBtn1", 1, LayoutOptions.Center);
            RB_O5Card1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.Center);
            AddOption(LobbyMenu, 4, RB_O5Card, RB_O5Card1, "PLO5", LayoutOptions.CenterAndExpand);
            Place(LobbyMenu, CreateDivider(LayoutOptions.End), 4, 0, 4);
            Place(LobbyMenu, CreateTapArea(OnCashGameOmaha5CardClick), 4, 0, 4);

            RB_ORIT5Card = CreateRadioImage("RadioBtn1", 1, LayoutOptions.Center);
            RB_ORIT5Card1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.Center);
            AddOption(LobbyMenu, 5, RB_ORIT5Card, RB_ORIT5Card1, "PLO5 RIT", LayoutOptions.CenterAndExpand);
            Place(LobbyMenu, CreateDivider(LayoutOptions.End), 5, 0, 4);
            Place(LobbyMenu, CreateTapArea(OnCashGameOmahaRIT5CardClick), 5, 0, 4);

            RB_O6Card = CreateRadioImage("RadioBtn1", 1, LayoutOptions.Center);
            RB_O6Card1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.Center);
            AddOption(LobbyMenu, 6, RB_O6Card, RB_O6Card1, "PLO6", LayoutOptions.CenterAndExpand);
            Place(LobbyMenu, CreateDivider(LayoutOptions.End), 6, 0, 4);
            Place(LobbyMenu, CreateTapArea(OnCashGameOmaha6CardClick), 6, 0, 4);

            Place(CareerAllMainMenu, LobbyMenu, 2, 1, 2);

            // Tournament section header
            DownGT = CreateIcon("IconDownArrow", 0, 30, 30, LayoutOptions.Start, new Thickness(5, -7, 0, -5));
            Place(CareerAllMainMenu, DownGT, 3, 1);
            UpGT = CreateIcon("IconrightArrow", 1, 20, 30, LayoutOptions.Start, new Thickness(5, -7, 0, -5));
            Place(CareerAllMainMenu, UpGT, 3, 1);
            Place(CareerAllMainMenu, CreateMenuLabel("Tournament", 15, LayoutOptions.Start, new Thickness(5, 0, 0, 0)), 3, 2);
            tornament = CreateDivider(LayoutOptions.End);
            tornament.Margin = new Thickness(1, 0, 1, 10);
            tornament.IsVisible = false;
            Place(CareerAllMainMenu, tornament, 3, 0, 4);
            Place(CareerAllMainMenu, CreateTapArea(OnGlobalClick), 3, 1, 4);

            // Tournament options
            GlobalMenu = CreateSubMenu(2);

            RB_SNGGTImage = CreateRadioImage("RadioBtn1", 1, LayoutOptions.CenterAndExpand);
            RB_SNGGTImage1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.CenterAndExpand);
            AddOption(GlobalMenu, 0, RB_SNGGTImage, RB_SNGGTImage1, "SNG", LayoutOptions.CenterAndExpand);
            Place(GlobalMenu, CreateDivider(LayoutOptions.Center), 0, 0, 4, 2);
            Place(GlobalMenu, CreateTapArea(OnGlobalSNGClick), 0, 0, 4);

            RB_MTTGTImage = CreateRadioImage("RadioBtn1", 1, LayoutOptions.CenterAndExpand);
            RB_MTTGTImage1 = CreateRadioImage("RadioBtn2", 0, LayoutOptions.CenterAndExpand);
            AddOption(GlobalMenu, 1, RB_MTTGTImage, RB_MTTGTImage1, "MTT", LayoutOptions.CenterAndExpand);
            Place(GlobalMenu, CreateTapArea(OnGlobalMTTClick), 1, 0, 4);

            Place(CareerAllMainMenu, GlobalMenu, 4, 1, 2);

            root.Children.Add(CareerAllMainMenu);
            Content = root;
        }

        /// <summary>
        /// The negative top margin pulls the list 10 units up toward its header. The two auto
        /// columns hold the radio images and the label.
        /// </summary>
        private static Grid CreateSubMenu(int rowCount) {
            Grid menu = new Grid {
                Padding = new Thickness(0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, -10, 0, 10)
            };
            for (int row = 0; row < rowCount; row++) {
                menu.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            menu.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            menu.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            return menu;
        }

        /// <summary>
        /// Both images go in column 0, so they overlap, and the label goes in column 1.
        /// </summary>
        private static void AddOption(Grid menu, int row, Image unselected, Image selected, string text, LayoutOptions labelVerticalOptions) {
            Place(menu, unselected, row, 0);
            Place(menu, selected, row, 0);
            Place(menu, CreateMenuLabel(text, 14, labelVerticalOptions, new Thickness(10, 0, -10, 0)), row, 1);
        }

        private static Image CreateIcon(string source, double opacity, double width, double height, LayoutOptions verticalOptions, Thickness margin) {
            return new Image {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = verticalOptions,
                Source = source,
                Opacity = opacity,
                WidthRequest = width,
                HeightRequest = height,
                Margin = margin
            };
        }

        private static Image CreateRadioImage(string source, double opacity, LayoutOptions verticalOptions) {
            return CreateIcon(source, opacity, 20, 20, verticalOptions, new Thickness(5, 0, -5, 0));
        }

        private static Label CreateMenuLabel(string text, double fontSize, LayoutOptions verticalOptions, Thickness margin) {
            return new Label {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = verticalOptions,
                TextColor = Color.White,
                Text = text,
                FontSize = fontSize,
                Margin = margin
            };
        }

        private static RoundedBox CreateDivider(LayoutOptions verticalOptions) {
            return new RoundedBox {
                HeightRequest = 1,
                VerticalOptions = verticalOptions,
                BackgroundColor = DividerColor,
                CornerRadius = 0
            };
        }

        /// <summary>
        /// The BoxView has no visible colour and serves only as the touch target for the handler.
        /// </summary>
        private static BoxView CreateTapArea(EventHandler onTapped) {
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += onTapped;
            BoxView area = new BoxView { BackgroundColor = Color.Transparent };
            area.GestureRecognizers.Add(tap);
            return area;
        }

        /// <summary>
        /// Spans default to 1. For example, Place(grid, v, 1, 0, 4) covers row 1 across all four
        /// outer columns.
        /// </summary>
        private static void Place(Grid grid, View view, int row, int column, int columnSpan = 1, int rowSpan = 1) {
            Grid.SetRow(view, row);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, columnSpan);
            grid.Children.Add(view);
        }
    }
}
