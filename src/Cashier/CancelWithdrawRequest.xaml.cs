/*
 * Shows a popup listing a player's pending withdrawal transactions and lets them cancel one.
 * Tapping a row's image stores that row's item in a shared field and opens a confirmation popup.
 * When the confirmation page raises PopupClose, OnConfirmCancel sends the stored item's request
 * and transaction ids to the "CancelPendingRequest" service. On a non-null reply it shows a toast,
 * raises RefreshWithdrawTab so the owner can reload its list, and closes this popup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MimeZo.UtilityClasses;
using MimeZo.Views.CommanPages;
using MimeZo.WebCall;
using MimeZo.Views.CocossharpGameTable.POPUPPAGES;
using MimeZo.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace MimeZo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelWithdrawRequest : PopupPage
    {
        /// <summary>
        /// Row chosen by the last image tap; OnConfirmCancel reads its RequestId and TransId, so it
        /// must be set before the confirmation page is shown.
        /// </summary>
        PendingTransList ObjPendingTransList = null;

        /// <summary>
        /// Bindable so the XAML can show a busy state while the cancel call runs.
        /// </summary>
        public static readonly BindableProperty IsInProcessProperty = BindableProperty.Create(propertyName: nameof(IsInProcess), returnType: typeof(bool), declaringType: typeof(CancelWithdrawRequest), defaultValue: false, defaultBindingMode: BindingMode.OneWay, validateValue: null, propertyChanged: null);
        public bool IsInProcess { get { return (bool)GetValue(IsInProcessProperty); } set { SetValue(IsInProcessProperty, value); } }

        public event RefreshWithdrawTabDelegate RefreshWithdrawTab = null;

        public bool IsPageOpen = false;


        ConfirmationPage ObjConfirmationPage = null;

        public CancelWithdrawRequest(PlayerPendingTransactions ObjPendingWithdrawTrans)
        {
            // The page is its own binding context, so XAML bindings such as IsInProcess resolve
            // against these properties.
            this.BindingContext = this;
            InitializeComponent();

            PendingTransList.ItemsSource = ObjPendingWithdrawTrans.ObjPendingTransactions;
        }
       

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }
                
        private void OnCancelRequest(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so that if the cast below throws, no row from an earlier tap is
                // left behind to be cancelled.
                ObjPendingTransList = null;
                // The handler expects the tapped Image; any other sender throws
                // InvalidCastException, which is caught and logged below.
                var ImgObj = (Image)sender;
                ObjPendingTransList = (PendingTransList)ImgObj.BindingContext;
                if (ObjPendingTransList != null)
                {
                    ShowConfirmationoPopup();

                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest OnCancelRequest " + Ex.Message.ToString() + Ex.StackTrace);
            }
        }

        public async void ShowConfirmationoPopup()
        {
            try
            {

                // While the previous confirmation page still reports itself open, a second tap
                // does nothing, so only one confirmation is stacked at a time.
                if (ObjConfirmationPage != null)
                {
                    if (ObjConfirmationPage.IsPageOpen == true)
                    {
                        return;
                    }
                }

                ObjConfirmationPage = new ConfirmationPage();
                ObjConfirmationPage.IsPageOpen = true;
                // Each new confirmation page is wired to OnConfirmCancel, which uses the row
                // stored by OnCancelRequest.
                ObjConfirmationPage.PopupClose += OnConfirmCancel;
                await PopupNavigation.Instance.PushAsync(ObjConfirmationPage, true);
            }

            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest ShowConfirmationoPopup " + Ex.Message.ToString() + Ex.StackTrace);
            }
        }


        public async Task OnConfirmCancel()
        {
            try
            {
                // Shows the spinner during the server call; it is cleared after the result is
                // handled, and when the call fails.
                IsInProcess = true;
                var InputData = new CancelPendingRequestFilter
                {
                    SkinId = App.objMainUserViewModel.SkinID,
                    RequestId = ObjPendingTransList.RequestId,
                    TransactionId = ObjPendingTransList.TransId,
                    NickName = App.objMainUserViewModel.UserEmail,
                    IPAddress = ModCommon.MyIPAddress
                };


                var ResJsonResult = await WebServiceCall.GetDataFromAPI("CancelPendingRequest", InputData);
                // The reply is parsed only to test for null; its content is not inspected. A reply
                // of the JSON literal null takes the failure branch.
                var Jval = JsonConvert.DeserializeObject<object>(ResJsonResult);
              

                if (Jval != null)
                {
                    CustomToast.ShortMessage("Withdrawal Request cancelled.");
                    RefreshWithdrawTab?.Invoke();
                    ClosePopup();
                }
                else
                {
                    CustomToast.ShortMessage("Something went wrong, Please try again!!");
                }

                // Reached on both branches, so the busy state ends whether the cancel succeeded or
                // not.
                IsInProcess = false;

            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest OnConfirmCancel " + Ex.Message.ToString() + Ex.StackTrace);
                IsInProcess = false;
                CustomToast.ShortMessage("Something went wrong, Please try again!!");

            }
        }
                      

        public void ClosePopup()
        {
            try
            {
                // Removes the page only if it is still on the popup stack.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                    PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest ClosePopup " + Ex.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Resets the open flag whenever the popup leaves the screen.
            IsPageOpen = false;
        }


    }
}
