using MimeZo.UtilityClasses;
using MimeZo.ViewModels.GameTables;
using MimeZo.Views.GameTables.SubViews;
using MimeZo.Views.Profile;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GameTables
{
    /// <summary>A popup's button tells its owner it was pressed.</summary>
    public delegate void ButtonClickDelegate(string text, double value);

    [XamlCompilation(XamlCompilationOptions.Compile)]
    /// <summary>
    /// Code behind for <see cref="GameTableSettingPopup"/>
    /// </summary>
    public partial class GameTableSettingPopup : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        #region Property initialization

        /// <summary>
        /// The vm - <see cref="GameTablePopupViewModel"/>
        /// </summary>
        GameTablePopupViewModel vm = new GameTablePopupViewModel();

        /// <summary>
        /// The object theme setting popup page - <see cref="ThemeSettingPopupPage"/>
        /// </summary>
        ThemeSettingPopupPage ObjThemeSettingPopupPage = new ThemeSettingPopupPage();

        /// <summary>
        /// The is straddle
        /// </summary>
        public bool IsStraddle;

        /// <summary>
        /// The automuck
        /// </summary>
        public bool AUTOMUCK = true;

        /// <summary>
        /// The is autop post blind
        /// </summary>
        public bool IsAutopPostBlind = true;

        /// <summary>
        /// The is auto reload credit
        /// </summary>
        public bool IsAutoReloadCredit;

        /// <summary>
        /// The is vibration onturn
        /// </summary>
        public bool IsVibrationOnturn = true;

        /// <summary>
        /// The is fold to any bet
        /// </summary>
        public bool IsFoldToAnyBet;

        /// <summary>
        /// The is run it twice
        /// </summary>
        public bool IsRunItTwice;

        /// <summary>
        /// The is page open
        /// </summary>
        public bool IsPageOpen;
        #endregion

        /// <summary>
        /// Occurs when [on button click event].
        /// </summary>
        public event ButtonClickDelegate OnButtonClickEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="GameTableSettingPopup"/> class.
        /// </summary>
        /// <param name="IsRITTable">if set to <c>true</c> [is rit table].</param>
        /// <param name="IsTourney">if set to <c>true</c> [is tourney].</param>
        public GameTableSettingPopup(bool IsRITTable,bool IsTourney)
        {
            try
            {
                // The binding context is set before InitializeComponent so the XAML bindings find
                // the view model when they are created.
                this.BindingContext = vm;
                InitializeComponent();
                
                // These fields are the popup's working copy of the settings. Checkbox changes
                // update them, not the shared settings, so the owner reads them after confirm.
                IsStraddle = SettingsImplementationChanges.IsStraddle;
                AUTOMUCK = SettingsImplementationChanges.AUTOMUCK;
                IsAutopPostBlind = SettingsImplementationChanges.IsAutopPostBlind;
                IsAutoReloadCredit = SettingsImplementationChanges.IsAutoReloadCredit;
                IsVibrationOnturn = SettingsImplementationChanges.IsVibrationOnturn;
                IsFoldToAnyBet = SettingsImplementationChanges.IsFoldToAnyBet;
                IsRunItTwice = SettingsImplementationChanges.IsRunItTwice;
                // This runs after InitializeComponent because the named checkboxes are only
                // created there.
                if(IsTourney)
                {
                    // In a tournament, auto post blind is forced off whatever was saved. Auto
                    // reload keeps its loaded value but cannot be changed.
                    IsAutopPostBlind = false;
                    chkAutoPostBlind.IsEnabled = false;
                    chkAutoReload.IsEnabled = false;
                    // The colour string is in #AARRGGBB form. The 88 alpha prefix makes the label
                    // text semi-transparent to show the option is locked.
                    chkAutoPostBlind.CheckTextColor = "#88f5f5f5";
                    chkAutoReload.CheckTextColor = "#88f5f5f5";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableSettingPopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// When overridden, allows application developers to customize behavior immediately prior to the <see cref="T:Xamarin.Forms.Application" /> becoming visible.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                
                
                    // This runs every time the popup is shown and copies from the fields, not the
                    // shared settings. Reopening the same instance keeps edits that were never
                    // confirmed.
                    chkAutoMuck.IsChecked = AUTOMUCK;


                    chkAutoPostBlind.IsChecked = IsAutopPostBlind;


                    chkAutoReload.IsChecked = IsAutoReloadCredit;
                    

                    // Emoticons, sounds and hand strength have no working copy. They are read
                    // from, and written to, the shared settings directly.
                    chkEmoji.IsChecked = SettingsImplementationChanges.DisableEmoticons;
                    chkVibrationOn.IsChecked = IsVibrationOnturn;
                    chkMuteGame.IsChecked = SettingsImplementationChanges.IsMuteGameSound;
                    chkMuteEmoji.IsChecked = SettingsImplementationChanges.IsMuteEmojiSound;
                    chkHS.IsChecked = SettingsImplementationChanges.IsHideHandStrength;
                
                
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnAppearing " + ex.Message.ToString());
            }
        }

        public void OnThemeSettingClick(object sender, EventArgs args)
        {
            try
            {
                // The flag stops a quick double tap from pushing the same theme page instance
                // twice. Opening it again depends on that page clearing the flag.
                if (!ObjThemeSettingPopupPage.IsPageOpen)
                {
                    ObjThemeSettingPopupPage.IsPageOpen = true;
                    // The push is not awaited, so a failure inside the async push is not caught by
                    // this try block.
                    PopupNavigation.Instance.PushAsync(ObjThemeSettingPopupPage, true);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Called when [btn close popup].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EventArgs" /> instance containing the event data.</param>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // The check avoids popping when the popup stack is empty. PopAsync removes the
                // topmost popup, which is only this page when nothing is stacked above it.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Handles the TouchCompleted event of the HsbTouchEffect control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TouchEffect.EventArgs.TouchCompletedEventArgs" /> instance containing the event data.</param>
        void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Subscribers are told first, while this popup's fields still hold the chosen
                // values. The empty string and zero carry no meaning here.
                OnButtonClickEvent?.Invoke("", 0d);
                // The theme message is sent on every confirm, whether or not the theme was
                // changed.
                MessagingCenter.Send<App>(((App)Application.Current), "ChangeTableTheme");
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Handle_TouchCompleted " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// checkId is the CheckID set in the XAML and must match one of these strings exactly. An
        /// unknown id is ignored. No checkbox in this layout uses Straddle, FoldToAnyBet or
        /// RunItTwice.
        /// </summary>
        private void CSTCheckBox_OnCheckedChanged(string checkId, bool isChecked)
        {
            switch (checkId)
            {
                case "Straddle":
                    {
                        IsStraddle = isChecked;
                    }
                    break;
                case "AutoMuck":
                    {
                        AUTOMUCK = isChecked;
                    }
                    break;
                case "AutoPostBlind":
                    {
                        IsAutopPostBlind = isChecked;
                    }
                    break;
                case "AutoReload":
                    {
                        IsAutoReloadCredit = isChecked;
                    }
                    break;
                case "Emoji":
                    {
                        // The change takes effect at once, even if the popup is then closed
                        // without confirming.
                        SettingsImplementationChanges.DisableEmoticons = isChecked;
                    }
                    break;
                case "VibrationOn":
                    {
                        IsVibrationOnturn = isChecked;
                    }
                    break;
                case "FoldToAnyBet":
                    {
                        IsFoldToAnyBet = isChecked;
                    }
                    break;
                case "MuteGame":
                    {
                        SettingsImplementationChanges.IsMuteGameSound = isChecked;
                    }
                    break;
                case "RunItTwice":
                    {
                        IsRunItTwice = isChecked;
                    }
                    break;
                case "MuteEmoji":
                    {
                        SettingsImplementationChanges.IsMuteEmojiSound = isChecked;
                    }
                    break;
                case "HandStrength":
                    {
                        SettingsImplementationChanges.IsHideHandStrength = isChecked;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// On Android you can override the hardware back button to do nothing
        /// (do not call the base method), thus making the popup not able
        /// to be dismissed with the back button.
        /// </summary>
        /// <returns><c>true</c>, if back button pressed was oned, <c>false</c> otherwise.</returns>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        /// <summary>
        /// When overridden, allows application developers to customize behavior as the app goes off screen.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the flag lets the owner open this popup again after it is dismissed.
            IsPageOpen = false;
        }
        #region IDisposable Support
        private bool disposed = false;
        private System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);

        // Dispose() calls Dispose(true)
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless.
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        ~GameTableSettingPopup()
        {
            Dispose();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
