/*
 * Shows a titled popup whose web view first shows a blank dark HTML page, then after one second
 * loads the given link and sets the header text. The constructor starts this load without awaiting
 * it, so the popup can appear before the link loads. Closing removes this popup from the popup
 * navigation stack, and disappearing clears its Content.
 */
using System;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CommanPages
{
    /// <summary>
    /// Popup showing a gift web page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GiftPopup
    {
        
        public GiftPopup(string Title,string Link)
        {
            InitializeComponent();
            // Because SetGiftLink is async void and not awaited, its own catch block is the only
            // place its errors are logged.
            SetGiftLink(Title,Link);
            ModCommon.TraceLog("GiftPopup Shows");
        }
        public async void  SetGiftLink(string Title,string Link)
        {
            try
            {
                UrlWebViewSource urlWebViewSource = new UrlWebViewSource();
                urlWebViewSource.Url = Link;

                HtmlWebViewSource htmlWebViewSource = new HtmlWebViewSource();
                htmlWebViewSource.Html = "<html><body bgcolor=\"#232122\"></body></html>";
                // The dark blank page fills the view during the one-second wait before the real
                // link replaces it.
                WV_AppGift.Source = htmlWebViewSource;

                await System.Threading.Tasks.Task.Delay(1000);
                WV_AppGift.Source = urlWebViewSource;
                lblNotifiHeader.Text = Title;
            }
            catch(Exception ex)
            {
                ModCommon.TraceLog("Error GiftPopup SetGiftLink " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Called when close pop up.
        /// </summary>
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Removal only runs when at least one popup is open, and RemovePageAsync is not
                // awaited, so its later failures are not caught here.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GiftPopup OnBtnClosePopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Called when back button pressed.
        /// </summary>
        /// <returns>True or false.</returns>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        
        /// <summary>
        /// Called when disappearing.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                // Clearing Content drops the web view, so an instance shown again after
                // disappearing has nothing to display.
                Content = null;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GiftPopup OnDisappearing " + ex.Message.ToString());
            }
        }
    }
}
