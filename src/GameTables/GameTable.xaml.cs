/*
 * Drives one table page from its GameTableViewModel: the view model raises TableEvent for the
 * table's state changes and TableMessage for the server's tab-split fields, and these handlers
 * turn them into seat labels, the deal animation and overlays. Commands from the overlays and
 * popups all funnel into OnPopupCommand, which either calls the view model or sends a
 * tab-separated line ending in a newline through vm.Send. Joining happens once, on the first
 * OnAppearing, and Dispose releases the view model and the MessagingCenter subscriptions when the
 * dashboard closes the table.
 */
using System;
using System.Linq;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.GameTables;
using MimeZo.Views.CocossharpGameTable.POPUPPAGES;
using MimeZo.Views.GameTables.SubViews;
using Newtonsoft.Json;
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
        /// <summary>
        /// These stay null until the first DEAL makes DealCards() create them.
        /// </summary>
        Image DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10;
        readonly GameTableViewModel vm;
        /// <summary>
        /// joined keeps JoinTable to one call although OnAppearing runs each time the tab is shown
        /// again; disposed makes a second Dispose return at once.
        /// </summary>
        bool disposed, joined;

        public string TableId => vm.TableId;
        /// <summary>The tournament, at a tournament's table.</summary>
        public string TourneyId;

        /// <summary>Opens the table; it joins at the server when it first shows.</summary>
        public GameTable(string tableId)
        {
            vm = new GameTableViewModel(tableId);
            BindingContext = vm;
            InitializeComponent();
            vm.TableEvent += OnTableEvent;
            vm.TableMessage += OnTableMessage;
            ObjCloseGameTableView.PopupCommand += OnPopupCommand;
            ObjTourneyAddOnRebuyView.PopupCommand += OnPopupCommand;
            ObjTourneyDealDetailsView.PopupCommand += OnPopupCommand;
            // Broadcast to every open table: args[0] is the 1-based seat number and args[1] the
            // colour, and SetSeatColor ignores seats this table lacks.
            MessagingCenter.Subscribe<App, string[]>(this, "SetPlayerNoteColor", (sender, args) => SetSeatColor(Convert.ToInt32(args[0]), args[1]));
            // A theme change reads the current table and card-back names from the shared settings
            // into the view model.
            MessagingCenter.Subscribe<App>(this, "ChangeTableTheme", sender => { vm.TableImage = SettingsImplementationChanges.TABLENAME; vm.TableDealCard = SettingsImplementationChanges.BACKCARDNAME; });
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
                    case "JOINED":
                        // A seat per player: the name, in the colour of the player's note.
                        SeatList.Children.Clear();
                        // vm.Facts[5] holds the players' names separated by commas, trimmed here,
                        // so "p, q" gives two seats. Each seat is coloured by its 1-based place,
                        // which is the child count right after it is added; a player with no note
                        // gets an empty colour, that is, transparent.
                        foreach (string player in vm.Facts[5].Split(',').Select(p => p.Trim()))
                        {
                            var seat = new Label { Text = player, TextColor = Color.White };
                            var tap = new TapGestureRecognizer();
                            tap.Tapped += OnSeatTapped;
                            seat.GestureRecognizers.Add(tap);
                            SeatList.Children.Add(seat);
                            SetSeatColor(SeatList.Children.Count, SettingsImplementationChanges.ObjPlayerNote.TryGetValue(player, out var note) ? note.PlayerColorCode : "");
                        }
                        break;
                    case "DEAL":
                        if (DealCards1 == null)
                        {
                            DealCards();
                        }
                        // A card flies from the table's centre towards each seated player.
                        var cards = new[] { DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10 };
                        // At most ten cards fly, one per seated player; seats past the tenth get
                        // none.
                        for (int i = 0; i < vm.SeatedCount && i < cards.Length; i++)
                        {
                            // The cards spread evenly round a circle of radius 100: with four
                            // seated, card 0 goes to (0, 100), straight down, card 1 to (100, 0),
                            // card 2 to (0, -100) and card 3 to (-100, 0), each over 250 ms and
                            // not awaited, so all move at once.
                            double angle = 2 * Math.PI * i / vm.SeatedCount;
                            cards[i].Opacity = 1;
                            cards[i].TranslateTo(100 * Math.Sin(angle), 100 * Math.Cos(angle), 250);
                        }
                        break;
                    case "HANDEND":
                        foreach (var card in new[] { DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10 })
                        {
                            // Hiding the cards and zeroing their offsets sends them back to the
                            // centre for the next deal; a HANDEND before any DEAL meets null
                            // images, and the catch logs it.
                            card.Opacity = 0;
                            card.TranslationX = card.TranslationY = 0;
                        }
                        break;
                    case "LOST":
                        ObjCloseGameTableView.IsVisible = true;
                        break;
                    case "CLOSE":
                        // The dashboard removes the tab and calls Dispose.
                        Dashboard.Dashboard.Instance.CloseGameTable(this);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnTableEvent " + name + " " + ex.Message);
            }
        }

        /// <summary>The server's offers and notices to this table; an emoji from a player not muted, unless emoticons are off.</summary>
        void OnTableMessage(string[] f)
        {
            try
            {
                // f[0] names the message; the other fields sit at fixed places for each kind, and
                // a too-short array throws into the catch.
                switch (f[0])
                {
                    case "REBUYADDON":
                        ObjTourneyAddOnRebuyView.IsVisible = true;
                        ObjTourneyAddOnRebuyView.LoadTourneyAddonRebuyInfo(JsonConvert.DeserializeObject<TournamentRebuyAddOnData>(f[2]));
                        break;
                    case "ICMDEAL":
                        ObjTourneyDealDetailsView.IsVisible = true;
                        ObjTourneyDealDetailsView.ReadyToDeal = f[5];
                        ObjTourneyDealDetailsView.LoadTourneyDealInfo(f[2], Convert.ToInt32(f[3]), Convert.ToInt32(f[4]));
                        break;
                    case "TOURNEYWINNER":
                        ObjTournamentWinnerView.IsVisible = true;
                        ObjTournamentWinnerView.AddMessage(f[2], Convert.ToDouble(f[3]), f[4]);
                        break;
                    case "EMOJI":
                        // The status reads "f[4] to f[2]: f[3]"; nothing shows when emoticons are
                        // off or the player in f[4] has a note that mutes them.
                        if (!SettingsImplementationChanges.DisableEmoticons && !(SettingsImplementationChanges.ObjPlayerNote.TryGetValue(f[4], out var note) && note.IsMutePlayer))
                            vm.Status = f[4] + " to " + f[2] + ": " + f[3];
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnTableMessage " + f[0] + " " + ex.Message);
            }
        }

        void SetSeatColor(int seatNo, string color)
        {
            // seatNo counts from 1; numbers outside the list are ignored, and an empty colour
            // clears the seat to transparent.
            if (seatNo >= 1 && seatNo <= SeatList.Children.Count)
                SeatList.Children[seatNo - 1].BackgroundColor = string.IsNullOrEmpty(color) ? Color.Transparent : Color.FromHex(color);
        }

        /// <summary>What the table's popups and overlays hand back: "FOLD", "CLOSETABLE", an emoji, the answers to
        /// the tournament's offers, "DEPOSIT".</summary>
        void OnPopupCommand(params string[] args)
        {
            // Four commands are handled here; any other is sent as its name and the table id, so X
            // goes out as "X\t" plus the table id plus "\n".
            if (args[0] == "FOLD")
            {
                vm.Fold();
            }
            else if (args[0] == "CLOSETABLE")
            {
                Dashboard.Dashboard.Instance.CloseGameTable(this);
            }
            else if (args[0] == "EMOJI")
            {
                // args[1] and args[2] are passed on as the popup gave them.
                vm.Send("EMOJI\t" + TableId + "\t" + args[1] + "\t" + args[2] + "\n");
            }
            else if (args[0] == "DEPOSIT")
            {
                Navigation.PushModalAsync(new Cashier.CashierHomePage("DEPOSIT"));
            }
            else
            {
                vm.Send(args[0] + "\t" + TableId + "\n");
            }
        }

        void OnBtnFold(VisualElement sender, EventArgs args)
        {
            // A new popup for each tap; its FOLD comes back through OnPopupCommand.
            var popup = new FoldCheckPopup();
            popup.PopupCommand += OnPopupCommand;
            PopupNavigation.Instance.PushAsync(popup, true);
        }

        void OnBtnHandHistory(VisualElement sender, EventArgs args)
        {
            new GameTablePopupViewModel { TableGameId = vm.Facts[6], TableGameType = ModCommon.IsPlayMoneyUser ? "2" : "1", TableBetType = vm.Facts[9] };
            // IsTourney is true at a tournament's table, where TourneyId is set.
            PopupNavigation.Instance.PushAsync(new PlayerHandHistory { IsTourney = TourneyId != null }, true);
        }

        void OnBtnTableInfo(VisualElement sender, EventArgs args)
        {
            string[] f = vm.Facts;
            if (TourneyId != null)
            {
                // A tournament table shows the tournament's info with the rank from f[12] instead
                // of the table info.
                PopupNavigation.Instance.PushAsync(new TourneyInfo { TourneyId = TourneyId, MyRank = f[12] }, true);
                return;
            }
            // Otherwise the table info binds to an anonymous object built from Facts; the limit
            // code NL or PL is spelled out and any other is shown as is, and the game name comes
            // from the game type whose id matches f[6].
            PopupNavigation.Instance.PushAsync(new GameTableInfoPopup
            {
                BindingContext = new
                {
                    tableid = TableId, TableName = f[3], Min_Limit = Convert.ToDouble(f[7]), Max_Limit = Convert.ToDouble(f[8]), Rake = f[10], RakeCap = Convert.ToDouble(f[11]),
                    ShowGameLimit = f[9] == "NL" ? "No Limit" : f[9] == "PL" ? "Pot Limit" : f[9],
                    ShowGameType = Menu.GameTypeList.GameTypes.FirstOrDefault(g => g.GameId.ToString() == f[6]).Name,
                }
            }, true);
        }

        void OnSeatTapped(object sender, EventArgs args)
        {
            var seat = (Label)sender;
            // The seat number is the label's place in the list plus one; the label's text serves
            // as name and id alike.
            var popup = new ShowOtherProfileData { objEmoji = seat.Text, PlayerName = seat.Text, PlayerID = seat.Text, SeatNo = (SeatList.Children.IndexOf(seat) + 1).ToString(), ProfileURL = "" };
            popup.PopupCommand += OnPopupCommand;
            PopupNavigation.Instance.PushAsync(popup, true);
        }

        void OnBtnSettings(VisualElement sender, EventArgs args)
        {
            var popup = new GameTableSettingPopup(false, TourneyId != null) { IsPageOpen = true };
            // The settings are static and shared, so values confirmed here apply to every open
            // table, not just this one.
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
            // Set first, so a second call returns at once; the unsubscribes stop a closed table
            // from reacting to theme and colour broadcasts.
            disposed = true;
            vm.Dispose();
            MessagingCenter.Unsubscribe<App>(this, "ChangeTableTheme");
            MessagingCenter.Unsubscribe<App, string[]>(this, "SetPlayerNoteColor");
        }
    }
}
