/*
 * Builds a change-password popup entirely in code and handles its actions. The page lays out three
 * masked password entries, each with a pair of eye icons that share a tap area for showing or
 * hiding the text, plus note labels and two footer buttons. Typing in the new-password entry
 * updates a strength note. Save checks the fields in a fixed order, posts the encrypted passwords,
 * refreshes user details, and sends a message if cached preference data changed during those
 * calls. Back clears the fields and closes the popup.
 */
using MimeZo.LanguageHelpers;
using MimeZo.NativeControls;
using MimeZo.ServiceCLS;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using MimeZo.Views.Menu;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static MimeZo.UtilityClasses.ResourceKeys;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Changepassword : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// InitializeComponent must run before any handler, because every handler reads the fields
        /// it assigns.
        /// </summary>
        public Changepassword()
        {
            InitializeComponent();          
        }
        #region Layout
        /// <summary>
        /// Each field is assigned once in InitializeComponent. The handlers use the fields to read
        /// and reset the entries, to flip the eye icon pairs, and to rewrite the note labels.
        /// </summary>
        private Label lblChangePass;
        private Image ImgClosePopup;
        private NativeEntry EntryCurrentPass;
        private Image EyeOn;
        private Image EyeOff;
        private NativeEntry EntryNewpass;
        private Image EyeOn1;
        private Image EyeOff1;
        private NativeEntry EntryConpass;
        private Image EyeOn2;
        private Image EyeOff2;
        private Label lblchngpassnote1;
        private Label lblchngpassnote2;
        private Label lblchngpassnote3;
        private Image ImgFooterBG;
        private SubmitImage LblBack;
        private SubmitImage lblSaveButton;

        /// <summary>
        /// Only the close icon, the Back button or a successful save can dismiss the popup, because
        /// background taps are turned off. Alpha 153 out of 255 gives an overlay of about 60%
        /// opacity. The outer 5/90/5 columns and 12/76/12 rows centre the card at 90% width and 76%
        /// height. The card has nine rows: a 50-unit header, entries in rows 1 to 3, the strength
        /// label in row 4, notes in rows 5 to 7, and a 50-unit footer. Later children draw over
        /// earlier ones, so the eye tap areas sit above their icons.
        /// </summary>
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

            var outerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(90, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(12, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(76, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(12, GridUnitType.Star) });

            var popupGrid = new Grid();
            Grid.SetRow(popupGrid, 1);
            Grid.SetColumn(popupGrid, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

            var imgBackground = new Image { Aspect = Aspect.Fill };
            PlaceInGrid(imgBackground, 0, 0, 5);
            Grid.SetRowSpan(imgBackground, 9);
            imgBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            popupGrid.Children.Add(imgBackground);

            var imgHeader = new Image { Aspect = Aspect.Fill };
            PlaceInGrid(imgHeader, 0, 0, 5);
            imgHeader.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            popupGrid.Children.Add(imgHeader);

            lblChangePass = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            PlaceInGrid(lblChangePass, 0, 0, 5);
            lblChangePass.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblChangePass.Text = Translate("lblChangePass");
            lblChangePass.FontSize = 20;
            lblChangePass.Margin = new Thickness(0, 0, 0, 5);
            popupGrid.Children.Add(lblChangePass);

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            PlaceInGrid(ImgClosePopup, 0, 1, 4);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            popupGrid.Children.Add(ImgClosePopup);

            EntryCurrentPass = CreatePasswordEntry(1, "Obj_CurrentPassword", "EntryCurrentPass");
            popupGrid.Children.Add(EntryCurrentPass);
            EyeOn = CreateEyeImage(1, "Eye_On", 1);
            popupGrid.Children.Add(EyeOn);
            EyeOff = CreateEyeImage(1, "Eye_Off", 0);
            popupGrid.Children.Add(EyeOff);
            popupGrid.Children.Add(CreateEyeTapArea(1, OnTapCurrentPass));

            EntryNewpass = CreatePasswordEntry(2, "Obj_NewPassword", "EntryNewpass");
            EntryNewpass.TextChanged += Newpass_TextChanged;
            popupGrid.Children.Add(EntryNewpass);
            EyeOn1 = CreateEyeImage(2, "Eye_On", 1);
            popupGrid.Children.Add(EyeOn1);
            EyeOff1 = CreateEyeImage(2, "Eye_Off", 0);
            popupGrid.Children.Add(EyeOff1);
            popupGrid.Children.Add(CreateEyeTapArea(2, OnTapNewpass));

            var lblPasswordStrength = new Label();
            lblPasswordStrength.SetBinding(Label.TextProperty, "strPasswordStrength");
            lblPasswordStrength.SetBinding(Label.TextColorProperty, "strPasswordColor");
            lblPasswordStrength.FontSize = 13;
            lblPasswordStrength.VerticalOptions = LayoutOptions.FillAndExpand;
            Grid.SetRow(lblPasswordStrength, 4);
            Grid.SetColumn(lblPasswordStrength, 1);
            lblPasswordStrength.Margin = new Thickness(2, 0, 0, 0);
            popupGrid.Children.Add(lblPasswordStrength);

            EntryConpass = CreatePasswordEntry(3, "Obj_ConfirmPassword", "EntryConpass");
            popupGrid.Children.Add(EntryConpass);
            EyeOn2 = CreateEyeImage(3, "Eye_On", 1);
            popupGrid.Children.Add(EyeOn2);
            EyeOff2 = CreateEyeImage(3, "Eye_Off", 0);
            popupGrid.Children.Add(EyeOff2);
            popupGrid.Children.Add(CreateEyeTapArea(3, OnTapConpass));

            lblchngpassnote1 = CreateNoteLabel(5, "lblchngpassnote1");
            popupGrid.Children.Add(lblchngpassnote1);
            lblchngpassnote2 = CreateNoteLabel(6, "lblchngpassnote2");
            popupGrid.Children.Add(lblchngpassnote2);
            lblchngpassnote3 = CreateNoteLabel(7, "lblchngpassnote3");
            lblchngpassnote3.IsVisible = false;
            lblchngpassnote3.LineBreakMode = LineBreakMode.CharacterWrap;
            popupGrid.Children.Add(lblchngpassnote3);

            ImgFooterBG = new Image { Aspect = Aspect.Fill, Margin = new Thickness(1) };
            PlaceInGrid(ImgFooterBG, 8, 0, 5);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            popupGrid.Children.Add(ImgFooterBG);

            LblBack = CreateActionButton(0, 2, "LblBack");
            LblBack.Completed += CancelHandle_TouchCompleted;
            LblBack.Margin = new Thickness(10, 0, 5, 0);
            popupGrid.Children.Add(LblBack);

            lblSaveButton = CreateActionButton(2, 3, "lblSaveButton");
            lblSaveButton.Completed += UpdatePassword;
            lblSaveButton.Margin = new Thickness(5, 0, 10, 0);
            popupGrid.Children.Add(lblSaveButton);

            outerGrid.Children.Add(popupGrid);

            var mainLayout = new RelativeLayout();
            mainLayout.Children.Add(outerGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = new ScrollView { Content = mainLayout };
        }

        /// <summary>
        /// Sets the row and column without a row span, so the view covers a single row unless a
        /// caller also sets the span.
        /// </summary>
        static void PlaceInGrid(View view, int row, int column, int columnSpan)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, columnSpan);
        }

        /// <summary>
        /// Resolves a localization key from code by calling ProvideValue on the markup extension
        /// directly, with no service provider.
        /// </summary>
        static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// The entry spans columns 1 to 3, and the eye icons in column 3 overlay its right end. The
        /// Text binding makes bindingPath a property path on the page's binding context. The
        /// placeholder is translated from placeholderKey. On iOS only, the entry gets a 5-unit
        /// vertical margin.
        /// </summary>
        NativeEntry CreatePasswordEntry(int row, string bindingPath, string placeholderKey)
        {
            var entry = new NativeEntry();
            PlaceInGrid(entry, row, 1, 3);
            entry.SetBinding(Entry.TextProperty, bindingPath);
            entry.IsPassword = true;
            entry.IsCustomtPassword = true;
            entry.Placeholder = Translate(placeholderKey);
            entry.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            entry.FontSize = 14;
            entry.TextColor = Color.FromRgb(173, 175, 174);
            entry.IsPlaneTextBG = true;
            entry.Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 5) : new Thickness(0);
            entry.VerticalOptions = LayoutOptions.FillAndExpand;
            return entry;
        }

        /// <summary>
        /// Both icons of a pair are created visible and differ only in opacity: Eye_On starts at 1
        /// and Eye_Off at 0. This gives eventsfortext a consistent starting state.
        /// </summary>
        static Image CreateEyeImage(int row, string source, double opacity)
        {
            var image = new Image
            {
                WidthRequest = 30,
                HeightRequest = 30,
                Source = source,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Opacity = opacity,
                Margin = new Thickness(-5, 0, 5, 0)
            };
            Grid.SetRow(image, row);
            Grid.SetColumn(image, 3);
            return image;
        }

        /// <summary>
        /// The transparent box is added after its icons, so it sits above them and receives the tap
        /// for the whole column-3 cell, minus the margin.
        /// </summary>
        static BoxView CreateEyeTapArea(int row, EventHandler tapped)
        {
            var box = new BoxView
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(10, 10, 0, 10)
            };
            Grid.SetRow(box, row);
            Grid.SetColumn(box, 3);
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            box.GestureRecognizers.Add(tap);
            return box;
        }

        /// <summary>
        /// Every note label spans the same columns as the entries, so the note text lines up under
        /// the fields.
        /// </summary>
        static Label CreateNoteLabel(int row, string key)
        {
            var label = new Label();
            PlaceInGrid(label, row, 1, 3);
            label.Text = Translate(key);
            label.FontSize = 13;
            label.TextColor = Color.FromRgb(169, 169, 169);
            label.HorizontalOptions = LayoutOptions.StartAndExpand;
            label.VerticalOptions = LayoutOptions.StartAndExpand;
            return label;
        }

        /// <summary>
        /// Both buttons sit in footer row 8. Back takes columns 0 to 1 and Save takes columns 2 to
        /// 4, which split the star widths 50 to 50. Each button shrinks to 0.9 scale while pressed.
        /// </summary>
        static SubmitImage CreateActionButton(int column, int columnSpan, string key)
        {
            var button = new SubmitImage();
            PlaceInGrid(button, 8, column, columnSpan);
            button.VerticalOptions = LayoutOptions.Center;
            button.HorizontalOptions = LayoutOptions.Center;
            button.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            button.WidthRequest = 164;
            button.HeightRequest = 40;
            button.LabelText = Translate(key);
            button.SetValue(SubmitImage.RegularScaleProperty, 1d);
            button.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            return button;
        }
        #endregion
        #region custompass text event
        /// <summary>
        /// Length bands: 0 to 3 characters is Weak and shows the length warning, 4 to 5 is Good,
        /// and 6 or more is Strong. For example, "abc" shows Weak with the warning, and "abcdef"
        /// shows Strong. The result is written into lblchngpassnote2, not the bound strength label.
        /// </summary>
        public void Newpass_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (EntryNewpass.Text.Length >= 4 && EntryNewpass.Text.Length <= 5)
            {
                lblchngpassnote3.Text = "";
                lblchngpassnote3.IsVisible = false;
                lblchngpassnote2.Text = Strings.strGood;
            }
            else if (EntryNewpass.Text.Length >= 6)
            {
                lblchngpassnote3.Text = "";
                lblchngpassnote3.IsVisible = false;
                lblchngpassnote2.Text = Strings.strStrong;
            }
            else
            {
                lblchngpassnote3.Text = Strings.strNewPasswordLengthvalidation;
                lblchngpassnote3.IsVisible = true;
                lblchngpassnote2.Text = Strings.strWeak;
            }
        }
        #endregion
        #region Close popup
        /// <summary>
        /// Closes without clearing the entries, unlike the Back button.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs e)
        {
            tapevents("");
            Dismiss();
        }
        #endregion
        #region Pass eyetapped
        /// <summary>
        /// Each eye handler passes its own entry and icon pair, and an empty name for the message
        /// format.
        /// </summary>
        private void OnTapCurrentPass(object sender, EventArgs e)
        {
            eventsfortext(EntryCurrentPass, EyeOn, EyeOff, string.Empty);
        }
        private void OnTapNewpass(object sender, EventArgs e)
        {
            eventsfortext(EntryNewpass, EyeOn1, EyeOff1, string.Empty);
        }
        private void OnTapConpass(object sender, EventArgs e)
        {
            eventsfortext(EntryConpass, EyeOn2, EyeOff2, string.Empty);
        }
        #endregion
        #region UpdatePassWordApi
        /// <summary>
        /// Checks run in this order: current password present, new password present, new password
        /// at least 4 characters, confirmation present, confirmation at least 4 characters,
        /// confirmation equal to the new password. The first failing check shows its message and
        /// stops. All three values are trimmed first, so "abcd " and "abcd" count as equal.
        /// </summary>
        async void UpdatePassword(object sender, EventArgs e)
        {
            tapevents("");
            ApiInterface apideclare = new ApiInterface();
            var currentpassword = EntryCurrentPass.Text?.Trim();
            var newpassword = EntryNewpass.Text?.Trim();
            var confpassword = EntryConpass.Text?.Trim();
            bool isStatuscode;
            if (string.IsNullOrEmpty(currentpassword))
            {
                CustomSnakeBar(Strings.strPasswordvalidation);
            }
            else if (newpassword != null && newpassword != string.Empty)
            {
                if (newpassword.Length >= 4)
                {
                    if (confpassword != null && confpassword != string.Empty)
                    {
                        if (confpassword.Length >= 4)
                        {
                            if (confpassword == newpassword)
                            {
                                // Before any request is sent, the sound plays at a volume read
                                // from the isSoundMute setting, which defaults to 1.0. Stopping
                                // first keeps the previous clip from overlapping the new one.
                                AnimationCLS.ButtonPressAnimation(lblSaveButton);

                                CrossSimpleAudioPlayer.Current.Stop();
                                var opacity = CrossSettings.Current.GetValueOrDefault("isSoundMute", 1.0);
                                CrossSimpleAudioPlayer.Current.Volume = opacity;
                                CrossSimpleAudioPlayer.Current.Load("stock_SFX_UI_Submit_2");
                                CrossSimpleAudioPlayer.Current.Play();

                                // confpassword is the value sent as the new password. By this
                                // point it is known to equal newpassword.
                                var updatePasswordpaylod = new
                                {
                                    currentpassword = apideclare.Encrypt(currentpassword),
                                    newpassword = apideclare.Encrypt(confpassword)
                                };
                                // These six cached JSON values are snapshotted before the two
                                // service calls. They are compared with the values read afterwards
                                // to detect changes made during the calls.
                                var getjsonforinprogress = Xamarin.Essentials.Preferences.Get(IN_PROGRESS_UPCOMING_TOURNAMENTS, string.Empty);
                                var getjsonforcreated = Xamarin.Essentials.Preferences.Get(CREATED_TOURNAMENTS, string.Empty);
                                var getjsonforhistory = Xamarin.Essentials.Preferences.Get(HISTORY_TOURNAMENTS, string.Empty);
                                var getjsonforusers = Xamarin.Essentials.Preferences.Get(USERS_AVAILABLE, string.Empty);
                                var getjsonforpromation = Xamarin.Essentials.Preferences.Get(ALL_PROMOTIONS, string.Empty);
                                var getjsonforpromos = Xamarin.Essentials.Preferences.Get(ALL_PROMOS, string.Empty);
                                var updatePasswordResult = await new APIServices().CommonService(apideclare.updatePasswordUrl, updatePasswordpaylod);
                                var updateResult = await new APIServices().Update_UserDetailAPI(apideclare.updateUserDeatilUrl);

                                var getjsonforinprogress1 = Xamarin.Essentials.Preferences.Get(IN_PROGRESS_UPCOMING_TOURNAMENTS, string.Empty);
                                var getjsonforcreated1 = Xamarin.Essentials.Preferences.Get(CREATED_TOURNAMENTS, string.Empty);
                                var getjsonforhistory1 = Xamarin.Essentials.Preferences.Get(HISTORY_TOURNAMENTS, string.Empty);
                                var getjsonforusers1 = Xamarin.Essentials.Preferences.Get(USERS_AVAILABLE, string.Empty);
                                var getjsonforpromation1 = Xamarin.Essentials.Preferences.Get(ALL_PROMOTIONS, string.Empty);
                                var getjsonforpromos1 = Xamarin.Essentials.Preferences.Get(ALL_PROMOS, string.Empty);
                                // The else-if chain sends "Enableondoend" at most once, as soon as
                                // any one of the six cached values differs.
                                if (getjsonforinprogress != getjsonforinprogress1)
                                {
                                    MessagingCenter.Send("Enableondoend", "Enableondoend");
                                }
                                else if (getjsonforcreated != getjsonforcreated1)
                                {
                                    MessagingCenter.Send("Enableondoend", "Enableondoend");
                                }
                                else if (getjsonforhistory != getjsonforhistory1)
                                {
                                    MessagingCenter.Send("Enableondoend", "Enableondoend");
                                }
                                else if (getjsonforusers != getjsonforusers1)
                                {
                                    MessagingCenter.Send("Enableondoend", "Enableondoend");
                                }
                                else if (getjsonforpromation != getjsonforpromation1)
                                {
                                    MessagingCenter.Send("Enableondoend", "Enableondoend");
                                }
                                else if (getjsonforpromos != getjsonforpromos1)
                                {
                                    MessagingCenter.Send("Enableondoend", "Enableondoend");
                                }

                                // A null response is treated as no connection. Otherwise the
                                // JSON's statusCode is read as a bool.
                                if (updatePasswordResult != null)
                                {
                                    dynamic data = JsonConvert.DeserializeObject(updatePasswordResult);
                                    isStatuscode = data.statusCode;
                                    if (isStatuscode == true)
                                    {
                                        // On success the placeholders are left blank, whereas Back
                                        // sets them to the validation text. The stored user
                                        // password is updated before the popup closes.
                                        EntryCurrentPass.Text = string.Empty;
                                        EntryCurrentPass.Placeholder = ""; 
                                        EntryNewpass.Text = string.Empty;
                                        EntryNewpass.Placeholder = "";
                                        EntryConpass.Text = string.Empty;
                                        EntryConpass.Placeholder = "";
                                        App.objMainUserViewModel.Password = confpassword;
                                        Dismiss();
                                    }
                                    else
                                    {
                                        // The server's message field is shown as-is when
                                        // statusCode is false.
                                        CustomSnakeBar((string)data.message);
                                    }
                                }
                                else
                                {
                                    CustomSnakeBar(App.Languageservices.gettext("lblNoInternet"));
                                }
                            }
                            else
                            {
                                CustomSnakeBar(Strings.strConfirmpasswordvalidation);
                            }
                        }
                        else
                        {
                            CustomSnakeBar(Strings.strNewPasswordLengthvalidation);
                        }
                    }
                    else
                    {
                        CustomSnakeBar(Strings.strPasswordvalidation);
                    }
                }
                else
                {
                    CustomSnakeBar(Strings.strNewPasswordLengthvalidation);
                }
            }
            else
            {
                CustomSnakeBar(Strings.strPasswordvalidation);
            }
        }
        #endregion
        #region backbutton
        /// <summary>
        /// Resets all three entries and the title so the popup opens clean if shown again, then
        /// dismisses it.
        /// </summary>
        void CancelHandle_TouchCompleted(object sender, System.EventArgs e)
        {
            tapevents("");
            EntryCurrentPass.Text = string.Empty;
            EntryCurrentPass.Placeholder = Strings.strPasswordvalidation;
            EntryNewpass.Text = string.Empty;
            EntryNewpass.Placeholder = Strings.strPasswordvalidation;
            EntryConpass.Text = string.Empty;
            EntryConpass.Placeholder = Strings.strPasswordvalidation;
            lblChangePass.Text = App.Languageservices.gettext("lblChangePass");
            Dismiss();
        }
        #endregion

        #region Eyetapped events
        /// <summary>
        /// Text that is null, rather than empty, shows the formatted message instead of toggling.
        /// Whether the text shows is decided by on.IsVisible. With the starting state from
        /// CreateEyeImage, the first tap hides Eye_On, shows Eye_Off and reveals the text. The
        /// second tap reverses this. Both IsVisible and Opacity are switched so the pair stays
        /// consistent. Masking is applied to the entry's inner MyTxt control.
        /// </summary>
        void eventsfortext(MimeZo.NativeControls.NativeEntry entry,Xamarin.Forms.Image on,Xamarin.Forms.Image off,string password)
        {
            if (entry.Text != null)
            {
                if (on.IsVisible)
                {
                    tapevents("On");

                    on.IsVisible = false;
                    off.IsVisible = true;
                    on.Opacity = 0;
                    off.Opacity = 1;
                    entry.MyTxt.IsPassword = false;
                }
                else
                {
                    tapevents("Off");

                    on.IsVisible = true;
                    off.IsVisible = false;
                    on.Opacity = 1;
                    off.Opacity = 0;
                    entry.MyTxt.IsPassword = true;
                }
                entry.IsPlaneTextBG = true;
            }
            else
            {
                CustomSnakeBar(string.Format(Strings.strYoudonthavepasswordEnter, password));
            }
        }
        #endregion     
    }
}
