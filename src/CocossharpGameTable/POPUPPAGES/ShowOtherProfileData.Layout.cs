/*
 * Builds the popup that shows another player's profile entirely in code, as a scaled-in page with
 * a dimmed background. The frame grid is split into 5/90/5 columns and 10/80/10 rows, and the
 * profile grid sits in its centre cell. Each view takes its content from the binding context by
 * property path: the avatar URL, name, tag text, six note colours and career statistics. Every
 * view is positioned through Place and the star-size helpers, and taps and changes are routed to
 * the class's handlers.
 */
using System;
using DLToolkit.Forms.Controls;
using MimeZo.LanguageHelpers;
using MimeZo.NativeControls;
using MimeZo.UtilityClasses;
using MimeZo.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class ShowOtherProfileData : PopupPage, IDisposable
    {
        /// <summary>
        /// Tick1 to Tick6 are the tick overlays returned by AddNoteColor for colour columns 1 to 6,
        /// and each starts fully transparent.
        /// </summary>
        private Image ImgClosePopup, BG_PlayerAvatar, ImgPlayerAvatar, Tick1, Tick2, Tick3, Tick4, Tick5, Tick6;
        private NativeEntry ColorNote;
        private CSTCheckBox chkMutePlayer;
        private FlowListView EmojiItemList;

        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("SetProfileImage", new ProfileImageFromURL());
            HasKeyboardOffset = false;
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromRgba(7, 8, 10, 153);
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            var frameGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(frameGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(frameGrid, Constraint.RelativeToParent(parent => parent.Width));
            AddStarColumns(frameGrid, 5, 90, 5);
            AddStarRows(frameGrid, 10, 80, 10);

            var profileGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(0)
            };
            Place(profileGrid, 1, 1);
            AddStarColumns(profileGrid, 2, 32, 32, 32, 2);
            profileGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50, GridUnitType.Absolute) });
            AddStarRows(profileGrid, 2, 12, 6, 8, 10, 11, 9, 10, 30);

            var background = new Image { Aspect = Aspect.Fill };
            background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            profileGrid.Children.Add(Place(background, 0, 0, 10, 5));

            var header = new Image { Aspect = Aspect.Fill };
            header.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            profileGrid.Children.Add(Place(header, 0, 0, 1, 5));

            var title = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromRgb(185, 185, 185),
                Text = "Profile",
                FontSize = 20
            };
            profileGrid.Children.Add(Place(title, 0, 1, 1, 3));

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTap(ImgClosePopup, OnBtnClosePopup);
            profileGrid.Children.Add(Place(ImgClosePopup, 0, 3, 1, 2));

            BG_PlayerAvatar = new Image
            {
                Source = "AvatarBlack",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            profileGrid.Children.Add(Place(BG_PlayerAvatar, 1, 1, 2, 3));

            ImgPlayerAvatar = new Image
            {
                Margin = new Thickness(0, 0, 0, -1),
                HeightRequest = 60,
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            ImgPlayerAvatar.SetBinding(Image.SourceProperty, new Binding("PlayerImageURL", converter: (IValueConverter)Resources["SetProfileImage"]));
            profileGrid.Children.Add(Place(ImgPlayerAvatar, 1, 1, 2, 3));

            var userName = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            userName.SetBinding(Label.TextProperty, "lblUserName");
            profileGrid.Children.Add(Place(userName, 3, 1, 1, 3));

            var userId = new Label
            {
                Opacity = 0,
                TextColor = Color.White,
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(-15, 15, 0, -10)
            };
            userId.SetBinding(Label.TextProperty, new Binding("lblUserId", stringFormat: "User ID : {0}"));
            profileGrid.Children.Add(Place(userId, 2, 2, 1, 3));

            ColorNote = new NativeEntry
            {
                Placeholder = Translate("lblTagText"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            ColorNote.SetBinding(Entry.TextProperty, "TagText");
            ColorNote.TextChanged += ClubNotice_TextChanged;
            ColorNote.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            ColorNote.FontSize = 14;
            ColorNote.TextColor = Color.FromRgb(173, 175, 174);
            ColorNote.IsPlayerEntry = true;
            ColorNote.VerticalOptions = LayoutOptions.FillAndExpand;
            profileGrid.Children.Add(Place(ColorNote, 4, 1, 1, 3));

            var noteColorGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Place(noteColorGrid, 5, 1, 1, 3);
            AddStarColumns(noteColorGrid, 1, 16.33, 16.33, 16.33, 16.33, 16.33, 16.33, 1);
            AddStarRows(noteColorGrid, 100);
            Tick1 = AddNoteColor(noteColorGrid, 1, "FNoteColor", FirstTap);
            Tick2 = AddNoteColor(noteColorGrid, 2, "SNoteColor", SecondTap);
            Tick3 = AddNoteColor(noteColorGrid, 3, "TNoteColor", ThirdTap);
            Tick4 = AddNoteColor(noteColorGrid, 4, "FourNoteColor", FourthTap);
            Tick5 = AddNoteColor(noteColorGrid, 5, "FifthNoteColor", FifthTap);
            Tick6 = AddNoteColor(noteColorGrid, 6, "SixNoteColor", SixthTap);
            profileGrid.Children.Add(noteColorGrid);

            var topLine = new Image
            {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            profileGrid.Children.Add(Place(topLine, 6, 0, 1, 5));

            AddStatistic(profileGrid, 1, "Career_VIPI", "{0} %", "VPIP");
            profileGrid.Children.Add(Place(CreateDivider(), 6, 1));
            AddStatistic(profileGrid, 2, "Career_TotalHands", null, "Hands");
            profileGrid.Children.Add(Place(CreateDivider(), 6, 2));
            AddStatistic(profileGrid, 3, "Career_TotalGames", null, "Games");

            var bottomLine = new Image
            {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            profileGrid.Children.Add(Place(bottomLine, 6, 0, 1, 5));

            chkMutePlayer = new CSTCheckBox();
            chkMutePlayer.SetValue(CSTCheckBox.CheckIDProperty, "MutePlayer");
            chkMutePlayer.OnCheckedChanged += CSTCheckBox_OnCheckedChanged;
            chkMutePlayer.CheckText = Translate("lblMutePlayer");
            chkMutePlayer.VerticalOptions = LayoutOptions.Start;
            chkMutePlayer.HorizontalOptions = LayoutOptions.Start;
            profileGrid.Children.Add(Place(chkMutePlayer, 7, 1, 1, 2));

            var reportPlayer = new Image
            {
                Source = "btnreportplayer",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            AddTap(reportPlayer, OnReportAbuse);
            profileGrid.Children.Add(Place(reportPlayer, 7, 3));

            EmojiItemList = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 10, 0, 10),
                SeparatorVisibility = SeparatorVisibility.Default,
                HorizontalOptions = LayoutOptions.Center,
                HasUnevenRows = true
            };
            EmojiItemList.SetValue(FlowListView.FlowColumnCountProperty, 4);
            EmojiItemList.FlowItemTapped += Handle_EmojiItemTapped;
            var emojiTemplate = CreateEmojiItemTemplate();
            EmojiItemList.SetValue(FlowListView.FlowColumnTemplateProperty, emojiTemplate);
            profileGrid.Children.Add(Place(EmojiItemList, 8, 1, 2, 3));

            frameGrid.Children.Add(profileGrid);
            var relativeLayout = new RelativeLayout();
            ((System.Collections.Generic.ICollection<View>)relativeLayout.Children).Add(frameGrid);
            Content = new ScrollView { Content = relativeLayout };
        }

        /// <summary>
        /// Puts a 35-unit colour square and a hidden tick into row 0 of the given column, and wires
        /// both to the same handler. It returns the tick so the caller can reveal it later.
        /// </summary>
        private Image AddNoteColor(Grid grid, int column, string colorPath, EventHandler onTapped)
        {
            var colorBox = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                StyleId = colorPath,
                HeightRequest = 35,
                WidthRequest = 35,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // colorPath serves both as the binding path for the square's colour and as its
            // StyleId.
            colorBox.SetBinding(VisualElement.BackgroundColorProperty, colorPath);
            colorBox.SetValue(RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 2d);
            AddTap(colorBox, onTapped);
            grid.Children.Add(Place(colorBox, 0, column));

            var tick = new Image
            {
                WidthRequest = 20,
                HeightRequest = 20,
                Source = "IconTick3",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Opacity = 0
            };
            // The tick covers the square in the same cell, so it needs the same handler for a tap
            // there to select the colour.
            AddTap(tick, onTapped);
            grid.Children.Add(Place(tick, 0, column));
            return tick;
        }

        /// <summary>
        /// Adds a bound value label and a fixed caption to row 6 of the given column. With a null
        /// format the raw value is shown, and "{0} %" turns 42 into "42 %".
        /// </summary>
        private static void AddStatistic(Grid grid, int column, string valuePath, string stringFormat, string caption)
        {
            var value = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 10)
            };
            value.SetBinding(Label.TextProperty, new Binding(valuePath, stringFormat: stringFormat));
            grid.Children.Add(Place(value, 6, column));

            var title = new Label
            {
                Text = caption,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 5)
            };
            grid.Children.Add(Place(title, 6, column));
        }

        /// <summary>
        /// A view can have only one parent at a time, so each divider needs its own instance.
        /// </summary>
        private static Image CreateDivider()
        {
            return new Image
            {
                Source = "ImageDivider",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        private static void AddTap(View view, EventHandler onTapped)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += onTapped;
            view.GestureRecognizers.Add(tap);
        }

        private static string Translate(string key)
        {
            // Calls the translation markup extension with no service provider, so only the key
            // decides the returned text.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Star sizes are relative, so the widths 5, 90 and 5 give the middle column 90% of the
        /// width.
        /// </summary>
        private static void AddStarColumns(Grid grid, params double[] widths)
        {
            foreach (var width in widths)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
        }

        private static void AddStarRows(Grid grid, params double[] heights)
        {
            foreach (var height in heights)
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Star) });
        }

        /// <summary>
        /// Returns the same view, so it can be positioned inline inside Children.Add.
        /// </summary>
        private static T Place<T>(T view, int row, int column, int rowSpan = 1, int columnSpan = 1) where T : View
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumnSpan(view, columnSpan);
            return view;
        }
    }
}
