/*
 * Holds the cashier screen's state and exchanges requests with the server through WebServiceCall.
 * Every request carries the player's email and skin id, taken from App.objMainUserViewModel.
 * Details is loaded by GetCashierDetails and reloaded after a deposit check, after an accepted
 * withdrawal and after each KYC upload, so shown balances follow the server. A deposit takes two
 * steps: Deposit stores the order id and returns the gateway page, and CheckDepositStatus must run
 * after that page closes, sending the stored id back. Requests made through Call log their
 * failures and yield null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MimeZo.ViewModels.Cashier
{
    /// <summary>
    /// The cashier: the player's balances, transactions, saved banks and pending withdrawals from the
    /// server, and the deposit, withdrawal and KYC requests sent to it.
    /// </summary>
    public class CashierViewModel : BaseViewModel
    {
        /// <summary>A saved bank; the two opacities show its radio image as chosen (ImageOpacity2 = 1) or not.</summary>
        public class AllBanks : ChoiceRow
        {
            public string MyBankName { get; set; }
            public string BankID { get; set; }
        }

        /// <summary>What the server gives for the cashier's sections.</summary>
        public class CashierDetails : PlayerPendingTransactions
        {
            public double Balance { get; set; }
            public double TourneyChips { get; set; }
            public string KYCStatus { get; set; }
            public List<CashierTransaction> Transactions { get; set; }
            public List<AllBanks> Banks { get; set; }
            /// <summary>
            /// Deposits is computed here, not sent by the server: it keeps only entries whose
            /// TransMode is exactly "Deposit". When Transactions is null, Deposits is null too.
            /// </summary>
            public IEnumerable<CashierTransaction> Deposits => Transactions?.Where(x => x.TransMode == "Deposit");
        }

        public ObservableCollection<AllBanks> WithdrawSavedBankList { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged, so bound sections refresh each time a new answer
        /// replaces the whole object.
        /// </summary>
        CashierDetails details;
        public CashierDetails Details { get => details; set => Set(ref details, value); }

        public string DepositAmount { get; set; }
        /// <summary>
        /// Written by Deposit and read by CheckDepositStatus. It is null when the deposit answer
        /// failed or lacked an OrderId.
        /// </summary>
        string DepositOrderId;

        string bankName, bankID, accountNumber, ifscCode, withdrawAmount;
        public string BankName { get => bankName; set => Set(ref bankName, value); }
        public string BankID { get => bankID; set => Set(ref bankID, value); }
        public string AccountNumber { get => accountNumber; set => Set(ref accountNumber, value); }
        public string IFSCCode { get => ifscCode; set => Set(ref ifscCode, value); }
        public string WithdrawAmount { get => withdrawAmount; set => Set(ref withdrawAmount, value); }

        public string PANCardNumber { get; set; }
        public string AdharCardNumber { get; set; }
        public string PlayerFirstName { get; set; }
        public string PlayerLastName { get; set; }
        /// <summary>
        /// These hold paths of the chosen images on the device. SubmitKYC reads the files' bytes
        /// and sends them as Base64.
        /// </summary>
        public string KYCDocument1, KYCDocument2;
        public string KYCNote => "Upload a clear picture of your PAN card and of your Aadhaar card, and give their numbers and your name as they stand on them.";
        bool isShowLoadrPage;
        public bool IsShowLoadrPage { get => isShowLoadrPage; set => Set(ref isShowLoadrPage, value); }

        /// <summary>
        /// Sends one request and parses the JSON answer as T. Any exception, from the network or
        /// from parsing, is logged with the request name and returns default, which is null for the
        /// classes and JObject used here. Callers therefore test for null instead of catching.
        /// </summary>
        static async Task<T> Call<T>(string name, object request)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(await WebServiceCall.GetDataFromAPI(name, request));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel " + name + " " + ex.Message);
                return default;
            }
        }

        /// <summary>Shows the server's message and tells whether it accepted.</summary>
        static bool Accepted(JObject answer)
        {
            // A null answer from a failed call still shows a toast, using the fallback text, and
            // then returns false. A missing Result also gives false.
            CustomToast.ShortMessage((string)answer?["Message"] ?? "Something went wrong, Please try again!!");
            return (bool?)answer?["Result"] == true;
        }

        static string UserEmail => App.objMainUserViewModel.UserEmail;
        static int SkinId => App.objMainUserViewModel.SkinID;

        public async Task GetCashierDetails()
        {
            // When the call fails, Call returns null and ?? keeps the previous Details. The screen
            // then shows the last loaded figures instead of going blank.
            Details = await Call<CashierDetails>("GetCashierDetails", new { UserEmail, SkinId }) ?? Details;
        }

        /// <summary>The saved account of a bank, as the JSON string "account number|IFSC code".</summary>
        public Task<string> GetPlayerWithdrawAccountDetials(string BankName)
        {
            // Returns the raw answer without going through Call. There is no try here, so a
            // failing request throws to the caller.
            return WebServiceCall.GetDataFromAPI("GetPlayerWithdrawAccountDetials", new { UserEmail, SkinId, BankName });
        }

        /// <summary>Asks the server for a payment order; returns its payment gateway's page, or null.</summary>
        public async Task<string> Deposit()
        {
            // Rejects text that is not a number, and zero or negative amounts, e.g. "abc" or "0".
            // The text as typed is what gets sent, not the parsed value.
            if (!double.TryParse(DepositAmount, out double amount) || amount <= 0)
            {
                CustomToast.ShortMessage("Please enter the amount.");
                return null;
            }
            var answer = await Call<JObject>("DepositRequest", new { UserEmail, SkinId, Amount = DepositAmount });
            DepositOrderId = (string)answer?["OrderId"];
            return (string)answer?["PaymentURL"];
        }

        /// <summary>After the payment gateway closes: what became of the order, and the balance now.</summary>
        public async Task CheckDepositStatus()
        {
            // The toast shows the server's verdict, but the returned flag is ignored; the balance
            // reloads either way.
            Accepted(await Call<JObject>("GetDepositStatus", new { UserEmail, SkinId, OrderId = DepositOrderId }));
            await GetCashierDetails();
        }

        public async Task<bool> SendWithdrawRequest()
        {
            // Blank or whitespace-only fields count as empty. BankID is not in the list, so it may
            // be sent as null.
            if (new[] { BankName, AccountNumber, IFSCCode, WithdrawAmount }.Any(string.IsNullOrWhiteSpace))
            {
                CustomToast.ShortMessage("Please fill all the fields.");
                return false;
            }
            // The amount goes as typed; whether it is acceptable is left to the server's answer.
            if (!Accepted(await Call<JObject>("WithdrawRequest", new { UserEmail, SkinId, BankName, BankID, AccountNumber, IFSCCode, Amount = WithdrawAmount, IPAddress = ModCommon.MyIPAddress })))
                return false;
            // Clearing each property raises PropertyChanged, which empties the bound form. This
            // happens only after the server accepted the request.
            BankName = BankID = AccountNumber = IFSCCode = WithdrawAmount = null;
            await GetCashierDetails();
            return true;
        }

        public async Task<bool> SubmitKYC()
        {
            if (new[] { KYCDocument1, KYCDocument2, PANCardNumber, AdharCardNumber, PlayerFirstName, PlayerLastName }.Any(string.IsNullOrWhiteSpace))
            {
                CustomToast.ShortMessage("Please add both documents and fill all the details.");
                return false;
            }
            // The files are read while the request object is built, before Call's try. An
            // unreadable path therefore throws out of this method rather than being logged.
            IsShowLoadrPage = true;
            var answer = await Call<JObject>("UploadKYCDocument", new
            {
                UserEmail, SkinId, PANCardNumber, AdharCardNumber, PlayerFirstName, PlayerLastName,
                Document1 = Convert.ToBase64String(File.ReadAllBytes(KYCDocument1)),
                Document2 = Convert.ToBase64String(File.ReadAllBytes(KYCDocument2)),
            });
            IsShowLoadrPage = false;
            // Details is reloaded before Accepted shows the toast and returns. KYCStatus is
            // therefore already current when the caller reacts to the result.
            await GetCashierDetails();
            return Accepted(answer);
        }
    }
}
