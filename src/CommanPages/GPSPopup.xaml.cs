/*
 * Shows a popup about location permission. Allowing asks the platform location service to open
 * location settings and then closes the popup; declining or tapping close only closes it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace MimeZo.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GPSPopup : PopupPage
    {
        public GPSPopup()
        {
            InitializeComponent();
        }

        private async void AllowedEvent(object sender , EventArgs args)
        {
            // If no location service is registered, settings are not opened, but the popup still
            // closes.
            DependencyService.Get<Models.ILocationService>()?.OpenLocationSettings();
            await PopupNavigation.Instance.RemovePageAsync(this, true);
        }

        private void DontAllowEvent(object sender, EventArgs args)
        {
            PopupNavigation.Instance.RemovePageAsync(this, true);
        }

        /// <summary>
        /// Pops the topmost popup. One overload takes touch-view events, the other standard events.
        /// </summary>
        void OnBtnClosePopup(TouchEffect.TouchView sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            PopupNavigation.Instance.PopAsync(true);
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
