/*
 * A confirmation popup for folding: the confirm button raises PopupCommand with "FOLD" and then
 * closes, while cancel and close only close. Every handler and lifecycle override catches its own
 * exceptions and logs them through ModCommon.TraceLog instead of letting them reach the caller.
 * Closing goes through one helper that pops the popup navigation stack, and disposal is guarded by
 * a flag so it runs once.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo.Views.ActionButton;
using System.Runtime.InteropServices;
using TouchEffect;
using TouchEffect.EventArgs;
using Xamarin.Forms.Internals;
using MimeZo.UtilityClasses;
using MimeZo.Views.CocossharpGameTable.POPUPPAGES;

namespace MimeZo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoldCheckPopup : PopupPage
    {
        //create a flag to indicate whether Dispose has already been called
        private bool disposed = false;
        // Create a SafeHandle, or IntPtr with SafeHandle semantics, to reference the unmanaged resource.
        private SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);
        /// <summary>
        /// Subscribers get a string command; only the confirm handler raises it, and only with
        /// "FOLD".
        /// </summary>
        public event PopupCommandDelegate PopupCommand;
        public object ObjFormdata;

        public FoldCheckPopup()
        {
            try
            {
                // If loading the XAML throws, the error is logged and the constructor still
                // returns, so the page may lack some controls.
                InitializeComponent();
            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error FoldCheckPopup InitializeComponent" + e1.Message.ToString());
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error FoldCheckPopup OnAppearing" + e.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error FoldCheckPopup OnDisappearing " + e.Message.ToString());
            }
        }
        void OnBtnConfirmPopup(TouchView sender, TouchCompletedEventArgs args)
        {
            try
            {              
                // The null-conditional call lets confirm still close the popup when nothing has
                // subscribed. The command is raised before closing, so the subscriber runs while
                // the popup is still on the stack.
                PopupCommand?.Invoke("FOLD");
                // Closing the popup
                ClosePopup();

            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error FoldCheckPopup OnBtnFoldPopup" + e.Message.ToString());
            }
        }

        /// <summary>
        /// Cancel only closes, so no command reaches subscribers and no fold is sent.
        /// </summary>
        void OnBtnCancelPopup(TouchView sender, TouchCompletedEventArgs args)
        {
            try
            {                
                ClosePopup();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error FoldCheckPopup OnBtnCheckPopup" + e.Message.ToString());
            }
        }


        /// <summary>
        /// This handler takes a standard (object, EventArgs) signature rather than the TouchView
        /// completion arguments of the two buttons above.
        /// </summary>
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                ClosePopup();

            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error FoldCheckPopup-OnBtnClosePopup " + e.Message.ToString());
            }
        }

        private void ClosePopup()
        {
            // The count check skips popping when the stack is empty, such as after the popup was
            // already dismissed. PopAsync removes whichever popup is on top and is not awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }



        ~FoldCheckPopup()
        {
            // The finalizer goes through the public Dispose.
            Dispose();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Once disposed is set, later calls return at once, so the handle is released at most
            // once.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Free any other managed objects here.
                handle.Dispose();
            }
            disposed = true;
        }

    }
}
