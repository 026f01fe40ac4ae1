/*
 * Builds the popup's visual tree in code: a dimmed, scale-animated page whose centre grid holds a
 * header with a close icon, a scrolling list of bordered option groups, and a footer with back and
 * save buttons. Each option puts two images in the same grid cell, one opaque and one transparent,
 * and routes taps on both images and its label to one handler. Small static helpers set grid
 * placement, attach taps, translate keys and build the repeated controls.
 */
namespace MimeZo.Views.Profile {
    using System;
    using Xamarin.Forms;
    using MimeZo.UtilityClasses;
    using MimeZo.LanguageHelpers;
    using MimeZo.Views.ActionButton;
    
    
    public partial class GeneralSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage {

        private Label lblGnrlSettHeader, lbllogout, lblExit, lblPopuppg, lblEnblspsrlnk, lblBlkInvite;
        private Image ImgClosePopup, ExitBtn, ExitBtn1, DisableBtn, DisableBtn1, EnableSponsorBtn, EnableSponsorBtn1, BinvitationBtn, BinvitationBtn1, ImgFooterBG;
        private SubmitImage LblBack, lblSaveButton;
        
        private void InitializeComponent() {
            this.CloseWhenBackgroundIsClicked = false;
            this.HasKeyboardOffset = false;
            this.BackgroundColor = new global::Xamarin.Forms.Color(0.0274509806186151, 0.0313725508749485, 0.0392156876623631, 0.600000023841858);
            this.Animation = new global::Rg.Plugins.Popup.Animations.ScaleAnimation {
                PositionIn = global::Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center,
                PositionOut = global::Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            Grid mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });

            Grid containerGrid = new Grid();
            Place(containerGrid, 1, 1);
            containerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            containerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            containerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            containerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            containerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            containerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            containerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

            Image backgroundImage = new Image { Aspect = Aspect.Fill };
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            Place(backgroundImage, 0, 0, 3, 4);
            containerGrid.Children.Add(backgroundImage);

            Image headerImage = new Image { Aspect = Aspect.Fill };
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            Place(headerImage, 0, 0, 1, 4);
            containerGrid.Children.Add(headerImage);

            this.lblGnrlSettHeader = new Label {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = Translate("lblGnrlSettHeader"),
                FontSize = 20
            };
            this.lblGnrlSettHeader.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Place(this.lblGnrlSettHeader, 0, 0, 1, 4);
            containerGrid.Children.Add(this.lblGnrlSettHeader);

            this.ImgClosePopup = new Image {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            this.ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTap(this.ImgClosePopup, this.OnBtnClosePopup);
            Place(this.ImgClosePopup, 0, 1, 1, 3);
            containerGrid.Children.Add(this.ImgClosePopup);

            ScrollView scrollView = new ScrollView {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(10, 0, 10, 4)
            };
            Place(scrollView, 1, 0, 1, 4);

            Grid settingsGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            settingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            settingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80) });
            settingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
            settingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(120) });
            settingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });

            Image resetImage = new Image {
                Source = ImageSource.FromFile("IconReset"),
                WidthRequest = 30,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            AddTap(resetImage, this.OnResetButton);
            Place(resetImage, 0, 0);
            settingsGrid.Children.Add(resetImage);

            Grid logoutGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, Padding = new Thickness(0) };
            Place(logoutGrid, 1, 0);
            logoutGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            logoutGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            logoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
            logoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(88, GridUnitType.Star) });

            global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView logoutBox = CreateFrameBox();
            Place(logoutBox, 0, 0, 2, 2);
            logoutGrid.Children.Add(logoutBox);

            this.lbllogout = new Label {
                Text = Translate("lbllogout"),
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(5, 5, 0, 0)
            };
            this.lbllogout.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Place(this.lbllogout, 0, 0, 1, 2);
            logoutGrid.Children.Add(this.lbllogout);

            this.ExitBtn = CreateCheckBox("CheckBox1", 1, this.OnExitBtnClick);
            Place(this.ExitBtn, 1, 0);
            logoutGrid.Children.Add(this.ExitBtn);

            this.ExitBtn1 = CreateCheckBox("CheckBox2", 0, this.OnExitBtnClick);
            Place(this.ExitBtn1, 1, 0);
            logoutGrid.Children.Add(this.ExitBtn1);

            this.lblExit = CreateOptionLabel("lbllogoutconsider", this.OnExitBtnClick);
            Place(this.lblExit, 1, 1);
            logoutGrid.Children.Add(this.lblExit);

            settingsGrid.Children.Add(logoutGrid);

            Grid optionsGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, Padding = new Thickness(0) };
            Place(optionsGrid, 3, 0);
            optionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
            optionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(88, GridUnitType.Star) });
            optionsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            optionsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            optionsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView optionsBox = CreateFrameBox();
            Place(optionsBox, 0, 0, 3, 2);
            optionsGrid.Children.Add(optionsBox);

            this.DisableBtn = CreateCheckBox("CheckBox1", 1, this.OnDisableBtnClick);
            Place(this.DisableBtn, 0, 0);
            optionsGrid.Children.Add(this.DisableBtn);

            this.DisableBtn1 = CreateCheckBox("CheckBox2", 0, this.OnDisableBtnClick);
            Place(this.DisableBtn1, 0, 0);
            optionsGrid.Children.Add(this.DisableBtn1);

            this.lblPopuppg = CreateOptionLabel("lblPopuppg", this.OnDisableBtnClick);
            Place(this.lblPopuppg, 0, 1);
            optionsGrid.Children.Add(this.lblPopuppg);

            this.EnableSponsorBtn = CreateCheckBox("CheckBox1", 1, this.OnEnableSponsorBtnClick);
            Place(this.EnableSponsorBtn, 1, 0);
            optionsGrid.Children.Add(this.EnableSponsorBtn);

            this.EnableSponsorBtn1 = CreateCheckBox("CheckBox2", 0, this.OnEnableSponsorBtnClick);
            Place(this.EnableSponsorBtn1, 1, 0);
            optionsGrid.Children.Add(this.EnableSponsorBtn1);

            this.lblEnblspsrlnk = CreateOptionLabel("lblEnblspsrlnk", this.OnEnableSponsorBtnClick);
            Place(this.lblEnblspsrlnk, 1, 1);
            optionsGrid.Children.Add(this.lblEnblspsrlnk);

            this.BinvitationBtn = CreateCheckBox("CheckBox1", 1, this.OnBinvitationBtnClick);
            Place(this.BinvitationBtn, 2, 0);
            optionsGrid.Children.Add(this.BinvitationBtn);

            this.BinvitationBtn1 = CreateCheckBox("CheckBox2", 0, this.OnBinvitationBtnClick);
            Place(this.BinvitationBtn1, 2, 0);
            optionsGrid.Children.Add(this.BinvitationBtn1);

            this.lblBlkInvite = CreateOptionLabel("lblBlkInvite", this.OnBinvitationBtnClick);
            Place(this.lblBlkInvite, 2, 1);
            optionsGrid.Children.Add(this.lblBlkInvite);

            settingsGrid.Children.Add(optionsGrid);
            scrollView.Content = settingsGrid;
            containerGrid.Children.Add(scrollView);

            this.ImgFooterBG = new Image { Aspect = Aspect.Fill, Margin = new Thickness(1) };
            this.ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            Place(this.ImgFooterBG, 2, 0, 1, 4);
            containerGrid.Children.Add(this.ImgFooterBG);

            this.LblBack = new SubmitImage {
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 164,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Center
            };
            this.LblBack.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            this.LblBack.LabelText = Translate("LblBack");
            this.LblBack.SetValue(SubmitImage.RegularScaleProperty, 1d);
            this.LblBack.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            this.LblBack.Completed += this.CancelHandle_TouchCompleted;
            Place(this.LblBack, 2, 1);
            containerGrid.Children.Add(this.LblBack);

            this.lblSaveButton = new SubmitImage {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            this.lblSaveButton.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            this.lblSaveButton.LabelText = Translate("lblSaveButton");
            this.lblSaveButton.SetValue(SubmitImage.RegularScaleProperty, 1d);
            this.lblSaveButton.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            this.lblSaveButton.Completed += this.Handle_TouchCompleted;
            Place(this.lblSaveButton, 2, 2);
            containerGrid.Children.Add(this.lblSaveButton);

            mainGrid.Children.Add(containerGrid);

            RelativeLayout relativeLayout = new RelativeLayout();
            relativeLayout.Children.Add(mainGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));
            this.Content = relativeLayout;
        }

        /// <summary>
        /// Spans default to 1, so Place(view, 1, 0) fills one cell, while Place(backgroundImage, 0,
        /// 0, 3, 4) covers all three rows and four columns of containerGrid.
        /// </summary>
        private static void Place(View view, int row, int column, int rowSpan = 1, int columnSpan = 1) {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumnSpan(view, columnSpan);
        }

        private static void AddTap(View view, EventHandler handler) {
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += handler;
            view.GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Resolves a localization key by calling the markup extension's ProvideValue directly,
        /// with no service provider, and casting the result to string.
        /// </summary>
        private static string Translate(string key) {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Opacity decides which image of a stacked pair shows; callers pass 1 for CheckBox1 and 0
        /// for CheckBox2, so at first only CheckBox1 is visible.
        /// </summary>
        private static Image CreateCheckBox(string source, double opacity, EventHandler tapped) {
            Image image = new Image {
                Source = ImageSource.FromFile(source),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = opacity,
                WidthRequest = 25,
                HeightRequest = 25,
                Margin = new Thickness(10, 0, -10, 0)
            };
            AddTap(image, tapped);
            return image;
        }

        private static Label CreateOptionLabel(string key, EventHandler tapped) {
            Label label = new Label {
                Text = Translate(key),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            label.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            AddTap(label, tapped);
            return label;
        }

        /// <summary>
        /// Added first in each option group and spanning all of its cells, so the later children
        /// are drawn above this border.
        /// </summary>
        private static global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView CreateFrameBox() {
            return new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BorderColor = new Color(0.341176480054855, 0.341176480054855, 0.341176480054855, 1),
                BorderThickness = 1,
                BackgroundColor = Color.Transparent,
                CornerRadius = 3
            };
        }
    }
}
