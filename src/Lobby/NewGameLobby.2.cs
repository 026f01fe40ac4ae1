#pragma warning disable 1591

namespace MimeZo.Views.Lobby
{
	public partial class NewGameLobby : global::Xamarin.Forms.ContentPage, global::System.IDisposable
	{
	}
}
