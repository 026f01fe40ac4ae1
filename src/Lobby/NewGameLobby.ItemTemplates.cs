#pragma warning disable 1591

namespace MimeZo.Views.Lobby
{
	public partial class NewGameLobby : global::Xamarin.Forms.ContentPage, global::System.IDisposable
	{
		/// <summary>The list view's row: a TableRowTemplate.</summary>
		global::Xamarin.Forms.DataTemplate CreateGameTableListTemplate()
		{
			return new global::Xamarin.Forms.DataTemplate(() => new TableRowTemplate().LoadDataTemplate());
		}

		/// <summary>The grid view's card: a TableCardTemplate, which finds its converters in this page's resources.</summary>
		global::Xamarin.Forms.DataTemplate CreateGameTableFlowTemplate()
		{
			return new global::Xamarin.Forms.DataTemplate(() => new TableCardTemplate { parentValues = new object[] { this } }.LoadDataTemplate());
		}
	}
}
