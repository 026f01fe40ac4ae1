/*
 * A side-menu view whose tap handlers each open a destination and then raise OnMenuClicked with
 * false. Cashier destinations (dashboard, deposit, withdraw, KYC documents) and the profile page
 * are pushed modally, but only when that page type is not already at the top of the modal stack.
 * Feedback, settings, account and logout open as Rg popups, and the visualizer entry sends an
 * app-wide message. Most handlers queue their work on the main thread and send exceptions to
 * ModCommon.TraceLog.
 */
using MimeZo.UtilityClasses;
using MimeZo.Views.Cashier;
using MimeZo.Views.CommanPages;
using MimeZo.Views.Profile;
using Plugin.Share;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuOption : ContentView
    { public event GlobalMenunDelegate OnMenuClicked;
        /// <summary>
        /// Builds the view from its XAML; the tap handlers below are bound from that markup.
        /// </summary>
        public MenuOption()
        {
            InitializeComponent();
        }
        private void OnDashboardClick(object sender, EventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => {
                    // Guards against stacking duplicates: if a CashierHomePage opened for DEPOSIT
                    // is already on top, tapping Dashboard pushes nothing and only closes the
                    // menu. The push is not awaited, so the event fires as soon as the push
                    // starts.
                    if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(CashierHomePage))
                    { Navigation.PushModalAsync(new CashierHomePage("DASHBOARD")); }
                    OnMenuClicked.Invoke(false);
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MenuOption OnDashboardClick" + ex.Message.ToString());
            }
        }
        private void OnDepositeClick(object sender, EventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
              {
                  // The lambda runs later on the main thread, after the outer try has already
                  // exited, so this inner try is what catches errors raised during the push or the
                  // event call.
                  try
                  {
                      if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(CashierHomePage))
                      { Navigation.PushModalAsync(new CashierHomePage("DEPOSIT")); }
                      OnMenuClicked.Invoke(false);
                  }
                  catch (Exception ex)
                  {
                      ModCommon.TraceLog("Error OnDepositeClick_Tapped " + ex.Message.ToString());
                  }
              });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnDepositeClick_Tapped " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Despite its name, this opens the profile page, and only on platforms where CrossShare
        /// reports support; otherwise the tap does nothing and the menu stays open.
        /// </summary>
        public async void OnInviteClickClick(object sender, EventArgs args)
        {
            try
            {
                if (CrossShare.IsSupported)
                {
                    Device.BeginInvokeOnMainThread(ShareFile);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnInviteClickClick " + ex.Message.ToString());
            }

        }
        void ShareFile()
        {
            if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(ProfilePage))
            {
                // The flag is set before the page is built, so ProfilePage sees the back button as
                // visible from its first binding.
                App.objMainUserViewModel.isBackBtnVisible = true;
                Navigation.PushModalAsync(new ProfilePage());
            }
            OnMenuClicked.Invoke(false);
        }
        /// <summary>
        /// Same pattern as the dashboard handler with the WITHDRAW argument; here the outer catch
        /// only covers queuing the work.
        /// </summary>
        private void OnWithdrawClick(object sender, EventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(CashierHomePage))
                    { Navigation.PushModalAsync(new CashierHomePage("WITHDRAW")); }
                    OnMenuClicked.Invoke(false);
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnDepositeClick_Tapped " + ex.Message.ToString());
            }
        }
        private void OnFeedBackClick(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(() =>
          {
              try
              {
                  SendFeedback popup = new SendFeedback();
                  // The popup push is not awaited, so the menu closes while the feedback popup is
                  // still animating in.
                  PopupNavigation.Instance.PushAsync(popup);
                  OnMenuClicked.Invoke(false);
              }
              catch (Exception ex)
              {
                  ModCommon.TraceLog("Error OnFeedBackClick_Tapped " + ex.Message.ToString());
              }
          });
        }        
        private void OnSettingsClick(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Here the push is awaited, so the menu closes only after the settings popup
                    // is shown, and a failed push skips the close and goes to the log.
                    await PopupNavigation.Instance.PushAsync(new SettingPopup());
                    OnMenuClicked.Invoke(false);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error OnSettingsClick_Tapped " + ex.Message.ToString());
                }

            });
        }
        private void OnKYCDocumentClick(object sender, EventArgs args)
        {
            // Routes through PerformAction so the KYC page gets the same duplicate-page guard as
            // the other cashier entries.
            PerformAction("KYCDocument");
        }


        private void OnMyAccountClick(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The MyAccount argument selects what the profile web view loads; like
                    // feedback, the push is not awaited.
                    ProfileWebView popup = new ProfileWebView("MyAccount");
                    PopupNavigation.Instance.PushAsync(popup);
                    OnMenuClicked.Invoke(false);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error OnMyAccountClick " + ex.Message.ToString());
                }
                
            });
        }
        private void OnLogoutClick(object sender, EventArgs args)
        {
            
                Device.BeginInvokeOnMainThread(async () =>
                {
                try
                {
                    
                        // Logout goes through SwitchAccountPopup in LOGOUT mode rather than
                        // signing out directly; the menu closes only after the popup appears.
                        await PopupNavigation.Instance.PushAsync(new SwitchAccountPopup("LOGOUT"));
                        OnMenuClicked.Invoke(false);
	            }
	            catch (Exception ex)
	            {
                            ModCommon.TraceLog("Error OnLogoutClick " + ex.Message.ToString());
                       }
                       
                });
        }

       
        private void OnVisualizerClick(object sender, EventArgs args)
        {
            // Runs synchronously on the caller's thread with no try; subscribers to
            // OPENVISUALIZERFILTER on the App receive the one-element array holding "0".
            MessagingCenter.Send((App)App.Current, "OPENVISUALIZERFILTER", new string[] { "0" });
            OnMenuClicked.Invoke(false);
        }
        /// <summary>
        /// Only "KYCDocument" opens a page, passing the action name straight to CashierHomePage;
        /// any other name just closes the menu.
        /// </summary>
        public void PerformAction(string ActionName)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (ActionName == "KYCDocument")
                    {
                        if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(CashierHomePage))
                        { Navigation.PushModalAsync(new CashierHomePage(ActionName)); }
                    }
                    OnMenuClicked.Invoke(false);

                }
                catch (Exception ex)
                {
                    // The action name is included so the log shows which entry failed.
                    ModCommon.TraceLog("Error PerformAction Action= " + ActionName + ex.Message.ToString());
                }
            });
        }
    }
}
