/*
 * Holds the chat settings being edited until Save or Reset writes them to
 * SettingsImplementationChanges. The three colours are kept twice: as hex strings in fields,
 * seeded from the stored settings, and as Color values in the view model that the picker boxes
 * bind to. The font size lives only in the view model's text. Tapping a picker row toggles its
 * slide, and a choice made on a slide updates both copies and closes every slide. The emoticons
 * flag is held as which of two stacked images is opaque.
 */
using System;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using MimeZo.Views.ActionButton;
using MimeZo.Views.Menu;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MimeZo.Views.Profile
{
    /// <summary>
    /// The chat settings: the colours of the dealer's and the players' messages and of the winning text, the font
    /// size (each chosen on a slide that opens under its row) and the emoticons switch. Saved on Save; Reset saves the
    /// defaults at once.
    /// </summary>
    public partial class ChatSettingPopup
    {
        private Label lblchatheader, lblDealerchat, lblPlayerchat, lblWinText, lblfontsize, lblDisableEmo;
        private Image ImgClosePopup, Uncheck, Check, ImgFooterBG;
        private RoundedBox DealerChatPicker, PlayerChatPicker, WinningTextPicker, FontSizePicker;
        private DealerColorPicker ColorPickerSlide1;
        private PlayerColorPicker ColorPickerSlide2;
        private WinningTextColorPicker ColorPickerSlide3;
        private FontSizeSlide FontSizeSLide;
        private SubmitImage LblBack, lblSaveButton;

        /// <summary>
        /// Binding context that supplies the picker boxes' colours and the font-size text.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Hex strings written back on save; they stay equal to the view-model colours because
        /// every change sets both.
        /// </summary>
        string dealerColor = SettingsImplementationChanges.DealerChatColor, playerColor = SettingsImplementationChanges.PlayerChatColor;
        string winningColor = SettingsImplementationChanges.WinningTextColor;

        public ChatSettingPopup()
        {
            BindingContext = vm;
            InitializeComponent();
            // Handlers are attached after InitializeComponent because the slide fields are null
            // until it runs.
            ColorPickerSlide1.DealerColorCommand += color => { dealerColor = color; vm.SelectedDealerColor = Color.FromHex(color); HideAllSlides(null, null); };
            ColorPickerSlide2.PlayerColorCommand += color => { playerColor = color; vm.SelectedPlayerColor = Color.FromHex(color); HideAllSlides(null, null); };
            ColorPickerSlide3.WinningColorCommand += color => { winningColor = color; vm.SelectedWinningTextColor = Color.FromHex(color); HideAllSlides(null, null); };
            SetEmoticons(SettingsImplementationChanges.DisableEmoticons);
            // Starts with every slide closed, so none covers the rows beneath it.
            HideAllSlides(null, null);
        }

        void SetEmoticons(bool disabled)
        {
            // Check and Uncheck share one cell, so only opacity decides which one shows; disabled
            // true shows Check.
            Check.Opacity = disabled ? 1 : 0;
            Uncheck.Opacity = disabled ? 0 : 1;
        }

        void HideAllSlides(object sender, EventArgs args)
        {
            ColorPickerSlide1.IsVisible = ColorPickerSlide2.IsVisible = ColorPickerSlide3.IsVisible = FontSizeSLide.IsVisible = false;
        }

        void ShowSlide(View slide)
        {
            // Reads the state before hiding all, so a second tap on the same row closes its slide:
            // visible true gives show false.
            bool show = !slide.IsVisible;
            HideAllSlides(null, null);
            slide.IsVisible = show;
        }

        void OnDealerChatPicker(object sender, EventArgs args) => ShowSlide(ColorPickerSlide1);
        void OnPlayerChatPicker(object sender, EventArgs args) => ShowSlide(ColorPickerSlide2);
        void OnWinningTextPicker(object sender, EventArgs args) => ShowSlide(ColorPickerSlide3);
        void OnFontSizePicker(object sender, EventArgs args) => ShowSlide(FontSizeSLide);

        void FontSizeCommand(string FontSize)
        {
            vm.ChatFontSizeText = FontSize;
            HideAllSlides(null, null);
        }

        /// <summary>
        /// Check.Opacity 0 means emoticons are enabled, so the tap passes true and disables them;
        /// otherwise it enables them.
        /// </summary>
        void OnDisableEmo(object sender, EventArgs args) => SetEmoticons(Check.Opacity == 0);

        void SaveChatSetting()
        {
            SettingsImplementationChanges.DealerChatColor = dealerColor;
            SettingsImplementationChanges.PlayerChatColor = playerColor;
            SettingsImplementationChanges.WinningTextColor = winningColor;
            SettingsImplementationChanges.ChatFontSize = vm.ChatFontSizeText;
            // The saved flag is read back from Check's opacity as last set by SetEmoticons.
            SettingsImplementationChanges.DisableEmoticons = Check.Opacity == 1;
        }

        void ResetSetting(object sender, EventArgs args)
        {
            try
            {
                // Each default is assigned to its field inside the FromHex call, so field and view
                // model match before SaveChatSetting stores the fields.
                vm.SelectedDealerColor = Color.FromHex(dealerColor = "#F7C639");
                vm.SelectedPlayerColor = Color.FromHex(playerColor = "#FFFFFF");
                vm.SelectedWinningTextColor = Color.FromHex(winningColor = "#39B54A");
                vm.ChatFontSizeText = "14";
                SetEmoticons(false);
                SaveChatSetting();
                CustomToast.ShortMessage("Chat settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Chat Settings-ResetSetting " + ex.Message);
            }
        }

        void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // If saving throws, the error is logged and the popup stays open, since closing
                // comes after the save.
                SaveChatSetting();
                CustomToast.ShortMessage("Chat settings saved successfully!!!");
                OnBtnClosePopup(null, null);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Chat Settings-Handle_TouchCompleted " + ex.Message);
            }
        }

        void CancelHandle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) => OnBtnClosePopup(null, null);

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            // Pops the topmost popup with animation, and does nothing when no popup is open.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Returns false, reporting the hardware back press as not handled by this page.
        /// </summary>
        protected override bool OnBackButtonPressed() => false;
    }
}
