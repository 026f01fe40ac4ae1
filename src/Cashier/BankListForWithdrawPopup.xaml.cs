/*
 * Shows a popup listing a player's saved withdrawal banks and reports the chosen bank to whoever
 * subscribes to its events. The constructor copies the dynamic bank data into view-model items,
 * each starting unselected. A tap marks one item as selected and looks up that bank's stored
 * account details through the view model. It then raises the bank-menu event with the collected
 * values and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Cashier;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankListForWithdrawPopup : PopupPage
    {        
        IEnumerable<CashierViewModel.AllBanks> BankListData;
        public event WithdrawBankMenuCommandDelegate WithdrawBankMenuCommand;
        public event DisableAcctNumFieldWithDrawDelegate DisableAcctNumFieldWithDraw;

        CashierViewModel vm = new CashierViewModel();
        /// <summary>
        /// Each element of TempObj must expose MyBankName and BankID that cast to string; otherwise
        /// the dynamic cast throws here, where nothing catches it.
        /// </summary>
        public BankListForWithdrawPopup(dynamic TempObj)
        {
            this.BindingContext = vm;
            InitializeComponent();

            ObservableCollection<CashierViewModel.AllBanks> BankListItems = new ObservableCollection<CashierViewModel.AllBanks>();
            foreach (var item in TempObj)
            {
                // Opacity 1/0 is the unselected look; selection swaps the pair to 0/1.
                CashierViewModel.AllBanks bankItem = new CashierViewModel.AllBanks() {ImageOpacity1 = 1,ImageOpacity2 = 0, };
                bankItem.MyBankName = (string)item.MyBankName;
                bankItem.BankID = (string)item.BankID;
                BankListItems.Add(bankItem);
            }
            vm.WithdrawSavedBankList = BankListItems;
            // BankListData and the list view share the same collection, so later opacity changes
            // act on the displayed items.
            BankListData = vm.WithdrawSavedBankList;
            BankListView.ItemsSource = vm.WithdrawSavedBankList;
        }
        
        private void BankItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null) return;
                BankListItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankItemTapped " + ex.Message.ToString());
            }
        }


        public async void BankListItemTapped(dynamic ObjTemp)
        {
            try
            {
                string Value;
                // Resetting every item first leaves only the tapped item with ImageOpacity2 == 1.
                foreach (CashierViewModel.AllBanks bankListDatum in BankListData)
                {
                    bankListDatum.ImageOpacity2 = 0;
                    bankListDatum.ImageOpacity1 = 1;
                }

                ObjTemp.ImageOpacity1 = 0;
                ObjTemp.ImageOpacity2 = 1;
                List<string> ArrBank = new List<string>();

                // The break keeps just the first selected item, so ArrBank holds [name, id].
                foreach (var item in BankListData.Where(x => x.ImageOpacity2 == 1))
                {
                    ArrBank.Add(item.MyBankName);
                    ArrBank.Add(item.BankID);
                    break;
                }

                Value = await vm.GetPlayerWithdrawAccountDetials(ArrBank[0]);
                // The service returns a JSON-encoded string, which is unwrapped to plain text
                // here.
                Value = JsonConvert.DeserializeObject<string>(Value);
                if (!string.IsNullOrWhiteSpace(Value))
                {
                    string[] Item = Value.Split('|');
                    // Needs at least one '|'; "123|X" appends "123" and "X", giving [name, id,
                    // "123", "X"], and any further parts are ignored.
                    if (Item.Length > 1)
                    {
                        ArrBank.Add(Item[0]);
                        ArrBank.Add(Item[1]);
                        DisableAcctNumFieldWithDraw?.Invoke();
                    }
                }

                if (ArrBank.Count > 0)
                {
                    WithdrawBankMenuCommand?.Invoke(ArrBank);
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        await PopupNavigation.Instance.PopAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());
            }
        }
        
        async void OnBtnClosePopup(object sender, System.EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as not handled by this page.
            return false;
        }

    }
}
