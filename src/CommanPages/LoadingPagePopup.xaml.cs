/*
 * Blocks the back button and, when a game table is flagged open, closes the topmost popup on a
 * grid tap; IsPageOpen is reset to false whenever the page disappears.
 */
using MimeZo.LanguageHelpers;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;

namespace MimeZo.Views.CommanPages
{
    public partial class LoadingPagePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public bool IsPageOpen;

        public LoadingPagePopup()
        {
            InitializeComponent();
        }
        
        public void OnGridTap(object sender, EventArgs args)
        {
            try
            {
                // The count check keeps PopAsync from being called on an empty popup stack.
                if(ModCommon.IsGameTableOpen && PopupNavigation.Instance.PopupStack.Count > 0)
                {                
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("LoadingPagePopup - OnGridTap {0} {1}", ex.Message, ex.StackTrace));
            }
        }

        protected override bool OnBackButtonPressed()
        {
      
            // Returning true consumes the back press, so the back button cannot close this popup.
            return true;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
