/*
 * Shows the app version and opens contact links: a mail address picked by account type and two
 * social pages, each handed to the device's URI opener. Each tap handler builds a Uri, turns it
 * back into a string and passes it to openURL, which builds the Uri again. Exceptions are
 * swallowed at each level, so a failed open leaves the popup unchanged. Closing pops only when the
 * popup stack is non-empty, and disappearing clears Content.
 */
using System;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MimeZo.Views.Profile {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ContactPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        public ContactPopup() {
            this.InitializeComponent();

            // For Dynamically Updating Logo with VersionName and VersionCode.
            lblVersionNumber.Text = "V " + ModCommon.CurrentVersion;
            // Logs the screen metrics each time the popup is constructed.
            ModCommon.TraceLog("Height= " + App.DisplayScreenHeight.ToString() + " Width= " + App.DisplayScreenWidth.ToString() + " Density= " + App.DSF.ToString() + " ScaleX= " + App.DisplayScaleX.ToString() + " ScaleY= " + App.DisplayScaleY.ToString() + " BarHeight= " + App.BarHeight.ToString());
        }
        void OnBtnClosePopup(object sender, global::System.EventArgs args) {
            try {
                // PopAsync on an empty stack would fail, so it is skipped then; the call isn't
                // awaited, so this catch won't see later asynchronous failures.
                if (global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0) {
                    PopupNavigation.Instance.PopAsync();
                }
            } catch (global::System.Exception) {
            }
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            // Once cleared, the page shows nothing if it is displayed again; a new instance
            // rebuilds the view in its constructor.
            Content = null;
        }

        void onTapMail(global::System.Object sender, global::System.EventArgs args) {
            try {
                // Play-money users get a different mail target from other users.
                if (ModCommon.IsPlayMoneyUser) {
                    Uri uri_CustomURL = new Uri("mailto:info@cardroom.example");
                    openURL(uri_CustomURL.ToString());
                } else {
                    Uri uri_CustomURL = new Uri("mailto:care@cardroom.example");
                    openURL(uri_CustomURL.ToString());
                }


            } catch (Exception ex) {
            }
        }

        void onTapFB(global::System.Object sender, global::System.EventArgs args) {
            try {
                Uri uri_CustomURL = new Uri("https://www.facebook.com/examplecardroom/");
                openURL(uri_CustomURL.ToString());
            } catch (Exception ex) {
            }
        }

        void onTapTwitter(global::System.Object sender, global::System.EventArgs args) {
            try {
                Uri uri_CustomURL = new Uri("https://twitter.com/examplecardroom");
                openURL(uri_CustomURL.ToString());
            } catch (Exception ex) {
            }
        }

        private void openURL(string url) {
            try {
                Device.OpenUri(new Uri(url));
            } catch (Exception ex) {
            }
        }

        protected override bool OnBackButtonPressed() {
            // Returning false leaves the back press to the default handling instead of consuming
            // it.
            return false;
        }
    }
}
