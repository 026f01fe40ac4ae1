#pragma warning disable 1591

namespace MimeZo.Views.Lobby {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Xamarin\\MIMEZO\\MimeZo\\MimeZo\\Views\\Lobby\\NewGameLobby.xaml")]
    public partial class NewGameLobby : global::Xamarin.Forms.ContentPage, global::System.IDisposable {
    }
}
#pragma warning restore 1591
