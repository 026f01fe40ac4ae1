/*
 * A settings menu. Every entry shares one handler, which picks a popup by the tapped element's
 * StyleId and pushes it over this one. Close removes only this popup.
 */
using System;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    /// <summary>The settings: one entry for each settings popup, opened over this list.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPopup : PopupPage
    {
        public SettingPopup()
        {
            InitializeComponent();
        }

        async void OnSettingClick(object sender, EventArgs args)
        {
            try
            {
                PopupPage page;
                // The sender must be an Element, or the cast throws into the catch below.
                switch (((Element)sender).StyleId)
                {
                    case "General": page = new GeneralSettingPopupPage(); break;
                    case "Sound": page = new SoundSettingPopupPage(); break;
                    case "Theme": page = new ThemeSettingPopupPage(); break;
                    case "Chat": page = new ChatSettingPopup(); break;
                    case "Game": page = new GameSettingPopupPage(); break;
                    // The language and account popups take the name of the screen that opened
                    // them, spelled as shown.
                    case "Language": page = new LanguagePopup("Settings"); break;
                    case "Password": page = new Changepassword(); break;
                    case "Mail": page = new BindMailBox(); break;
                    // Any other StyleId, including a null one or an unlisted tag, opens the
                    // account switch.
                    default: page = new SwitchAccountPopup("SETTINGS"); break;
                }
                // The push is awaited, so a failure lands in the catch and is logged.
                await PopupNavigation.Instance.PushAsync(page, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SettingPopup-OnSettingClick " + ex.Message);
            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
