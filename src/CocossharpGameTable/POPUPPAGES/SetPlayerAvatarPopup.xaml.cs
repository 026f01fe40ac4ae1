/*
 * Lets the player change their avatar, either by tapping a built-in avatar or by taking or picking
 * a photo. Photos go through a native image cropper, whose Success callback passes the cropped
 * file path to UploadPlayerAvatar. That method loads the bytes into the shared
 * ProfilePageViewModel and uploads them. A tapped built-in avatar instead sets the view model's
 * AvatarName and saves it. On iOS the popup closes before the picker opens, and on Android it
 * closes after the picker call returns. Errors are caught and written to the trace log rather than
 * rethrown.
 */
using MimeZo.UtilityClasses;
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using MimeZo.ViewModels.Profile;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetPlayerAvatarPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public object objEmoji;
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen = false;
        /// <summary>
        /// This instance is the page's binding context and also the target of the photo upload and
        /// the avatar save, so the same object is used for both.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();

        #region PageLifeCycle
        public SetPlayerAvatarPopup()
        {
            // The view model is attached before the XAML is loaded, so the page's bindings see it
            // from the start.
            BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is rebuilt from AnimationCLS.ObjDefaultAvatar each time the popup appears,
            // and the view jumps back to the first item without animation.
            DefaultAvatarList.FlowItemsSource = AnimationCLS.ObjDefaultAvatar.ToList();
            DefaultAvatarList.FlowScrollTo(0, ScrollToPosition.Start, false);
        }


        #endregion

        #region ButtonClicks
        private async void OnCameraIcon(object sender, EventArgs args)
        {
            try
            {
                // These are literal platform string checks, so on any platform other than iOS or
                // Android the tap does nothing.
                if (Device.RuntimePlatform == "iOS")
                {
                    try
                    {
                        await ClosePopup();
                        // On iOS the popup is closed before the camera opens; Success is assigned
                        // before the camera shows, and the cropper is disposed once it has the picture.
                        NativeControls.ImageCropper imgCropper = new NativeControls.ImageCropper();
                        imgCropper.Success = (String imageFile) =>
                        {
                            ModCommon.TraceLog("SetPlayerAvatarPopup- From OnCameraIcon ");
                            UploadPlayerAvatar(imageFile);
                            imgCropper.Dispose();
                        };

                        await imgCropper.ShowCamera(this);
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnCameraIcon[INNER] " + ex.Message + ex.StackTrace);
                    }
                }
                if (Device.RuntimePlatform == "Android")
                {
                    // OpenCameraAndroid is async void, so this call returns at its first await;
                    // its failures are logged inside it, not by the catch here.
                    OpenCameraAndroid();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnCameraIcon " + ex.Message + ex.StackTrace);
            }
        }

        private async void OnGallaryIcon(object sender, EventArgs args)
        {
            try
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    try
                    {
                        await ClosePopup();
                        NativeControls.ImageCropper imgCropper = new NativeControls.ImageCropper();
                        imgCropper.Success = (String imageFile) =>
                        {
                            ModCommon.TraceLog("SetPlayerAvatarPopup- From OnGallaryIcon ");
                            UploadPlayerAvatar(imageFile);
                            imgCropper.Dispose();
                        };

                        await imgCropper.ShowGallary(this);
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnGallaryIcon[INNER] " + ex.Message + ex.StackTrace);
                    }
                }
                if (Device.RuntimePlatform == "Android")
                {
                    OpenGalleryAndroid();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnGallaryIcon " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The popup is closed only after ShowCamera completes, which is the reverse of the iOS
        /// order. The upload starts from Success, not from this method's flow.
        /// </summary>
        private async void OpenCameraAndroid()
        {
            try
            {
                NativeControls.ImageCropper imgCropper = new NativeControls.ImageCropper();
                imgCropper.Success = (String imageFile) =>
                {
                    ModCommon.TraceLog("SetPlayerAvatarPopup- From OpenCameraAndroid ");
                    UploadPlayerAvatar(imageFile);
                };
                await imgCropper.ShowCamera(this);
                await ClosePopup();
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OpenCameraAndroid " + Ex.Message + Ex.StackTrace);
            }
        }

        /// <summary>
        /// This is the gallery counterpart of OpenCameraAndroid, with the same order: first the
        /// picker, then ClosePopup.
        /// </summary>
        private async void OpenGalleryAndroid()
        {
            try
            {
                NativeControls.ImageCropper imgCropper = new NativeControls.ImageCropper();
                imgCropper.Success = (String imageFile) =>
                {
                    ModCommon.TraceLog("SetPlayerAvatarPopup- From OpenGalleryAndroid ");
                    UploadPlayerAvatar(imageFile);
                };
                await imgCropper.ShowGallary(this);
                await ClosePopup();
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OpenGalleryAndroid " + Ex.Message + Ex.StackTrace);
            }
        }
        #endregion

        #region MethodsListener
        /// <summary>
        /// Reading and uploading both run inside a main-thread callback, so this method returns at
        /// once. Its outer catch only sees failures in scheduling; read and upload errors are
        /// logged by the inner catch.
        /// </summary>
        public void UploadPlayerAvatar(string FileImage)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // UploadProfileImage takes no arguments, so the photo's bytes are handed
                        // over by setting ImageArray before the call.
                        vm.ImageArray = System.IO.File.ReadAllBytes(FileImage);
                        await vm.UploadProfileImage();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup-UploadPlayerAvatar[INNER] " + ex.Message + ex.StackTrace);
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-UploadPlayerAvatar " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region Button Listener
        private async void OnBtnClosePopup(object sender, EventArgs args)
        {
            await ClosePopup();
        }

        async void Handle_DefaultAvatarItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // The item is read as dynamic, so any item type with a Key member works. An item
                // without Key throws at runtime, which lands in the catch and leaves the popup
                // open.
                dynamic avatar = e.Item;
                vm.AvatarName = Convert.ToString(avatar.Key);
                // The popup closes only after the save has finished. If the save throws,
                // ClosePopup is skipped.
                await vm.SavePlayerAvatar();
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-Handle_DefaultAvatarItemTapped " + ex.Message + ex.StackTrace);
            }
        }

        public async Task ClosePopup()
        {
            try
            {
                // The count check avoids calling PopAsync on an empty stack. Whatever popup is on
                // top is removed, which need not be this page.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-ClosePopup " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false does not consume the back press and leaves it to the default
            // handling.
            return false;
        }
    }
}
