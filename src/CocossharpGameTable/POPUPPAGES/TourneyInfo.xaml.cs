/*
 * Shows a popup listing a tournament's details as label and value rows. Each time the popup
 * appears, it sends TourneyId to a web service, deserializes the JSON reply, and rebuilds the rows
 * in a reused collection bound to TourneyInfoList. The caller sets TourneyId and MyRank before
 * showing the popup. A close button pops the top popup, and a dispose pattern releases a held
 * handle.
 */
using DLToolkit.Forms.Controls;
using Newtonsoft.Json;
using MimeZo.UtilityClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyInfo : Rg.Plugins.Popup.Pages.PopupPage,IDisposable
    {

        public bool IsPageOpen=false;
        /// <summary>
        /// Sent as TourId in the request and shown as the first row, so set it before the popup
        /// appears.
        /// </summary>
        public string TourneyId;

        /// <summary>
        /// Displayed with its first five characters cut off; null shows as "-".
        /// </summary>
        public string MyRank;
        private ObservableCollection<TourneyListClass> TourneyDatalist = new ObservableCollection<TourneyListClass>();
        public TourneyInfo()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the data is fetched again each time the popup is
            // reopened.
            OnSetTourneyData();
        }
        public async void OnSetTourneyData()
        {
            
            try
            {
                
                // The same collection is reused across appearances, so clearing first keeps rows
                // from doubling.
                TourneyDatalist.Clear();
                // On a failed call the helper returns a default object, not null, so the rows
                // still fill; null comes only when deserialization itself yields null.
                MimeZo.Models.GetTourneyData TourneyInfoData = await GetTourneyInfoData();
                if(TourneyInfoData != null)
                {
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Tournament ID : ", Value = TourneyId });
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Type : ", Value = TourneyInfoData.Gametype});
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Limit : ", Value = TourneyInfoData.Limit });
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Turn Time : ", Value = TourneyInfoData.MoveTime });
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Time Bank : ", Value = TourneyInfoData.BonusTime });
                   
                    // A MyRank shorter than five characters makes Substring throw, which jumps to
                    // the catch below before the list is bound.
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "My Position : ", Value = MyRank != null ? MyRank.Substring(5) : "-"   });           
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Current Level : ", Value = TourneyInfoData.CurrentLevel });
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Next Level : ", Value = TourneyInfoData.NextLevel });
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Places Paid : ", Value = TourneyInfoData.CurrentPlacesPaid });
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Prize Pool : ", Value = TourneyInfoData.TotalPrize });
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Highest Stack : ", Value = TourneyInfoData.LargestStack});
                    TourneyDatalist.Add(new TourneyListClass { HeaderName = "Average Stack : ", Value = TourneyInfoData.AverageStack });
                    
                    // Assigned after all rows are added; later appearances rebind this same
                    // collection.
                    TourneyInfoList.ItemsSource = TourneyDatalist;
                }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand TourneyInfo OnSetTourneyData() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        private async Task<MimeZo.Models.GetTourneyData> GetTourneyInfoData()
        {
            MimeZo.Models.GetTourneyData ObjTourneyInfo = new MimeZo.Models.GetTourneyData();
           
            try
            {
                
                MimeZo.Models.TourneyLobbyFilter RequestData = new MimeZo.Models.TourneyLobbyFilter
                {
                     TourId = TourneyId
                }; 
                
                // The method name and the request object are passed to the shared API helper,
                // which returns the raw JSON text.
                var response = await MimeZo.WebCall.WebServiceCall.GetDataFromAPI("GetTourneyInfoData", RequestData);
                ObjTourneyInfo = JsonConvert.DeserializeObject<MimeZo.Models.GetTourneyData>(response);
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyInfo-GetTourneyInfoData "+ex.Message);
            }
            // Still the default-constructed object if the call or deserialization threw.
            return ObjTourneyInfo;
        }
       
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            // Popping only when the stack is non-empty avoids calling PopAsync with no popup open;
            // the pop is not awaited.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as not handled by this page.
            return false;
        }

    
        // Finalizer
        ~TourneyInfo()
        {
            // Runs only if Dispose was never called, since Dispose suppresses finalization.
            Dispose();
        }

        private bool disposed;
        private System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);  // Suppress Finalize so the GC will not finalize.
        }

        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls no-ops.
            if (this.disposed)
                return;

            if (disposing)
            {
                // The handle is released only on the disposing path.
                handle.Dispose();

            }

            disposed = true;
        }
    }
}
