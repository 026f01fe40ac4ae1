using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeLobby : ContentPage, IDisposable
    {
        public HomeLobby()
        {
            // Loads the compiled XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
