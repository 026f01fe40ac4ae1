/*
 * Builds the popup's views in code: a header, a close icon, three two-column picker lists with
 * reset icons, and Back and Save buttons, each wired to a handler.
 */
using DLToolkit.Forms.Controls;
using MimeZo.LanguageHelpers;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    public partial class ThemeSettingPopupPage : PopupPage
    {
        private void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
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

            var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });

            var popupGrid = new Grid();
            Grid.SetRow(popupGrid, 1);
            Grid.SetColumn(popupGrid, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 3);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 4);
            backgroundImage.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupBackground });
            popupGrid.Children.Add(backgroundImage);

            var headerImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(headerImage, 0);
            Grid.SetColumn(headerImage, 0);
            Grid.SetColumnSpan(headerImage, 4);
            headerImage.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupHeader });
            popupGrid.Children.Add(headerImage);

            lblThemeSettHdr = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(lblThemeSettHdr, 0);
            Grid.SetColumn(lblThemeSettHdr, 0);
            Grid.SetColumnSpan(lblThemeSettHdr, 4);
            lblThemeSettHdr.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblThemeSettHdr.Text = (string)new TranslateExtension { Text = "lblThemeSettHdr" }.ProvideValue(null);
            lblThemeSettHdr.FontSize = 20;
            popupGrid.Children.Add(lblThemeSettHdr);

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            Grid.SetRow(ImgClosePopup, 0);
            Grid.SetColumn(ImgClosePopup, 1);
            Grid.SetColumnSpan(ImgClosePopup, 3);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupPageClose });
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            popupGrid.Children.Add(ImgClosePopup);

            var contentScroll = new ScrollView();
            Grid.SetRow(contentScroll, 1);
            Grid.SetColumn(contentScroll, 1);
            Grid.SetColumnSpan(contentScroll, 2);

            var contentGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(460) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(250) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(240) });

            var resetAllImage = new Image
            {
                Source = "IconResetAll",
                WidthRequest = 40,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(resetAllImage, 0);
            Grid.SetColumn(resetAllImage, 0);
            Grid.SetColumnSpan(resetAllImage, 2);
            var resetAllTap = new TapGestureRecognizer();
            resetAllTap.Tapped += OnResetTapClick;
            resetAllImage.GestureRecognizers.Add(resetAllTap);
            contentGrid.Children.Add(resetAllImage);

            var tableLabelBackground = new Image
            {
                Source = "label_bg",
                VerticalOptions = LayoutOptions.Start,
                Aspect = Aspect.Fill
            };
            Grid.SetRow(tableLabelBackground, 1);
            Grid.SetColumn(tableLabelBackground, 0);
            Grid.SetColumnSpan(tableLabelBackground, 2);
            contentGrid.Children.Add(tableLabelBackground);

            lbltable = new Label();
            lbltable.Text = (string)new TranslateExtension { Text = "lbltable" }.ProvideValue(null);
            Grid.SetRow(lbltable, 1);
            Grid.SetColumn(lbltable, 0);
            Grid.SetColumnSpan(lbltable, 2);
            lbltable.VerticalOptions = LayoutOptions.Center;
            lbltable.HorizontalOptions = LayoutOptions.Start;
            lbltable.FontSize = 14;
            lbltable.TextColor = Color.White;
            lbltable.Margin = new Thickness(10, 0, 0, 0);
            contentGrid.Children.Add(lbltable);

            var tableResetImage = new Image
            {
                Source = "IconReset",
                WidthRequest = 25,
                HeightRequest = 25,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(tableResetImage, 1);
            Grid.SetColumn(tableResetImage, 0);
            var tableResetTap = new TapGestureRecognizer();
            tableResetTap.Tapped += OnTableResetClick;
            tableResetImage.GestureRecognizers.Add(tableResetTap);
            contentGrid.Children.Add(tableResetImage);

            TableItemList = new FlowListView();
            Grid.SetRow(TableItemList, 2);
            Grid.SetColumn(TableItemList, 0);
            Grid.SetColumnSpan(TableItemList, 2);
            TableItemList.FlowItemTapped += ItemTapped;
            TableItemList.BackgroundColor = Color.Transparent;
            TableItemList.SeparatorVisibility = SeparatorVisibility.Default;
            TableItemList.HasUnevenRows = true;
            TableItemList.FlowColumnCount = 2;
            TableItemList.VerticalOptions = LayoutOptions.FillAndExpand;
            TableItemList.HorizontalOptions = LayoutOptions.FillAndExpand;
            TableItemList.FlowColumnTemplate = CreateTableItemTemplate();
            contentGrid.Children.Add(TableItemList);

            var faceCardLabelBackground = new Image { Source = "label_bg", Aspect = Aspect.Fill };
            Grid.SetRow(faceCardLabelBackground, 3);
            Grid.SetColumn(faceCardLabelBackground, 0);
            Grid.SetColumnSpan(faceCardLabelBackground, 2);
            contentGrid.Children.Add(faceCardLabelBackground);

            lblFacecard = new Label();
            lblFacecard.Text = (string)new TranslateExtension { Text = "lblFacecard" }.ProvideValue(null);
            Grid.SetRow(lblFacecard, 3);
            Grid.SetColumn(lblFacecard, 0);
            Grid.SetColumnSpan(lblFacecard, 2);
            lblFacecard.VerticalOptions = LayoutOptions.Center;
            lblFacecard.HorizontalOptions = LayoutOptions.Start;
            lblFacecard.FontSize = 14;
            lblFacecard.TextColor = Color.White;
            lblFacecard.Margin = new Thickness(10, 0, 0, 0);
            contentGrid.Children.Add(lblFacecard);

            var faceCardResetImage = new Image
            {
                Source = "IconReset",
                WidthRequest = 25,
                HeightRequest = 25,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(18, 0, -18, 0)
            };
            Grid.SetRow(faceCardResetImage, 3);
            Grid.SetColumn(faceCardResetImage, 0);
            var faceCardResetTap = new TapGestureRecognizer();
            faceCardResetTap.Tapped += OnFaceCardResetClick;
            faceCardResetImage.GestureRecognizers.Add(faceCardResetTap);
            contentGrid.Children.Add(faceCardResetImage);

            FaceCardItemList = new FlowListView();
            Grid.SetRow(FaceCardItemList, 4);
            Grid.SetColumn(FaceCardItemList, 0);
            Grid.SetColumnSpan(FaceCardItemList, 2);
            FaceCardItemList.FlowItemTapped += FaceCardTapped;
            FaceCardItemList.BackgroundColor = Color.Transparent;
            FaceCardItemList.SeparatorVisibility = SeparatorVisibility.Default;
            FaceCardItemList.HasUnevenRows = true;
            FaceCardItemList.FlowColumnCount = 2;
            FaceCardItemList.VerticalOptions = LayoutOptions.Start;
            FaceCardItemList.FlowColumnTemplate = CreateFaceCardTemplate();
            contentGrid.Children.Add(FaceCardItemList);

            var backCardLabelBackground = new Image { Source = "label_bg", Aspect = Aspect.Fill };
            Grid.SetRow(backCardLabelBackground, 5);
            Grid.SetColumn(backCardLabelBackground, 0);
            Grid.SetColumnSpan(backCardLabelBackground, 2);
            contentGrid.Children.Add(backCardLabelBackground);

            lblBackcard = new Label();
            lblBackcard.Text = (string)new TranslateExtension { Text = "lblBackcard" }.ProvideValue(null);
            Grid.SetRow(lblBackcard, 5);
            Grid.SetColumn(lblBackcard, 0);
            Grid.SetColumnSpan(lblBackcard, 2);
            lblBackcard.VerticalOptions = LayoutOptions.Center;
            lblBackcard.HorizontalOptions = LayoutOptions.Start;
            lblBackcard.FontSize = 14;
            lblBackcard.TextColor = Color.White;
            lblBackcard.Margin = new Thickness(10, 0, 0, 0);
            contentGrid.Children.Add(lblBackcard);

            var backCardResetImage = new Image
            {
                Source = "IconReset",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 25,
                HeightRequest = 25,
                Margin = new Thickness(18, 0, -18, 0)
            };
            Grid.SetRow(backCardResetImage, 5);
            Grid.SetColumn(backCardResetImage, 0);
            var backCardResetTap = new TapGestureRecognizer();
            backCardResetTap.Tapped += OnBackCardResetClick;
            backCardResetImage.GestureRecognizers.Add(backCardResetTap);
            contentGrid.Children.Add(backCardResetImage);

            BackCardItemList = new FlowListView();
            Grid.SetRow(BackCardItemList, 6);
            Grid.SetColumn(BackCardItemList, 0);
            Grid.SetColumnSpan(BackCardItemList, 2);
            BackCardItemList.FlowItemTapped += BackCardTapped;
            BackCardItemList.BackgroundColor = Color.Transparent;
            BackCardItemList.SeparatorVisibility = SeparatorVisibility.Default;
            BackCardItemList.HasUnevenRows = true;
            BackCardItemList.FlowColumnCount = 2;
            BackCardItemList.VerticalOptions = LayoutOptions.Start;
            BackCardItemList.FlowColumnTemplate = CreateBackCardTemplate();
            contentGrid.Children.Add(BackCardItemList);

            contentScroll.Content = contentGrid;
            popupGrid.Children.Add(contentScroll);

            ImgFooterBG = new Image { Aspect = Aspect.Fill, Margin = new Thickness(1) };
            Grid.SetRow(ImgFooterBG, 2);
            Grid.SetColumn(ImgFooterBG, 0);
            Grid.SetColumnSpan(ImgFooterBG, 4);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupFooter });
            popupGrid.Children.Add(ImgFooterBG);

            LblBack = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 164,
                HeightRequest = 40
            };
            Grid.SetRow(LblBack, 2);
            Grid.SetColumn(LblBack, 1);
            LblBack.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            LblBack.LabelText = (string)new TranslateExtension { Text = "LblBack" }.ProvideValue(null);
            LblBack.SetValue(SubmitImage.RegularScaleProperty, 1d);
            LblBack.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            LblBack.Completed += CancelHandle_TouchCompleted;
            popupGrid.Children.Add(LblBack);

            lblSaveButton = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 164,
                HeightRequest = 40
            };
            Grid.SetRow(lblSaveButton, 2);
            Grid.SetColumn(lblSaveButton, 2);
            lblSaveButton.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            lblSaveButton.LabelText = (string)new TranslateExtension { Text = "lblSaveButton" }.ProvideValue(null);
            lblSaveButton.SetValue(SubmitImage.RegularScaleProperty, 1d);
            lblSaveButton.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            lblSaveButton.Completed += Handle_TouchCompleted;
            popupGrid.Children.Add(lblSaveButton);

            mainGrid.Children.Add(popupGrid);

            var mainLayout = new RelativeLayout();
            mainLayout.Children.Add(mainGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = new ScrollView { Content = mainLayout };
        }
    }
}
