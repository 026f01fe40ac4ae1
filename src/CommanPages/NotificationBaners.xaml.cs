/*
 * Shows app notifications in a popup by pointing a web view at the server's notification page,
 * first showing a blank dark HTML page and then loading the live address a second later. The close
 * button pops the top popup from the shared popup stack, and PopupClose is raised whenever the
 * page disappears.
 */
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.CommanPages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]    
    public partial class NotificationBaners : Rg.Plugins.Popup.Pages.PopupPage
    {
        public event MimeZo.Views.CocossharpGameTable.POPUPPAGES.PopupCloseDelegate PopupClose;
        public NotificationBaners()
        {
            // Field initializers run before the constructor body, so vm already exists when it is
            // bound here.
            this.BindingContext = vm;
            InitializeComponent();
            // This is async void and is not awaited, so construction finishes before the live page
            // loads.
            GetNotificationList();
        }
        CommonPagesViewModel vm = new CommonPagesViewModel();
        public async void GetNotificationList()
        {
            try
            {
                UrlWebViewSource LiveSource = new UrlWebViewSource();
                LiveSource.Url = ModCommon.BaseURL + "/app/AppNotification.asp";
                WV_AppNotifications.Source = new HtmlWebViewSource
                {
                    Html = "<html><body bgcolor=\"#232122\"></body></html>"
                };
                // The placeholder stays visible for one second before the live address replaces
                // it.
                await Task.Delay(1000);
                WV_AppNotifications.Source = LiveSource;
            }
            catch (Exception) { }
        }
        private void OnOK(VisualElement sender, TouchCompletedEventArgs args)
        {
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // The count check avoids popping an empty stack; PopAsync is not awaited, so its
                // errors are not caught here.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception) { }
        }
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                // The null-conditional call lets the page close when nothing has subscribed.
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NotificationBaners OnDisappearing " + ex.Message.ToString());
            }
        }
    }
}
