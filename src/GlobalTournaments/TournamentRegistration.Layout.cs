/*
 * Builds the tournament registration popup in code. InitializeComponent nests a panel grid inside
 * an outer grid and fills it with a header, four payment-option rows, a hidden ticket picker,
 * three buttons and a note area. It wires tappable views to handlers such as OnPayCash or
 * OnTapSelectTicket. Value labels bind either to the page's BindingContext by property name or
 * directly to App.objMainUserViewModel. The static helpers below place views in grid cells, attach
 * tap recognizers and build the repeated radio, label and button styles.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using MimeZo.LanguageHelpers;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;

namespace MimeZo.Views.GlobalTournaments
{
    public partial class TournamentRegistration : PopupPage
    {
        /// <summary>
        /// Shared palette for header, option, value, dark box and note text.
        /// </summary>
        private static readonly Color HeaderTextColor = Color.FromHex("#B9B9B9");
        private static readonly Color OptionTextColor = Color.FromHex("#C1BFBF");
        private static readonly Color ValueTextColor = Color.FromHex("#38F5FF");
        private static readonly Color DarkBoxColor = Color.FromHex("#171717");
        private static readonly Color NoteTextColor = Color.FromHex("#FFCE00");

        Label TournamentFeesLbl, lblTbuyIn, lblTAvailable, LblPayCash, LblTournyChips, LblVIPPoints, LblUseTickets, LblTicketName, LblAvailableTicket;
        Image ImgClosePopup, PopupBG, PayCashBtn1, PayCashBtn2, TourneyChipsBtn1, TourneyChipsBtn2, VIPPointsBtn1, VIPPointsBtn2, UseTicketsBtn1, UseTicketsBtn2, IconSort;
        BoxView PicketBtn, Bx_Note;
        Picker TicketPicker;
        SubmitImage BtnDeposit, BtnCancel, BtnOk;

        /// <summary>
        /// Sizes come from star ratios. The outer 3/94/3 columns and 20/60/20 rows center the panel
        /// at 94% width and 60% height. The inner grid gives row 0 a fixed 50 units and shares the
        /// rest among eight star rows totalling 100, so the button row gets 25%.
        /// </summary>
        private void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1d,
                ScaleOut = 1d,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.SpringOut,
                HasBackgroundAnimation = true
            };

            var outerGrid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 0d
            };
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });

            var grid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                Padding = new Thickness(0d)
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            Grid.SetRow(grid, 1);
            Grid.SetColumn(grid, 1);

            var background = new Image { Aspect = Aspect.Fill };
            background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            AddToGrid(grid, background, 0, 0, 9, 5);

            var header = new Image { Aspect = Aspect.Fill };
            header.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            AddToGrid(grid, header, 0, 0, 1, 5);

            TournamentFeesLbl = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = HeaderTextColor,
                Text = Translate("TournamentFeesLbl"),
                FontSize = 17d
            };
            AddToGrid(grid, TournamentFeesLbl, 0, 1, 1, 3);

            ImgClosePopup = new Image
            {
                WidthRequest = 40d,
                HeightRequest = 40d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5d, 5d, 5d, 9d)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTap(ImgClosePopup, OnBtnClosePopup);
            AddToGrid(grid, ImgClosePopup, 0, 3, 1, 2);

            lblTbuyIn = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Text = "Buy In",
                FontSize = 12d
            };
            AddToGrid(grid, lblTbuyIn, 1, 2);

            lblTAvailable = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Text = "Available",
                FontSize = 12d
            };
            AddToGrid(grid, lblTAvailable, 1, 3);

            PopupBG = new Image
            {
                Source = "TourneyRegistrationBG",
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AddToGrid(grid, PopupBG, 2, 1, 4, 3);

            PayCashBtn1 = CreateRadioImage("RadioBtn1", 1d, OnPayCash);
            AddToGrid(grid, PayCashBtn1, 2, 1);
            PayCashBtn2 = CreateRadioImage("RadioBtn2", 0d, OnPayCash);
            AddToGrid(grid, PayCashBtn2, 2, 1);
            LblPayCash = CreateOptionLabel("LblPayCash", OnPayCash);
            AddToGrid(grid, LblPayCash, 2, 1);

            var buyInLabel = CreateValueLabel();
            buyInLabel.SetBinding(Label.TextProperty, "BuyIn");
            AddToGrid(grid, buyInLabel, 2, 2);

            var playerChipsLabel = CreateValueLabel();
            playerChipsLabel.SetBinding(Label.TextProperty, new Binding("PlayerChipDisplay", source: App.objMainUserViewModel));
            AddToGrid(grid, playerChipsLabel, 2, 3);

            TourneyChipsBtn1 = CreateRadioImage("RadioBtn1", 1d, OnPayTourneyChips);
            AddToGrid(grid, TourneyChipsBtn1, 3, 1);
            TourneyChipsBtn2 = CreateRadioImage("RadioBtn2", 0d, OnPayTourneyChips);
            AddToGrid(grid, TourneyChipsBtn2, 3, 1);
            LblTournyChips = CreateOptionLabel("LblTournyChips", OnPayTourneyChips);
            AddToGrid(grid, LblTournyChips, 3, 1);

            var tourneyChipsLabel = CreateValueLabel();
            tourneyChipsLabel.SetBinding(Label.TextProperty, "TourneyChips");
            AddToGrid(grid, tourneyChipsLabel, 3, 2);

            var playerTourneyChipsLabel = CreateValueLabel();
            playerTourneyChipsLabel.SetBinding(Label.TextProperty, new Binding("PlayerTourneyChips", source: App.objMainUserViewModel));
            AddToGrid(grid, playerTourneyChipsLabel, 3, 3);

            VIPPointsBtn1 = CreateRadioImage("RadioBtn1", 1d, OnPayVIPPoints);
            AddToGrid(grid, VIPPointsBtn1, 4, 1);
            VIPPointsBtn2 = CreateRadioImage("RadioBtn2", 0d, OnPayVIPPoints);
            AddToGrid(grid, VIPPointsBtn2, 4, 1);
            LblVIPPoints = CreateOptionLabel("lblVIPPoints", OnPayVIPPoints);
            AddToGrid(grid, LblVIPPoints, 4, 1);

            var vipPointsLabel = CreateValueLabel();
            vipPointsLabel.SetBinding(Label.TextProperty, "VipPoints");
            AddToGrid(grid, vipPointsLabel, 4, 2);

            var vipChipsLabel = CreateValueLabel();
            vipChipsLabel.SetBinding(Label.TextProperty, new Binding("VIPChips", source: App.objMainUserViewModel));
            AddToGrid(grid, vipChipsLabel, 4, 3);

            UseTicketsBtn1 = CreateRadioImage("RadioBtn1", 1d, OnUseTickets);
            AddToGrid(grid, UseTicketsBtn1, 5, 1);
            UseTicketsBtn2 = CreateRadioImage("RadioBtn2", 0d, OnUseTickets);
            AddToGrid(grid, UseTicketsBtn2, 5, 1);
            LblUseTickets = CreateOptionLabel("LblUseTickets", OnUseTickets);
            AddToGrid(grid, LblUseTickets, 5, 1);

            PicketBtn = new BoxView
            {
                IsVisible = false,
                WidthRequest = 200d,
                HeightRequest = 28d,
                BackgroundColor = DarkBoxColor,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10d, 0d, 15d, 0d)
            };
            AddTap(PicketBtn, OnTapSelectTicket);
            AddToGrid(grid, PicketBtn, 5, 2, 1, 2);

            LblTicketName = new Label
            {
                FontSize = 12d,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(15d, 2d, 0d, 0d)
            };
            LblTicketName.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblTicketName.SetBinding(Label.TextProperty, "TicketName");
            AddTap(LblTicketName, OnTapSelectTicket);
            AddToGrid(grid, LblTicketName, 5, 2, 1, 2);

            IconSort = new Image
            {
                Source = "icon_sort",
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 13d,
                HeightRequest = 20d,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(-15d, 0d, 15d, 0d)
            };
            AddTap(IconSort, OnTapSelectTicket);
            AddToGrid(grid, IconSort, 5, 3);

            TicketPicker = new Picker
            {
                IsVisible = false,
                TextColor = OptionTextColor,
                Title = "Choose Ticket",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0d, 0d, 5d, 0d)
            };
            TicketPicker.SelectedIndexChanged += TicketPicker_SelectedIndexChanged;
            AddToGrid(grid, TicketPicker, 3, 2, 3, 2);

            BtnDeposit = CreateSubmitButton("Btn_Blank5", "lblDeposit", LayoutOptions.Start);
            BtnDeposit.Completed += OnBtnDepositClick;
            AddToGrid(grid, BtnDeposit, 6, 1);

            BtnCancel = CreateSubmitButton("Btn_Blank6", "LblCancel", LayoutOptions.End);
            BtnCancel.Completed += OnBtnCancel;
            AddToGrid(grid, BtnCancel, 6, 1, 1, 2);

            BtnOk = CreateSubmitButton("Btn_Blank6", "lblOK", LayoutOptions.End);
            BtnOk.Completed += OnOK;
            AddToGrid(grid, BtnOk, 6, 3);

            Bx_Note = new BoxView
            {
                WidthRequest = 127d,
                HeightRequest = 50d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = DarkBoxColor
            };
            AddToGrid(grid, Bx_Note, 7, 1, 1, 3);

            LblAvailableTicket = new Label
            {
                TextColor = NoteTextColor,
                FontSize = 12d,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(5d, 0d, 5d, 0d)
            };
            LblAvailableTicket.SetBinding(Label.TextProperty, "RegisterTicketNote");
            AddToGrid(grid, LblAvailableTicket, 7, 1, 1, 3);

            outerGrid.Children.Add(grid);

            var layout = new RelativeLayout();
            layout.Children.Add(outerGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = layout;
        }

        private static string Translate(string key)
        {
            // Runs the translation markup extension directly, with a null service provider, to
            // turn the key into display text.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static void AddToGrid(Grid grid, View view, int row, int column, int rowSpan = 1, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // Row and column span are set only when they differ from 1, the grid default, so a
            // plain call fills a single cell.
            if (rowSpan != 1)
            {
                Grid.SetRowSpan(view, rowSpan);
            }
            if (columnSpan != 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
            grid.Children.Add(view);
        }

        private static void AddTap(View view, EventHandler handler)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += handler;
            view.GestureRecognizers.Add(tap);
        }

        private static Image CreateRadioImage(string source, double opacity, EventHandler handler)
        {
            // Each option row stacks two of these in the same cell, one at opacity 1 and one at 0,
            // both tapping the same handler. Every radio image starts disabled.
            var image = new Image
            {
                IsEnabled = false,
                Source = source,
                Opacity = opacity,
                Margin = new Thickness(5d, 0d, -5d, 0d),
                WidthRequest = 20d,
                HeightRequest = 20d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            AddTap(image, handler);
            return image;
        }

        private static Label CreateOptionLabel(string textKey, EventHandler handler)
        {
            var label = new Label
            {
                IsEnabled = false,
                Text = Translate(textKey),
                TextColor = OptionTextColor,
                FontSize = 14d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(35d, 0d, 0d, 0d)
            };
            AddTap(label, handler);
            return label;
        }

        private static Label CreateValueLabel()
        {
            return new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                FontSize = 12d,
                TextColor = ValueTextColor,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
        }

        private static SubmitImage CreateSubmitButton(string source, string textKey, LayoutOptions horizontalOptions)
        {
            var button = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = horizontalOptions,
                WidthRequest = 100d,
                HeightRequest = 45d
            };
            // The string converts implicitly to an ImageSource.
            button.SetValue(SubmitImage.RegularSourceProperty, (ImageSource)source);
            button.LabelText = Translate(textKey);
            // Scale 1 at rest and 0.9 while pressed makes the button shrink on touch.
            button.SetValue(SubmitImage.RegularScaleProperty, 1d);
            button.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            return button;
        }
    }
}
