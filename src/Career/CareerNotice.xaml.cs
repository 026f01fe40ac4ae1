/*
 * A popup page whose close handler removes the topmost popup from the shared Rg.Plugins.Popup
 * stack.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Career
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareerNotice : PopupPage
    {
        public CareerNotice()
        {
            InitializeComponent();
        }
        private void OnBtnClosePopup(object sender, System.EventArgs args)
        {
            try
            {
                // Popping only when the stack holds a popup avoids a pop with nothing open;
                // PopAsync is not awaited, so the handler returns before the popup finishes
                // closing.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            } catch(Exception ex){}
        }
        // Back button pressed
        protected override bool OnBackButtonPressed() { return (false); }
    }
}
