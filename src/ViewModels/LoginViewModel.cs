/*
 * Binds a mail address in two steps through the web API. SendEmailOTPEmailBinding asks the server
 * to mail a code to RegUserEmailId. OnVerifyAndBindMail then sends the code typed into EmailOTP,
 * and on success marks the player verified, hides the binding prompt and broadcasts the new
 * address. Each answer is parsed as a JSON object, and its message is shown as a toast.
 */
using System;
using System.Windows.Input;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace MimeZo.ViewModels
{
    /// <summary>Binding a mail to the account: the server mails a code to the address, and the code entered binds it.</summary>
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>Shows (true) or hides the named loader ("SENDEMAILOTP") while the server works.</summary>
        public event Action<string, bool> ShowHideRegistrationLoader;

        bool isEmailNotbind;
        string regUserEmailId, emailOTP;
        public bool IsEmailNotbind { get => isEmailNotbind; set => Set(ref isEmailNotbind, value); }
        public string RegUserEmailId { get => regUserEmailId; set => Set(ref regUserEmailId, value); }
        public string EmailOTP { get => emailOTP; set => Set(ref emailOTP, value); }

        public ICommand SendEmailOTPEmailBinding { get; }

        public LoginViewModel()
        {
            // The command wraps an async void method that catches its own exceptions.
            SendEmailOTPEmailBinding = new Command(SendEmailOTP);
        }

        static async System.Threading.Tasks.Task<JObject> Call(string api, object request)
        {
            // JObject.Parse throws on text that is not a JSON object; both callers catch that.
            return JObject.Parse(await WebServiceCall.GetDataFromAPI(api, request));
        }

        async void SendEmailOTP()
        {
            try
            {
                // The matching hide sits after the try/catch, so the loader is hidden on success
                // and on failure alike.
                ShowHideRegistrationLoader?.Invoke("SENDEMAILOTP", true);
                var answer = await Call("SendEmailOTP", new { App.objMainUserViewModel.UserEmail, Email = RegUserEmailId });
                CustomToast.ShortMessage((string)answer["message"]);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoginViewModel SendEmailOTP " + ex.Message);
            }
            ShowHideRegistrationLoader?.Invoke("SENDEMAILOTP", false);
        }

        public async void OnVerifyAndBindMail()
        {
            try
            {
                var answer = await Call("VerifyEmailOTP", new { App.objMainUserViewModel.UserEmail, Email = RegUserEmailId, OTP = EmailOTP });
                CustomToast.ShortMessage((string)answer["message"]);
                // A missing or non-boolean statusCode throws on the cast and is logged as a
                // failure.
                if ((bool)answer["statusCode"])
                {
                    App.objMainUserViewModel.IsEmailVerified = true;
                    IsEmailNotbind = false;
                    // Sent with the App as sender under "UpdatePlayerNickName", carrying the newly
                    // bound address to any subscriber.
                    MessagingCenter.Send((App)Application.Current, "UpdatePlayerNickName", RegUserEmailId);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoginViewModel OnVerifyAndBindMail " + ex.Message);
            }
        }
    }
}
