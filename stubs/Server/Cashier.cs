// Stand-in for the game server, which is not rebuilt: a plain server on loopback that lets the app's code run.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace MimeZo.Server
{
    /// <summary>The cashier's APIs: per player (data "cashier", by email) saved banks with their accounts, transactions,
    /// pending withdrawals, deposit orders and the KYC record. The payment gateway answers unpaid, always.</summary>
    public partial class GameServer
    {
        int NextCashierId = 1000;

        void RegisterCashierApis()
        {
            Apis["GetCashierDetails"] = GetCashierDetails;
            Apis["GetPlayerWithdrawAccountDetials"] = GetPlayerWithdrawAccountDetials;
            Apis["WithdrawRequest"] = WithdrawRequest;
            Apis["CancelPendingRequest"] = CancelPendingRequest;
            Apis["DepositRequest"] = DepositRequest;
            Apis["GetDepositStatus"] = GetDepositStatus;
            Apis["UploadKYCDocument"] = UploadKYCDocument;
        }

        /// <summary>The player (UserEmail, or NickName as CancelPendingRequest names it) and their cashier record.</summary>
        (JObject User, JObject Cashier) CashierOf(JObject request)
        {
            var user = FindUser((string)(request["UserEmail"] ?? request["NickName"])) ?? throw new ApiError(404, "unknown user");
            var all = (JObject)(Data["cashier"] ??= new JObject());
            var cashier = (JObject)(all[(string)user["email"]] ??= new JObject());
            foreach (var key in new[] { "banks", "transactions", "pending", "deposits" })
                cashier[key] ??= new JArray();
            return (user, cashier);
        }

        static JObject Answer(bool result, string message) => new JObject { ["Result"] = result, ["Message"] = message };

        static double Amount(JObject request) =>
            double.TryParse((string)request["Amount"], NumberStyles.Float, CultureInfo.InvariantCulture, out double amount) ? amount : 0;

        // GetCashierDetails {"UserEmail"} -> balances, transactions, saved banks, pending withdrawals, KYC state
        JToken GetCashierDetails(JObject request)
        {
            var (user, cashier) = CashierOf(request);
            return new JObject
            {
                ["Balance"] = user["chips"],
                ["TourneyChips"] = user["tourneyChips"],
                ["KYCStatus"] = cashier["kyc"] == null ? "Not submitted" : "Submitted, awaiting verification",
                ["Transactions"] = cashier["transactions"],
                ["Banks"] = new JArray(cashier["banks"].Select(b => new JObject { ["MyBankName"] = b["MyBankName"], ["BankID"] = b["BankID"] })),
                ["ObjPendingTransactions"] = cashier["pending"],
            };
        }

        // GetPlayerWithdrawAccountDetials {"UserEmail","BankName"} -> "account number|IFSC code" of that saved bank, "" if none is saved
        JToken GetPlayerWithdrawAccountDetials(JObject request)
        {
            var bank = CashierOf(request).Cashier["banks"].FirstOrDefault(b => (string)b["MyBankName"] == (string)request["BankName"]);
            return bank?["AccountNumber"] == null ? "" : bank["AccountNumber"] + "|" + bank["IFSCCode"];
        }

        // WithdrawRequest {"UserEmail","BankName","BankID","AccountNumber","IFSCCode","Amount"} -> a pending request, if the
        // amount is within the balance less what pending requests already hold
        JToken WithdrawRequest(JObject request)
        {
            var (user, cashier) = CashierOf(request);
            if (new[] { "BankName", "AccountNumber", "IFSCCode" }.Any(k => string.IsNullOrWhiteSpace((string)request[k])))
                return Answer(false, "Please fill all the fields.");
            double amount = Amount(request), available = (double)user["chips"] - cashier["pending"].Sum(p => (double)p["Amount"]);
            if (amount <= 0)
                return Answer(false, "Please enter a valid amount.");
            if (amount > available)
                return Answer(false, "Insufficient balance: you can withdraw up to " + available.ToString("0.00", CultureInfo.InvariantCulture) + ".");
            int id = NextCashierId++;
            ((JArray)cashier["pending"]).Add(new JObject
            {
                ["RequestId"] = "R" + id, ["TransId"] = "T" + id, ["WithdrawDate"] = DateTime.UtcNow, ["Amount"] = amount, ["Status"] = "Pending",
                ["BankName"] = request["BankName"], ["AccountNumber"] = request["AccountNumber"], ["IFSCCode"] = request["IFSCCode"],
            });
            return Answer(true, "Withdrawal request sent.");
        }

        // CancelPendingRequest {"NickName","RequestId","TransactionId"} -> true when the request was pending and is removed, else 404
        JToken CancelPendingRequest(JObject request)
        {
            var pending = CashierOf(request).Cashier["pending"].FirstOrDefault(p =>
                (string)p["RequestId"] == (string)request["RequestId"] && (string)p["TransId"] == (string)request["TransactionId"]);
            if (pending == null)
                throw new ApiError(404, "no such pending request");
            pending.Remove();
            return true;
        }

        // DepositRequest {"UserEmail","Amount"} -> an order and its payment gateway page
        JToken DepositRequest(JObject request)
        {
            var (user, cashier) = CashierOf(request);
            if (Amount(request) <= 0)
                throw new ApiError(400, "bad amount");
            string order = "D" + NextCashierId++;
            ((JArray)cashier["deposits"]).Add(new JObject { ["OrderId"] = order, ["Amount"] = Amount(request), ["Status"] = "Unpaid" });
            return new JObject { ["OrderId"] = order, ["PaymentURL"] = BaseUrl + "/payment/gateway?OrderId=" + order };
        }

        // GetDepositStatus {"UserEmail","OrderId"} -> the order's state: the gateway stand-in never takes a payment
        JToken GetDepositStatus(JObject request)
        {
            var order = CashierOf(request).Cashier["deposits"].FirstOrDefault(d => (string)d["OrderId"] == (string)request["OrderId"])
                ?? throw new ApiError(404, "unknown order");
            return new JObject { ["Result"] = false, ["Status"] = order["Status"], ["Message"] = "Payment not received: your balance is unchanged." };
        }

        // UploadKYCDocument {"UserEmail","PANCardNumber","AdharCardNumber","PlayerFirstName","PlayerLastName","Document1","Document2"}
        JToken UploadKYCDocument(JObject request)
        {
            var keys = new[] { "PANCardNumber", "AdharCardNumber", "PlayerFirstName", "PlayerLastName", "Document1", "Document2" };
            if (keys.Any(k => string.IsNullOrWhiteSpace((string)request[k])))
                return Answer(false, "Please add both documents and fill all the details.");
            CashierOf(request).Cashier["kyc"] = new JObject(keys.Select(k => new JProperty(k, request[k])));
            return Answer(true, "KYC documents uploaded.");
        }
    }
}
