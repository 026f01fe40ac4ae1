using System.Linq;
using MimeZo.UtilityClasses;
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Services;

namespace MimeZo.Views.Profile
{
    public partial class Changepassword
    {
        /// <summary>The click of a tap on the form ("" a button, "On"/"Off" a password shown or hidden).</summary>
        void tapevents(string state)
        {
            CrossSimpleAudioPlayer.Current.Load("stock_SFX_UI_Tap" + state);
            CrossSimpleAudioPlayer.Current.Play();
        }

        void Dismiss()
        {
            if (PopupNavigation.Instance.PopupStack.Contains(this))
            {
                PopupNavigation.Instance.RemovePageAsync(this);
            }
        }

        void CustomSnakeBar(string message) => CustomToast.ShortMessage(message);
    }
}
