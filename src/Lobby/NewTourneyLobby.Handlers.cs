using System;
using MimeZo.Models;
using MimeZo.NativeControls;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Lobby;
using MimeZo.Views.GlobalTournaments;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;

namespace MimeZo.Views.Lobby
{
    /// <summary>The tournament lobby: tabs by game type, a list and a grid (a rotate switches them), the filter, and a
    /// row opens the tournament's details.</summary>
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        /// <summary>The lobby on screen, refreshed by DownLoadHack every 30 seconds.</summary>
        public static NewTourneyLobby ContentPageLobby;
        Grid MainGrid;
        Image BtnAllGames, BtnAllGames_Over, BtnTexas, BtnTexas_Over, BtnOmaha, BtnOmaha_Over, BtnFilter, ImgNoDataFound, IconSwipeDownGesture;
        ListView TourneyList1;
        FlowListView TourneyList2;
        ActivityIndicator ActPageLoder;
        BoxView FrameTourn;
        Menu.TourneyFilters TourneyFilterOption;
        Menu.MenuOption MenuOption;
        IPhone.IPhoneMenuOption IPhoneMenuOption;
        NativeLabel lblGeastureLable;

        /// <summary>
        /// Throws InvalidCastException if BindingContext is anything but a TourneyViewModel.
        /// </summary>
        TourneyViewModel vm => (TourneyViewModel)BindingContext;

        /// <summary>A list row: the page's LoadTourneyRow.</summary>
        class TourneyListCellTemplateLoader
        {
            internal object[] parentValues;
            internal NewTourneyLobby root;
            internal object LoadDataTemplate() => root.LoadTourneyRow();
        }

        void SetTab(string GameType, Image selected)
        {
            foreach (var tab in new[] { (BtnAllGames, BtnAllGames_Over), (BtnTexas, BtnTexas_Over), (BtnOmaha, BtnOmaha_Over) })
            {
                // Each tab is two stacked images, and both route their taps to the same handler.
                // Only the selected tab's _Over image is opaque, and the plain image always gets
                // the complementary opacity.
                tab.Item2.Opacity = tab.Item2 == selected ? 1 : 0;
                tab.Item1.Opacity = 1 - tab.Item2.Opacity;
            }
            // OnImageBGTap re-reads this value when the filter closes, so the filter is applied to
            // the current tab.
            AnimationCLS.Tourneystatus = GameType;
            vm.RePopulateTourney(GameType);
        }

        void OnAllTab_Tapped(object sender, EventArgs e) => SetTab("ALL", BtnAllGames_Over);

        void OnBtnTexasTab_Tapped(object sender, EventArgs e) => SetTab("TEXAS", BtnTexas_Over);

        void OnBtnOmahaTab_Tapped(object sender, EventArgs e) => SetTab("OMAHA", BtnOmaha_Over);

        /// <summary>Opens the filter; closing it applies the filter.</summary>
        void OnBtnTourneyFilter_Tapped(object sender, EventArgs e)
        {
            // A second tap on the filter button closes it, which also applies the filter.
            if (TourneyFilterOption.IsVisible)
            {
                OnImageBGTap(sender, e);
                return;
            }
            BtnFilter.Source = "GameLobbyBtnFilterOn";
            TourneyFilterOption.IsVisible = FrameTourn.IsVisible = true;
        }

        /// <summary>A tap on the background closes the menus and the filter, and applies the filter.</summary>
        void OnImageBGTap(object sender, EventArgs e)
        {
            MenuOption_OnMenuClicked(false);
            if (TourneyFilterOption.IsVisible)
            {
                BtnFilter.Source = "GameLobbyBtnFilterOff";
                TourneyFilterOption.IsVisible = FrameTourn.IsVisible = false;
                vm.RePopulateTourney(AnimationCLS.Tourneystatus);
            }
        }

        void ItemClicked_Reset(object sender, EventArgs e) => OnImageBGTap(sender, e);

        void MenuOption_OnMenuClicked(bool IsClick)
        {
            // At most one menu shows, picked by IsPlayMoneyUser. Passing false hides both menus
            // and the dimming overlay.
            MenuOption.IsVisible = IsClick && !ModCommon.IsPlayMoneyUser;
            IPhoneMenuOption.IsVisible = IsClick && ModCommon.IsPlayMoneyUser;
            FrameTourn.IsVisible = IsClick;
        }

        /// <summary>A rotate switches between the grid and the list.</summary>
        void Cell_Rotated(object sender, MR.Gestures.RotateEventArgs e)
        {
            // Order matters: the list takes the grid's old state, then the grid takes the
            // opposite. Exactly one stays shown, e.g. grid on and list off becomes list on and
            // grid off.
            TourneyList1.IsVisible = TourneyList2.IsVisible;
            TourneyList2.IsVisible = !TourneyList1.IsVisible;
            vm.IsVisibleGestureAnimation = false;
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A details page already on top of the modal stack blocks a second push, so
                // repeated taps don't stack duplicates.
                if (e.Item is TourneyClass item && (Navigation.ModalStack.Count == 0 || !(Navigation.ModalStack[Navigation.ModalStack.Count - 1] is TournamentGameDetails)))
                {
                    Navigation.PushModalAsync(new TournamentGameDetails(item.TourID, true, item.Password));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-Handle_ItemTapped " + ex.Message);
            }
        }

        public void Dispose()
        {
            Interop.DownLoadHack.downloadCancel();
        }
    }
}
