/*
 * Reusable Xamarin.Forms view whose layout comes entirely from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetView : ContentView
    {
        public NoInternetView()
        {
            InitializeComponent();
        }
    }
}
