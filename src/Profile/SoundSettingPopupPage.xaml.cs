/*
 * A popup page that lets the user pick which game sounds stay enabled, set mute-all, and save the
 * choices to SettingsImplementationChanges. OnAppearing loads the sound list through the view
 * model and restores the stored volume and mute flag. Selection lives in image opacities: each
 * row's ImageOpacity1/ImageOpacity2 pair and the RB_MuteImage/RB_MuteImage1 pair act as two-state
 * toggles. The confirm handler turns those opacities into the view model's boolean flags, and
 * SaveSoundSetting copies the flags to settings before the popup is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundSettingPopupPage : PopupPage
    {
        /// <summary>
        /// Refers to the same collection as SoundList.ItemsSource once ShowSoundList finishes;
        /// until then it is null, and the LINQ queries that read it throw into their catch blocks.
        /// </summary>
        private IEnumerable<ProfilePageViewModel.AllSoundType> allSoundType;
        public bool IsPageOpen;
        private ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Lock object that makes OnSoundClick run its sound previews one at a time.
        /// </summary>
        private object mulipleClick = new object();

        public SoundSettingPopupPage()
        {
            // Assigned before InitializeComponent, so the XAML bindings resolve against vm when
            // they are created.
            BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // GetSoundList is async void and is not awaited, so the lines below run before the
            // list has loaded; they touch only the mute images.
            GetSoundList();
            try
            {
                vm.lblVolume = SettingsImplementationChanges.MaxVolume;
                vm.IsMuteAll = SettingsImplementationChanges.IsMuteAll;
                // RB_MuteImage at opacity 1 means mute is on, and RB_MuteImage1 at 1 means it is
                // off. Later handlers read RB_MuteImage.Opacity as the mute state, not
                // vm.IsMuteAll.
                if (vm.IsMuteAll)
                {
                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;
                }
                else
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-OnAppearing " + ex.Message.ToString());
            }
        }

        public async void GetSoundList()
        {
            try
            {
                await vm.ShowSoundList();
                // ItemsSource and allSoundType point at the same vm.SoundList, so opacity changes
                // made through the displayed items show up in the selection queries.
                SoundList.ItemsSource = vm.SoundList;
                allSoundType = vm.SoundList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetSoundList " + ex.Message.ToString());
            }
        }

        private void SoundItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Tapping a non-item area passes a null Item and is ignored.
                if (e.Item == null)
                {
                    return;
                }
                SoundListItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-SoundItemTapped " + ex.Message.ToString());
            }
        }

        public async void SoundListItemTapped(object ObjTemp)
        {
            try
            {
                // Read through dynamic so no cast is needed. A missing member throws at run time
                // and is logged by the catch below.
                dynamic item = ObjTemp;
                // ImageOpacity2 == 1 marks a sound as selected. An item at (1,0) becomes (0,1) and
                // the reverse. If neither value is 1, the item is left unchanged.
                if (item.ImageOpacity2 == 1)
                {
                    item.ImageOpacity2 = 0;
                    item.ImageOpacity1 = 1;
                }
                else if (item.ImageOpacity1 == 1)
                {
                    item.ImageOpacity1 = 0;
                    item.ImageOpacity2 = 1;
                }

                // Selecting any sound while mute is shown switches the mute images to off.
                // Deselecting every sound does not turn mute back on.
                var selected = allSoundType.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                if (selected.Count > 0 && RB_MuteImage.Opacity == 1)
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-SoundListItemTapped " + ex.Message.ToString());
            }
        }

        public void OnSoundClick(object sender, EventArgs args)
        {
            try
            {
                lock (mulipleClick)
                {
                    // The tapped Image's BindingContext is the row's sound item, and its SoundID
                    // is passed to PlaySound.
                    dynamic sound = ((Image)sender).BindingContext;
                    PlaySound(sound.SoundID);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnSoundClick " + ex.Message.ToString());
            }
        }

        public async void OnMuteClick(object sender, EventArgs args)
        {
            try
            {
                // Turning mute on marks every sound as selected. Turning it off leaves each row as
                // it was.
                if (RB_MuteImage.Opacity == 0)
                {
                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;
                    foreach (var sound in vm.SoundList)
                    {
                        sound.ImageOpacity1 = 0;
                        sound.ImageOpacity2 = 1;
                    }
                }
                else
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnMuteClick " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Errors from the sound effect call are logged rather than thrown to the tap handler.
        /// </summary>
        public void PlaySound(string soundId)
        {
            try
            {
                AnimationCLS.PlayGameSoundEffect(soundId);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSetting-PlaySound " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Copies every flag and the volume label from vm into persistent settings. Callers must
        /// set the vm flags first. Any exception here is swallowed without logging.
        /// </summary>
        public void SaveSoundSetting()
        {
            try
            {
                SettingsImplementationChanges.IsTurnEnd = vm.IsTurnEnd;
                SettingsImplementationChanges.IsCardShuffle = vm.IsCardShuffle;
                SettingsImplementationChanges.IsYourTurn = vm.IsYourTurn;
                SettingsImplementationChanges.IsPlayerFold = vm.IsPlayerFold;
                SettingsImplementationChanges.IsPlayerBet = vm.IsPlayerBet;
                SettingsImplementationChanges.IsPlayerCheck = vm.IsPlayerCheck;
                SettingsImplementationChanges.IsPlayerAllIn = vm.IsPlayerAllIn;
                SettingsImplementationChanges.IsMuteAll = vm.IsMuteAll;
                SettingsImplementationChanges.IsPlayerRaise = vm.IsPlayerRaise;
                SettingsImplementationChanges.IsCardDeal = vm.IsCardDeal;
                SettingsImplementationChanges.IsChipMove = vm.IsChipMove;
                SettingsImplementationChanges.MaxVolume = vm.lblVolume;
            }
            catch (Exception)
            {
            }
        }

        private void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            // Pops only when a popup is on the stack. PopAsync is not awaited, so the handler
            // returns before the close animation ends.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Collects the SoundIDs of the rows currently marked selected (ImageOpacity2 ==
                // 1).
                List<string> selectedSounds = allSoundType.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                // While mute is shown, every per-sound flag is set true whatever the row selection
                // is.
                if (RB_MuteImage.Opacity == 1)
                {
                    vm.IsMuteAll = true;
                    vm.IsTurnEnd = true;
                    vm.IsYourTurn = true;
                    vm.IsPlayerFold = true;
                    vm.IsPlayerBet = true;
                    vm.IsPlayerCheck = true;
                    vm.IsPlayerAllIn = true;
                    vm.IsPlayerRaise = true;
                    vm.IsCardDeal = true;
                    vm.IsChipMove = true;
                    vm.IsCardShuffle = true;
                }
                else if (selectedSounds.Count >= 0 && RB_MuteImage.Opacity != 1)
                {
                    vm.IsMuteAll = false;
                    vm.IsTurnEnd = false;
                    vm.IsCardShuffle = false;
                    vm.IsYourTurn = false;
                    vm.IsPlayerFold = false;
                    vm.IsPlayerBet = false;
                    vm.IsPlayerCheck = false;
                    vm.IsPlayerAllIn = false;
                    vm.IsMuteAll = false;
                    vm.IsPlayerRaise = false;
                    vm.IsCardDeal = false;
                    vm.IsChipMove = false;
                    foreach (string soundId in selectedSounds)
                    {
                        switch (soundId)
                        {
                            case "ENDTURN":
                                vm.IsTurnEnd = true;
                                break;
                            case "CARDSHUFF":
                                vm.IsCardShuffle = true;
                                break;
                            case "YOURTURN":
                                vm.IsYourTurn = true;
                                break;
                            case "POT":
                                vm.IsChipMove = true;
                                break;
                            case "DEALCARD":
                                vm.IsCardDeal = true;
                                break;
                            case "CHECK":
                                vm.IsPlayerCheck = true;
                                break;
                            case "BET":
                                vm.IsPlayerBet = true;
                                break;
                            case "RAISE":
                                vm.IsPlayerRaise = true;
                                break;
                            case "FOLD":
                                vm.IsPlayerFold = true;
                                break;
                            case "ALLIN":
                                vm.IsPlayerAllIn = true;
                                break;
                        }
                    }
                }
                // Runs after the flags are set, so the saved values match the UI. The toast and
                // the close follow only if no exception was thrown earlier in the try.
                SaveSoundSetting();
                CustomToast.ShortMessage("Sound settings saved successfully!!!");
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

        public void OnReset(object sender, EventArgs args)
        {
            try
            {
                // Sets the volume to "1" and turns mute on in both the vm and the images.
                // GetSoundList reloads the rows without being awaited, and the per-sound flags are
                // not recomputed here, so SaveSoundSetting stores them as they stood.
                vm.lblVolume = "1";
                vm.IsMuteAll = true;
                RB_MuteImage.Opacity = 1;
                RB_MuteImage1.Opacity = 0;
                GetSoundList();
                SaveSoundSetting();
                CustomToast.ShortMessage("Sound settings set successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSetting-OnReset " + ex.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // IsPageOpen is cleared whenever the popup leaves the screen.
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as unhandled, so default back handling
            // proceeds.
            return false;
        }
    }
}
