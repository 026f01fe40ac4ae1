using System;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace MimeZo.UtilityClasses
{
    /// <summary>Guards a button against a second tap that comes too soon after the first.</summary>
    public static class helpers
    {
        static DateTime lastPressed = DateTime.MinValue;

        /// <summary>True when the last press was less than half a second ago; and the time of this press.</summary>
        public static (bool, DateTime) ManageButtonDoubleClicks()
        {
            DateTime now = DateTime.Now;
            bool doubleClick = (now - lastPressed).TotalMilliseconds < 500;
            lastPressed = now;
            return (doubleClick, now);
        }

        /// <summary>A popup's button closes it: the popup leaves the stack.</summary>
        public static void OnButtonPressed(this PopupPage page, DateTime? time = null)
        {
            if (PopupNavigation.Instance.PopupStack.Contains(page))
                PopupNavigation.Instance.RemovePageAsync(page);
        }
    }

    /// <summary>Closes a popup on behalf of the page that opened it.</summary>
    public class PopupController
    {
        readonly PopupPage page;

        public PopupController(PopupPage page) { this.page = page; }

        public void handleClosePopupClick() => page.OnButtonPressed();
    }
}
