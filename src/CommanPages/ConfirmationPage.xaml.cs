/*
 * Shows a yes/no confirmation popup. Yes raises PopupClose and then removes the page from the
 * popup stack, while No and the close control only remove it. On disappearing it clears IsPageOpen
 * and drops its content.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using MimeZo.UtilityClasses;

namespace MimeZo.Views.CommanPages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : PopupPage {
        /// <summary>
        /// Raised only from the Yes handler, before removal, so subscribers run while the popup is
        /// still on the stack.
        /// </summary>
        public event MimeZo.Views.CocossharpGameTable.POPUPPAGES.PopupCloseDelegate PopupClose;
        public bool IsPageOpen = false;
        public ConfirmationPage() {
            InitializeComponent();
        }
        void OnBtnYes(VisualElement sender, TouchCompletedEventArgs args) {
            try {
                // If a subscriber throws, ClosePopup is skipped and the popup stays open; the
                // error is only logged.
                this.PopupClose?.Invoke();
                ClosePopup();
            }
            catch (Exception ex) {
                ModCommon.TraceLog("Error ConfirmationPage OnBtnYes " + ex.Message.ToString());
            }
        }
        void OnBtnNo(VisualElement sender, TouchCompletedEventArgs args) {
            ClosePopup();
        }
        void OnBtnClosePopup(object sender, EventArgs args) {
            ClosePopup();
        }
        public void ClosePopup() {
            try {
                // The Contains check makes repeated close calls harmless once the page has left
                // the stack.
                if(PopupNavigation.Instance.PopupStack.Contains(this)) {
                    PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex) {
                ModCommon.TraceLog("Error ConfirmationPage ClosePopup " + ex.Message.ToString());
            }
        }
        // When the device back button pressed 
        protected override bool OnBackButtonPressed() {
            // Returns false, so the back press is not reported as handled here.
            return false;
        }
        protected override void OnDisappearing() {
            base.OnDisappearing();
            this.IsPageOpen = false;
            // Content is set to null, so reopening this same instance shows no content.
            this.Content = null;
        }
    }
}
