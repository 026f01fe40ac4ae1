/*
 * Builds, in code, a centered popup that shows facts about a game table and closes through a close
 * icon or an OK button. The constructor calls InitializeComponent, which sets the scale animation
 * and lays out nested grids, and then applies the same animation settings again. Eight rows each
 * pair a translated caption with a value label bound to the page's BindingContext, so the caller
 * fills the rows by setting that context. Both buttons end in the shared popup navigation stack.
 */
using System;
using System.Collections.Generic;
using MimeZo.LanguageHelpers;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameTableInfoPopup : PopupPage, IDisposable
    {
        #region Constructor
        public GameTableInfoPopup()
        {
            InitializeComponent();

            /*------------Popup Animation------------*/
            ScaleAnimation animation = new ScaleAnimation();
            animation.PositionIn = MoveAnimationOptions.Center;
            animation.PositionOut = MoveAnimationOptions.Center;
            animation.ScaleIn = 1;
            animation.ScaleOut = 1;
            animation.DurationIn = 200;
            animation.DurationOut = 200;
            animation.EasingIn = Easing.SinOut;
            animation.EasingOut = Easing.SinIn;
            animation.HasBackgroundAnimation = true;

            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = animation;

            /*-------------------------------------------*/

            if (!Application.Current.Properties.ContainsKey("CurrentTableId"))
            {
                // Seeds the application property with "Empty" when it is missing, so the key
                // exists from here on.
                Application.Current.Properties.Remove("CurrentTableId");
                Application.Current.Properties.Add("CurrentTableId", "Empty");
            }
        }
        #endregion

        #region Layout
        private Image ImgClosePopup;
        private Label lblTable;
        private Label lblTableName;
        private Label lblMinLimit;
        private Label lblMaxLimit;
        private Label lblRake;
        private Label lblRakeCap;
        private Label lblLimit;
        private Label lblGameType;
        private Image ImgFooterBG;
        private SubmitImage ImgConfirm;

        /// <summary>
        /// The outer 5/90/5 by 20/60/20 star grid sizes the body to the middle 90% of the width and
        /// 60% of the height. The body has 50-unit header and footer rows around a star row that
        /// holds the details grid. That grid has a zero-height first row and eight 11.11-star rows,
        /// so the eight info rows share its height equally.
        /// </summary>
        private void InitializeComponent()
        {
            /*------------Popup Animation------------*/
            var popupAnimation = new ScaleAnimation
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
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = popupAnimation;

            /*------------Outer frame------------*/
            var outerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(5) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(90) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(5) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = Star(20) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = Star(60) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = Star(20) });

            /*------------Popup body------------*/
            var popupGrid = new Grid();
            Grid.SetRow(popupGrid, 1);
            Grid.SetColumn(popupGrid, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(20) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(60) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(20) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = Star(100) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

            var imgBackground = new Image { Aspect = Aspect.Fill };
            imgBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            Place(imgBackground, 0, 0, 3);
            Grid.SetRowSpan(imgBackground, 3);
            popupGrid.Children.Add(imgBackground);

            var imgHeader = new Image { Aspect = Aspect.Fill };
            imgHeader.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            Place(imgHeader, 0, 0, 3);
            popupGrid.Children.Add(imgHeader);

            var lblTitle = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromRgb(185, 185, 185),
                Text = "Table Info",
                FontSize = 20
            };
            Place(lblTitle, 0, 0, 3);
            popupGrid.Children.Add(lblTitle);

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            Place(ImgClosePopup, 0, 1, 2);
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            popupGrid.Children.Add(ImgClosePopup);

            /*------------Table details------------*/
            var infoGrid = new Grid { RowSpacing = 0, Padding = new Thickness(0) };
            Place(infoGrid, 1, 0, 3);
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(24) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(10) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(38) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(24) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
            for (int row = 0; row < 8; row++)
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = Star(11.11) });

            lblTable = AddInfoRow(infoGrid, 1, "lblTableId", "tableid", null);
            lblTableName = AddInfoRow(infoGrid, 2, "lblTableName", "TableName", null);
            lblMinLimit = AddInfoRow(infoGrid, 3, "lblMinLimit", "Min_Limit", "{0:0.00}");
            lblMaxLimit = AddInfoRow(infoGrid, 4, "lblMaxLimit", "Max_Limit", "{0:0.00}");
            lblRake = AddInfoRow(infoGrid, 5, "lblRake", "Rake", "{0}%");
            lblRakeCap = AddInfoRow(infoGrid, 6, "lblRakeCap", "RakeCap", "{0:0.00}");
            lblLimit = AddInfoRow(infoGrid, 7, "lblLimit", "ShowGameLimit", null);
            lblGameType = AddInfoRow(infoGrid, 8, "lblGameType", "ShowGameType", null);
            popupGrid.Children.Add(infoGrid);

            /*------------Footer------------*/
            ImgFooterBG = new Image { Aspect = Aspect.Fill, Margin = new Thickness(1) };
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            Place(ImgFooterBG, 2, 0, 3);
            popupGrid.Children.Add(ImgFooterBG);

            ImgConfirm = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 164,
                HeightRequest = 40
            };
            Grid.SetRow(ImgConfirm, 2);
            Grid.SetColumn(ImgConfirm, 1);
            ImgConfirm.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank2"));
            ImgConfirm.LabelText = Translate("lblOK");
            ImgConfirm.SetValue(SubmitImage.RegularScaleProperty, 1d);
            ImgConfirm.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            ImgConfirm.Completed += OnBtnOkPopup;
            popupGrid.Children.Add(ImgConfirm);

            outerGrid.Children.Add(popupGrid);

            var relativeLayout = new RelativeLayout();
            relativeLayout.Children.Add(outerGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = new ScrollView { Content = relativeLayout };
        }

        /// <summary>
        /// Puts the caption in columns 1–2 (24+10 stars) and the value in columns 3–4 (38+24 stars)
        /// of the row. The value binds to valuePath on the BindingContext using valueFormat, so a
        /// Rake of 5 with "{0}%" shows "5%". Returns the caption label, not the value label.
        /// </summary>
        private Label AddInfoRow(Grid grid, int row, string captionKey, string valuePath, string valueFormat)
        {
            var caption = new Label
            {
                TextColor = Color.WhiteSmoke,
                Text = Translate(captionKey),
                FontSize = 16,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Place(caption, row, 1, 2);
            grid.Children.Add(caption);

            var value = new Label
            {
                TextColor = Color.WhiteSmoke,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            value.SetBinding(Label.TextProperty, valuePath, stringFormat: valueFormat);
            Place(value, row, 3, 2);
            grid.Children.Add(value);

            return caption;
        }

        private static void Place(View view, int row, int column, int columnSpan)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, columnSpan);
        }

        private static GridLength Star(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }

        private static string Translate(string key)
        {
            // Resolves the key through TranslateExtension directly, with no service provider.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
        #endregion

        #region Pop-Up Button Actions
        private PopupController popupController;
        public void CloseOkPopup()
        {
            // Stops here when the helper reports a double click; otherwise the press time is
            // passed on to the popup.
            var (double_click, time_of_button_pressed) = helpers.ManageButtonDoubleClicks();
            if (double_click)
                return;

            if (popupController != null)
                popupController.handleClosePopupClick();
            else
            {
                // With no controller, the first page in the popup stack handles the press; when
                // the stack is empty, nothing happens.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopupStack[0].OnButtonPressed(time_of_button_pressed);
            }
        }

        public void CloseCurrentPopup()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopupStack[0].OnButtonPressed();
        }
        private void OnBtnClosePopup(object sender, EventArgs e)
        {
            CloseCurrentPopup();
        }
        private void OnBtnOkPopup(object sender, EventArgs e)
        {
            CloseOkPopup();
        }

        /// <summary>Lets go of the table whose facts the popup shows.</summary>
        public void Dispose()
        {
            BindingContext = null;
        }

        #endregion
    }
}
