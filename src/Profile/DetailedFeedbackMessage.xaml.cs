/*
 * Shows one feedback entry in a popup: the constructor copies the entry's type and message into a
 * fresh profile view model that the XAML binds to, and the close button pops the top popup.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using MimeZo.UtilityClasses;
using Xamarin.Forms;
using MimeZo.Views.Profile;
using MimeZo.ViewModels.Profile;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;

using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailedFeedbackMessage : PopupPage
    {
        
        /// <summary>
        /// Each popup gets its own view model, so values set here never reach any other page's
        /// instance.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        
        public DetailedFeedbackMessage(dynamic obj)
        {
            // The binding context is set before InitializeComponent, so the bindings created there
            // resolve against this view model from the start.
            BindingContext = vm;
            InitializeComponent();

            // obj is dynamic, so FeedbackTypeDetail and Message are looked up at runtime, and a
            // missing member throws only here.
            vm.FeedbackType = obj.FeedbackTypeDetail;
            vm.FeedbackMessage = obj.Message;
        }

        
        
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // PopAsync is called only when at least one popup is open.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Tournament-OnBtnClosePopup " + ex.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled, so the default back behaviour runs.
            return false;
        }

    }
    
}
