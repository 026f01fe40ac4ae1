/*
 * Popup page whose only custom behaviour is how it answers the back button.
 */
using MimeZo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    public partial class GameSettingPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        
        protected override bool OnBackButtonPressed()
        {
            // False leaves the press unhandled, so the default back handling still runs.
            return false;
        }

    }
}
