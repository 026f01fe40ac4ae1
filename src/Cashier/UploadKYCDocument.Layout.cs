using System;
using MimeZo.LanguageHelpers;
using MimeZo.NativeControls;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MimeZo.Views.Cashier
{
    public partial class UploadKYCDocument : PopupPage
    {
        /// <summary>
        /// Builds the page in code. The named fields set here are read by the constructor straight
        /// after, so each must be assigned before this returns. The fixed form rows add up to 570
        /// units, and the ten heights line up with rows 0–9 used below.
        /// </summary>
        private void InitializeComponent()
        {
            var inverseBooleanConverter = new InverseBooleanConverter();
            Resources = new ResourceDictionary();
            Resources.Add("ObjBoolConvert", inverseBooleanConverter);

            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = new ScaleAnimation
            {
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

            var relativeLayout = new RelativeLayout();

            MainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Width));
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(96) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = Star(8) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = Star(84) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = Star(8) });

            var popupBackground = new RoundedBox
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            PlaceInGrid(popupBackground, 1, 1);
            popupBackground.SetDynamicResource(VisualElement.StyleProperty, "CashierCommonPopupStyle");
            popupBackground.CornerRadius = 5;
            MainGrid.Children.Add(popupBackground);

            var contentGrid = new Grid { RowSpacing = 0, Padding = new Thickness(0) };
            PlaceInGrid(contentGrid, 1, 1);
            contentGrid.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsShowLoadrPage", converter: inverseBooleanConverter));
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(100) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(100) });

            var headerBackground = new RoundedBox
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(171, 170, 169),
                BorderColor = Color.FromRgb(171, 170, 169),
                BorderThickness = 2,
                CornerRadius = 0,
                Margin = new Thickness(2, 2, 2, 0)
            };
            PlaceInGrid(headerBackground, 0, 0);
            contentGrid.Children.Add(headerBackground);

            lblKycPopup = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Text = Translate("lblKycPopup"),
                FontSize = 22
            };
            PlaceInGrid(lblKycPopup, 0, 0);
            contentGrid.Children.Add(lblKycPopup);

            ImgClosePopup = new Image();
            PlaceInGrid(ImgClosePopup, 0, 0);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.IconCircle_PopupPageClose));
            ImgClosePopup.WidthRequest = 32;
            ImgClosePopup.HeightRequest = 32;
            ImgClosePopup.HorizontalOptions = LayoutOptions.End;
            ImgClosePopup.VerticalOptions = LayoutOptions.Center;
            ImgClosePopup.Margin = new Thickness(5);
            AddTapHandler(ImgClosePopup, OnBtnClosePopup);
            contentGrid.Children.Add(ImgClosePopup);

            var formGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(5, 5, 5, 10),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            PlaceInGrid(formGrid, 1, 0);
            foreach (var height in new double[] { 120, 40, 10, 55, 55, 55, 55, 50, 20, 110 })
            {
                formGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height) });
            }
            foreach (var width in new double[] { 30, 20, 30, 20 })
            {
                formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(width) });
            }

            KYCDocument1 = CreateDocumentImage(0, new Thickness(0, 0, 5, 0));
            AddTapHandler(KYCDocument1, OnImageClick);
            formGrid.Children.Add(KYCDocument1);

            var panCardLabel = CreateDocumentLabel(0, "Pan Card");
            formGrid.Children.Add(panCardLabel);

            var deleteDocument1 = CreateDeleteImage(1);
            AddTapHandler(deleteDocument1, OnDelete1Click);
            formGrid.Children.Add(deleteDocument1);

            KYCDocument2 = CreateDocumentImage(2, new Thickness(5, 0, 0, 0));
            AddTapHandler(KYCDocument2, OnKYCDocument2);
            formGrid.Children.Add(KYCDocument2);

            var aadharCardLabel = CreateDocumentLabel(2, "Aadhar Card");
            formGrid.Children.Add(aadharCardLabel);

            var deleteDocument2 = CreateDeleteImage(3);
            AddTapHandler(deleteDocument2, OnDelete2Click);
            formGrid.Children.Add(deleteDocument2);

            lblPanNo = CreateDetailEntry(3, "PANCardNumber", "lblPanNo");
            formGrid.Children.Add(lblPanNo);

            lblAdharNo = CreateDetailEntry(4, "AdharCardNumber", "lblAdharNo");
            lblAdharNo.SetValue(NativeEntry.IsOnlyNumbersProperty, true);
            formGrid.Children.Add(lblAdharNo);

            txt_FirstName = CreateDetailEntry(5, "PlayerFirstName", "lblFirstName");
            formGrid.Children.Add(txt_FirstName);

            txt_LastName = CreateDetailEntry(6, "PlayerLastName", "lblLastName");
            formGrid.Children.Add(txt_LastName);

            SubmitButton = new Image
            {
                Source = "BtnBlankCashier",
                BackgroundColor = Color.Transparent,
                WidthRequest = 164,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            PlaceInGrid(SubmitButton, 7, 0, 4);
            AddTapHandler(SubmitButton, OnSubmitButton);
            formGrid.Children.Add(SubmitButton);

            LblSubmitButton = new Label
            {
                FontSize = 20,
                TextColor = Color.FromRgb(44, 45, 46),
                Text = Translate("LblSubmitButton"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            PlaceInGrid(LblSubmitButton, 7, 0, 4);
            AddTapHandler(LblSubmitButton, OnSubmitButton);
            formGrid.Children.Add(LblSubmitButton);

            var noteTitleLabel = new Label
            {
                TextColor = Color.Black,
                Text = "Note:",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(3, 0, 0, 0)
            };
            PlaceInGrid(noteTitleLabel, 8, 0, 4);
            if (Device.RuntimePlatform == Device.iOS)
            {
                noteTitleLabel.FontSize = 13;
            }
            formGrid.Children.Add(noteTitleLabel);

            var noteScrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            PlaceInGrid(noteScrollView, 9, 0, 4);

            KycNote1 = new Label
            {
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(5, 0, 0, 0)
            };
            KycNote1.SetBinding(Label.TextProperty, "KYCNote");
            if (Device.RuntimePlatform == Device.iOS)
            {
                KycNote1.FontSize = 12;
            }
            noteScrollView.Content = KycNote1;
            formGrid.Children.Add(noteScrollView);

            contentGrid.Children.Add(formGrid);

            LoginPageLoder = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Color = Color.FromRgb(23, 119, 206)
            };
            PlaceInGrid(LoginPageLoder, 1, 0);
            LoginPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, "IsShowLoadrPage");
            LoginPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsShowLoadrPage");
            contentGrid.Children.Add(LoginPageLoder);

            MainGrid.Children.Add(contentGrid);
            relativeLayout.Children.Insert(0, MainGrid);
            Content = relativeLayout;
        }

        private static GridLength Star(double value)
        {
            // Star rows and columns share what is left in proportion: 2/96/2 gives the popup 96%
            // of the width.
            return new GridLength(value, GridUnitType.Star);
        }

        private static string Translate(string key)
        {
            // The service provider passed is null, so the extension must not need one.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static void PlaceInGrid(View view, int row, int column, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // A span of 1 is the grid default, so only wider spans are set.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
        }

        private static void AddTapHandler(View view, EventHandler handler)
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += handler;
            view.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private static Image CreateDocumentImage(int column, Thickness margin)
        {
            var image = new Image
            {
                Aspect = Aspect.Fill,
                Source = "AddFiles",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 120,
                WidthRequest = 120,
                Margin = margin
            };
            // With stars of 30/20/30/20, each picture spans a pair of columns, which is half the
            // width.
            PlaceInGrid(image, 0, column, 2);
            return image;
        }

        private static Label CreateDocumentLabel(int column, string text)
        {
            var label = new Label
            {
                FontSize = 14,
                Text = text,
                LineBreakMode = LineBreakMode.NoWrap,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(5)
            };
            PlaceInGrid(label, 1, column, 2);
            return label;
        }

        private static Image CreateDeleteImage(int column)
        {
            var image = new Image
            {
                Source = "delete",
                HeightRequest = 30,
                WidthRequest = 30,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            // Sits in the second column of its pair, at the right end of the same row as the card
            // label, which spans both columns.
            PlaceInGrid(image, 1, column);
            return image;
        }

        private static NativeEntry CreateDetailEntry(int row, string bindingPath, string placeholderKey)
        {
            var entry = new NativeEntry { IsShowBGC = true };
            PlaceInGrid(entry, row, 0, 4);
            // The path resolves against the page's BindingContext, the view model.
            entry.SetBinding(Entry.TextProperty, bindingPath);
            entry.Placeholder = Translate(placeholderKey);
            entry.VerticalOptions = LayoutOptions.CenterAndExpand;
            entry.HorizontalOptions = LayoutOptions.FillAndExpand;
            entry.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            entry.FontSize = 16;
            entry.TextColor = Color.Black;
            entry.IsBorderless = true;
            entry.Margin = new Thickness(10, 0, 10, 0);
            return entry;
        }
    }
}
