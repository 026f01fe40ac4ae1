/*
 * Code-behind for the home lobby page, bound to a GameLobbyViewModel that supplies tournaments,
 * rewards and the leaderboard type. The constructor hooks a view-model event and two
 * application-wide messages; the login message sets the banner and leaderboard and, for accounts
 * that are not play-money, loads rewards, shows the notification popup and listens for admin
 * messages. Upcoming tournaments are reloaded whenever the page appears or the view model asks for
 * it. Tap handlers share one IsClicked flag so that only one popup or modal opens at a time.
 * ModCommon.IsPlayMoneyUser decides which menu panel (IPhoneMenuOption or MenuOption) each menu
 * method shows or hides, always together with FrameTourn.
 */
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels;
using MimeZo.ViewModels.Lobby;
using MimeZo.Views.CommanPages;
using MimeZo.Views.Menu;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using MimeZo.Views.Cashier;
using System.Linq;
using Rg.Plugins.Popup.Services;
using MimeZo.Views.GlobalTournaments;
using MimeZo.Views.IPhone;
using MimeZo.Views.Profile;

namespace MimeZo.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeLobby : ContentPage, IDisposable
    {
        #region ~~~~~~~~~~ Private Properties ~~~~~~~~~~

        /// <summary>
        /// Serves as the page's BindingContext and as the source of tournament and reward data, so
        /// it must exist before the constructor runs.
        /// </summary>
        private GameLobbyViewModel vm = new GameLobbyViewModel();
        /// <summary>
        /// Holds the most recent tournament fetch; it is replaced on each GetUpcomingTournaments
        /// call and may be null when the fetch returned nothing.
        /// </summary>
        private MTTTables MTTListObj;

        private Animation RequestAnimation = new Animation();
        /// <summary>
        /// Shared guard for the cashier, bell and gift taps: while one of them is awaiting its
        /// push, a second tap on any of them is ignored.
        /// </summary>
        private bool IsClicked = false;

        /// <summary>
        /// Defaults used by the gift popup until GetRewardsDetails overwrites them with the
        /// server's title and page link.
        /// </summary>
        private string RewardsURL = ModCommon.BaseURL + "/app/rewards.asp";
        private string RewardsTitle = "Rewards";

        /// <summary>
        /// Stays 0 until GetRewardsDetails parses a version; OnGiftTap copies whatever value is
        /// current into settings.
        /// </summary>
        private int RewardsVersion;

        /// <summary>
        /// Set once by Dispose(bool) so that repeated Dispose calls and the finalizer do nothing
        /// the second time.
        /// </summary>
        private bool disposed = false;
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        #endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

        /// <summary>
        /// Last reward details returned by the view model; only its Title, PageLink and Version are
        /// read.
        /// </summary>
        RewardDetails ObjRewardsData;

        public HomeLobby()
        {
            // Set before InitializeComponent so the XAML bindings resolve against vm as soon as
            // the elements are created.
            BindingContext = vm;
            InitializeComponent();

            // The view model raises this event to ask the page to refresh its tournament list
            // outside OnAppearing.
            this.vm.UpdateTournamentLobby += () =>
            {
                GetUpcomingTournaments();
            };

            // Runs once the app broadcasts that login values are ready, because the banner,
            // leaderboard and rewards all need the logged-in user.
            MessagingCenter.Subscribe<App>(Application.Current, "LoadValuesAfterLogin", (sender) =>
            {
                try
                {
                    SetLeaderBoardPage();
                    // Play-money accounts skip rewards and notifications, and the bell and cashier
                    // icons stay in whatever state the XAML gave them.
                    if (ModCommon.IsPlayMoneyUser == false)
                    {
                        GetRewardsDetails();
                        ShowNotifications();
                        IconNotification.IsVisible = true;
                        IconShowCashier.IsVisible = true;
                    }
                    if (App.objMainUserViewModel != null)
                    {
                        // Taken off first, so a repeated login message leaves one handler.
                        App.objMainUserViewModel.DisplayAdminMessages -= DisplayAdminMSG;
                        App.objMainUserViewModel.DisplayAdminMessages += DisplayAdminMSG;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure here, such as a null user view model inside SetLeaderBoardPage,
                    // is only logged, so the remaining login steps are skipped silently.
                    ModCommon.TraceLog("Error HomePage MessagingCenter LoadValuesAfterLogin " + ex.Message.ToString());
                }
            });

            // Lets other parts of the app toggle the menu panel on this page by sending a message
            // instead of calling Menuoption directly.
            MessagingCenter.Subscribe<App>(Application.Current, "SetMenuOptionTabActive", (sender) =>
            {
                Menuoption();
            });
        }

        void ShowNotifications()
        {
            // The popup is pushed on the UI thread because this may be reached from the login
            // message, whose callback thread is not fixed here.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await PopupNavigation.Instance.PushAsync(new NotificationBaners(), true);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomePage-ShowNotifications " + ex.Message.ToString());
                }
            });
        }

        /// <summary>
        /// Each time the page appears, the no-data image is hidden, the tournament list is
        /// refetched and the menu panel is forced closed.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                if (ImgNoDataFound.IsVisible)
                {
                    ImgNoDataFound.IsVisible = false;
                }
                GetUpcomingTournaments();
                MenuOption_OnMenuClicked(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage-OnAppearing " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs from the login message, so objMainUserViewModel is expected to be set; if it is
        /// null, the property access throws and the error is only logged.
        /// </summary>
        public async void SetLeaderBoardPage()
        {
            try
            {
                Encryption encryption = new Encryption();
                string query = "name=" + App.objMainUserViewModel.UserEmail + "&id=" + App.objMainUserViewModel.SkinID.ToString();
                encryption.Encrypt(query);
                // The play-money flag picks both the banner page and the leaderboard type:
                // play-money gets the -ios banner and FreePlay, everyone else gets the -android
                // banner and Weekly.
                if (ModCommon.IsPlayMoneyUser)
                {
                    CV_AdvertiseBanner.Source = ModCommon.BaseURL + "/APP/mobile/topbanner-ios.asp";
                }
                else
                {
                    CV_AdvertiseBanner.Source = ModCommon.BaseURL + "/APP/mobile/topbanner-android.asp";
                }
                vm.SelectedLeaderBoardType = ModCommon.IsPlayMoneyUser ? LeaderBoardTypes.FreePlay : LeaderBoardTypes.Weekly;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-SetLeaderBoardPage " + ex.Message.ToString());
            }
        }

        async void OnOpenCashierTapped(object sender, EventArgs args)
        {
            try
            {
                // If the push throws, the catch logs it without resetting IsClicked, so the flag
                // stays true after a failure.
                if (!IsClicked)
                {
                    IsClicked = true;
                    // The Count check comes first so that Last() is never called on an empty
                    // stack; the type check keeps a second cashier page from stacking on top of
                    // one already showing.
                    if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(CashierHomePage))
                        await Navigation.PushModalAsync(new CashierHomePage("DEPOSIT"));
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnOpenCashierTapped " + ex.Message.ToString());
            }
        }

        async void OnBellTap(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new NotificationBaners(), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnBellTap " + ex.Message.ToString());
            }
        }

        async void OnGiftTap(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    // The popup receives the title and link from GetRewardsDetails, or the
                    // defaults if that call has not completed.
                    await PopupNavigation.Instance.PushAsync(new GiftPopup(RewardsTitle, RewardsURL), true);
                    IsClicked = false;
                    // Runs only after the push has been awaited, so the stored version updates
                    // only when the popup was actually shown.
                    SettingsImplementationChanges.GiftVersionCode = RewardsVersion;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnGiftTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// A tap on the background only closes an open menu panel; it never opens one, unlike
        /// Menuoption.
        /// </summary>
        void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnImageBGTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Toggles the active menu panel and FrameTourn together, so both always end in the same
        /// visible state.
        /// </summary>
        public void Menuoption()
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage Menuoption " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fetches all tournaments, shows only those still open for entry, and switches between the
        /// list and the no-data image depending on the result.
        /// </summary>
        async void GetUpcomingTournaments()
        {
            try
            {
                // Fixed height of 170 for the list area before data arrives; the list's own
                // expand/collapse is done through the grid rows.
                Tournaments_List.HeightRequest = 170;
                // Animate with rate 1 and length 1 acts as a near-immediate, scheduled visibility
                // change; the callback ignores the animated value and just sets IsVisible.
                ImgNoDataFound.Animate("HIDEIMAGENODATAFOUND", new Animation(v => ImgNoDataFound.IsVisible = false, 0, 1), 1, 1);
                MTTListObj = await vm.GetAllTournaments();
                if (MTTListObj != null)
                {                    
                    if (MTTListObj.MTTGameTables != null)
                    {
                        // the server lists every tournament: the home page shows those not yet started, by start time
                        Tournaments_List.ItemsSource = MTTListObj.MTTGameTables.Where(t => t.Status == "Registering" || t.Status == "Announced")
                            .OrderBy(t => DateTime.Parse(t.StartAndTime, System.Globalization.CultureInfo.InvariantCulture)).ToList();
                        Tournaments_List.Animate("SHOWTOURNEYLIST", new Animation(v => Tournaments_List.IsVisible = true, 0, 1), 1, 1);                        
                    }
                    else
                    {
                        // A result with no table collection is treated the same as no result at
                        // all: empty list, list hidden, no-data image shown.
                        Tournaments_List.ItemsSource = null;
                        Tournaments_List.Animate("HIDETOURNEYLIST", new Animation(v => Tournaments_List.IsVisible = false, 0, 1), 1, 1);
                        ImgNoDataFound.Animate("SHOWIMAGENODATAFOUND", new Animation(v => ImgNoDataFound.IsVisible = true, 0, 1), 1, 1);
                    }
                }
                else
                {
                    Tournaments_List.ItemsSource = null;
                    Tournaments_List.Animate("HIDETOURNEYLIST", new Animation(v => Tournaments_List.IsVisible = false, 0, 1), 1, 1);
                    ImgNoDataFound.Animate("SHOWIMAGENODATAFOUND", new Animation(v => ImgNoDataFound.IsVisible = true, 0, 1), 1, 1);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage-GetUpcomingTournaments " + ex.Message.ToString());
            }
        }

        async void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // A tap on an empty row yields a null item, which is ignored.
                if (e.Item == null)
                {
                    return;
                }
                await OpenTourneyLobby(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby Handle_ItemTapped" + ex.Message.ToString() + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Reads TourID and Password through dynamic, so any item type that exposes both members
        /// works; a missing member throws at runtime inside the inner catch.
        /// </summary>
        public async Task OpenTourneyLobby(object TournamentData)
        {
            try
            {
                // The push is queued on the UI thread and not awaited, so the returned Task
                // completes before the details page is shown, and errors from the push reach only
                // the inner catch.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // Same guard as the cashier: only one tournament details page is pushed on
                        // top of the modal stack.
                        if(this.Navigation.ModalStack.Count == 0 || this.Navigation.ModalStack.Last().GetType() != typeof(TournamentGameDetails))
                           await this.Navigation.PushModalAsync(new TournamentGameDetails(((dynamic)TournamentData).TourID, true, ((dynamic)TournamentData).Password));
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error HomeLobby-OpenTourneyLobby[INNER] " + ex.Message.ToString());
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby OpenTourneyLobby" + ex.Message.ToString() + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Rows 2, 4 and 6 of mainGrid2 act as an accordion: the chosen row gets a 34-star height
        /// and the other two shrink to 1 unit; here row 2 (tournaments) opens.
        /// </summary>
        void tournament_Expand(object sender, EventArgs e)
        {
            try
            {
                mainGrid2.RowDefinitions[4].Height = new GridLength(1, GridUnitType.Absolute);
                mainGrid2.RowDefinitions[2].Height = new GridLength(34, GridUnitType.Star);
                mainGrid2.RowDefinitions[6].Height = new GridLength(1, GridUnitType.Absolute);
                // The two tournament header images are swapped through opacity, so both keep their
                // layout space whichever is shown.
                Tournaments_List.IsVisible = true;
                TourImg1.Opacity = 1;
                TourImg.Opacity = 0;
                img_tourry_expand_collaps.Source = "icon_minus";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-tournament_Expand " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens row 4 and collapses rows 2 and 6; the tournament list is hidden and its icon set
        /// back to the plus state.
        /// </summary>
        void Promo_Expand(object sender, EventArgs e)
        {
            try
            {
                mainGrid2.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Absolute);
                mainGrid2.RowDefinitions[4].Height = new GridLength(34, GridUnitType.Star);
                mainGrid2.RowDefinitions[6].Height = new GridLength(1, GridUnitType.Absolute);
                Tournaments_List.IsVisible = false;
                TourImg1.Opacity = 0;
                TourImg.Opacity = 1;
                img_tourry_expand_collaps.Source = "icon_plus";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-Promo_Expand " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens row 6 and collapses rows 2 and 4, leaving the tournament section in the same
        /// collapsed state as Promo_Expand.
        /// </summary>
        void VIP_Expand(object sender, EventArgs e)
        {
            try
            {                
                mainGrid2.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Absolute);
                mainGrid2.RowDefinitions[6].Height = new GridLength(34, GridUnitType.Star);
                mainGrid2.RowDefinitions[4].Height = new GridLength(1, GridUnitType.Absolute);
                Tournaments_List.IsVisible = false;
                TourImg1.Opacity = 0;
                TourImg.Opacity = 1;
                img_tourry_expand_collaps.Source = "icon_plus";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-VIP_Expand " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handler for the user view model's admin-message event; the toast is shown on the UI
        /// thread because the raising thread is not fixed here.
        /// </summary>
        void DisplayAdminMSG(string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    CustomToast.ShortMessage(message);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomeLobby DisplayAdminMSG" + ex.Message.ToString() + ex.StackTrace.ToString());
                }
            });
        }

        /// <summary>
        /// Unlike Menuoption, this sets the panel to an explicit state: false closes the active
        /// panel and FrameTourn, true opens both.
        /// </summary>
        void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (!IsClick)
                {
                    if (ModCommon.IsPlayMoneyUser)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (ModCommon.IsPlayMoneyUser)
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-MenuOption_OnMenuClicked " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Called only for non-play-money users after login; until it completes, gift taps use the
        /// default title, link and version 0.
        /// </summary>
        public async void GetRewardsDetails()
        {
            try
            {
                ObjRewardsData = await vm.GetRewardDetails();
                if (ObjRewardsData != null)
                {
                    RewardsTitle = ObjRewardsData.Title;
                    RewardsURL = ObjRewardsData.PageLink;
                    // Title and link are already assigned before this parse, so a version that is
                    // not numeric throws, is logged, and leaves the new title and link with the
                    // old version.
                    RewardsVersion = Convert.ToInt32(ObjRewardsData.Version);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-GetRewardsDetails " + ex.Message.ToString());
            }
        }

        public void PlayNewGiftAnimation()
        {
        }

        internal Animation GiftAnimation()
        {
            return new Animation();
        }

        void OnNickname_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The flag is set before the profile page is constructed, and the push is not
                // awaited, so the method returns at once.
                App.objMainUserViewModel.isBackBtnVisible = true;
                this.Navigation.PushModalAsync(new ProfilePage());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-OnNickname_Tapped " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The finalizer runs only if Dispose was never called, and it passes false so the handle
        /// is not touched from the finalizer thread.
        /// </summary>
        ~HomeLobby()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // Releases the handle, then removes the page from finalization, since nothing else is
            // left for the finalizer to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Managed resources are released only on an explicit Dispose; from the finalizer, only
            // the flag is set.
            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
    }
}
