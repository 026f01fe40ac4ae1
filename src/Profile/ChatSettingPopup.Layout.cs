/*
 * Builds the popup's whole view tree in code: a dimmed, centred panel with a header, a scrolling
 * settings grid, overlay slides and Back/Save buttons, all wired to handlers.
 */
using MimeZo.LanguageHelpers;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using MimeZo.Views.Menu;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace MimeZo.Views.Profile
{
    public partial class ChatSettingPopup : PopupPage
    {
        private void InitializeComponent()
        {
            Xamarin.Forms.Internals.INameScope nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);

            this.SetValue(PopupPage.CloseWhenBackgroundIsClickedProperty, false);
            this.SetValue(PopupPage.HasKeyboardOffsetProperty, false);
            this.SetValue(VisualElement.BackgroundColorProperty, Color.FromRgba(7, 8, 10, 153));
            var scaleAnimation = new ScaleAnimation {
                PositionIn = MoveAnimationOptions.Center, PositionOut = MoveAnimationOptions.Center, ScaleIn = 1, ScaleOut = 1, DurationIn = 200, DurationOut = 200, EasingIn = Easing.SinOut, EasingOut = Easing.SinIn, HasBackgroundAnimation = true
            };
            this.SetValue(PopupPage.AnimationProperty, scaleAnimation);

            var mainLayout = new RelativeLayout();

            var rootGrid = new Grid();
            rootGrid.SetValue(Grid.RowSpacingProperty, 0d);
            rootGrid.SetValue(Grid.ColumnSpacingProperty, 0d);
            rootGrid.SetValue(RelativeLayout.HeightConstraintProperty, Constraint.RelativeToParent(parent => parent.Height));
            rootGrid.SetValue(RelativeLayout.WidthConstraintProperty, Constraint.RelativeToParent(parent => parent.Width));
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("3*")
            });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("94*")
            });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("3*")
            });
            rootGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*")
            });
            rootGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("60*")
            });
            rootGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*")
            });

            var popupGrid = new Grid();
            popupGrid.SetValue(Grid.RowProperty, 1);
            popupGrid.SetValue(Grid.ColumnProperty, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")
            });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("45*")
            });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("45*")
            });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")
            });
            popupGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });
            popupGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")
            });
            popupGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")
            });
            popupGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")
            });
            popupGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")
            });
            popupGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });

            var backgroundImage = new Image();
            backgroundImage.SetValue(Grid.RowProperty, 0);
            backgroundImage.SetValue(Grid.RowSpanProperty, 6);
            backgroundImage.SetValue(Grid.ColumnProperty, 0);
            backgroundImage.SetValue(Grid.ColumnSpanProperty, 4);
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            backgroundImage.SetValue(Image.AspectProperty, Aspect.Fill);
            popupGrid.Children.Add(backgroundImage);

            var headerImage = new Image();
            headerImage.SetValue(Grid.RowProperty, 0);
            headerImage.SetValue(Grid.ColumnProperty, 0);
            headerImage.SetValue(Grid.ColumnSpanProperty, 4);
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            headerImage.SetValue(Image.AspectProperty, Aspect.Fill);
            popupGrid.Children.Add(headerImage);

            lblchatheader = new Label();
            lblchatheader.SetValue(Grid.RowProperty, 0);
            lblchatheader.SetValue(Grid.ColumnProperty, 0);
            lblchatheader.SetValue(Grid.ColumnSpanProperty, 4);
            lblchatheader.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblchatheader.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
            lblchatheader.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            lblchatheader.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "lblchatheader" }).ProvideValue(new XamlServiceProvider());
            lblchatheader.SetValue(Label.FontSizeProperty, 20d);
            if (lblchatheader.StyleId == null)
                lblchatheader.StyleId = "lblchatheader";
            nameScope.RegisterName("lblchatheader", lblchatheader);
            popupGrid.Children.Add(lblchatheader);

            ImgClosePopup = new Image();
            ImgClosePopup.SetValue(Grid.RowProperty, 0);
            ImgClosePopup.SetValue(Grid.ColumnProperty, 1);
            ImgClosePopup.SetValue(Grid.ColumnSpanProperty, 3);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            ImgClosePopup.SetValue(VisualElement.WidthRequestProperty, 40d);
            ImgClosePopup.SetValue(VisualElement.HeightRequestProperty, 40d);
            ImgClosePopup.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            ImgClosePopup.SetValue(View.VerticalOptionsProperty, LayoutOptions.StartAndExpand);
            ImgClosePopup.SetValue(View.MarginProperty, new Thickness(5, 5, 5, 9));
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            if (ImgClosePopup.StyleId == null)
                ImgClosePopup.StyleId = "ImgClosePopup";
            nameScope.RegisterName("ImgClosePopup", ImgClosePopup);
            popupGrid.Children.Add(ImgClosePopup);

            var settingsScroll = new ScrollView();
            settingsScroll.SetValue(Grid.RowProperty, 1);
            settingsScroll.SetValue(Grid.RowSpanProperty, 4);
            settingsScroll.SetValue(Grid.ColumnProperty, 0);
            settingsScroll.SetValue(Grid.ColumnSpanProperty, 4);
            settingsScroll.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            settingsScroll.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            settingsScroll.SetValue(View.MarginProperty, new Thickness(10, 0, 10, 0));

            var settingsGrid = new Grid();
            settingsGrid.SetValue(Grid.RowSpacingProperty, 0d);
            settingsGrid.SetValue(Grid.ColumnSpacingProperty, 0d);
            var hideSlidesTap = new TapGestureRecognizer();
            hideSlidesTap.Tapped += HideAllSlides;
            settingsGrid.GestureRecognizers.Add(hideSlidesTap);
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50")
            });
            settingsGrid.RowDefinitions.Add(new RowDefinition {
                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30")
            });
            settingsGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50*")
            });
            settingsGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("40*")
            });
            settingsGrid.ColumnDefinitions.Add(new ColumnDefinition {
                Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*")
            });

            var resetImage = new Image();
            resetImage.SetValue(Grid.RowProperty, 0);
            resetImage.SetValue(Grid.ColumnProperty, 1);
            resetImage.SetValue(Grid.ColumnSpanProperty, 2);
            resetImage.SetValue(Image.SourceProperty, ImageSource.FromFile("IconReset"));
            resetImage.SetValue(VisualElement.WidthRequestProperty, 30d);
            resetImage.SetValue(VisualElement.HeightRequestProperty, 30d);
            resetImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
            resetImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            var resetTap = new TapGestureRecognizer();
            resetTap.Tapped += ResetSetting;
            resetImage.GestureRecognizers.Add(resetTap);
            settingsGrid.Children.Add(resetImage);

            lblDealerchat = new Label();
            lblDealerchat.SetValue(Grid.RowProperty, 1);
            lblDealerchat.SetValue(Grid.ColumnProperty, 0);
            lblDealerchat.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "lblDealerchat" }).ProvideValue(new XamlServiceProvider());
            lblDealerchat.SetValue(Label.FontSizeProperty, 15d);
            lblDealerchat.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblDealerchat.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            lblDealerchat.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            if (lblDealerchat.StyleId == null)
                lblDealerchat.StyleId = "lblDealerchat";
            nameScope.RegisterName("lblDealerchat", lblDealerchat);
            settingsGrid.Children.Add(lblDealerchat);

            DealerChatPicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            DealerChatPicker.SetValue(Grid.RowProperty, 1);
            DealerChatPicker.SetValue(Grid.ColumnProperty, 1);
            DealerChatPicker.SetValue(Grid.ColumnSpanProperty, 2);
            DealerChatPicker.SetBinding(VisualElement.BackgroundColorProperty, "SelectedDealerColor");
            DealerChatPicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1d);
            DealerChatPicker.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 10));
            var dealerPickerTap = new TapGestureRecognizer();
            dealerPickerTap.Tapped += OnDealerChatPicker;
            DealerChatPicker.GestureRecognizers.Add(dealerPickerTap);
            if (DealerChatPicker.StyleId == null)
                DealerChatPicker.StyleId = "DealerChatPicker";
            nameScope.RegisterName("DealerChatPicker", DealerChatPicker);
            settingsGrid.Children.Add(DealerChatPicker);

            var dealerMoreImage = new Image();
            dealerMoreImage.SetValue(Grid.RowProperty, 1);
            dealerMoreImage.SetValue(Grid.ColumnProperty, 2);
            dealerMoreImage.SetValue(Image.SourceProperty, ImageSource.FromFile("iconmore"));
            dealerMoreImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            dealerMoreImage.SetValue(VisualElement.WidthRequestProperty, 25d);
            dealerMoreImage.SetValue(VisualElement.HeightRequestProperty, 25d);
            dealerMoreImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            var dealerMoreTap = new TapGestureRecognizer();
            dealerMoreTap.Tapped += OnDealerChatPicker;
            dealerMoreImage.GestureRecognizers.Add(dealerMoreTap);
            settingsGrid.Children.Add(dealerMoreImage);

            lblPlayerchat = new Label();
            lblPlayerchat.SetValue(Grid.RowProperty, 2);
            lblPlayerchat.SetValue(Grid.ColumnProperty, 0);
            lblPlayerchat.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "lblPlayerchat" }).ProvideValue(new XamlServiceProvider());
            lblPlayerchat.SetValue(Label.FontSizeProperty, 15d);
            lblPlayerchat.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblPlayerchat.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            lblPlayerchat.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            if (lblPlayerchat.StyleId == null)
                lblPlayerchat.StyleId = "lblPlayerchat";
            nameScope.RegisterName("lblPlayerchat", lblPlayerchat);
            settingsGrid.Children.Add(lblPlayerchat);

            PlayerChatPicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            PlayerChatPicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1d);
            PlayerChatPicker.SetValue(Grid.RowProperty, 2);
            PlayerChatPicker.SetValue(Grid.ColumnProperty, 1);
            PlayerChatPicker.SetValue(Grid.ColumnSpanProperty, 2);
            PlayerChatPicker.SetBinding(VisualElement.BackgroundColorProperty, "SelectedPlayerColor");
            PlayerChatPicker.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 10));
            var playerPickerTap = new TapGestureRecognizer();
            playerPickerTap.Tapped += OnPlayerChatPicker;
            PlayerChatPicker.GestureRecognizers.Add(playerPickerTap);
            if (PlayerChatPicker.StyleId == null)
                PlayerChatPicker.StyleId = "PlayerChatPicker";
            nameScope.RegisterName("PlayerChatPicker", PlayerChatPicker);
            settingsGrid.Children.Add(PlayerChatPicker);

            var playerMoreImage = new Image();
            playerMoreImage.SetValue(Grid.RowProperty, 2);
            playerMoreImage.SetValue(Grid.ColumnProperty, 2);
            playerMoreImage.SetValue(Image.SourceProperty, ImageSource.FromFile("iconmore"));
            playerMoreImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            playerMoreImage.SetValue(VisualElement.WidthRequestProperty, 25d);
            playerMoreImage.SetValue(VisualElement.HeightRequestProperty, 25d);
            playerMoreImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            var playerMoreTap = new TapGestureRecognizer();
            playerMoreTap.Tapped += OnPlayerChatPicker;
            playerMoreImage.GestureRecognizers.Add(playerMoreTap);
            settingsGrid.Children.Add(playerMoreImage);

            lblWinText = new Label();
            lblWinText.SetValue(Grid.RowProperty, 3);
            lblWinText.SetValue(Grid.ColumnProperty, 0);
            lblWinText.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "lblWinText" }).ProvideValue(new XamlServiceProvider());
            lblWinText.SetValue(Label.FontSizeProperty, 15d);
            lblWinText.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblWinText.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            lblWinText.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            if (lblWinText.StyleId == null)
                lblWinText.StyleId = "lblWinText";
            nameScope.RegisterName("lblWinText", lblWinText);
            settingsGrid.Children.Add(lblWinText);

            WinningTextPicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            WinningTextPicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1d);
            WinningTextPicker.SetValue(Grid.RowProperty, 3);
            WinningTextPicker.SetValue(Grid.ColumnProperty, 1);
            WinningTextPicker.SetValue(Grid.ColumnSpanProperty, 2);
            WinningTextPicker.SetBinding(VisualElement.BackgroundColorProperty, "SelectedWinningTextColor");
            WinningTextPicker.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 10));
            var winningPickerTap = new TapGestureRecognizer();
            winningPickerTap.Tapped += OnWinningTextPicker;
            WinningTextPicker.GestureRecognizers.Add(winningPickerTap);
            if (WinningTextPicker.StyleId == null)
                WinningTextPicker.StyleId = "WinningTextPicker";
            nameScope.RegisterName("WinningTextPicker", WinningTextPicker);
            settingsGrid.Children.Add(WinningTextPicker);

            var winningMoreImage = new Image();
            winningMoreImage.SetValue(Grid.RowProperty, 3);
            winningMoreImage.SetValue(Grid.ColumnProperty, 2);
            winningMoreImage.SetValue(Image.SourceProperty, ImageSource.FromFile("iconmore"));
            winningMoreImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            winningMoreImage.SetValue(VisualElement.WidthRequestProperty, 25d);
            winningMoreImage.SetValue(VisualElement.HeightRequestProperty, 25d);
            winningMoreImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            var winningMoreTap = new TapGestureRecognizer();
            winningMoreTap.Tapped += OnWinningTextPicker;
            winningMoreImage.GestureRecognizers.Add(winningMoreTap);
            settingsGrid.Children.Add(winningMoreImage);

            lblfontsize = new Label();
            lblfontsize.SetValue(Grid.RowProperty, 4);
            lblfontsize.SetValue(Grid.ColumnProperty, 0);
            lblfontsize.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "lblfontsize" }).ProvideValue(new XamlServiceProvider());
            lblfontsize.SetValue(Label.FontSizeProperty, 15d);
            lblfontsize.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblfontsize.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            lblfontsize.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            if (lblfontsize.StyleId == null)
                lblfontsize.StyleId = "lblfontsize";
            nameScope.RegisterName("lblfontsize", lblfontsize);
            settingsGrid.Children.Add(lblfontsize);

            FontSizePicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            FontSizePicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1d);
            FontSizePicker.SetValue(Grid.RowProperty, 4);
            FontSizePicker.SetValue(Grid.ColumnProperty, 1);
            FontSizePicker.SetValue(Grid.ColumnSpanProperty, 2);
            FontSizePicker.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            FontSizePicker.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 10));
            var fontSizePickerTap = new TapGestureRecognizer();
            fontSizePickerTap.Tapped += OnFontSizePicker;
            FontSizePicker.GestureRecognizers.Add(fontSizePickerTap);
            if (FontSizePicker.StyleId == null)
                FontSizePicker.StyleId = "FontSizePicker";
            nameScope.RegisterName("FontSizePicker", FontSizePicker);
            settingsGrid.Children.Add(FontSizePicker);

            var fontSizeValueLabel = new Label();
            fontSizeValueLabel.SetValue(Grid.RowProperty, 4);
            fontSizeValueLabel.SetValue(Grid.ColumnProperty, 1);
            fontSizeValueLabel.SetBinding(Label.TextProperty, "ChatFontSizeText");
            fontSizeValueLabel.SetValue(Label.FontSizeProperty, 15d);
            fontSizeValueLabel.SetValue(Label.TextColorProperty, Color.Black);
            fontSizeValueLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            fontSizeValueLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            fontSizeValueLabel.SetValue(View.MarginProperty, new Thickness(0, 0, 15, 0));
            var fontSizeValueTap = new TapGestureRecognizer();
            fontSizeValueTap.Tapped += OnFontSizePicker;
            fontSizeValueLabel.GestureRecognizers.Add(fontSizeValueTap);
            settingsGrid.Children.Add(fontSizeValueLabel);

            var fontSizeMoreImage = new Image();
            fontSizeMoreImage.SetValue(Grid.RowProperty, 4);
            fontSizeMoreImage.SetValue(Grid.ColumnProperty, 2);
            fontSizeMoreImage.SetValue(Image.SourceProperty, ImageSource.FromFile("iconmore"));
            fontSizeMoreImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            fontSizeMoreImage.SetValue(VisualElement.WidthRequestProperty, 25d);
            fontSizeMoreImage.SetValue(VisualElement.HeightRequestProperty, 25d);
            fontSizeMoreImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            var fontSizeMoreTap = new TapGestureRecognizer();
            fontSizeMoreTap.Tapped += OnFontSizePicker;
            fontSizeMoreImage.GestureRecognizers.Add(fontSizeMoreTap);
            settingsGrid.Children.Add(fontSizeMoreImage);

            Uncheck = new Image();
            Uncheck.SetValue(Grid.RowProperty, 5);
            Uncheck.SetValue(Grid.ColumnProperty, 0);
            Uncheck.SetValue(View.MarginProperty, new Thickness(2));
            Uncheck.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            Uncheck.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            Uncheck.SetValue(Image.SourceProperty, ImageSource.FromFile("CheckBox1"));
            Uncheck.SetValue(VisualElement.OpacityProperty, 1d);
            Uncheck.SetValue(VisualElement.WidthRequestProperty, 35d);
            Uncheck.SetValue(VisualElement.HeightRequestProperty, 35d);
            var uncheckTap = new TapGestureRecognizer();
            uncheckTap.Tapped += OnDisableEmo;
            Uncheck.GestureRecognizers.Add(uncheckTap);
            if (Uncheck.StyleId == null)
                Uncheck.StyleId = "Uncheck";
            nameScope.RegisterName("Uncheck", Uncheck);
            settingsGrid.Children.Add(Uncheck);

            Check = new Image();
            Check.SetValue(Grid.RowProperty, 5);
            Check.SetValue(Grid.ColumnProperty, 0);
            Check.SetValue(View.MarginProperty, new Thickness(2));
            Check.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            Check.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            Check.SetValue(Image.SourceProperty, ImageSource.FromFile("CheckBox2"));
            Check.SetValue(VisualElement.OpacityProperty, 1d);
            Check.SetValue(VisualElement.WidthRequestProperty, 35d);
            Check.SetValue(VisualElement.HeightRequestProperty, 35d);
            var checkTap = new TapGestureRecognizer();
            checkTap.Tapped += OnDisableEmo;
            Check.GestureRecognizers.Add(checkTap);
            if (Check.StyleId == null)
                Check.StyleId = "Check";
            nameScope.RegisterName("Check", Check);
            settingsGrid.Children.Add(Check);

            lblDisableEmo = new Label();
            lblDisableEmo.SetValue(Grid.RowProperty, 5);
            lblDisableEmo.SetValue(Grid.ColumnProperty, 0);
            lblDisableEmo.SetValue(Grid.ColumnSpanProperty, 2);
            lblDisableEmo.Text = (string)((IMarkupExtension)new TranslateExtension { Text = "lblDisableEmo" }).ProvideValue(new XamlServiceProvider());
            lblDisableEmo.SetValue(Label.FontSizeProperty, 13d);
            lblDisableEmo.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblDisableEmo.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
            lblDisableEmo.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            lblDisableEmo.SetValue(View.MarginProperty, new Thickness(40, 0, 0, 0));
            var disableEmoTap = new TapGestureRecognizer();
            disableEmoTap.Tapped += OnDisableEmo;
            lblDisableEmo.GestureRecognizers.Add(disableEmoTap);
            if (lblDisableEmo.StyleId == null)
                lblDisableEmo.StyleId = "lblDisableEmo";
            nameScope.RegisterName("lblDisableEmo", lblDisableEmo);
            settingsGrid.Children.Add(lblDisableEmo);

            ColorPickerSlide1 = new DealerColorPicker();
            ColorPickerSlide1.SetValue(Grid.RowProperty, 2);
            ColorPickerSlide1.SetValue(Grid.RowSpanProperty, 4);
            ColorPickerSlide1.SetValue(Grid.ColumnProperty, 1);
            ColorPickerSlide1.SetValue(Grid.ColumnSpanProperty, 2);
            ColorPickerSlide1.SetValue(VisualElement.WidthRequestProperty, 150d);
            ColorPickerSlide1.SetValue(VisualElement.HeightRequestProperty, 170d);
            ColorPickerSlide1.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            ColorPickerSlide1.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
            if (ColorPickerSlide1.StyleId == null)
                ColorPickerSlide1.StyleId = "ColorPickerSlide1";
            nameScope.RegisterName("ColorPickerSlide1", ColorPickerSlide1);
            settingsGrid.Children.Add(ColorPickerSlide1);

            ColorPickerSlide2 = new PlayerColorPicker();
            ColorPickerSlide2.SetValue(Grid.RowProperty, 3);
            ColorPickerSlide2.SetValue(Grid.RowSpanProperty, 5);
            ColorPickerSlide2.SetValue(Grid.ColumnProperty, 1);
            ColorPickerSlide2.SetValue(Grid.ColumnSpanProperty, 2);
            ColorPickerSlide2.SetValue(VisualElement.WidthRequestProperty, 150d);
            ColorPickerSlide2.SetValue(VisualElement.HeightRequestProperty, 170d);
            ColorPickerSlide2.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            ColorPickerSlide2.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
            if (ColorPickerSlide2.StyleId == null)
                ColorPickerSlide2.StyleId = "ColorPickerSlide2";
            nameScope.RegisterName("ColorPickerSlide2", ColorPickerSlide2);
            settingsGrid.Children.Add(ColorPickerSlide2);

            ColorPickerSlide3 = new WinningTextColorPicker();
            ColorPickerSlide3.SetValue(Grid.RowProperty, 4);
            ColorPickerSlide3.SetValue(Grid.RowSpanProperty, 5);
            ColorPickerSlide3.SetValue(Grid.ColumnProperty, 1);
            ColorPickerSlide3.SetValue(Grid.ColumnSpanProperty, 2);
            ColorPickerSlide3.SetValue(VisualElement.WidthRequestProperty, 150d);
            ColorPickerSlide3.SetValue(VisualElement.HeightRequestProperty, 170d);
            ColorPickerSlide3.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            ColorPickerSlide3.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
            if (ColorPickerSlide3.StyleId == null)
                ColorPickerSlide3.StyleId = "ColorPickerSlide3";
            nameScope.RegisterName("ColorPickerSlide3", ColorPickerSlide3);
            settingsGrid.Children.Add(ColorPickerSlide3);

            FontSizeSLide = new FontSizeSlide();
            FontSizeSLide.SetValue(Grid.RowProperty, 5);
            FontSizeSLide.SetValue(Grid.RowSpanProperty, 4);
            FontSizeSLide.SetValue(Grid.ColumnProperty, 1);
            FontSizeSLide.SetValue(Grid.ColumnSpanProperty, 2);
            FontSizeSLide.SetValue(VisualElement.WidthRequestProperty, 150d);
            FontSizeSLide.SetValue(VisualElement.HeightRequestProperty, 90d);
            FontSizeSLide.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            FontSizeSLide.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
            FontSizeSLide.FontSizeCommand += FontSizeCommand;
            if (FontSizeSLide.StyleId == null)
                FontSizeSLide.StyleId = "FontSizeSLide";
            nameScope.RegisterName("FontSizeSLide", FontSizeSLide);
            settingsGrid.Children.Add(FontSizeSLide);

            settingsScroll.Content = settingsGrid;
            popupGrid.Children.Add(settingsScroll);

            ImgFooterBG = new Image();
            ImgFooterBG.SetValue(Grid.RowProperty, 5);
            ImgFooterBG.SetValue(Grid.ColumnProperty, 0);
            ImgFooterBG.SetValue(Grid.ColumnSpanProperty, 4);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            ImgFooterBG.SetValue(Image.AspectProperty, Aspect.Fill);
            ImgFooterBG.SetValue(View.MarginProperty, new Thickness(1));
            if (ImgFooterBG.StyleId == null)
                ImgFooterBG.StyleId = "ImgFooterBG";
            nameScope.RegisterName("ImgFooterBG", ImgFooterBG);
            popupGrid.Children.Add(ImgFooterBG);

            LblBack = new SubmitImage();
            LblBack.SetValue(Grid.RowProperty, 5);
            LblBack.SetValue(Grid.ColumnProperty, 1);
            LblBack.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            LblBack.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            LblBack.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            LblBack.SetValue(VisualElement.WidthRequestProperty, 164d);
            LblBack.SetValue(VisualElement.HeightRequestProperty, 40d);
            LblBack.LabelText = (string)((IMarkupExtension)new TranslateExtension { Text = "LblBack" }).ProvideValue(new XamlServiceProvider());
            LblBack.SetValue(SubmitImage.RegularScaleProperty, 1d);
            LblBack.SetValue(SubmitImage.PressedScaleProperty, 0.9d);
            LblBack.Completed += CancelHandle_TouchCompleted;
            if (LblBack.StyleId == null)
                LblBack.StyleId = "LblBack";
            nameScope.RegisterName("LblBack", LblBack);
            popupGrid.Children.Add(LblBack);

            lblSaveButton = new SubmitImage();
            lblSaveButton.SetValue(Grid.RowProperty, 5);
            lblSaveButton.SetValue(Grid.ColumnProperty, 2);
            lblSaveButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            lblSaveButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            lblSaveButton.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            lblSaveButton.SetValue(VisualElement.WidthRequestProperty, 164d);
            lblSaveButton.SetValue(VisualElement.HeightRequestProperty, 40d);
            lblSaveButton.LabelText = (string)((IMarkupExtension)new TranslateExtension { Text = "lblSaveButton" }).ProvideValue(new XamlServiceProvider());
            lblSaveButton.SetValue(SubmitImage.RegularScaleProperty, 1d);
            lblSaveButton.SetValue(SubmitImage.PressedScaleProperty, 0.9d);
            lblSaveButton.Completed += Handle_TouchCompleted;
            if (lblSaveButton.StyleId == null)
                lblSaveButton.StyleId = "lblSaveButton";
            nameScope.RegisterName("lblSaveButton", lblSaveButton);
            popupGrid.Children.Add(lblSaveButton);

            rootGrid.Children.Add(popupGrid);
            mainLayout.Children.Add(rootGrid, widthConstraint: Constraint.RelativeToParent(parent => parent.Width), heightConstraint: Constraint.RelativeToParent(parent => parent.Height));
            this.Content = mainLayout;
        }
    }
}
