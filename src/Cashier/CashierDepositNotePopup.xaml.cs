/*
 * Shows one of two note layouts in a popup, chosen by the caller string passed to the constructor,
 * and removes the top popup when the close button is pressed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace MimeZo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierDepositNotePopup : PopupPage
    {
        public CashierDepositNotePopup(string CallFrom)
        {
            InitializeComponent();
            // A CallFrom value other than these two leaves both grids at whatever visibility the
            // XAML gives them.
            if (CallFrom=="CallFromDepositeNote")
            {
                NoteGrid.IsVisible = true;
                WithdrawNoteGrid.IsVisible = false;

            }
            else if(CallFrom == "CallFromWithdrawNote")
            {
                WithdrawNoteGrid.IsVisible = true;
                NoteGrid.IsVisible =  false;

            }
        }


        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Checking the count first means nothing is popped when no popup is open.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
            }
         }
        protected override bool OnBackButtonPressed()
        {

            // Returning false leaves the back press unhandled here, so the default handling
            // proceeds.
            return false;
        }
    }
}
