/*
 * Code-behind for a cashier page that shows one of four section grids at a time and forwards user
 * actions to the page's CashierViewModel. The section constructor sets the view model as binding
 * context, attaches item templates to two lists, picks the starting section and starts loading
 * cashier details. Deposits open a server-provided URL in an embedded web view and re-check their
 * status once the user closes it through a popup. Withdrawals let the user pick a bank in a popup,
 * and the account-number field is enabled or disabled as popups report back. Every async void
 * handler catches and logs its exceptions through ModCommon.TraceLog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MimeZo.UtilityClasses;
using Xamarin.Essentials;
using System.Drawing;

using Xamarin.Forms;
using MimeZo.Models;
using MimeZo.Views.CommanPages;
using Plugin.Multilingual;
using MimeZo.ViewModels.Cashier;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Cashier
{
    /// <summary>
    /// The signature matches OnBankSelected, which receives the chosen bank's fields as a list of
    /// strings.
    /// </summary>
    public delegate void WithdrawBankMenuCommandDelegate(List<string> ArrBank);
    public delegate void DisableAcctNumFieldWithDrawDelegate();
    public delegate void RefreshWithdrawTabDelegate();

    /// <summary>The cashier: its sections Dashboard, Deposit, Withdraw and KYC, one shown at a time.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierHomePage : ContentPage
    {
        /// <summary>
        /// Created with the page and shared by all handlers and popups. It becomes the binding
        /// context only in the section constructor.
        /// </summary>
        readonly CashierViewModel vm = new CashierViewModel();

        private sealed partial class TransactionRowTemplate
        {
            internal object[] parentValues;
        }

        public CashierHomePage()
        {
            InitializeComponent();
        }

        /// <summary>Opens on section "DASHBOARD", "DEPOSIT", "WITHDRAW" or "KYCDocument".</summary>
        public CashierHomePage(string section) : this()
        {
            BindingContext = vm;
            // TransactionList gets its template from a TransactionRowTemplate holding this page in
            // parentValues. DepositList below gets the template built in code by
            // CreateTransactionItemTemplate.
            TransactionList.ItemTemplate = new DataTemplate(new TransactionRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            BindableLayout.SetItemTemplate(DepositList, CreateTransactionItemTemplate());
            // The section is shown before the details request starts, so the page appears without
            // waiting on the network.
            ShowSection(section);
            RefreshWithdrawTab();
        }

        /// <summary>
        /// Each grid is visible only when its ClassId equals the section. For "DEPOSIT", only the
        /// grid whose ClassId is "DEPOSIT" stays visible. A value that matches no grid hides all
        /// four.
        /// </summary>
        void ShowSection(string section)
        {
            foreach (var grid in new View[] { DashboardGrid, DepositGrid, WithdrawGrid, KYCGrid })
                grid.IsVisible = grid.ClassId == section;
        }

        /// <summary>
        /// The tapped button's ClassId names the section to show, so the buttons' ClassIds must
        /// match the grids' ClassIds.
        /// </summary>
        void OnSectionClick(object sender, EventArgs args) => ShowSection(((Button)sender).ClassId);

        async void OnBtnClosePage(object sender, EventArgs args)
        {
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnBtnClosePage " + ex.Message);
            }
        }

        /// <summary>
        /// Also passed to CancelWithdrawRequest as its refresh callback. The account-number field
        /// is re-enabled before the reload, so it ends up editable even if the reload fails.
        /// </summary>
        async void RefreshWithdrawTab()
        {
            try
            {
                txtAccountNumber.IsEnabled = true;
                await vm.GetCashierDetails();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage RefreshWithdrawTab " + ex.Message);
            }
        }

        void OnDepositNoteClick(object sender, EventArgs args) => PopupNavigation.Instance.PushAsync(new CashierDepositNotePopup("CallFromDepositeNote"));

        void OnWithdrawNoteClick(object sender, EventArgs args) => PopupNavigation.Instance.PushAsync(new CashierDepositNotePopup("CallFromWithdrawNote"));

        void OnUploadKYCClick(object sender, EventArgs args) => PopupNavigation.Instance.PushAsync(new UploadKYCDocument(vm));

        /// <summary>The payment gateway is the server's web page for the order.</summary>
        async void OnDepositClick(object sender, EventArgs args)
        {
            try
            {
                string url = await vm.Deposit();
                // A null URL leaves the payment web view hidden.
                if (url != null)
                {
                    PaymentWebView.Source = url;
                    PaymentGateway.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnDepositClick " + ex.Message);
            }
        }

        async void OnClosePaymentClick(object sender, EventArgs args)
        {
            try
            {
                var popup = new ClosePaymentGatewayPopup { IsPageOpen = true };
                // When the popup reports closing, OnPaymentGatewayClosed hides the gateway and
                // then asks the view model for the deposit status.
                popup.PopupClose += OnPaymentGatewayClosed;
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnClosePaymentClick " + ex.Message);
            }
        }

        async Task OnPaymentGatewayClosed()
        {
            PaymentGateway.IsVisible = false;
            await vm.CheckDepositStatus();
        }

        async void OnSelectBankClick(object sender, EventArgs args)
        {
            try
            {
                // Enabled first, so the field stays editable unless the popup raises
                // DisableAcctNumFieldWithDraw.
                txtAccountNumber.IsEnabled = true;
                var popup = new BankListForWithdrawPopup(vm.Details.Banks);
                popup.WithdrawBankMenuCommand += OnBankSelected;
                popup.DisableAcctNumFieldWithDraw += () => txtAccountNumber.IsEnabled = false;
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnSelectBankClick " + ex.Message);
            }
        }

        /// <summary>The bank's name and id, then its saved account number and IFSC code when it has them.</summary>
        void OnBankSelected(List<string> ArrBank)
        {
            // Index 0 is the bank name and index 1 its id. For ["X", "7", "123", "ABC"], all four
            // values are set. For a two-item list, the previous account number and IFSC code are
            // kept. A three-item list also leaves them unchanged.
            vm.BankName = ArrBank[0];
            vm.BankID = ArrBank[1];
            if (ArrBank.Count > 3)
            {
                vm.AccountNumber = ArrBank[2];
                vm.IFSCCode = ArrBank[3];
            }
        }

        async void OnWithdrawClick(object sender, EventArgs args)
        {
            try
            {
                // The field is re-enabled only when the request returns true. Otherwise it keeps
                // whatever state the bank popup left.
                if (await vm.SendWithdrawRequest())
                    txtAccountNumber.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnWithdrawClick " + ex.Message);
            }
        }

        async void OnPendingRequestClick(object sender, EventArgs args)
        {
            try
            {
                // Details are reloaded first so the popup receives current data.
                await vm.GetCashierDetails();
                var popup = new CancelWithdrawRequest(vm.Details);
                popup.RefreshWithdrawTab += RefreshWithdrawTab;
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierHomePage OnPendingRequestClick " + ex.Message);
            }
        }

        private DataTemplate CreateTransactionItemTemplate()
        {
            // Rows use two equal columns, with the amount on the left and the date on the right.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(5)
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var amountLabel = new Label
                {
                    TextColor = Xamarin.Forms.Color.White,
                    FontSize = 12,
                    Margin = new Thickness(20, 0, 0, 0)
                };
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 0);
                // Shows two decimals, so an Amount of 5 reads "5.00".
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "{0:0.00}"));
                grid.Children.Add(amountLabel);

                var dateLabel = new Label
                {
                    FontSize = 12,
                    TextColor = Xamarin.Forms.Color.White
                };
                Grid.SetColumn(dateLabel, 1);
                // The converter runs before the format, which gives text such as "Mar 04, 2021 -
                // 09:15 AM".
                dateLabel.SetBinding(Label.TextProperty, new Binding(
                    "TransDate",
                    converter: (IValueConverter)FindStaticResource("utcdateTimeToDateConverter"),
                    stringFormat: "{0:MMM dd, yyyy - hh\\:mm tt}"));
                grid.Children.Add(dateLabel);

                // Spans both columns and sits at the bottom of the row as a divider.
                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = (Xamarin.Forms.Color)FindStaticResource("DarkBackgroundColor"),
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetColumnSpan(separator, 2);
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// Looks in the page's resources first and falls back to the application's resources.
        /// Because it is called inside the template lambda, the lookup repeats for every row
        /// created.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
