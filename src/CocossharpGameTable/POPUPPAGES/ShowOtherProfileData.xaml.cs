/*
 * Shows another player's profile in a popup at a game table, where the local user can pick one of
 * six note colors, edit a tag text, mute the player or send an emoji. OnAppearing copies the
 * public PlayerName, PlayerID and ProfileURL fields into the view model. It then loads any saved
 * note for that id from SettingsImplementationChanges.ObjPlayerNote and syncs the tick marks and
 * the avatar background to its color. Closing through the close button saves first: the note
 * dictionary is serialized into PlayerNoteData and the seat, color and id are broadcast through
 * MessagingCenter. Callers must set the public fields, including SeatNo, before the page appears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MimeZo.Models;
using MimeZo.NativeControls;
using MimeZo.ViewModels.GameTables;
using MimeZo.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo.UtilityClasses;
using Color = Xamarin.Forms.Color;
using DLToolkit.Forms.Controls;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowOtherProfileData : PopupPage, IDisposable
    {
        /// <summary>
        /// Passed as the second element of the EMOJI command array, converted with
        /// Convert.ToString.
        /// </summary>
        public dynamic objEmoji;
        /// <summary>
        /// PlayerName, PlayerID and ProfileURL are only read in OnAppearing, so changes made after
        /// the popup appears are not shown until it appears again.
        /// </summary>
        public dynamic PlayerName;
        public dynamic PlayerID;
        /// <summary>
        /// Read only by ListConvertToJson; if it is null, ToString throws after PlayerNoteData is
        /// already updated but before the message is sent, and the catch logs it.
        /// </summary>
        public dynamic SeatNo;
        public string ProfileURL;
        /// <summary>
        /// Holds both the six palette hex strings and the current selection; it is the page's
        /// BindingContext.
        /// </summary>
        private GameTablePopupViewModel vm = new GameTablePopupViewModel();
        public bool IsPageOpen;
        /// <summary>
        /// Set when GetProfileData's request completes, so it stays at its previous value, null at
        /// first, until then.
        /// </summary>
        ProfileDataOnTable ObjProfileData;
        /// <summary>
        /// Recreated on every OnAppearing and nulled in OnDisappearing; OnSaveColorCode stores this
        /// same instance into the shared dictionary.
        /// </summary>
        PlayerNoteDetails ObjPlayerDetails;
        /// <summary>
        /// Records whether a saved note existed when the popup opened, so clearing every field of
        /// an existing note rewrites it with empty values instead of skipping the save.
        /// </summary>
        private bool IsExists;

        public event PopupCloseDelegate PopupClose;
        public event PopupCommandDelegate PopupCommand;

        /// <summary>
        /// The palette is assigned before BindingContext and InitializeComponent so bindings see
        /// the colors when the XAML loads.
        /// </summary>
        public ShowOtherProfileData()
        {
            try
            {
                // These exact strings are stored as a note's color code and compared in
                // GetPlayerAvatar and SetSavedValues, so editing one stops saved notes with the
                // old value from matching.
                vm.FNoteColor = "#ff84ff";
                vm.SNoteColor = "#83d7c0";
                vm.TNoteColor = "#00abe1";
                vm.FourNoteColor = "#f3595b";
                vm.FifthNoteColor = "#ffc875";
                vm.SixNoteColor = "#37c766";
                vm.TagText = "";
                BindingContext = vm;
                InitializeComponent();

                // Each emoji item must expose Key, which is sent when tapped, and Value, which is
                // the image shown.
                EmojiItemList.FlowItemsSource = AnimationCLS.objEmojiSpriteBtn.ToList();
                EmojiItemList.FlowScrollTo(0, ScrollToPosition.Start, false);
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ShowEmojiPopup ShowEmojiPopup " + ex.Message + ex.StackTrace);
            }
        }

        protected override void OnAppearing()
        {
            // Order matters: GetPlayerCodeData sets vm.NoteColorCode, which SetSavedValues and
            // GetPlayerAvatar then read.
            base.OnAppearing();

            try
            {
                ObjPlayerDetails = new PlayerNoteDetails();

                vm.lblUserName = PlayerName;
                vm.lblUserId = PlayerID;
                vm.PlayerImageURL = ProfileURL;
                // Reset first so values left from a previously shown player do not remain when
                // this player has no saved note.
                vm.NoteColorCode = "";
                vm.TagText = "";
                // Although declared async, it contains no await, so it runs to completion before
                // the next call even without being awaited.
                GetPlayerCodeData();
                SetSavedValues();
                GetPlayerAvatar();
                // An async void call that is not awaited; the popup finishes appearing while the
                // request is still running.
                GetProfileData();
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnAppearing " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Example: a saved note with "#00abe1", tag "Tight" and mute on gives IsExists true, a
        /// blue PlayerCodeColor, a checked mute box and TagText "Tight". With no entry, every field
        /// is reset to empty or transparent.
        /// </summary>
        public async Task GetPlayerCodeData()
        {
            try
            {
                if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                {
                    IsExists = true;
                    var note = SettingsImplementationChanges.ObjPlayerNote[vm.lblUserId];
                    vm.NoteColorCode = note.PlayerColorCode;
                    {
                        if (vm.NoteColorCode != "")
                        {
                            vm.PlayerCodeColor = Color.FromHex(vm.NoteColorCode);
                        }
                        else
                        {
                            vm.PlayerCodeColor = Color.Transparent;
                        }

                        // The checkbox and the view model are set together so they agree before
                        // the user touches either.
                        vm.IsPlayerMute = chkMutePlayer.IsChecked = note.IsMutePlayer;

                        if (note.PlayerTagText != "")
                        {
                            vm.TagText = note.PlayerTagText;
                        }
                        else
                        {
                            vm.TagText = "";
                        }
                    }
                }
                else
                {
                    IsExists = false;
                    vm.NoteColorCode = "";
                    vm.PlayerCodeColor = Color.Transparent;
                    vm.TagText = "";
                    vm.IsPlayerMute = chkMutePlayer.IsChecked = false;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData GetPlayerCodeData " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Each cell is a single 50-unit-high grid cell holding an image bound to the item's Value.
        /// </summary>
        DataTemplate CreateEmojiItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

                var image = new Image { Margin = new Thickness(5) };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                image.SetBinding(Image.SourceProperty, "Value");

                grid.Children.Add(image);
                return grid;
            });
        }

        /// <summary>
        /// A note is stored when any field is set, or when a note already existed. Example: no note
        /// and nothing picked means nothing is stored. A new tag with no color stores a note whose
        /// color code is empty.
        /// </summary>
        public void OnSaveColorCode()
        {
            try
            {
                if (vm.NoteColorCode != "" || vm.TagText != "" || IsExists == true || vm.IsPlayerMute == true)
                {

                    ObjPlayerDetails.PlayerColorCode = vm.NoteColorCode;
                    ObjPlayerDetails.PlayerTagText = vm.TagText;
                    ObjPlayerDetails.IsMutePlayer = vm.IsPlayerMute;

                    if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                    {
                        // Replaces the entry with the page's own ObjPlayerDetails instance rather
                        // than updating the existing object's fields.
                        SettingsImplementationChanges.ObjPlayerNote[vm.lblUserId] = ObjPlayerDetails;
                    }

                    else
                    {
                        SettingsImplementationChanges.ObjPlayerNote.Add(vm.lblUserId, ObjPlayerDetails);
                    }

                    //Store Saved Values ....
                    ListConvertToJson();

                    vm.PlayerCodeColor = Color.FromHex(vm.NoteColorCode);
                    vm.TagText = vm.TagText;
                }

                else
                {
                    // This branch only runs when the color is empty, so the broadcast from
                    // ListConvertToJson carries an empty color and listeners can clear the seat's
                    // marker.
                    if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                    {
                        SettingsImplementationChanges.ObjPlayerNote.Remove(vm.lblUserId);
                        //Store Saved Values ....
                        ListConvertToJson();
                    }
                }
            }

            catch (Exception exc)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnSaveColorCode " + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// Maps the saved color code to an avatar image. Example: "#f3595b" matches FourNoteColor
        /// and gives AvatarRed. An empty or unknown code gives AvatarBlack.
        /// </summary>
        public void GetPlayerAvatar()
        {
            try
            {
                if (vm.NoteColorCode != "")
                {
                    if (vm.NoteColorCode == vm.FNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarPurple";
                    }

                    else if (vm.NoteColorCode == vm.SNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarSeaGreen";
                    }

                    else if (vm.NoteColorCode == vm.TNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarBlue";
                    }

                    else if (vm.NoteColorCode == vm.FourNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarRed";
                    }

                    else if (vm.NoteColorCode == vm.FifthNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarYellow";
                    }

                    else if (vm.NoteColorCode == vm.SixNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarGreen";
                    }

                    else
                    {
                        BG_PlayerAvatar.Source = "AvatarBlack";
                    }
                }

                else
                {
                    BG_PlayerAvatar.Source = "AvatarBlack";
                }
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-GetPlayerAvatar " + ex.Message);
            }
        }

        /// <summary>
        /// Caps the note text at 30 characters: Remove(30) drops everything from index 30 on.
        /// Setting Text raises this handler again with 30 characters, which passes the check.
        /// </summary>
        private void ClubNotice_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.NewTextValue != null && e.NewTextValue.Length > 30)
                {
                    ColorNote.Text = ColorNote.Text.Remove(30);
                }
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-ClubNotice_TextChanged " + ex.Message);
            }
        }

        /// <summary>
        /// Only the "MutePlayer" id is handled; the value stays in the view model until
        /// OnSaveColorCode stores it.
        /// </summary>
        private void CSTCheckBox_OnCheckedChanged(string checkId, bool isChecked)
        {
            try
            {
                if (checkId == "MutePlayer")
                {
                    vm.IsPlayerMute = isChecked;
                }
            }

            catch (Exception exc)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData CSTCheckBox_OnCheckedChanged " + exc.Message + exc.StackTrace);
            }
        }

        public async void OnReportAbuse(Object sender, EventArgs args)
        {
            try
            {
                // Pushed on top of this popup, so this popup stays open beneath the complaint
                // page.
                await PopupNavigation.Instance.PushAsync(new OtherUserComplaintData(vm.lblUserName, vm.lblUserId), true);
            }

            catch (Exception exc)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnReportAbuse " + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// Any failure is swallowed without logging and ObjProfileData keeps its previous value.
        /// </summary>
        public async void GetProfileData()
        {
            try
            {
                ObjProfileData = await vm.GetProfileDataOnTable(vm.lblUserId);
            }

            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Unlike OnBtnClosePopup, this path does not call OnSaveColorCode, so note edits made
        /// before tapping an emoji are not stored.
        /// </summary>
        void Handle_EmojiItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                dynamic item = e.Item;

                // The command array is "EMOJI", the emoji owner value, the tapped item's Key, then
                // an empty string.
                PopupCommand?.Invoke(new string[] { "EMOJI", Convert.ToString(objEmoji), Convert.ToString(item.Key), "" });
                PopupClose?.Invoke();

                // The count check keeps PopAsync from running on an empty popup stack; the pop is
                // not awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }

            catch (Exception exc)
            {
                ModCommon.TraceLog("Error ShowEmojiPopup Handle_EmojiItemTapped " + exc.Message + exc.StackTrace);
            }
        }

        void OnBtnClosePopup(Object sender, EventArgs args)
        {
            try
            {
                // Saving runs before the pop so ListConvertToJson still has SeatNo and
                // OnDisappearing has not yet nulled ObjPlayerDetails.
                OnSaveColorCode();

                PopupClose?.Invoke();

                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }

            catch (Exception exc)
            {
                ModCommon.TraceLog("Error ShowEmojiPopup OnBtnClosePopup " + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// Each tap handler forwards a fixed key to SetColors, one per palette slot.
        /// </summary>
        private void FirstTap(Object sender, EventArgs args)
        {
            SetColors("FirstColor");
        }

        private void SecondTap(Object sender, EventArgs args)
        {
            SetColors("SecondColor");
        }

        private void ThirdTap(Object sender, EventArgs args)
        {
            SetColors("ThirdColor");
        }

        private void FourthTap(Object sender, EventArgs args)
        {
            SetColors("FourthColor");
        }

        private void FifthTap(Object sender, EventArgs args)
        {
            SetColors("FifthColor");
        }

        private void SixthTap(Object sender, EventArgs args)
        {
            SetColors("SixthColor");
        }

        /// <summary>
        /// Each branch toggles its own tick and clears the other five, so at most one color is
        /// selected. Example: with Tick3 shown, tapping the first color sets Tick1 to 1, the avatar
        /// to AvatarPurple and the code to "#ff84ff", and hides Tick3. Tapping the first color
        /// again sets Tick1 back to 0, the avatar to AvatarBlack and the code to empty.
        /// </summary>
        private void SetColors(string StrName)
        {
            try
            {
                if (StrName == "FirstColor")
                {
                    // Treats only exact 0 as off and exact 1 as on; this class only ever assigns
                    // those two values.
                    Tick1.Opacity = Tick1.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick1.Opacity == 0 ? "AvatarBlack" : "AvatarPurple";
                    vm.NoteColorCode = Tick1.Opacity == 1 ? vm.FNoteColor : "";

                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }

                else if (StrName == "SecondColor")
                {
                    Tick2.Opacity = Tick2.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick2.Opacity == 0 ? "AvatarBlack" : "AvatarSeaGreen";
                    vm.NoteColorCode = Tick2.Opacity == 1 ? vm.SNoteColor : "";

                    Tick1.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }

                else if (StrName == "ThirdColor")
                {
                    Tick3.Opacity = Tick3.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick3.Opacity == 0 ? "AvatarBlack" : "AvatarBlue";
                    vm.NoteColorCode = Tick3.Opacity == 1 ? vm.TNoteColor : "";

                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }

                else if (StrName == "FourthColor")
                {
                    Tick4.Opacity = Tick4.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick4.Opacity == 0 ? "AvatarBlack" : "AvatarRed";
                    vm.NoteColorCode = Tick4.Opacity == 1 ? vm.FourNoteColor : "";

                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }

                else if (StrName == "FifthColor")
                {
                    Tick5.Opacity = Tick5.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick5.Opacity == 0 ? "AvatarBlack" : "AvatarYellow";
                    vm.NoteColorCode = Tick5.Opacity == 1 ? vm.FifthNoteColor : "";

                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick6.Opacity = 0;
                }

                else if (StrName == "SixthColor")
                {
                    Tick6.Opacity = Tick6.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick6.Opacity == 0 ? "AvatarBlack" : "AvatarGreen";
                    vm.NoteColorCode = Tick6.Opacity == 1 ? vm.SixNoteColor : "";

                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                }
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-SetColors " + ex.Message);
            }
        }

        /// <summary>
        /// Hides all ticks, then shows only the one matching the loaded color; an empty or unknown
        /// code leaves all six hidden.
        /// </summary>
        void SetSavedValues()
        {
            try
            {
                Tick1.Opacity = 0;
                Tick2.Opacity = 0;
                Tick3.Opacity = 0;
                Tick4.Opacity = 0;
                Tick5.Opacity = 0;
                Tick6.Opacity = 0;

                if (vm.NoteColorCode != "")
                {
                    if (vm.NoteColorCode == vm.FNoteColor)
                    {
                        Tick1.Opacity = 1;
                    }

                    else if (vm.NoteColorCode == vm.SNoteColor)
                    {
                        Tick2.Opacity = 1;
                    }

                    else if (vm.NoteColorCode == vm.TNoteColor)
                    {
                        Tick3.Opacity = 1;
                    }

                    else if (vm.NoteColorCode == vm.FourNoteColor)
                    {
                        Tick4.Opacity = 1;
                    }

                    else if (vm.NoteColorCode == vm.FifthNoteColor)
                    {
                        Tick5.Opacity = 1;
                    }

                    else if (vm.NoteColorCode == vm.SixNoteColor)
                    {
                        Tick6.Opacity = 1;
                    }
                }
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorNotePopup-SetSavedValues " + ex.Message);
            }
        }

        public void ListConvertToJson()
        {
            try
            {
                // The whole dictionary is serialized on every save or removal, not just the
                // current player's entry.
                SettingsImplementationChanges.PlayerNoteData = JsonConvert.SerializeObject(SettingsImplementationChanges.ObjPlayerNote);
                // Sends the current vm.NoteColorCode, not the stored note's color, so callers must
                // set the view model before calling this.
                string[] args = { SeatNo.ToString(), vm.NoteColorCode, vm.lblUserId.ToString() };
                // The cast to App throws if the current application is another type; the catch
                // logs it after PlayerNoteData is already set.
                MessagingCenter.Send<App, string[]>((App)Xamarin.Forms.Application.Current, "SetPlayerNoteColor", args);
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorNotePopup-ListConvertToJson " + ex.Message);
            }
        }

        /// <summary>
        /// After this, ObjPlayerDetails is null, so a later OnSaveColorCode with any field set
        /// throws and only logs the error.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // Clears the career figures held in the shared view model so a later display does not
            // show this player's numbers.
            vm.Career_VIPI = 0;
            vm.Career_TotalHands = "0";
            vm.Career_TotalGames = "0";
            ObjPlayerDetails = null;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returns false, so the back press is not marked as handled here.
            return false;
        }

        /// <summary>
        /// The finalizer calls the public Dispose, which runs Dispose(true) and then suppresses
        /// finalization.
        /// </summary>
        ~ShowOtherProfileData()
        {
            Dispose();
        }

        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle set to true and is disposed only through
        /// Dispose(true).
        /// </summary>
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);

        //Flag to detect multiple calls.
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes every call after the first return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            //Indicating whether unmanaged resources have been disposed or not.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
    }
}
