/*
 * Shows the user's feedback records in a popup list and opens one record's details in another
 * popup when tapped. The constructor binds a ProfilePageViewModel, builds the XAML and starts
 * loading the list; tapping an item pushes a DetailedFeedbackMessage popup; the close button pops
 * the top popup.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using MimeZo.Models;

namespace MimeZo.Views.Profile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FeedbackRecordList : Rg.Plugins.Popup.Pages.PopupPage
	{
        private FeedBackData _FeedBackData;
        private bool IsClicked;
		private ProfilePageViewModel vm = new ProfilePageViewModel();
		public FeedbackRecordList()
		{
			BindingContext = vm;
            InitializeComponent ();
            // GetFeedBackList is async void and not awaited, so the list fills after the
            // constructor returns, and its errors are handled inside it.
            GetFeedBackList();
        }
        public async void GetFeedBackList()
        {
            try
            {
                _FeedBackData = await vm.BindFeedBackList();
                // When the view model returns null, ItemsSource stays unset and the list stays
                // empty.
                if (_FeedBackData != null)
                {
                    FeedBackListView.ItemsSource = _FeedBackData.ObjFeedBackList;
                }
            }
            catch(Exception ex)
            {
                CustomToast.ShortMessage("Something went wrong, Please try again!!");
            }
        }
        void OnItemTapFeedBack(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                {
                    return;
                }
                OnFeedbackTap(e.Item);
            }
            catch (Exception ex)
            {
                
            }
        }
        public async void OnFeedbackTap(object TempObj)
        {
            try
            {
                // IsClicked stays true until PushAsync completes, so repeat taps during the push
                // open no second popup.
                if (!IsClicked)
                {
                    IsClicked = true;
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new DetailedFeedbackMessage(TempObj));
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // The count check avoids popping an empty popup stack; PopAsync is not awaited, so
                // the handler returns before the popup closes.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {

            }
        }
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
