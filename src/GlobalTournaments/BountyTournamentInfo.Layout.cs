/*
 * Builds the bounty popup in code; its value labels bind by property name to the BountyInfo set as
 * BindingContext.
 */
using MimeZo.LanguageHelpers;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GlobalTournaments {

    public partial class BountyTournamentInfo : PopupPage {

        /// <summary>
        /// Creates every field the constructor later reads, so it must run first.
        /// </summary>
        private void InitializeComponent() {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            void RegisterName(string name, Element element) {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null) {
                    element.StyleId = name;
                }
            }

            string Translate(string key) {
                return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
            }

            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = new ScaleAnimation {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.SpringOut,
                HasBackgroundAnimation = true
            };

            var popupGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(popupGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(popupGrid, Constraint.RelativeToParent(parent => parent.Width));
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Star) });

            var frameGrid = new Grid { RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(frameGrid, 1);
            Grid.SetColumn(frameGrid, 1);
            frameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            frameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            frameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            frameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            frameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            frameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 3);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 3);
            backgroundImage.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupBackground });
            frameGrid.Children.Add(backgroundImage);

            var headerImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(headerImage, 0);
            Grid.SetColumn(headerImage, 0);
            Grid.SetColumnSpan(headerImage, 3);
            headerImage.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupHeader });
            frameGrid.Children.Add(headerImage);

            LblBountyInfo = new Label {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromRgb(185, 185, 185),
                Text = Translate("LblBountyInfo"),
                FontSize = 20
            };
            Grid.SetRow(LblBountyInfo, 0);
            Grid.SetColumn(LblBountyInfo, 1);
            frameGrid.Children.Add(LblBountyInfo);

            ImgClosePopup = new Image {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            Grid.SetRow(ImgClosePopup, 0);
            Grid.SetColumn(ImgClosePopup, 1);
            Grid.SetColumnSpan(ImgClosePopup, 2);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupPageClose });
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            frameGrid.Children.Add(ImgClosePopup);

            var detailsGrid = new Grid { RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(detailsGrid, 1);
            Grid.SetColumn(detailsGrid, 1);
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(19, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(19, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(19, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(19, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(150) });

            LblBountyType = new Label {
                Text = Translate("LblBountyType"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15
            };
            LblBountyType.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Grid.SetRow(LblBountyType, 0);
            Grid.SetColumn(LblBountyType, 1);
            Grid.SetColumnSpan(LblBountyType, 3);
            detailsGrid.Children.Add(LblBountyType);

            LblBountyTypeTxt = new Label {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Margin = new Thickness(5, 0, 0, 0)
            };
            LblBountyTypeTxt.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblBountyTypeTxt.SetBinding(Label.TextProperty, "BountyType");
            Grid.SetRow(LblBountyTypeTxt, 0);
            Grid.SetColumn(LblBountyTypeTxt, 3);
            Grid.SetColumnSpan(LblBountyTypeTxt, 4);
            detailsGrid.Children.Add(LblBountyTypeTxt);

            LblBountyFees = new Label {
                Text = Translate("LblBountyFees"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15
            };
            LblBountyFees.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Grid.SetRow(LblBountyFees, 1);
            Grid.SetColumn(LblBountyFees, 1);
            Grid.SetColumnSpan(LblBountyFees, 3);
            detailsGrid.Children.Add(LblBountyFees);

            LblBountyFeesTxt = new Label {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Margin = new Thickness(5, 0, 0, 0)
            };
            LblBountyFeesTxt.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblBountyFeesTxt.SetBinding(Label.TextProperty, "BountyFees");
            Grid.SetRow(LblBountyFeesTxt, 1);
            Grid.SetColumn(LblBountyFeesTxt, 3);
            Grid.SetColumnSpan(LblBountyFeesTxt, 4);
            detailsGrid.Children.Add(LblBountyFeesTxt);

            LblBountyPlayer = new Label {
                IsVisible = false,
                Text = Translate("LblBountyPlayer"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15
            };
            LblBountyPlayer.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Grid.SetRow(LblBountyPlayer, 2);
            Grid.SetColumn(LblBountyPlayer, 1);
            Grid.SetColumnSpan(LblBountyPlayer, 3);
            detailsGrid.Children.Add(LblBountyPlayer);

            LblBountyPlayerTxt = new Label {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Margin = new Thickness(5, 0, 0, 0)
            };
            LblBountyPlayerTxt.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblBountyPlayerTxt.SetBinding(Label.TextProperty, "BountyPlayer");
            Grid.SetRow(LblBountyPlayerTxt, 2);
            Grid.SetColumn(LblBountyPlayerTxt, 3);
            Grid.SetColumnSpan(LblBountyPlayerTxt, 4);
            detailsGrid.Children.Add(LblBountyPlayerTxt);

            LblBountyPool = new Label {
                IsVisible = false,
                Text = Translate("LblBountyPool"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15
            };
            LblBountyPool.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Grid.SetRow(LblBountyPool, 2);
            Grid.SetColumn(LblBountyPool, 1);
            Grid.SetColumnSpan(LblBountyPool, 3);
            detailsGrid.Children.Add(LblBountyPool);

            LblBountyPoolTxt = new Label {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Margin = new Thickness(5, 0, 0, 0)
            };
            LblBountyPoolTxt.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblBountyPoolTxt.SetBinding(Label.TextProperty, "BountyPool");
            Grid.SetRow(LblBountyPoolTxt, 2);
            Grid.SetColumn(LblBountyPoolTxt, 3);
            Grid.SetColumnSpan(LblBountyPoolTxt, 4);
            detailsGrid.Children.Add(LblBountyPoolTxt);

            LblBountyDescription = new Label {
                Text = Translate("LblBountyDescription"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15
            };
            LblBountyDescription.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Grid.SetRow(LblBountyDescription, 3);
            Grid.SetColumn(LblBountyDescription, 1);
            Grid.SetColumnSpan(LblBountyDescription, 4);
            detailsGrid.Children.Add(LblBountyDescription);

            LblBountyDescriptionTxt = new Label {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontSize = 15
            };
            LblBountyDescriptionTxt.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblBountyDescriptionTxt.SetBinding(Label.TextProperty, "BountyDesc");
            Grid.SetRow(LblBountyDescriptionTxt, 4);
            Grid.SetColumn(LblBountyDescriptionTxt, 1);
            Grid.SetColumnSpan(LblBountyDescriptionTxt, 6);
            detailsGrid.Children.Add(LblBountyDescriptionTxt);

            var detailsScroll = new ScrollView { Content = detailsGrid };
            Grid.SetRow(detailsScroll, 1);
            Grid.SetColumn(detailsScroll, 0);
            Grid.SetColumnSpan(detailsScroll, 3);
            frameGrid.Children.Add(detailsScroll);

            ImgFooterBG = new Image { Aspect = Aspect.Fill, Margin = new Thickness(1) };
            Grid.SetRow(ImgFooterBG, 2);
            Grid.SetColumn(ImgFooterBG, 0);
            Grid.SetColumnSpan(ImgFooterBG, 3);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Icon_PopupFooter });
            frameGrid.Children.Add(ImgFooterBG);

            lblOK = new SubmitImage {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 164,
                HeightRequest = 40
            };
            Grid.SetRow(lblOK, 2);
            Grid.SetColumn(lblOK, 1);
            lblOK.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            lblOK.LabelText = Translate("lblOK");
            lblOK.SetValue(SubmitImage.RegularScaleProperty, 1d);
            lblOK.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            lblOK.Completed += Handle_TouchCompleted;
            frameGrid.Children.Add(lblOK);

            popupGrid.Children.Add(frameGrid);

            var relativeLayout = new RelativeLayout();
            ((System.Collections.Generic.ICollection<View>)relativeLayout.Children).Add(popupGrid);

            var pageScroll = new ScrollView { Content = relativeLayout };

            RegisterName("LblBountyInfo", LblBountyInfo);
            RegisterName("ImgClosePopup", ImgClosePopup);
            RegisterName("LblBountyType", LblBountyType);
            RegisterName("LblBountyTypeTxt", LblBountyTypeTxt);
            RegisterName("LblBountyFees", LblBountyFees);
            RegisterName("LblBountyFeesTxt", LblBountyFeesTxt);
            RegisterName("LblBountyPlayer", LblBountyPlayer);
            RegisterName("LblBountyPlayerTxt", LblBountyPlayerTxt);
            RegisterName("LblBountyPool", LblBountyPool);
            RegisterName("LblBountyPoolTxt", LblBountyPoolTxt);
            RegisterName("LblBountyDescription", LblBountyDescription);
            RegisterName("LblBountyDescriptionTxt", LblBountyDescriptionTxt);
            RegisterName("ImgFooterBG", ImgFooterBG);
            RegisterName("lblOK", lblOK);

            Content = pageScroll;
        }
    }
}
