/*
 * A feedback popup bound to its own view model. Send checks both fields, awaits the view model's
 * SendFeedback and reports the outcome in a toast. Success clears only the message, and the popup
 * stays open.
 */
using System;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    /// <summary>The feedback form: a kind and a message, sent to the server; the feedback sent so far is one tap away.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendFeedback : PopupPage
    {
        /// <summary>
        /// XAML bindings read and write FeedbackType and FeedbackMessage on this instance.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();

        public SendFeedback()
        {
            // The context is set before InitializeComponent, so the bindings resolve against the
            // view model as they are built.
            BindingContext = vm;
            InitializeComponent();
        }

        /// <summary>
        /// This is an async void handler, so any exception must be caught here because no caller
        /// can await it.
        /// </summary>
        async void OnSendClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Text of only spaces counts as empty, so "   " is refused before any request is
                // made.
                if (string.IsNullOrWhiteSpace(vm.FeedbackType) || string.IsNullOrWhiteSpace(vm.FeedbackMessage))
                {
                    CustomToast.ShortMessage("Please choose a feedback type and write your message.");
                    return;
                }
                if (await vm.SendFeedback())
                {
                    CustomToast.ShortMessage("Feedback sent successfully!!!");
                    // The type is kept, so a second message of the same kind needs only new text.
                    vm.FeedbackMessage = "";
                }
                else
                {
                    CustomToast.ShortMessage("Something went wrong, Please try again!!");
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the player sees no toast.
                ModCommon.TraceLog("Error SendFeedback-OnSendClick " + ex.Message);
            }
        }

        void OnMyFeedbackClick(object sender, EventArgs args)
        {
            // The record list is pushed on top, and this form stays beneath it.
            PopupNavigation.Instance.PushAsync(new FeedbackRecordList(), true);
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
