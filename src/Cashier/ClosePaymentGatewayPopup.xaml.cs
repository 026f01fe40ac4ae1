/*
 * Asks the user to confirm closing the payment gateway: "yes" removes this popup and then raises
 * PopupClose, while "no" and the close control only remove it. Nothing in this class sets
 * IsPageOpen to true, so the code that shows the popup must set it, or ClosePopup removes nothing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using MimeZo.UtilityClasses;
using MimeZo.Views.CocossharpGameTable.POPUPPAGES;

namespace MimeZo.Views.Cashier
{
    public partial class ClosePaymentGatewayPopup : PopupPage
    {
        public bool IsPageOpen = false;

        public event PopupCloseDelegate PopupClose;

        public ClosePaymentGatewayPopup()
        {
            InitializeComponent();
        }

        private async void OnBtnYes(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                await ClosePopup();
                // Raised after removal is awaited; ClosePopup logs its own errors, so listeners
                // are still notified even if removal failed.
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup OnBtnYes " + ex.Message.ToString());
            }
        }

        private async void OnBtnNo(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup OnBtnNo " + ex.Message.ToString());
            }
        }

        private async void OnBtnClosePopup(object sender, EventArgs args)
        {
            await ClosePopup();            
        }

        public async Task ClosePopup()
        {
            try
            {
                // The stack check keeps a second tap from removing a page that is already gone.
                if (IsPageOpen && PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    await PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup-ClosePopup " + ex.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed() { return false; }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Resetting the flag here makes later ClosePopup calls do nothing.
            IsPageOpen = false;
            // With Content cleared, this instance shows nothing if pushed again.
            this.Content = null;
        }
    }
}
