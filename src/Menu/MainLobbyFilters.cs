/*
 * Shows the cash lobby's filter overlay over the static LobbyFilters state. Each time the overlay
 * becomes visible, it copies the applied HideFullTables and HideEmptyTables values into both the
 * check boxes and the ticked values, and shows the game name. Ticking a box changes only its
 * ticked value. Reset unticks both boxes, calls LobbyFilters.ApplyFilters and then raises
 * ItemClicked_Reset.
 */
using System;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using MimeZo.Views.GameTables.SubViews;
using Xamarin.Forms;

namespace MimeZo.Views.Menu
{
    /// <summary>
    /// The cash-game lobby's filter overlay: the choices are ticked here and come in force when the
    /// lobby closes the overlay; Reset clears them and raises ItemClicked_Reset.
    /// </summary>
    public class MainLobbyFilters : ContentView
    {
        public event EventHandler ItemClicked_Reset;

        readonly Label lblFilterGame = new Label { TextColor = Color.White, FontSize = 16 };
        readonly CSTCheckBox chkHideFull = new CSTCheckBox { CheckID = "HideFull", CheckText = "Hide full tables" };
        readonly CSTCheckBox chkHideEmpty = new CSTCheckBox { CheckID = "HideEmpty", CheckText = "Hide empty tables" };

        public MainLobbyFilters()
        {
            chkHideFull.OnCheckedChanged += (id, on) => LobbyFilters.HideFullTicked = on;
            chkHideEmpty.OnCheckedChanged += (id, on) => LobbyFilters.HideEmptyTicked = on;
            var btnReset = new SubmitImage { RegularSource = "BtnBlank", LabelText = "Reset", WidthRequest = 120, HeightRequest = 40 };
            btnReset.Completed += OnBtnReset;
            Content = new StackLayout { BackgroundColor = Color.FromHex("#232122"), Padding = 10, Children = { lblFilterGame, chkHideFull, chkHideEmpty, btnReset } };
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Reloading only when the overlay turns visible discards ticks left over from an
            // earlier visit that was closed without applying them.
            if (propertyName == nameof(IsVisible) && IsVisible)
            {
                lblFilterGame.Text = LobbyFilters.GameName;
                // The chained assignment sets the ticked value to the applied one, then the box to
                // that same value.
                chkHideFull.IsChecked = LobbyFilters.HideFullTicked = LobbyFilters.HideFullTables;
                chkHideEmpty.IsChecked = LobbyFilters.HideEmptyTicked = LobbyFilters.HideEmptyTables;
            }
        }

        void OnBtnReset(VisualElement sender, EventArgs args)
        {
            try
            {
                // Both boxes are unticked before ApplyFilters runs, and listeners hear of the
                // reset only after it.
                chkHideFull.IsChecked = chkHideEmpty.IsChecked = false;
                LobbyFilters.ApplyFilters();
                ItemClicked_Reset?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // On an exception, ItemClicked_Reset is not raised.
                ModCommon.TraceLog("Error MainLobbyFilters OnBtnReset " + ex.Message);
            }
        }
    }
}
