/*
 * Code-behind for a XAML content view whose constructor only loads its markup-defined layout.
 */
using Xamarin.Forms;
using MimeZo.UtilityClasses;

namespace MimeZo.Views.CommanPages
{
    public partial class LoadingPage : ContentView
    {
        public LoadingPage()
        {
            InitializeComponent();
        }
    }
}
