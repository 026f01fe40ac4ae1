/*
 * Covers the cashier pages reached from the menu: dashboard, deposit, withdrawal, pending requests
 * and KYC. OpenCashier signs in, closes the notifications popup if the sign-in screen shows it,
 * opens the menu and taps the named entry, returning that screen. Each session starts its own
 * host, so amounts and lists begin from the server's data. Post changes that data behind the app's
 * back.
 */
using Xunit;

namespace MimeZo.Tests
{
    public class CashierTests
    {
        /// <summary>Signs in, closes the notifications the home page opens with, and opens the cashier from its menu entry.</summary>
        static string OpenCashier(HostSession host, string email, string password, string menuEntry)
        {
            // The popup is closed only when it was printed, so the same helper serves accounts
            // whose home page does not open it.
            if (host.SignIn(email, password).Contains("popup: NotificationBaners"))
                host.Send("tap ImgClosePopup");
            host.Send("tap Menu");
            return host.Send("tap " + menuEntry);
        }

        [Fact]
        public void DashboardShowsTheBalancesAndTransactionsFromTheServer()
        {
            using (var host = new HostSession())
            {
                string screen = OpenCashier(host, "alice@mimezo.test", "alice123", "Dashboard");
                Assert.Contains("server: API GetCashierDetails", screen);
                Assert.Contains("lblBalance Label Balance 2500.00", screen);
                Assert.Contains("TransactionList ListView 2 rows", screen);
                Assert.Contains("Label Net banking", screen);
            }
        }

        [Fact]
        public void DepositGoesToThePaymentGatewayAndEndsUnpaid()
        {
            using (var host = new HostSession())
            {
                OpenCashier(host, "alice@mimezo.test", "alice123", "Deposit");
                Assert.Contains("lblDepositNote1", host.Send("tap lblDepositNote"));
                host.Send("tap ImgClosePopup");
                host.Send("type txtDepositAmount 100");
                // Submitting opens the payment gateway page with an order id. Closing it asks for
                // confirmation, and BtnYes ends the deposit unpaid, so the dashboard still shows
                // 2500.00.
                Assert.Contains("/payment/gateway?OrderId=", host.Send("tap btnDepositSubmit"));
                Assert.Contains("ClosePaymentGatewayPopup", host.Send("tap ImgClosePayment"));
                string screen = host.Send("tap BtnYes");
                Assert.Contains("toast: Payment not received: your balance is unchanged.", screen);
                Assert.Contains("Balance 2500.00", host.Send("tap btnDashboard"));
            }
        }

        [Fact]
        public void WithdrawalWithinTheBalanceIsStoredAndListedAsPending()
        {
            using (var host = new HostSession())
            {
                OpenCashier(host, "alice@mimezo.test", "alice123", "Withdraw");
                Assert.Contains("lblDepositNote10", host.Send("tap lblWithdrawNote"));
                host.Send("tap ImgClosePopup");
                host.Send("tap btnSelectBank");
                // Bank 1 fills the bank name and leaves the fields editable; bank 0 fills the
                // account number and disables it. The 2200 withdrawal then joins the request
                // already pending, giving two rows.
                string screen = host.Send("pick BankListView 1");
                Assert.Contains("txtBankName NativeEntry City Bank", screen);
                Assert.DoesNotContain("(disabled)", screen);
                host.Send("tap btnSelectBank");
                Assert.Contains("txtAccountNumber NativeEntry 123456789012 (disabled)", host.Send("pick BankListView 0"));
                host.Send("type txtWithdrawAmount 2200");
                Assert.Contains("toast: Withdrawal request sent.", host.Send("tap btnWithdrawSubmit"));
                screen = host.Send("tap btnPendingRequest");
                Assert.Contains("PendingTransList ListView 2 rows", screen);
                Assert.Contains("Label 2200", screen);
                // The player cancels the first request elsewhere meanwhile: cancelling it here fails, and says so.
                host.Post("/api/CancelPendingRequest", new { NickName = "alice@mimezo.test", RequestId = "R900", TransactionId = "T900" });
                host.Send("tap Icon_CancelPendingReq.png");
                screen = host.Send("tap ImgYes");
                Assert.Contains("toast: Something went wrong, Please try again!!", screen);
                // After the refused cancel, the page loader ActPageLoder must be gone as well as
                // the error toast shown.
                Assert.DoesNotContain("ActPageLoder", screen);
            }
        }

        [Fact]
        public void WithdrawalPastWhatPendingRequestsLeaveOrWithAnEmptyFieldIsRefused()
        {
            using (var host = new HostSession())
            {
                OpenCashier(host, "alice@mimezo.test", "alice123", "Withdraw");
                host.Send("type txtBankName Other Bank");
                host.Send("type txtAccountNumber 555001");
                host.Send("type txtWithdrawAmount 2300");
                // The IFSC field is still empty, so the first submit must be refused before any
                // WithdrawRequest call. Once it is filled, 2300 is refused because the limit is
                // 2200.00, 300 below the 2500.00 balance, and the pending list stays at one row.
                string screen = host.Send("tap btnWithdrawSubmit");
                Assert.Contains("toast: Please fill all the fields.", screen);
                Assert.DoesNotContain("API WithdrawRequest", screen);
                host.Send("type txtIFSCCode OTHR0000001");
                screen = host.Send("tap btnWithdrawSubmit");
                Assert.Contains("toast: Insufficient balance: you can withdraw up to 2200.00.", screen);
                Assert.Contains("PendingTransList ListView 1 rows", host.Send("tap btnPendingRequest"));
            }
        }

        [Fact]
        public void CancellingAPendingRequestRemovesIt()
        {
            using (var host = new HostSession())
            {
                OpenCashier(host, "alice@mimezo.test", "alice123", "Withdraw");
                host.Send("tap btnPendingRequest");
                // Cancelling asks on ConfirmationPage first. After ImgYes the only pending request
                // is gone and the list shows 0 rows.
                Assert.Contains("ConfirmationPage", host.Send("tap Icon_CancelPendingReq.png"));
                Assert.Contains("toast: Withdrawal Request cancelled.", host.Send("tap ImgYes"));
                Assert.Contains("PendingTransList ListView 0 rows", host.Send("tap btnPendingRequest"));
            }
        }

        [Fact]
        public void KycDetailsAndDocumentsAreStoredByTheServer()
        {
            using (var host = new HostSession())
            {
                // The carol account starts with no KYC. Submitting with only the first document
                // picked and every text field typed is refused before any upload. After the second
                // picture the status becomes awaiting verification.
                Assert.Contains("KYC: Not submitted", OpenCashier(host, "carol@mimezo.test", "carol123", "KYC"));
                host.Send("tap btnUploadKYC");
                host.Send("tap KYCDocument1");
                host.Send("type lblPanNo ABCDE1234F");
                host.Send("type lblAdharNo 123456789012");
                host.Send("type txt_FirstName Carol");
                host.Send("type txt_LastName Reed");
                string screen = host.Send("tap LblSubmitButton");
                Assert.Contains("toast: Please add both documents and fill all the details.", screen);
                Assert.DoesNotContain("API UploadKYCDocument", screen);
                Assert.Contains("picture: ", host.Send("tap KYCDocument2"));
                screen = host.Send("tap LblSubmitButton");
                Assert.Contains("toast: KYC documents uploaded.", screen);
                Assert.Contains("KYC: Submitted, awaiting verification", screen);
                screen = host.Send("tap btnUploadKYC");
                // On reopening, both document images load from paths under this session's own home
                // folder.
                Assert.Contains("KYCDocument1 Image " + host.Home, screen);
                Assert.Contains("KYCDocument2 Image " + host.Home, screen);
            }
        }
    }
}
