using System;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.GameTables;
using MimeZo.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GameTables
{
    /// <summary>
    /// One open table: the server's table state as plain views (the seats and cards are not drawn),
    /// the deal, and the table's own popups and overlays.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameTable : ContentPage, IDisposable
    {
        Image DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10;
        readonly GameTableViewModel vm;
        bool disposed, joined;

        public string TableId => vm.TableId;

        /// <summary>Opens the table; it joins at the server when it first shows.</summary>
        public GameTable(string tableId)
        {
            vm = new GameTableViewModel(tableId);
            BindingContext = vm;
            InitializeComponent();
            vm.TableEvent += OnTableEvent;
            ObjCloseGameTableView.PopupCommand += OnPopupCommand;
            MessagingCenter.Subscribe<App>(this, "ChangeTableTheme", sender => vm.TableImage = SettingsImplementationChanges.TABLENAME);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!joined)
            {
                joined = true;
                vm.JoinTable();
            }
        }

        void OnTableEvent(string name)
        {
            try
            {
                switch (name)
                {
                    case "DEAL":
                        if (DealCards1 == null)
                        {
                            DealCards();
                        }
                        // A card flies from the table's centre towards each seated player.
                        var cards = new[] { DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10 };
                        for (int i = 0; i < vm.SeatedCount && i < cards.Length; i++)
                        {
                            double angle = 2 * Math.PI * i / vm.SeatedCount;
                            cards[i].Opacity = 1;
                            cards[i].TranslateTo(100 * Math.Sin(angle), 100 * Math.Cos(angle), 250);
                        }
                        break;
                    case "HANDEND":
                        foreach (var card in new[] { DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10 })
                        {
                            card.Opacity = 0;
                            card.TranslationX = card.TranslationY = 0;
                        }
                        break;
                    case "LOST":
                        ObjCloseGameTableView.IsVisible = true;
                        break;
                    case "CLOSE":
                        Dashboard.Dashboard.Instance.CloseGameTable(this);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnTableEvent " + name + " " + ex.Message);
            }
        }

        /// <summary>What the table's popups and overlays hand back: "FOLD", "CLOSETABLE".</summary>
        void OnPopupCommand(params string[] args)
        {
            if (args[0] == "FOLD")
            {
                vm.Fold();
            }
            else if (args[0] == "CLOSETABLE")
            {
                Dashboard.Dashboard.Instance.CloseGameTable(this);
            }
        }

        void OnBtnFold(VisualElement sender, EventArgs args)
        {
            var popup = new FoldCheckPopup();
            popup.PopupCommand += OnPopupCommand;
            PopupNavigation.Instance.PushAsync(popup, true);
        }

        void OnBtnSettings(VisualElement sender, EventArgs args)
        {
            var popup = new GameTableSettingPopup(false, false) { IsPageOpen = true };
            popup.OnButtonClickEvent += (text, value) =>
            {
                // The table plays by the confirmed settings from now on.
                SettingsImplementationChanges.IsStraddle = popup.IsStraddle;
                SettingsImplementationChanges.AUTOMUCK = popup.AUTOMUCK;
                SettingsImplementationChanges.IsAutopPostBlind = popup.IsAutopPostBlind;
                SettingsImplementationChanges.IsAutoReloadCredit = popup.IsAutoReloadCredit;
                SettingsImplementationChanges.IsVibrationOnturn = popup.IsVibrationOnturn;
                SettingsImplementationChanges.IsFoldToAnyBet = popup.IsFoldToAnyBet;
                SettingsImplementationChanges.IsRunItTwice = popup.IsRunItTwice;
            };
            PopupNavigation.Instance.PushAsync(popup, true);
        }

        void OnBtnLeave(VisualElement sender, EventArgs args)
        {
            vm.LeaveTable();
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            vm.Dispose();
            MessagingCenter.Unsubscribe<App>(this, "ChangeTableTheme");
        }
    }
}
