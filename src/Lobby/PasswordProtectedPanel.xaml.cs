using Rg.Plugins.Popup.Services;
using System;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo.NativeControls;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Lobby;

namespace MimeZo.Views.Lobby
{
	/// <summary>Tells the lobby whether the right password was given (false: the popup was closed).</summary>
	public delegate System.Threading.Tasks.Task ProtectedTableCommandDelegate(bool IsPasswordOK);

	#region PasswordProtectedPanel
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PasswordProtectedPanel
	{
		GameLobbyViewModel vm = new GameLobbyViewModel();
		string _Password;
		public event ProtectedTableCommandDelegate ProtectedTableCommand;

		/// <summary>
		/// Class Constructor.
		/// </summary>
		public PasswordProtectedPanel(dynamic ObjLobbyData)
		{
			// The dynamic argument is converted to string at run time, so passing anything that is
			// not a string throws here.
			_Password =  ObjLobbyData;

			BindingContext = vm;

			InitializeComponent();
		}

		//Event triggered when the close button on the popup is pressed.
		private void OnBtnClosePopup(object sender, EventArgs args)
		{
			try
			{
				// Here the lobby is told before the popup is popped; Cancel and OK pop first, then
				// notify.
				if (ProtectedTableCommand != null)
					ProtectedTableCommand(false);

				if (PopupNavigation.Instance.PopupStack.Count > 0)
				{
					PopupNavigation.Instance.PopAsync(true);
				}
			}
			catch (Exception)
			{
			}
		}

		//Shows or hides the entered password.
		private void OnTapPass(object sender, EventArgs args)
		{
			try
			{
				// EyeOn hidden means the text is shown, so this branch masks it.
				if (EyeOn.Opacity == 0)
				{
					EyeOn.Opacity = 1;
					EyeOff.Opacity = 0;
					Password.IsPassword = true;
				}
				else
				{
					EyeOn.Opacity = 0;
					EyeOff.Opacity = 1;
					Password.IsPassword = false;
				}

				// Text can be null before typing, and Length would then throw.
				if (Password.Text != null)
				{
					Password.CursorPosition = Password.Text.Length;
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error PasswordProtectedPanel OnTapPass" + ex.Message);
			}
		}

		//Event triggered when the Cancel button on the popup is pressed.
		private async void OnBtnCanclePopup(VisualElement sender, TouchCompletedEventArgs args)
		{
			try
			{
				if (PopupNavigation.Instance.PopupStack.Count > 0)
				{
					await PopupNavigation.Instance.PopAsync(true);
				}

				ProtectedTableCommand?.Invoke(false);
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message);
			}
		}

		//Event triggered when the OK button on the popup is pressed.
		private async void OnBtnOK(VisualElement sender, TouchCompletedEventArgs args)
		{
			try
			{
				// Ordinal, case-sensitive comparison with the password given at construction.
				if (vm.Password == _Password)
				{
					if (PopupNavigation.Instance.PopupStack.Count > 0)
					{
						await PopupNavigation.Instance.PopAsync(true);
					}

					ProtectedTableCommand?.Invoke(true);
				}
				else
				{
					// A wrong password empties the entry and the popup stays open for another try.
					vm.Password = "";

					CustomToast.ShortMessage("Invalid Password !!!");
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message);
			}
		}
		
		protected override bool OnBackButtonPressed()
		{
			// Returning true swallows the hardware back button, so only the buttons close this
			// popup.
			return true;
		}
	}
	#endregion
}
