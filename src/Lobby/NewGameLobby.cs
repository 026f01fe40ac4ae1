using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using MimeZo.Models;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using MimeZo.UtilityClasses;
using MimeZo.Controls;
using MimeZo.ViewModels;
using MimeZo.NativeControls;
using static MimeZo.UtilityClasses.ModEnums;
using MimeZo.Models.CordovaPlugin;
using Microsoft.CSharp.RuntimeBinder;
using System.Resources;


namespace MimeZo.Views.Lobby
{
	public partial class NewGameLobby : global::Xamarin.Forms.ContentPage, IDisposable
	{
		public async void Handle_ItemTapped (object sender, Xamarin.Forms.ItemTappedEventArgs e)
		{
			try
			{
				ModCommon.ConsoleWriteLine("APPLICATION LOADING 1 "+DateTime.Now.ToLongTimeString());
				if (e.Item != null)
				{
					ObjLobbyData = e.Item;
					// IsTapped blocks a second open while one is in progress. ObjLobbyData is
					// still overwritten even when the tap is ignored.
					if (!IsTapped)
					{
						IsTapped = true;
						OnTapOpenGameTable();
					}
				}
			}
			catch (Exception ex)
			{
				IsTapped = false;
				ModCommon.TraceLog("Error NewGameLobby-Handle_ItemTapped " + ex.Message.ToString());
			}
		}

		#region FUNCTION CALLS

		private async void OnTapOpenGameTable()
		{
			try
			{
				if (!ModCommon.IsGameTableOpen)
				{
					ModCommon.ImplemultiTable.NotifyMultiGameTableControl(ObjLobbyData);
					// Subscribers must register with App as the sender type to receive this
					// message.
					MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "ShowTableGameTable", true);
				}
				// The busy and tap flags are cleared even when a table is already open and nothing
				// was sent.
				vm.IsBusy = false;
				IsTapped = false;
			}
			catch (Exception ex)
			{
				// Reset on failure so the next tap can try again.
				IsTapped = false;
				vm.IsBusy = false;
				ModCommon.TraceLog("Error Lobby-GetProtectedCommand[INNER] " + ex.Message.ToString());
			}
		}
		#endregion

	}
}
