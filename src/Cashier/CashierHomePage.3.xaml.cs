using System.Runtime.CompilerServices;
using MimeZo.Resx;
using MimeZo.ViewModels.Cashier;
using MimeZo.Views.Popups;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierHomePage : ContentPage
    {
    }
}
