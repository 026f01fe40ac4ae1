// TEMPORARY, on issue 3's branch only: the pages that other issues build (cashier, profile and settings,
// tournaments), so that the menus and the home page compile before their branches are merged.
// Delete this file when merging them.
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;


namespace MimeZo.Views.Profile
{
    public class ProfilePage : ContentPage { }
}

