// Placeholders for classes other issues build (menus: issue 3; profile: issue 8), only so that the
// cash-game lobby and the game table build on their own branch. Delete this file when those come in.
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace MimeZo.Views.Menu
{
    public delegate void GlobalMenunDelegate(bool IsClick);

    public class MenuOption : ContentView { public event GlobalMenunDelegate OnMenuClicked; }
}

namespace MimeZo.Views.IPhone
{
    public class IPhoneMenuOption : ContentView { public event Views.Menu.GlobalMenunDelegate OnMenuClicked; }
}

namespace MimeZo.Views.Profile
{
    public class ProfilePage : ContentPage { }

    public class ThemeSettingPopupPage : PopupPage { public bool IsPageOpen; }
}
