/*
 * Drives the poker game lobby page: the view model carries the filter-button images and selections
 * and the visibility of the menu, filter and background overlays. A tap on a table row runs
 * Handle_ItemTapped, which stores the row and calls OnTapOpenGameTable. That method checks the
 * open-table limit, then either shows a password popup or goes straight to GetProtectedCommand,
 * which asks the dashboard to open the table on the main thread. The shared IsTapped flag blocks
 * repeated opens and is cleared on each exit path. App-wide messages toggle the menu or open a
 * table from the active list.
 */
using System;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Lobby;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo.Models;
using Rg.Plugins.Popup.Services;
using MimeZo.Views.Dashboard;
using MimeZo.Views.IPhone;

namespace MimeZo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        #region [ Local Declartions ]

        RingTables ObjLobbyTables;
        GameLobbyViewModel vm = null;
        /// <summary>
        /// Holds the tapped row; members such as tableid, IsPassword, Password and IsFilterViewOpen
        /// are resolved at run time, so a row lacking one throws into the callers' catch blocks.
        /// </summary>
        dynamic ObjLobbyData = null;
        public bool isBlindsAscDscClicked, isBuyInAscDscClicked = false;
        /// <summary>
        /// Set when a table open starts and cleared on refusal, wrong password, error or after the
        /// dashboard call, so the lobby accepts taps again.
        /// </summary>
        bool IsTapped = false;
        bool disposed;
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);
        #endregion

        #region [ Constructor ]
        /// <summary>
        /// Starts with the "All" game type selected and every other type and the filter shown as
        /// off.
        /// </summary>
        public NewGameLobby()
        {
            // init images
            this.vm = new GameLobbyViewModel
            {

                ImageAllSource = "GameLobbyBtnAllOn",
                ImageTexasSource = "GameLobbyBtnTexasOff",
                ImagePLOSource = "GameLobbyBtnPLOOff",
                ImageHILOSource = "GameLobbyBtnHILOOff",
                Image5CardsSource = "GameLobbyBtn5CardsOff",
                Image6CardsSource = "GameLobbyBtn6CardsOff",
                Image7CardsSource = "GameLobbyBtn7CardsOff",
                ImageFilterSource = "GameLobbyBtnFilterOff",
                BtnAllSelected = true,
                BtnTexasSelected = false,
                BtnPLOSelected = false,
                BtnHiLoSelected = false,
                Btn5CardsSelected = false,
                BtnFilterSelected = false,
                Btn6CardsSelected = false,
            };

            // The binding context is assigned before the XAML loads, so its bindings resolve
            // against this view model from the start.
            BindingContext = this.vm;
            InitializeComponent();


            // Initialize Gamelobby data
            vm.UpdateGameLobby += () => { LoadLobbydata(); };

            // Both subscriptions are keyed to the current App instance; the active-list message
            // delivers its table data as a dynamic payload.
            MessagingCenter.Subscribe<App>((App)Application.Current, "SetMenuOptionTabActive", (sender) => { Menuoption(); });
            MessagingCenter.Subscribe<App, dynamic>((App)Application.Current, "ShowTableFromActiveList", (sender, TableInfo) => OpenTableFromActive(TableInfo));
        }

        #endregion

        #region [ Events ]

        /// <summary>
        /// Toggles the menu: play-money users get the iPhone menu panel, others the regular one.
        /// Opening also shows the background frame and hides the filter; closing hides only the
        /// panel and frame.
        /// </summary>
        public void Menuoption()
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
                    else
                    {
                        vm.IsIPhoneMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                        vm.IsFilterVisible = false; //if filter option is open then close 
                    }
                }
                else
                {
                    if (vm.IsMenuVisible)
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                    else
                    {
                        vm.IsMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                        vm.IsFilterVisible = false; //if filter option is open then close 
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewGameLooby-Menuoption " + ex.Message.ToString());
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Cleared here so that an open left pending before the page disappeared cannot
                // keep the lobby locked.
                IsTapped = false;
                LoadLobbydata();
                vm.IsShowNoDataFoundIcon = false;

                //close MenuOption and Filters When click on Gamelobby
                vm.IsFilterVisible = false;
                vm.IsBGFrameVisible = false;
                vm.IsMenuVisible = false;
                vm.IsIPhoneMenuVisible = false;
                vm.BtnFilterSelected = false;
                vm.ImageFilterSource = "GameLobbyBtnFilterOff";
                // The swipe hint plays only once, because the setting is cleared right after the
                // animation starts.
                if (SettingsImplementationChanges.IsShowGameLobbyGestures)
                {
                    vm.IsVisibleGestureAnimation = true;
                    // The finished callback returns true, so the 1000 ms animation, ticking every
                    // 16 ms, repeats until StopGestureAnimation aborts it by the same name after
                    // the 6000 ms delay.
                    this.IconSwipeDownGesture.Animate("ROTATESCROLLGESTUREANIMATION", HandScrollGestureShake(), 16, 1000, Easing.Linear, null, () => true);
                    Task.Delay(6000).ContinueWith((v) =>
                    {
                        StopGestureAnimation();
                    });
                    SettingsImplementationChanges.IsShowGameLobbyGestures = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewGameLobby-OnAppearing " + ex.Message.ToString());
            }
        }


        /// <summary>
        /// Builds one cycle on a 0–1 timeline: from 0.2 to 0.4 the icon moves down 0 to 50, from
        /// 0.4 to 0.7 to 100, from 0.7 to 0.8 back to 50. With the 1000 ms length, the first
        /// segment runs from 200 to 400 ms.
        /// </summary>
        internal Animation HandScrollGestureShake()
        {
            Animation animation = new Animation();
            try
            {
                animation.WithConcurrent(f => this.IconSwipeDownGesture.TranslationY = f, 0, 50, Easing.Linear, 0.2, 0.4);
                animation.WithConcurrent(f => this.IconSwipeDownGesture.TranslationY = f, 50, 100, Easing.Linear, 0.4, 0.7);
                animation.WithConcurrent(f => this.IconSwipeDownGesture.TranslationY = f, 100, 50, Easing.Linear, 0.7, 0.8);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandScrollGestureShake " + ex.Message.ToString() + ex.StackTrace);
            }
            return animation;
        }

        public void StopGestureAnimation()
        {
            try
            {
                // The name must match the one given to Animate, or the repeating animation keeps
                // running.
                this.IconSwipeDownGesture.AbortAnimation("ROTATESCROLLGESTUREANIMATION");
                vm.IsVisibleGestureAnimation = false;
            }
            catch (Exception) { }
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Rows with a null item are ignored and leave IsTapped unchanged.
                if (e.Item != null)
                {
                    ObjLobbyData = e.Item;
                    // IsTapped blocks a second open while one is in progress.
                    if (!IsTapped)
                    {
                        IsTapped = true;
                        await OnTapOpenGameTable();
                    }
                }

            }
            catch (Exception ex)
            {
                IsTapped = false;
                await ModCommon.ClosePopupPage();
                ModCommon.TraceLog("Error Lobby-Handle_ItemTapped " + ex.Message.ToString());
            }
        }


        public async Task OnTapOpenGameTable()
        {
            try
            {
                // Passes the table id as a string, the same key form used in the active game list.
                if (SetOpenTableLimit(ObjLobbyData.tableid.ToString()))
                {
                    if (ObjLobbyData.IsPassword)
                    {
                        // The popup raises ProtectedTableCommand with the check result, which goes
                        // into GetProtectedCommand.
                        var passwordPage = new PasswordProtectedPanel(ObjLobbyData.Password);
                        passwordPage.ProtectedTableCommand += GetProtectedCommand;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(passwordPage, true);
                    }
                    else
                    {
                        // Tables without a password are treated as already approved.
                        GetProtectedCommand(true);
                    }
                }
                else
                {
                    IsTapped = false;
                    await ModCommon.ClosePopupPage();
                    // With a maximum of 4, for example, the message reads "You can play 4 tables
                    // at a time!!!".
                    CustomToast.LongMessage("You can play " + ModCommon.MaxTableOpenCount + " tables at a time!!!");
                }

            }
            catch (Exception ex)
            {
                IsTapped = false;
                await ModCommon.ClosePopupPage();
                ModCommon.TraceLog("Error Lobby-Handle_ItemTapped [INNER]" + ex.Message.ToString());
            }
        }

        private async Task GetProtectedCommand(bool IsPasswordOK)
        {
            try
            {
                // A failed password closes the popup and frees the lobby for another tap.
                if (!IsPasswordOK)
                {
                    IsTapped = false;
                    await ModCommon.ClosePopupPage();
                    return;
                }
                // Busy is shown before the main-thread dispatch and cleared inside it, once the
                // popup has closed.
                vm.IsBusy = true;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ModCommon.ClosePopupPage();
                    if (vm != null) vm.IsBusy = false;
                    // IsFilterViewOpen is cast to bool, so a row whose value is not a bool throws
                    // at this point.
                    Views.Dashboard.Dashboard.Instance.OpenGameTable(ObjLobbyData.tableid.ToString(), (bool)ObjLobbyData.IsFilterViewOpen);
                    IsTapped = false;
                });
            }
            catch (Exception ex)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error Lobby-GetProtectedCommand " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns whether the table may be opened. A table already in the active list is always
        /// allowed, because reopening it does not add one. Otherwise the count is compared with the
        /// maximum: with a maximum of 4 and 4 tables open, a new id gets false and one of the open
        /// ids gets true.
        /// </summary>
        public bool SetOpenTableLimit(string TableId)
        {
            try
            {
                if (ModCommon.ActiveGameList.ContainsKey(TableId))
                {
                    return true;
                }
                if (ModCommon.ActiveGameList.Count >= ModCommon.MaxTableOpenCount)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit {0} {1}", ex.Message, ex.StackTrace));
            }
            // Reached only after an exception, so a failed check allows the open.
            return true;

        }

        #endregion
    }
}
