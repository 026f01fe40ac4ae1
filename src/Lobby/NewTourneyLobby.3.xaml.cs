using MimeZo.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
    }
}
