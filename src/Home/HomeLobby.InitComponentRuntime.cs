/*
 * Loads the HomeLobby page's markup at runtime and binds each named element from it to the page
 * field of the same name.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo;
using MimeZo.UtilityClasses;

namespace MimeZo.Views.Home
{
	public partial class HomeLobby : ContentPage, IDisposable
	{
		/// <summary>
		/// Populates every element field, so the page's other code can use those fields only after
		/// this method has run.
		/// </summary>
		private void __InitComponentRuntime()
		{
			// The markup must be parsed into the page first, because the named elements only exist
			// in the page's name scope after this load.
			this.LoadFromXaml(typeof(HomeLobby));
			// Each string must match a name given in the markup for the lookup to find its
			// element.
			lblVIPPoints = this.FindByName<Label>("lblVIPPoints");
			lblVIPLevel = this.FindByName<Label>("lblVIPLevel");
			lblJackpot = this.FindByName<Label>("lblJackpot");
			lblPlayerCount = this.FindByName<Label>("lblPlayerCount");
			lblTableCount = this.FindByName<Label>("lblTableCount");
			lblUsername = this.FindByName<Label>("lblUsername");
			IconShowCashier = this.FindByName<Image>("IconShowCashier");
			IconNotification = this.FindByName<Image>("IconNotification");
			CV_AdvertiseBanner = this.FindByName<WebView>("CV_AdvertiseBanner");
			mainGrid2 = this.FindByName<Grid>("mainGrid2");
			ImgNoDataFound = this.FindByName<Image>("ImgNoDataFound");
			TourImg = this.FindByName<Image>("TourImg");
			TourImg1 = this.FindByName<Image>("TourImg1");
			lblTournaments = this.FindByName<Label>("lblTournaments");
			img_tourry_expand_collaps = this.FindByName<Image>("img_tourry_expand_collaps");
			PageLoderParent = this.FindByName<AbsoluteLayout>("PageLoderParent");
			ActPageLoder = this.FindByName<ActivityIndicator>("ActPageLoder");
			Tournaments_List = this.FindByName<ListView>("Tournaments_List");
			FrameTourn = this.FindByName<BoxView>("FrameTourn");
			// The app's own menu views are looked up in the same way as the built-in controls.
			MenuOption = this.FindByName<MimeZo.Views.Menu.MenuOption>("MenuOption");
			IPhoneMenuOption = this.FindByName<MimeZo.Views.IPhone.IPhoneMenuOption>("IPhoneMenuOption");
			LoginPageLoder = this.FindByName<ActivityIndicator>("LoginPageLoder");
		}
	}
}
