/*
 * Shows a web page inside a popup, chosen by a string passed to the constructor. The constructor
 * builds two reusable sources: a URL source and a fixed dark blank HTML page. It then starts
 * LoadContent, which sets the header text, shows the blank page for one second and then swaps in
 * the real content. Closing pops the popup stack, and leaving the page drops its content.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CommanPages
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileWebView : PopupPage
    {
        /// <summary>
        /// Reused by every URL branch; only its Url changes between calls.
        /// </summary>
        UrlWebViewSource liveSource;
        HtmlWebViewSource htmlSource;
        /// <summary>
        /// Public flag that OnDisappearing resets to false.
        /// </summary>
        public bool IsPageOpen = false;
       
        public ProfileWebView(string CallFrom)
        {
            InitializeComponent();
            liveSource = new UrlWebViewSource();
            htmlSource = new HtmlWebViewSource();
            htmlSource.Html = "<html><body bgcolor=\"#232122\"></body></html>";
               // Not awaited, so the constructor returns while LoadContent is still waiting out
               // its one-second delay.
               LoadContent(CallFrom);
        }

        /// <summary>
        /// async void, so callers cannot await it, and any exception is caught and traced here.
        /// Known keys pick a page under BaseURL, and any other string is used as the address
        /// itself. For example, "FairGaming" loads BaseURL + "/app/fair-gaming.asp", while a full
        /// address string is loaded as given.
        /// </summary>
        public async void LoadContent(string CallFrom)
        {
            try
            {
                if (CallFrom == "PrivacyPolicy")
                {
                    lblHeader.Text = "Privacy Policy";
                    liveSource.Url = UtilityClasses.ModCommon.BaseURL + "/privacy.asp";
                    Browser.Source = htmlSource;
                    await System.Threading.Tasks.Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "FairGaming")
                {
                    lblHeader.Text = "Fair Gaming";
                    liveSource.Url = UtilityClasses.ModCommon.BaseURL + "/app/fair-gaming.asp";
                    Browser.Source = htmlSource;
                    await System.Threading.Tasks.Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "MyAccount")
                {
                    lblHeader.Text = "My Account";
                    UtilityClasses.Encryption objEnc = new UtilityClasses.Encryption();
                    // Five pipe-separated fields: email, password, SkinID, a literal 0, and the
                    // output of GetRandomString.
                    string encodeData = App.objMainUserViewModel.UserEmail + "|" + App.objMainUserViewModel.Password + "|" + App.objMainUserViewModel.SkinID.ToString() + "|" + 0 + "|" + UtilityClasses.ModCommon.GetRandomString();

                    string sid = objEnc.Encrypt(encodeData);
                    // The session goes in the body of a form posted to the account page, not in its address.
                    HtmlWebViewSource postSource = new HtmlWebViewSource { Html = "<html><body bgcolor=\"#232122\" onload=\"document.forms[0].submit()\"><form method=\"post\" action=\"" + UtilityClasses.ModCommon.BaseURL + "/myaccount/setSession2.asp\"><input type=\"hidden\" name=\"sid\" value=\"" + sid + "\" /></form></body></html>" };
                    // Blank page first, then after one second the generated form page, whose
                    // onload handler submits the form.
                    Browser.Source = htmlSource;
                    await System.Threading.Tasks.Task.Delay(1000);
                    Browser.Source = postSource;
                }
                else if (CallFrom == "TermsOfServices")
                {
                    lblHeader.Text = "Terms & Condition";
                    liveSource.Url = UtilityClasses.ModCommon.BaseURL + "/terms.asp";
                    Browser.Source = htmlSource;
                    await System.Threading.Tasks.Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "IOSPrivacyPolicy")
                {
                    lblHeader.Text = "Privacy Policy";
                    liveSource.Url = UtilityClasses.ModCommon.BaseURL + "/privacy.asp";
                    Browser.Source = htmlSource;
                    await System.Threading.Tasks.Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else
                {
                    // Fallback branch: the header reads "Sponser" and CallFrom is loaded as a URL.
                    lblHeader.Text = "Sponser";
                    liveSource.Url = CallFrom;
                    Browser.Source = htmlSource;
                    await System.Threading.Tasks.Task.Delay(1000);
                    Browser.Source = liveSource;
                }

            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error  ProfileWebView LoadContent " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when some popup is on the stack. The pop is not awaited, so the
                // handler returns before it finishes.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                   
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error  ProfileWebView OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returns false, so this override does not report the back press as handled.
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Clearing Content detaches the WebView and header from the page once it is hidden.
            Content = null;
            IsPageOpen = false;
        }
    }
}
