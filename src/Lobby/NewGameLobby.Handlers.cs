/*
 * Handles the lobby page's user input. Tab taps choose a game type, the filter panel, menus and
 * overlay open and close, and the list of ring-game tables can be reloaded, sorted and switched
 * between two layouts. Button, image and visibility state sits on the view model `vm`, and the
 * chosen game type goes to the shared `LobbyFilters`. Most paths that change the selection end in
 * `LoadLobbydata`. That method fetches tables into `ObjLobbyTables` and hands them to
 * `SetDataToList`, which feeds whichever of the two list controls is visible. Each handler catches
 * its own exceptions and writes them to `ModCommon.TraceLog`, so a failure is logged and the page
 * stays as it was.
 */
using System;
using System.Linq;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Lobby;
using MimeZo.Views.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Lobby
{
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Makes one lobby tab the only selected tab, or opens the filter panel when given
        /// "FILTER". Each game-type case runs only when its tab is not already selected. It turns
        /// its own flag on and every other flag off, swaps each tab image between its "On" and
        /// "Off" name, stores a code in `LobbyFilters.GameType` and calls the matching
        /// `LobbyFilters` tab method.
        /// </summary>
        public void SetGameType(string FilterType)
        {
            try
            {
                // A null or unrecognised value matches no case, so no flags change, but the check
                // after the switch still reloads the table list.
                switch (FilterType)
                {
                    case "ALL":
                        // These cases also clear the filter button flag and its image, but they
                        // leave `IsFilterVisible` unchanged, so an open filter panel stays open.
                        if (!vm.BtnAllSelected)
                        {
                            vm.BtnAllSelected = true;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.ImageAllSource = "GameLobbyBtnAllOn";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            // The code string is set before the `LobbyFilters` call that follows,
                            // and each tab case keeps this order.
                            LobbyFilters.GameType = "AT";
                            LobbyFilters.SetGameType();
                        }
                        break;
                    case "TEXAS":
                        if (!vm.BtnTexasSelected)
                        {
                            vm.BtnTexasSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.ImageTexasSource = "GameLobbyBtnTexasOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "TX";
                            LobbyFilters.SetTexasTab();
                        }
                        break;
                    case "PLO":
                        if (!vm.BtnPLOSelected)
                        {
                            vm.BtnPLOSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.ImagePLOSource = "GameLobbyBtnPLOOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "OH";
                            LobbyFilters.SetOmahaTab();
                        }
                        break;
                    case "HILO":
                        if (!vm.BtnHiLoSelected)
                        {
                            vm.BtnHiLoSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.ImageHILOSource = "GameLobbyBtnHILOOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "HILO";
                            LobbyFilters.SetOmahaHILOTab();
                        }
                        break;
                    case "5CARD":
                        if (!vm.Btn5CardsSelected)
                        {
                            vm.Btn5CardsSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.Image5CardsSource = "GameLobbyBtn5CardsOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "5CARD";
                            LobbyFilters.SetOmaha5CardTab();
                        }
                        break;
                    case "6CARD":
                        if (!vm.Btn6CardsSelected)
                        {
                            vm.Btn6CardsSelected = true;
                            vm.Btn7CardsSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;

                            vm.Image6CardsSource = "GameLobbyBtn6CardsOn";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                            LobbyFilters.GameType = "6CARD";
                            LobbyFilters.SetOmaha6CardTab();
                        }
                        break;
                    case "7CARD":
                        if (!vm.Btn7CardsSelected)
                        {
                            vm.Btn7CardsSelected = true;
                            vm.Btn6CardsSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;

                            vm.Image7CardsSource = "GameLobbyBtn7CardsOn";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                            LobbyFilters.GameType = "7CARD";
                            LobbyFilters.SetOmaha7CardTab();
                        }
                        break;
                    // Only opens the panel. Tapping the filter tab again while it is selected does
                    // nothing; the panel is closed by `OnImageBGTap` or `ItemClicked_Reset`.
                    case "FILTER":
                        if (!vm.BtnFilterSelected)
                        {
                            vm.BtnFilterSelected = true;
                            vm.ImageFilterSource = "GameLobbyBtnFilterOn";

                            // Showing the filter hides both menu variants, and the background
                            // frame is shown behind the panel.
                            vm.IsFilterVisible = true;
                            vm.IsBGFrameVisible = true;
                            vm.IsMenuVisible = false;
                            vm.IsIPhoneMenuVisible = false;
                        }
                        break;
                }
                // Every value except "FILTER" reloads, including a tab that was already selected.
                // For example, tapping "TEXAS" twice leaves all flags as they were the second time
                // but still fetches the tables again. `LoadLobbydata` is async void and is not
                // awaited, so this method returns before the data arrives.
                if (FilterType != "FILTER")
                    LoadLobbydata();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand Replayer SetHandFilterType() {0} {1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Each tab handler only forwards a fixed key to `SetGameType`, so all selection logic
        /// stays in that one method.
        /// </summary>
        private void OnTabAll_Tapped(object sender, EventArgs e)
        {
            SetGameType("ALL");
        }

        private void OnTabTexas_Tapped(object sender, EventArgs e)
        {
            SetGameType("TEXAS");
        }

        private void OnTabPLO_Tapped(object sender, EventArgs e)
        {
            SetGameType("PLO");
        }

        private void OnTabHILO_Tapped(object sender, EventArgs e)
        {
            SetGameType("HILO");
        }

        private void OnTab5Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("5CARD");
        }

        private void OnTab6Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("6CARD");
        }

        private void OnTab7Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("7CARD");
        }

        private void OnTabFilter_Tapped(object sender, EventArgs e)
        {
            SetGameType("FILTER");
        }

        /// <summary>
        /// Fetches the lobby tables from the view model and pushes them to the visible list.
        /// `IsShowNoDataFoundIcon` is cleared first so the icon is hidden while loading.
        /// `SetDataToList` turns it back on if the result is null or has no ring-game tables.
        /// </summary>
        public async void LoadLobbydata()
        {
            try
            {
                vm.IsShowNoDataFoundIcon = false;
                vm.IsBusy = true;
                // The method is async void, so callers cannot await it. Any exception from the
                // fetch is caught below, which resets `IsBusy` so the busy indicator does not stay
                // on.
                ObjLobbyTables = await vm.GetLobbyTables();
                SetDataToList();
                vm.IsBusy = false;

            }
            catch (Exception ex)
            {
                vm.IsBusy = false;
                ModCommon.TraceLog("Error Lobby-LoadLobbydata " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Sort table on Buyin limit starting from least
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnBuyInAscDescTap(object sender, EventArgs e)
        {
            // Each tap flips `isBuyInAscDscClicked` and reorders `ObjLobbyTables.RingGameTables`
            // by `Max_Limit` parsed as a double. The first tap sorts ascending and the next
            // descending. For example, limits "200", "50", "1000" become 50, 200, 1000 and then
            // 1000, 200, 50.
            try
            {
                if (!isBuyInAscDscClicked)
                {
                    isBuyInAscDscClicked = true;
                    // Setting the source to null first, then to a new list, makes the list control
                    // rebuild its rows. The sorted copy always goes to `GameTableList`, even when
                    // `GameTableList2` is the visible layout.
                    GameTableList.ItemsSource = null;
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderBy(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
                else
                {
                    isBuyInAscDscClicked = false;
                    GameTableList.ItemsSource = null;
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderByDescending(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Lobby-OnBuyInAscDescTap " + ex.Message.ToString());
            }
        }



        /// <summary>
        /// Sort table on max limit starting from least 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnBlindAscDescTap(object sender, EventArgs e)
        {
            try
            {
                // Uses its own flag, `isBlindsAscDscClicked`, so this sort and the buy-in sort
                // each keep a separate ascending/descending toggle.
                if (!isBlindsAscDscClicked)
                {
                    isBlindsAscDscClicked = true;
                    GameTableList.ItemsSource = null;
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderBy(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
                else
                {
                    isBlindsAscDscClicked = false;
                    GameTableList.ItemsSource = null;
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderByDescending(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Lobby-OnBlindAscDescTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Binds the fetched tables to exactly one of the two list controls, whichever layout is
        /// visible, and sets the other to null.
        /// </summary>
        public void SetDataToList()
        {
            try
            {
                if (ObjLobbyTables != null)
                {
                    if (ObjLobbyTables.RingGameTables != null)
                    {
                        // If `GameTableList` is hidden, the data goes to `GameTableList2` whether
                        // or not that one is visible. This covers the case where neither list is
                        // shown.
                        if (GameTableList.IsVisible == true)
                        {
                            GameTableList.ItemsSource = null;
                            GameTableList.ItemsSource = ObjLobbyTables.RingGameTables;
                            GameTableList2.FlowItemsSource = null;
                        }
                        else
                        {
                            GameTableList2.FlowItemsSource = null;
                            GameTableList2.FlowItemsSource = ObjLobbyTables.RingGameTables;
                            GameTableList.ItemsSource = null;
                        }
                        // A non-null but empty table list still hides the no-data icon; the icon
                        // only appears for a null result or null `RingGameTables`.
                        vm.IsShowNoDataFoundIcon = false;
                    }
                    else
                    {
                        GameTableList.ItemsSource = null;
                        GameTableList2.FlowItemsSource = null;
                        vm.IsShowNoDataFoundIcon = true;
                    }
                }
                else
                {
                    GameTableList.ItemsSource = null;
                    GameTableList2.FlowItemsSource = null;
                    vm.IsShowNoDataFoundIcon = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Lobby-SetDataToList " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Every rotate event on a cell switches the table layout once.
        /// </summary>
        private void Cell_Rotated(object sender, MR.Gestures.RotateEventArgs e)
        {
            ChangeGameTableStyle();
        }

        private void ChangeGameTable_PinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Only the completed pinch switches the layout, so one gesture causes one switch
            // rather than one per update event.
            if (e.Status == GestureStatus.Completed)
            {
                ChangeGameTableStyle();
            }
        }

        /// <summary>
        /// Switches between the two table layouts: `GameTableList` with its column header, or
        /// `GameTableList2` without one. It then rebinds the data so the newly shown list is filled
        /// and the hidden one is cleared.
        /// </summary>
        public void ChangeGameTableStyle()
        {
            try
            {
                // The layout does not change while the filter panel is open.
                if (vm.IsFilterVisible == false)
                {
                    if (GameTableList.IsVisible)
                    {
                        GameTableList.IsVisible = false;
                        GameTableList2.IsVisible = true;
                        TableColumnHeader.IsVisible = false;
                    }

                    else if (GameTableList2.IsVisible)
                    {
                        GameTableList2.IsVisible = false;
                        GameTableList.IsVisible = true;
                        TableColumnHeader.IsVisible = true;
                    }
                    // If neither list was visible, nothing is swapped, but `SetDataToList` still
                    // binds the data to `GameTableList2`.
                    SetDataToList();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChangeGameTableStyle " + ex.Message.ToString());
            }
        }


        /// <summary>
        /// Tapping the dimmed background closes whatever overlay is open. Play-money users have the
        /// iPhone-style menu and others have the regular menu, matching the choice in
        /// `MenuOption_OnMenuClicked`.
        /// </summary>
        void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (vm.IsIPhoneMenuVisible)
                    {
                        vm.IsIPhoneMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
                else
                {
                    if (vm.IsMenuVisible)
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }

                // Closing the filter panel this way commits it. `LobbyFilters.ApplyFilters` runs
                // before the reload starts, so whatever it changes is already in place when
                // `LoadLobbydata` begins.
                if (vm.IsFilterVisible)
                {
                    vm.BtnFilterSelected = false;
                    vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                    vm.IsFilterVisible = false;
                    vm.IsBGFrameVisible = false;
                    LobbyFilters.ApplyFilters();
                    LoadLobbydata();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnImageBGTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Toggles the filter panel. When the panel is open, this closes it, reloads the tables and
        /// shows a confirmation toast. When it is closed, this opens it and hides both menus, as
        /// the "FILTER" tab does. Unlike the background tap, this path does not call
        /// `LobbyFilters.ApplyFilters` before reloading.
        /// </summary>
        public void ItemClicked_Reset(object sender, EventArgs e)
        {
            try
            {
                if (vm.IsFilterVisible)
                {
                    vm.BtnFilterSelected = false;
                    vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                    vm.IsFilterVisible = false;
                    vm.IsBGFrameVisible = false;
                    LoadLobbydata();
                    CustomToast.ShortMessage("Game lobby settings set successfully!!!");
                }
                else
                {
                    vm.IsFilterVisible = true;
                    vm.IsBGFrameVisible = true;
                    vm.IsMenuVisible = false;
                    vm.IsIPhoneMenuVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ItemClicked_Reset" + ex.Message.ToString());
            }
        }

        public void OnMainLobbyItemClicked(String SomeData)
        {
        }

        /// <summary>
        /// Opens or brings forward a game table from an active-table entry. The work is queued onto
        /// the UI thread, so the outer catch only sees errors raised while queuing. Errors inside
        /// the lambda are handled by the inner catch.
        /// </summary>
        public void OpenTableFromActive(object TableInfo)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The `dynamic` cast makes the overload of `NotifyMultiGameTableControl`
                        // be chosen by the runtime type of `TableInfo`. If no overload fits, the
                        // call throws and is handled by the inner catch.
                        ModCommon.ImplemultiTable.NotifyMultiGameTableControl((dynamic)TableInfo);

                        // The table page is only requested when none is open already. On iOS, any
                        // modal page on top is popped first.
                        if (!ModCommon.IsGameTableOpen)
                        {
                            if ((Device.RuntimePlatform == "iOS") && (this.Navigation.ModalStack.Count > 0))
                            {
                                await this.Navigation.PopModalAsync();
                            }

                            MessagingCenter.Send<App, Boolean>((App)Application.Current, "ShowTableGameTable", true);
                        }

                        // "RemoveGameLoadingPage" is sent on both the success path and the error
                        // path, so the loading page is removed either way.
                        MessagingCenter.Send<App>((App)Application.Current, "RemoveGameLoadingPage");
                    }
                    catch (Exception ex)
                    {
                        MessagingCenter.Send<App>((App)Application.Current, "RemoveGameLoadingPage");
                        ModCommon.TraceLog("Error Lobby-OpenTableFromActive [INNER] " + ex.Message.ToString() + ex.StackTrace.ToString());
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Lobby-OpenTableFromActive " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// `IsClick` true opens the menu with the background frame and false closes both. Which
        /// menu is used depends on whether the user has a play-money account, as in `OnImageBGTap`.
        /// </summary>
        private void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
                    {
                        vm.IsIPhoneMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                    }
                    else
                    {
                        vm.IsIPhoneMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
                else
                {
                    if (IsClick)
                    {
                        vm.IsMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                    }
                    else
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobby-MenuOption_OnMenuClicked " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Pushes a `ProfilePage` modal unless one is already on top of the modal stack, so
        /// repeated taps do not stack duplicate profile pages. The back button flag is set before
        /// the push, and the push is not awaited.
        /// </summary>
        void OnNickname_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if ((this.Navigation.ModalStack.Count == 0) || (this.Navigation.ModalStack.Last().GetType() != typeof(ProfilePage)))
                    {
                        App.objMainUserViewModel.isBackBtnVisible = true;
                        this.Navigation.PushModalAsync(new ProfilePage());
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobby-OnNickname_Tapped " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The finalizer calls `Dispose(false)`, which skips `handle.Dispose()` and only marks the
        /// object as disposed.
        /// </summary>
        ~NewGameLobby()
        {
            Dispose(false);
        }

        /// <summary>
        /// After an explicit dispose the finalizer is suppressed, so cleanup does not run a second
        /// time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The `disposed` flag makes repeated calls do nothing. `handle` is disposed only on the
        /// explicit path (`disposing` true), not from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }
    }
}
