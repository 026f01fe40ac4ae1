/*
 * Shows a popup that either asks the user to install a new version or says the service is under
 * maintenance, depending on the string given to the constructor. On platforms other than iOS it
 * resolves an IDownloader and subscribes to its progress and completion events, which drive the
 * progress bar, the percentage label and the enabled state of the update image. The update and
 * maintenance handlers send a logout, unsubscribe messages, queue an application close on the main
 * thread and close the socket connection. The update handler first opens a download link. The
 * hardware back button is consumed, so Android back does not dismiss the popup.
 */
using System;
using System.Diagnostics;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TouchEffect;
using TouchEffect.EventArgs;
using MimeZo.Models;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;


using Plugin.Settings;
using Plugin.Settings.Abstractions;
using MimeZo.ViewModels;
using Rg.Plugins.Popup.Pages;

namespace MimeZo.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateAppVersion : PopupPage
    {
        /// <summary>
        /// Stays null on iOS, or when no implementation is registered, so the subscriptions below
        /// are guarded by a null check.
        /// </summary>
        IDownloader downloader;
        string FromCall = "";
        /// <summary>
        /// Set once reported progress reaches 100 percent and never reset in this class.
        /// </summary>
        bool IsDownloadComplete;
        int Percentage;
        public UpdateAppVersion(string CallFrom)
        {
            if (Device.RuntimePlatform != Device.iOS)
            {
                downloader = DependencyService.Get<IDownloader>();
                FromCall = CallFrom;
            }
            // Must run before any named control such as lblMessage or ImgUpdate is touched below.
            InitializeComponent();
            if (downloader != null)
            {
                downloader.OnFileDownloaded += OnFileDownloaded;
                downloader.OnProgressValueChanged += OnProgressValueChanged;
            }
           
            // Only "UPDATE" and "MAINTANANCE" change the view, and any other value leaves the XAML
            // defaults. On iOS the update image appears only when ModCommon.IsIOSApproved is true.
            // The progress bar and percentage stay hidden there, since iOS has no downloader.
            if (CallFrom == "UPDATE")
            {
                if (Device.RuntimePlatform != Device.iOS)
                {
                    lblMessage.Text = "MimeZo has a new version,Please update it!";
                    ImgUpdate.IsVisible = true;
                    DownloadProgressBar.IsVisible = true;
                    lblPercentage.IsVisible = true;
                }
                else if(ModCommon.IsIOSApproved)
                {
                    lblMessage.Text = "MimeZo has a new version,Please update it!";
                    ImgUpdate.IsVisible = true;
                }
            }
            else if(CallFrom == "MAINTANANCE")
            {
                lblMessage.Text = "MimeZo is under maintanance!";
                ImgMaintanance.IsVisible = true;
            }
        }

        private async void OnBtnUpdatePopup(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                ShowActivityIndicator(true);
                // Disabled so a second tap cannot start the sequence again.
                // ShowActivityIndicator(false) re-enables it: on Android through the downloader's
                // completion event, on iOS right after the link is opened.
                ImgUpdate.IsEnabled = false;
                if (Device.RuntimePlatform == Device.Android)
                {
                  
                    // The APK name is appended after a slash, so a trailing slash on UpdateURL
                    // would give a doubled slash.
                    Uri uri = new Uri(ModCommon.UpdateURL+"/MimeZo.apk");
                    openURL(uri.ToString());

                    // Logout failures are only logged, so the app still goes on to close.
                    try
                    {
                        await App.objMainUserViewModel.SendLogout();
                        ModCommon.UnsubscribeMessage();
                    }
                    catch(Exception ex)
                    {
                        ModCommon.TraceLog(String.Format("ERROR UpdateAppVersion OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
                    }

                    // Queued on the main thread, so it runs after the socket below has been closed.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ICloseApplication closeApplication = DependencyService.Get<ICloseApplication>();
                        if (closeApplication != null)
                        {
                            closeApplication.closeApplication();
                        }
                    });


                    // Runs synchronously in this handler, before the queued close callback gets
                    // its turn.
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    Uri uri = new Uri(ModCommon.IOSDownloadLink);
                    openURL(uri.ToString());
                    ShowActivityIndicator(false);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AppUpdate_OnBtnUpdatePopup" + ex.Message.ToString());
            }
        }


        /// <summary>
        /// Follows the same shutdown order as the Android update path, but opens no link.
        /// </summary>
        private async void OnBtnMaintanance(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                try
                {
                    await App.objMainUserViewModel.SendLogout();
                    ModCommon.UnsubscribeMessage();
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog(String.Format("ERROR UpdateAppVersion OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
                }

                // Queued rather than run directly, so the socket close below happens first.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ICloseApplication closeApplication = DependencyService.Get<ICloseApplication>();
                    if (closeApplication != null)
                    {
                        closeApplication.closeApplication();
                    }
                });


            
                App.objMainUserViewModel.CloseSocketConnection();

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AppUpdate_OnBtnUpdatePopup" + ex.Message.ToString());
            }
        }


        private void OnBtnCanclePopup(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Pops only when some popup is open. PopAsync is not awaited, so its failures
                // escape this catch.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AppUpdate_OnBtnCanclePopup" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Any exception from a malformed URL or from OpenUri is swallowed, and the caller gets no
        /// sign of failure.
        /// </summary>
        void openURL(string url)
        {
            try
            {
                Device.OpenUri(new Uri(url));
            }
            catch (System.Exception)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }


        /// <summary>
        /// Both branches do the same thing: the update image is re-enabled whether the file was
        /// saved or not.
        /// </summary>
        void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            if (e.FileSaved)
            {
                ShowActivityIndicator(false);
            }
            else
            {
                ShowActivityIndicator(false);

            }
        }


        /// <summary>
        /// ProgressP is treated as a fraction. For example, 0.456 becomes 45.6, Convert.ToInt32
        /// rounds it to 46, and the label reads "46 %". At 1.0 or above the value is clamped to 100
        /// and the update image is hidden.
        /// </summary>
        void OnProgressValueChanged(object sender, ProgressEventArgs e)
        {
            try
            {
                DownloadProgressBar.Progress = e.ProgressP;
                Percentage = Convert.ToInt32(e.ProgressP * 100);
                if (Percentage>=100)
                {
                    ImgUpdate.IsVisible = false;
                    IsDownloadComplete = true;
                    Percentage = 100;
                }
                lblPercentage.Text = Percentage.ToString() + " %";
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only the false case has an effect, which is re-enabling the update image. Passing true
        /// does nothing.
        /// </summary>
        public void ShowActivityIndicator(bool IsShow)
        {
            try
            {
                if (!IsShow)
                {
                    ImgUpdate.IsEnabled = true;
                }
            }
            catch (Exception)
            {


            }
        }

    }
}
