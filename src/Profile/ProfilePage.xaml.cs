/*
 * Code-behind for a profile page that shows the signed-in user's name, id and avatar through a
 * ProfilePageViewModel, and opens popups and pages from tap handlers. The constructor binds the
 * view model, builds the XAML, subscribes to three app-wide MessagingCenter messages and then
 * loads values once; the "LoadValuesAfterLogin" message runs that same load again. A dropdown menu
 * is either IPhoneMenuOption or MenuOption depending on ModCommon.IsPlayMoneyUser, and every place
 * that shows or hides it sets FrameTourn to the same visibility. Popup handlers share the
 * IsClicked flag so that taps arriving while a push is awaited are ignored, and most handlers
 * catch errors and write them to ModCommon.TraceLog.
 */
using System;
using Newtonsoft.Json;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using MimeZo.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage, IDisposable
    {
        /// <summary>
        /// Shared by the five handlers that push popups: each sets it before awaiting the push and
        /// clears it afterwards, so any tap on those controls that arrives during the push does
        /// nothing.
        /// </summary>
        bool IsClicked;
        /// <summary>
        /// Created as a field initializer, so it already exists when the constructor assigns it as
        /// the binding context.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();

        public ProfilePage()
        {
            // The binding context is set before the XAML is built, so the bindings declared there
            // attach to vm from the start.
            BindingContext = vm;
            InitializeComponent();

            // Every subscription uses App as the sender type and Application.Current as the
            // source, so only messages sent by the App instance reach these handlers. A nickname
            // update changes only the displayed name, not the id or avatar.
            MessagingCenter.Subscribe<App, string>(Application.Current, "UpdatePlayerNickName", (sender, NickName) =>
            {
                vm.lblUserName = NickName;
            });
            // Reruns the same load as the end of the constructor, refreshing name, id and avatar
            // from App.objMainUserViewModel.
            MessagingCenter.Subscribe<App>(Application.Current, "LoadValuesAfterLogin", (sender) =>
            {
                SetLoadValues();
            });

            // Lets other parts of the app toggle this page's menu without holding a reference to
            // the page.
            MessagingCenter.Subscribe<App>(Application.Current, "SetMenuOptionTabActive", (sender) =>
            {
                Menuoption();
            });
            // SetLoadValues is async void, so when IsPlayMoneyUser is false the constructor
            // returns before the profile image has been fetched.
            SetLoadValues();
        }
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // FrameTourn is hidden together with the menu.
                MenuOption_OnMenuClicked(false);  //close open profile menu if open
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnAppearing " + ex.Message);
            }
        }
        /// <summary>
        /// Background tap only closes the menu; unlike Menuoption it never opens it.
        /// </summary>
        private void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                // The user type decides which of the two menu views is in play; the other is left
                // untouched.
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
                ModCommon.TraceLog("Error OnImageBGTap " + ex.Message);
            }
        }

        /// <summary>
        /// Toggles the menu for the current user type: a visible menu is hidden along with
        /// FrameTourn, a hidden one is shown along with FrameTourn. Exceptions here are swallowed
        /// without logging.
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
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await it; any exception, including one from
        /// GetProfileImage, is caught and logged here instead.
        /// </summary>
        public async void SetLoadValues()
        {
            try
            {
                // The name label starts out as the user's email; a later "UpdatePlayerNickName"
                // message replaces it.
                vm.lblUserName = App.objMainUserViewModel.UserEmail;
                vm.lblUserId = App.objMainUserViewModel.UserId.ToString();
                if (ModCommon.IsPlayMoneyUser)
                {
                    // The fixed avatar key is written both to this page's view model and to the
                    // shared App.objMainUserViewModel, so both hold the same image source.
                    vm.ProfileImageSource = "DefaultAvatar25";
                    App.objMainUserViewModel.ProfileImageSource = "DefaultAvatar25";
                }
                else
                {
                    // Only users where IsPlayMoneyUser is false fetch their avatar through the
                    // view model.
                    await vm.GetProfileImage();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-SetLoadValues " + ex.Message);
            }
        }

        /// <summary>
        /// Call for Send contact popup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnSendOutContactClick(object sender, EventArgs args)
        {
            try
            {
                // Guard against a second popup being pushed while the first push is still being
                // awaited.
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new ContactPopup(), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnSendOutContactClick " + ex.Message);
            }
        }

        /// <summary>
        /// Call for Settings popup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnProfileSettingsClick(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new SettingPopup(), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnProfileSettingsClick " + ex.Message);
            }
        }

        /// <summary>
        /// Call for Click on stat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnStatClick(object sender, EventArgs args)
        {
            try
            {
                // Pushes Career only when it is not already the top modal page. The empty-stack
                // check comes first so Count - 1 is never -1; for example, with a stack holding
                // just one Career page, index 0 is Career and nothing is pushed.
                if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack[Navigation.ModalStack.Count - 1].GetType() != typeof(Career.Career))
                {
                    // Set on the shared user model before the Career page is created.
                    App.objMainUserViewModel.isBackBtnVisible = true;
                    // The push is not awaited, so this handler returns before the modal page
                    // appears.
                    Navigation.PushModalAsync(new Career.Career());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnStatClick " + ex.Message);
            }
        }

        /// <summary>
        /// Call for on click fair gaming logo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnFairGamingClick(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new CommanPages.ProfileWebView("FairGaming"), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnFairGamingClick " + ex.Message);
            }
        }

        /// <summary>
        /// Call for on click privacy policy logo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnPrivacyPolicyImgClick(object sender, EventArgs args)
        {
            try
            {
                // The resource key depends on the user type: IsPlayMoneyUser true keeps
                // "IOSPrivacyPolicy", false gives "PrivacyPolicy". It is computed before the
                // IsClicked guard.
                string PrivacyPolicy = "IOSPrivacyPolicy";
                if (ModCommon.IsPlayMoneyUser)
                {
                    PrivacyPolicy = "IOSPrivacyPolicy";
                }
                else
                {
                    PrivacyPolicy = "PrivacyPolicy";
                }
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new CommanPages.ProfileWebView(PrivacyPolicy), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnPrivacyPolicyImgClick " + ex.Message);
            }
        }

        /// <summary>
        /// Call for on click Term of service logo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnTermsofServiceClick(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new CommanPages.ProfileWebView("TermsOfServices"), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnPrivacyPolicyImgClick " + ex.Message);
            }
        }

        /// <summary>
        /// Avatar changes are offered only when IsPlayMoneyUser is false. This handler does not use
        /// the IsClicked flag, so it does not block or get blocked by the other popup handlers.
        /// </summary>
        public async void OnNativeProfileImage(object sender, EventArgs args)
        {
            try
            {
                if (!ModCommon.IsPlayMoneyUser)
                {
                    await PopupNavigation.Instance.PushAsync(new SetPlayerAvatarPopup());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error EditClub-changeProfile " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike Menuoption, this sets an explicit state rather than toggling: true shows the menu
        /// and FrameTourn, false hides both.
        /// </summary>
        private void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (IsClick)
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-MenuOption_OnMenuClicked " + ex.Message);
            }
        }

        /// <summary>
        /// The finalizer routes to the public Dispose.
        /// </summary>
        ~ProfilePage() => Dispose();
        /// <summary>
        /// Set once disposal has run, so later calls return without doing anything.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Wraps a zero handle and is marked as owning it, so disposing it releases that wrapper.
        /// </summary>
        private System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Second and later calls return at once. The handle is released only when disposing is
        /// true; disposed is set in either case.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
                handle.Dispose();

            disposed = true;

        }
    }
}
