/*
 * A popup that edits the KYC documents held on the cashier view model. Tapping an image picks a
 * gallery picture through ImageCropper and stores its file on the view model, the delete handlers
 * clear it, and submit hands everything to vm.SubmitKYC, closing the popup only when that reports
 * success. Because the files live on the view model, reopening the popup with the same view model
 * shows them again.
 */
using System;
using System.Linq;
using MimeZo.NativeControls;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Cashier;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MimeZo.Views.Cashier
{
    /// <summary>KYC: pictures of the PAN and Aadhaar cards from the device, their numbers and the player's name, sent to the server.</summary>
    public partial class UploadKYCDocument : PopupPage
    {
        Grid MainGrid;
        Label lblKycPopup, LblSubmitButton, KycNote1;
        Image ImgClosePopup, KYCDocument1, KYCDocument2, SubmitButton;
        NativeEntry lblPanNo, lblAdharNo, txt_FirstName, txt_LastName;
        ActivityIndicator LoginPageLoder;

        readonly CashierViewModel vm;

        public UploadKYCDocument(CashierViewModel vm)
        {
            this.vm = vm;
            BindingContext = vm;
            InitializeComponent();
            // Opened again: the documents the view model keeps, which Submit sends.
            KYCDocument1.Source = vm.KYCDocument1 ?? "AddFiles";
            KYCDocument2.Source = vm.KYCDocument2 ?? "AddFiles";
        }

        async void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Closing is skipped when the page is no longer on the popup stack, and
                // RemovePageAsync takes out this page even if another popup lies above it.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                    await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument OnBtnClosePopup " + ex.Message);
            }
        }

        /// <summary>A picture from the device's gallery becomes document 1 (PAN) or 2 (Aadhaar).</summary>
        async void PickDocument(Image image, Action<string> keep)
        {
            try
            {
                var imgCropper = new ImageCropper();
                imgCropper.Success = (string imageFile) =>
                {
                    // The file is stored on the view model before it is shown, so Submit sends
                    // what the slot displays.
                    keep(imageFile);
                    image.Source = imageFile;
                };
                await imgCropper.ShowGallary(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument PickDocument " + ex.Message);
            }
        }

        void OnImageClick(object sender, EventArgs args) => PickDocument(KYCDocument1, file => vm.KYCDocument1 = file);

        void OnKYCDocument2(object sender, EventArgs args) => PickDocument(KYCDocument2, file => vm.KYCDocument2 = file);

        void OnDelete1Click(object sender, EventArgs args)
        {
            vm.KYCDocument1 = null;
            KYCDocument1.Source = "AddFiles";
        }

        void OnDelete2Click(object sender, EventArgs args)
        {
            vm.KYCDocument2 = null;
            KYCDocument2.Source = "AddFiles";
        }

        async void OnSubmitButton(object sender, EventArgs args)
        {
            try
            {
                // A false result leaves the popup open with what was entered.
                if (await vm.SubmitKYC())
                    OnBtnClosePopup(sender, args);
            }
            catch (Exception ex)
            {
                // The loader flag is cleared here because a throwing SubmitKYC may have left it
                // on.
                vm.IsShowLoadrPage = false;
                ModCommon.TraceLog("Error UploadKYCDocument OnSubmitButton " + ex.Message);
            }
        }
    }
}
