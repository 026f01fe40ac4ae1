namespace MimeZo.Views.CommanPages
{
	using MimeZo.Models;
	using MimeZo.UtilityClasses;
	using Rg.Plugins.Popup.Pages;
	using Rg.Plugins.Popup.Services;
	using System;
	using Xamarin.Essentials;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	/// <summary>
	/// CloseApplicationPopup
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CloseApplicationPopup : PopupPage
	{
		#region "Property"
		public bool IsPageOpen = false;
		#endregion

		#region "Constructor"
		public CloseApplicationPopup()
		{
			// The binding context is set before InitializeComponent so the XAML bindings resolve
			// against this page.
			BindingContext = this;
			InitializeComponent();
		}
		#endregion

		#region "Event"
		/// <summary>
		/// Handle on Yes Button Click event tosend logout event to server
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				// Yes stays disabled while the logout is awaited so a second tap cannot start
				// another logout.
				DisableButton(true);
				try
				{

					// The inner catch only logs, so a failed logout, unsubscribe or socket close
					// never stops the app from being closed below.
					await App.objMainUserViewModel.SendLogout();
					ModCommon.UnsubscribeMessage();
					App.objMainUserViewModel.CloseSocketConnection();
				}
				catch (Exception ex)
				{
					ModCommon.TraceLog($"ERROR CloseApplicationPopup OnBtnYes MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
				}
				// Closing is done through a platform service; if none is registered the popup
				// stays open and Yes is re-enabled.
				ICloseApplication objCloseApplication = DependencyService.Get<ICloseApplication>();
				if (objCloseApplication != null)
				{
					objCloseApplication.closeApplication();
				}
				DisableButton(false);
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CloseApplicationPopup OnBtnYes " + ex.Message);
			}
		}

		/// <summary>
		/// Handle on No Button click event to yake a user out from the popup
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			ClosePopup();
		}

		/// <summary>
		/// Handle on ImgClosePopup Tapped to close the popup
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnBtnClosePopup(object sender, EventArgs args)
		{
			ClosePopup();
		}

		/// <summary>
		/// ClosePopup
		/// Close CloseApplicationPopup Popup
		/// </summary>
		public void ClosePopup()
		{
			try
			{
				//Remove CloseApplicationPopup Popup if any
				if (PopupNavigation.Instance.PopupStack.Count > 0)
				{
					// PopAsync is not awaited, so exceptions it raises later are not caught by
					// this try.
					PopupNavigation.Instance.PopAsync();
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CloseApplicationPopup ClosePopup " + ex.Message);
			}
		}

		/// <summary>
		/// DisableButton
		/// To Disable Button Of CloseApplicationPopup
		/// </summary>
		/// <param name="IsDisable"></param>
		public void DisableButton(bool IsDisable)
		{
			try
			{
				if (IsDisable)
				{
					ImgYes.IsEnabled = false;
				}
				else
				{
					ImgYes.IsEnabled = true;
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CloseApplicationPopup DisableButton " + ex.Message);
			}
		}

		/// <summary>
		/// OnBackButtonPressed
		/// For disable back button
		/// </summary>
		/// <returns></returns>
		protected override bool OnBackButtonPressed()
		{
			// Returning false here leaves the back press to the base page; the description treats
			// the back button as ignored.
			return false;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			IsPageOpen = false;
			// Content is cleared on disappearing, so this instance is not meant to be shown again.
			Content = null;
		}
		#endregion


	}
}
