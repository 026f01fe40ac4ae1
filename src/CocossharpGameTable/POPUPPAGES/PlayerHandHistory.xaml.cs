using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.GameTables;
using MimeZo.WebCall;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: global::Xamarin.Forms.Xaml.XamlResourceIdAttribute("MimeZo.Views.CocossharpGameTable.POPUPPAGES.PlayerHandHistory.xaml", "Views/CocossharpGameTable/POPUPPAGES/PlayerHandHistory.xaml", typeof(global::MimeZo.Views.CocossharpGameTable.POPUPPAGES.PlayerHandHistory))]

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("D:\\Xamarin\\MIMEZO\\MimeZo\\MimeZo\\Views\\CocossharpGameTable\\POPUPPAGES\\PlayerHandHistory.xaml")]
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        public ObservableCollection<HandHistoryRow> objHandHistoryList = new ObservableCollection<HandHistoryRow>();

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private MimeZo.Views.ActionButton.SubmitImage OnClickHandHistoryImage;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private MimeZo.Views.ActionButton.SubmitImage OnClickReturnImage;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Grid LastHandDetails;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Label lblHandStartTime;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Label lblHandNumber;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Label lblHandBlinds;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Label lblTourId;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.ListView LastHandDetailsListView;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Grid HandHistoryListGrid;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.ListView HandHistoryListview;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Label lblNoHandsPlayed;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private MimeZo.Views.CommanPages.LoadingPage PageLoader;

        public event PopupCloseDelegate PopupClose;

        public event PopupCommandDelegate PopupCommand;

        public bool IsPageOpen = false;

        public string Blinds = "";
        public string HandGameId = "";
        public bool IsTourney = false;
        public string TourneyId = "";
        private GameTablePopupViewModel vm = new GameTablePopupViewModel();
        private HandHistoryDetails HandData;
        private bool disposed = false;
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        public PlayerHandHistory()
        {            
            vm.HHCurentHandNo = "0";

            this.BindingContext = vm;
            InitializeComponent();

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {

                lblHandNumber.IsVisible = false;
                lblHandBlinds.IsVisible = false;
                lblTourId.IsVisible = false;
                LoadHandHistory();

                if (objHandHistoryList.Count > 0)
                {
                    OnClickReturnImage.IsVisible = false;
                    HandHistoryListGrid.IsVisible = false;
                    LastHandDetails.IsVisible = true;
                    OnClickHandHistoryImage.IsVisible = true;
                }

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog(string.Format("Hand History OnAppearing() {0} {1}", ex.Message, ex.StackTrace));
            }
        }

        public void ShowLoder(bool IsShow)
        {
            try
            {
                if (IsShow)
                {
                    PageLoader.IsVisible = true;
                }
                else
                {
                    PageLoader.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Hand History-ShowLoder " + ex.Message.ToString());
            }
        }
        private async Task LoadHandHistory()
        {
            if (!this.handle.IsClosed && objHandHistoryList.Count > 0)
            {
                try
                {
                    if (objHandHistoryList.Count > 0)
                    {
                        lblNoHandsPlayed.IsVisible = false;
                        lblHandNumber.IsVisible = true;
                        lblHandBlinds.IsVisible = true;
                        // The tournament id label is shown only for tournament games.
                        if (IsTourney)
                            lblTourId.IsVisible = true;

                        vm.HHCurentHandBlinds = Blinds;
                        vm.HHTourId = TourneyId;
                        HandHistoryListview.ItemsSource = objHandHistoryList;
                        // The first list item's hand number picks which hand's details open; a
                        // non-numeric or out-of-range value throws, so only the log records it.
                        OnHandTap(Convert.ToInt32(objHandHistoryList[0].HandNumber));
                    }
                    else
                    {
                        LastHandDetails.IsVisible = false;
                        HandHistoryListGrid.IsVisible = false;
                        lblNoHandsPlayed.IsVisible = true;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so the popup keeps whatever visibility
                    // changes were already made.
                    ModCommon.TraceLog($"Hand History LoadHandHistory() {ex.Message} {ex.StackTrace}");

                }
            }
            else if (!this.handle.IsClosed)
            {
                RunOnUIThread(async () =>
                {
                    try
                    {
                        PageLoader.IsVisible = true;
                        if (!IsTourney)
                        {
                            HandHistoryFilter objHHFilter = new HandHistoryFilter();

                            objHHFilter.UserEmail = App.objMainUserViewModel.UserEmail;
                            objHHFilter.StartDate = DateTime.Now.AddDays(-ModCommon.HHDateInterval).ToString("dd/MMM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + " 00:00:00";
                            objHHFilter.EndDate = DateTime.Now.ToString("dd/MMM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + " 23:59:59";
                            objHHFilter.Currency = "USD";
                            objHHFilter.GameId = Convert.ToInt32(vm.TableGameId);
                            objHHFilter.CashType = Convert.ToInt32(vm.TableGameType);
                            objHHFilter.Limit = vm.TableBetType;
                            objHHFilter.IsWinningHand = false;
                            objHHFilter.IsLosingHand = false;
                            objHHFilter.IsBigSlick = false;
                            objHHFilter.IsHighHand = false;
                            objHHFilter.Is3Bets = false;

                            string Result = await WebServiceCall.GetDataFromAPI("GetHandHistoryNew_Limits", objHHFilter);

                            if (!string.IsNullOrEmpty(Result))
                            {
                                objHandHistoryList = JsonConvert.DeserializeObject<ObservableCollection<HandHistoryRow>>(Result);
                                if (objHandHistoryList != null && objHandHistoryList.Count > 0)
                                {
                                    HandHistoryListview.ItemsSource = objHandHistoryList;
                                    Object currentHH = objHandHistoryList[0];
                                    if (vm.TableGameId != "2" && vm.TableGameId != "6")
                                    {
                                        lblHandBlinds.IsVisible = true;
                                        lblHandBlinds.Text = "Blind $" + currentHH.GetType().GetProperty("Blinds").GetValue(currentHH, null);
                                        Blinds = Convert.ToString(currentHH.GetType().GetProperty("Blinds").GetValue(currentHH, null));
                                    }
                                    lblHandNumber.IsVisible = true;
                                    HandGameId = Convert.ToString(currentHH.GetType().GetProperty("GameId").GetValue(currentHH, null));

                                    object Data = objHandHistoryList?[0];
                                    OnHandTap(Convert.ToInt32(Data.GetType().GetProperty("HandNumber").GetValue(Data, null)));
                                }
                            }
                        }
                        else
                        {
                            HandHistoryFilter ohandHistoryFilter = new HandHistoryFilter();
                            ohandHistoryFilter.UserEmail = App.objMainUserViewModel.UserEmail;
                            ohandHistoryFilter.GameId = Convert.ToInt32(vm.TableGameId);
                            ohandHistoryFilter.CashType = Convert.ToInt32(vm.TableGameType);

                            string sData = await WebServiceCall.GetDataFromAPI("GetTourneyHandHistory", ohandHistoryFilter);

                            if (!string.IsNullOrEmpty(sData))
                            {
                                objHandHistoryList = JsonConvert.DeserializeObject<ObservableCollection<HandHistoryRow>>(sData);

                                if (objHandHistoryList != null && objHandHistoryList.Count > 0)
                                {
                                    HandHistoryListview.ItemsSource = objHandHistoryList;
                                    Object currentHH = objHandHistoryList[0];
                                    lblTourId.IsVisible = true;
                                    lblTourId.Text = "TID#" + currentHH.GetType().GetProperty("TourId").GetValue(currentHH, null);
                                    lblHandNumber.IsVisible = true;
                                    TourneyId = Convert.ToString(currentHH.GetType().GetProperty("TourId").GetValue(currentHH, null));
                                    HandGameId = Convert.ToString(currentHH.GetType().GetProperty("HandGameId").GetValue(currentHH, null));

                                    if (ModCommon.TableCurrentHandNo != "0" && ModCommon.IsPlayerHasCards == 1 && ModCommon.TableCurrentHandNo != null && ModCommon.TableCurrentHandNo != string.Empty)
                                    {
                                    }
                                    else
                                    {
                                        object Data = objHandHistoryList?[0];
                                        OnHandTap(Convert.ToInt32(Data.GetType().GetProperty("HandNumber").GetValue(Data, null)));
                                    }
                                }
                            }
                        }

                        if (objHandHistoryList == null || objHandHistoryList.Count <= 0)
                        {
                            LastHandDetails.IsVisible = false;
                            HandHistoryListGrid.IsVisible = false;
                            lblNoHandsPlayed.IsVisible = true;
                            PageLoader.IsVisible = false;
                        }
                        else
                        {
                            lblNoHandsPlayed.IsVisible = false;
                            PageLoader.IsVisible = false;
                        }
                        PageLoader.IsVisible = false;
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error PlayerHandHistoryPage-LoadHandHistory " + ex.Message.ToString());
                        PageLoader.IsVisible = false;
                    }
                });
            }
        }
        /// <summary>Runs the action on the main thread, where the page's views may be changed.</summary>
        private void RunOnUIThread(Action action)
        {
            Device.BeginInvokeOnMainThread(action);
        }
        private void OnClickHandHistory(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                LastHandDetails.IsVisible = false;
                HandHistoryListGrid.IsVisible = true;
                OnClickHandHistoryImage.IsVisible = false;
                OnClickReturnImage.IsVisible = true;

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog(string.Format("Hand History OnClickHandHistory() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        private void OnClickReturn(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                LastHandDetails.IsVisible = true;
                OnClickHandHistoryImage.IsVisible = true;
                HandHistoryListGrid.IsVisible = false;
                OnClickReturnImage.IsVisible = false;

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog(string.Format("Hand History OnClickReturn() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog(string.Format("Hand History OnBtnClosePopup() {0} {1}", ex.Message, ex.StackTrace));
            }
        }

        private void HandHistoryListview_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            try
            {
                dynamic historySelected = e.Item;
                int CurrentHandNo = Convert.ToInt32((historySelected.HandNumber));
                OnHandTap(CurrentHandNo);

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog(string.Format("Hand History HandHistoryListview_ItemTapped() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        public async void OnHandTap(int CurrentHandNo)
        {
            try
            {
                ShowLoder(true);
                if (!IsTourney)
                    HandData = await GetHandData(CurrentHandNo);
                else
                    HandData = await GetTourneyHandData(CurrentHandNo);

                if (HandData?.ObjGamestatus != null)
                {

                    LastHandDetailsListView.ItemsSource = HandData.ObjGamestatus.ToList();
                    if (HandData.ObjGamestatus.Count > 0)
                    {
                        var result = HandData.ObjGamestatus.Where(x => x.ActionValues == "").Select(x => x.TransDate).ToList();
                        vm.HHCurentHandNo = CurrentHandNo.ToString();
                        vm.HHCurentHandStartDate = result.FirstOrDefault();
                    }
                }
                LastHandDetails.IsVisible = true;
                HandHistoryListGrid.IsVisible = false;
                OnClickHandHistoryImage.IsVisible = true;
                OnClickReturnImage.IsVisible = false;

                ShowLoder(false);

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog(string.Format("Hand History OnHandTap() {0} {1}", ex.Message, ex.StackTrace));
                ShowLoder(false);
            }
        }
        private async Task<HandHistoryDetails> GetHandData(int HandNumber)
        {
            HandHistoryDetails ObjHandData = new HandHistoryDetails();
            try
            {
                HandHistoryFilter objHHFilter = new HandHistoryFilter();

                objHHFilter.HandId = HandNumber;
                objHHFilter.GameId = Convert.ToInt32(HandGameId);

                string Result = await WebServiceCall.GetDataFromAPI("GetHandDetailsData", objHHFilter);

                ObjHandData = JsonConvert.DeserializeObject<HandHistoryDetails>(Result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistory-GetHandData " + ex.Message.ToString());
            }
            return ObjHandData;
        }
        private async Task<HandHistoryDetails> GetTourneyHandData(int HandNumber)
        {
            HandHistoryDetails ObjHandData = new HandHistoryDetails();
            try
            {
                HandHistoryFilter objHHFilter = new HandHistoryFilter();

                objHHFilter.HandId = HandNumber;
                objHHFilter.GameId = Convert.ToInt32(HandGameId);
                objHHFilter.TournamentId = Convert.ToInt32(TourneyId);
                string Result = await WebServiceCall.GetDataFromAPI("GetTourneyHandDetailsData", objHHFilter);

                ObjHandData = JsonConvert.DeserializeObject<HandHistoryDetails>(Result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistory-GetTourneyHandData " + ex.Message.ToString());
            }
            return ObjHandData;
        }
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                IsPageOpen = false;
                LastHandDetailsListView.ItemsSource = null;
                HandHistoryListview.ItemsSource = null;
                PopupClose?.Invoke();

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog(string.Format("Hand History OnDisappearing() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        protected override bool OnBackButtonPressed()
        {
            
            return false;
        }
        ~PlayerHandHistory()
        {
            Dispose();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                handle.Dispose();
            }
            
            disposed = true;
        }
    }
}
