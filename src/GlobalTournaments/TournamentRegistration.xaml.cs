/*
 * Shows a popup where the player picks how to pay for a tournament entry: cash, tourney chips, VIP
 * points or a ticket. It then sends a tab-separated REGISTERPLAYER command through the shared
 * socket client. OnAppearing copies the caller-assigned tournamentInfo into the bound view model,
 * starts the asynchronous status and ticket fetches, and enables the affordable options through
 * SetRegistrationList. Each option is a pair of overlaid buttons, and the pair reads as selected
 * when Btn1 has opacity 0 and Btn2 has opacity 1. SetTab writes that state and
 * CheckRegistrationType reads it back into a type code before OnOK builds the command. Close,
 * cancel, deposit, back and a successful OK all raise TournyRegisterCommand.
 */
using Newtonsoft.Json;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Tournament;
using MimeZo.Views.Cashier;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentRegistration : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Bound view model. It holds the ticket list, the registration status and the note and
        /// ticket text shown in the popup.
        /// </summary>
        TournamentViewModel tvm;
        /// <summary>
        /// Must be assigned by the caller before the popup appears. OnAppearing dereferences it at
        /// once, and a null value ends in the logged catch with nothing filled in.
        /// </summary>
        public TournamentInfo tournamentInfo;
        /// <summary>
        /// Payment code chosen in the popup: "R" cash, "TC" tourney chips, "VP" VIP points, "TK"
        /// ticket. It stays null until SetTab or CheckRegistrationType assigns it.
        /// </summary>
        string TournamentType;
        /// <summary>
        /// This class only clears this flag, in OnDisappearing.
        /// </summary>
        public bool IsPageOpen;
        /// <summary>
        /// Becomes true once GetTourTicketList loads a ticket number. Nothing here resets it, so it
        /// carries over if the same instance appears again.
        /// </summary>
        bool IsTicketExists;

        /// <summary>
        /// Raised on every path that leaves the popup, so the caller can react without knowing how
        /// the popup was closed.
        /// </summary>
        public event RegisterCommandDelegate TournyRegisterCommand;

        /// <summary>
        /// Expects tournamentInfo to be set afterwards, before the page is shown.
        /// </summary>
        public TournamentRegistration()
        {
            tvm = new TournamentViewModel(0);
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against tvm from the first layout.
            BindingContext = tvm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                tvm.GenericTicket = tournamentInfo.GenericTicket;
                tvm.SpecificTicket = tournamentInfo.SpecificTicket;
                // A non-numeric Tournamentid throws FormatException here, and the catch then skips
                // every remaining setup step.
                tvm.TourID =Convert.ToInt32(tournamentInfo.Tournamentid);
                tvm.BuyIn = tournamentInfo.BuyIn;
                tvm.TourneyChips = tournamentInfo.TourneyChips;
                tvm.VipPoints = tournamentInfo.VipPoints;
                tvm.IsFreeRoll = tournamentInfo.IsFreeRoll;
                // Clears the note left from a previous showing before the option logic writes a
                // new one.
                tvm.RegisterTicketNote = "";
                // This call is async void and is not awaited. SetRegistrationList and the ticket
                // fetch run before playerRegStatus arrives, and OnOK reads that status later.
                GetTourRegStatus(tvm.TourID);
                // Runs before GetTourTicketList finishes. On a first showing IsTicketExists is
                // still false, so this step writes "No Ticket Found" and the ticket fetch
                // overwrites it afterwards if tickets arrive.
                SetRegistrationList();
                // Only tournaments flagged "Y" query the ticket list. Any other value leaves the
                // placeholder name shown.
                if (tournamentInfo.AcceptTicket == "Y")
                {
                    GetTourTicketList();
                }
                else
                {
                    tvm.TicketName = "No Ticket Found";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnAppearing " + ex.Message);
            }
        }

        /// <summary>
        /// Async void wrapper, so failures of the awaited status request are logged here because
        /// the caller cannot observe them.
        /// </summary>
        public async void GetTourRegStatus(long TourID)
        {
            try
            {
                await tvm.GetTournamentRegStatus(TourID);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " GetTourRegStatus " + ex.Message);
            }
        }

        public async void GetTourTicketList()
        {
            try
            {
                // The result replaces tvm.tourTickets even when it is null. OnTapSelectTicket
                // checks that field before opening the picker.
                tvm.tourTickets = await tvm.TourTicketList();

                if (tvm.tourTickets != null)
                {
                    // The picker shows only each ticket's TicketNo string. OnOK later sends the
                    // part of the chosen string before the first '|'.
                    var TourTickets = tvm.tourTickets.Select(x => x.TicketNo).ToList();

                    if (TourTickets.Count > 0)
                    {
                        TicketPicker.ItemsSource = TourTickets;
                        // The first ticket is preselected and the Tickets option becomes the
                        // active tab, so OK can register with it without opening the picker.
                        tvm.TicketName = TourTickets[0];
                        if (tvm.TicketName != null)
                        {
                            IsTicketExists = true;
                            SetTab("TICKETS");
                        }
                    }
                }
                // Also reached when the list is null or empty. It covers the case where the fetch
                // returned nothing usable.
                if (IsTicketExists == false)
                {
                    tvm.TicketName = "No Ticket Found";
                    tvm.RegisterTicketNote = "You don't have any ticket for this tournament.";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " GetTourTicketList " + ex.Message);
            }
        }

        /// <summary>
        /// Enables and highlights the payment options the player can afford and sets the prompt
        /// text. It depends on tournamentInfo and the balances on App.objMainUserViewModel.
        /// </summary>
        private void SetRegistrationList()
        {
            try
            {
                // The FREEROLL branch assigns the same value back, so only non-freeroll buy-ins
                // are parsed for a total.
                if (tournamentInfo.BuyIn == "FREEROLL")
                {
                    tournamentInfo.BuyIn = "FREEROLL";
                }
                else
                {
                    // The buy-in is expected as two integers joined by '-'. For example, "100-10"
                    // gives TourFeeTotal 110. A value without '-' throws IndexOutOfRangeException,
                    // the catch logs it, and no option gets enabled.
                    tvm.TourFeeTotal = Convert.ToInt32(tournamentInfo.BuyIn.Split('-')[0]) + Convert.ToInt32(tournamentInfo.BuyIn.Split('-')[1]);
                }

                // In a freeroll each affordable option is enabled and also drawn as selected. If
                // several qualify, several pairs look selected, and CheckRegistrationType resolves
                // them in the order cash, tourney chips, VIP points, tickets.
                if (tvm.IsFreeRoll == "Y")
                {
                    // Tourney chips are offered only when the tournament allows them and the
                    // player holds at least the required amount. For example, holding 50 against a
                    // requirement of 50 qualifies.
                    if (tournamentInfo.IsAllowRegWithTournyChip == true && (App.objMainUserViewModel.PlayerTourneyChips >= tournamentInfo.TourneyChips))
                    {
                        TourneyChipsBtn1.IsEnabled = true;
                        TourneyChipsBtn2.IsEnabled = true;
                        TourneyChipsBtn1.Opacity = 0;
                        TourneyChipsBtn2.Opacity = 1;
                        LblTournyChips.IsEnabled = true;
                        LblTournyChips.TextColor = Color.White;
                    }
                    if (tournamentInfo.IsAllowRegWithVIPPoints == true && (App.objMainUserViewModel.VIPChips >= tournamentInfo.VipPoints))
                    {
                        VIPPointsBtn1.IsEnabled = true;
                        VIPPointsBtn2.IsEnabled = true;
                        VIPPointsBtn1.Opacity = 0;
                        VIPPointsBtn2.Opacity = 1;
                        LblVIPPoints.IsEnabled = true;
                        LblVIPPoints.TextColor = Color.White;
                    }
                    // Accepting tickets also reveals the ticket picker trigger, the ticket name
                    // label and the sort icon.
                    if (tournamentInfo.AcceptTicket == "Y")
                    {
                        UseTicketsBtn1.IsEnabled = true;
                        UseTicketsBtn2.IsEnabled = true;
                        UseTicketsBtn1.Opacity = 0;
                        UseTicketsBtn2.Opacity = 1;
                        LblUseTickets.IsEnabled = true;
                        LblUseTickets.TextColor = Color.White;
                        PicketBtn.IsVisible = true;
                        LblTicketName.IsVisible = true;
                        IconSort.IsVisible = true;

                        // On the first showing this usually reads false, because the ticket fetch
                        // has not returned yet.
                        if (IsTicketExists == false)
                        {
                            tvm.TicketName = "No Ticket Found";
                            tvm.RegisterTicketNote = "You don't have any ticket for this tournament.";
                        }
                        else
                        {
                            tvm.TicketName = "Select Ticket";
                        }
                    }
                    // Cash is drawn unselected in a freeroll and its buttons are never enabled in
                    // this branch.
                    PayCashBtn1.Opacity = 1;
                    PayCashBtn2.Opacity = 0;
                }
                else
                {
                    // In a paid tournament chips and VIP points are only enabled, not highlighted.
                    // Cash is the only option drawn as selected, and only when it is affordable.
                    if (tournamentInfo.IsAllowRegWithTournyChip == true && (App.objMainUserViewModel.PlayerTourneyChips >= tournamentInfo.TourneyChips))
                    {
                        TourneyChipsBtn1.IsEnabled = true;
                        TourneyChipsBtn2.IsEnabled = true;
                        LblTournyChips.IsEnabled = true;
                        LblTournyChips.TextColor = Color.White;
                    }
                    if (tournamentInfo.IsAllowRegWithVIPPoints == true && (App.objMainUserViewModel.VIPChips >= tournamentInfo.VipPoints))
                    {
                        VIPPointsBtn1.IsEnabled = true;
                        VIPPointsBtn2.IsEnabled = true;
                        LblVIPPoints.IsEnabled = true;
                        LblVIPPoints.TextColor = Color.White;
                    }
                    // Compares the cash balance with the parsed fee total. For example, a "100-10"
                    // buy-in needs PlayerChip of at least 110.
                    if (App.objMainUserViewModel.PlayerChip >= tvm.TourFeeTotal)
                    {
                        PayCashBtn1.IsEnabled = true;
                        PayCashBtn2.IsEnabled = true;
                        LblPayCash.IsEnabled = true;
                        PayCashBtn1.Opacity = 0;
                        PayCashBtn2.Opacity = 1;
                        LblPayCash.TextColor = Color.White;
                        tvm.RegisterTicketNote = "Do you wish to pay " + tournamentInfo.BuyIn + " for this event?";
                    }
                    else
                    {
                        tvm.RegisterTicketNote = "Not enough balance to register.";
                    }
                    // When tickets are accepted, the ticket note written here replaces the cash
                    // prompt set just above.
                    if (tournamentInfo.AcceptTicket == "Y")
                    {
                        UseTicketsBtn1.IsEnabled = true;
                        UseTicketsBtn2.IsEnabled = true;
                        LblUseTickets.IsEnabled = true;
                        LblUseTickets.TextColor = Color.White;
                        PicketBtn.IsVisible = true;
                        LblTicketName.IsVisible = true;
                        IconSort.IsVisible = true;

                        if (IsTicketExists == false)
                        {
                            tvm.TicketName = "No Ticket Found";
                            tvm.RegisterTicketNote = "You don't have any ticket for this tournament.";
                        }
                        else
                        {
                            tvm.TicketName = "Select Ticket";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " SetRegistrationList " + ex.Message);
            }
        }

        //Button PayCash event
        public void OnPayCash(object sender, EventArgs args)
        {
            try
            {
                SetTab("CASH");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnPayCash " + ex.Message);
            }
        }

        //Button Use TournyChips event
        public void OnPayTourneyChips(object sender, EventArgs args)
        {
            try
            {
                SetTab("TOURNEYCHIPS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnPayTourneyChips " + ex.Message);
            }
        }

        //Button Use VIPpoints event
        public void OnPayVIPPoints(object sender, EventArgs args)
        {
            try
            {
                SetTab("VIPPOINTS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnPayVIPPoints " + ex.Message);
            }
        }

        //Button Use Tickets event
        public void OnUseTickets(object sender, EventArgs args)
        {
            try
            {
                SetTab("TICKETS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnUseTickets " + ex.Message);
            }
        }

        //Button Select Picket event
        public void OnTapSelectTicket(object sender, EventArgs args)
        {
            try
            {
                // The picker opens only after a ticket fetch has stored a list, even an empty one.
                if (tvm.tourTickets != null)
                {
                    TicketPicker.Focus();
                    TicketPicker.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnTapSelectTicket " + ex.Message);
            }
        }

        /// <summary>
        /// Each case marks exactly one option pair as selected, clears the other three, and sets
        /// the matching TournamentType code and prompt. An unrecognised string changes nothing.
        /// </summary>
        private void SetTab(string RegisterOn)
        {
            try
            {
                switch (RegisterOn)
                {
                    case "CASH":
                        PayCashBtn1.Opacity = 0;
                        PayCashBtn2.Opacity = 1;
                        TourneyChipsBtn1.Opacity = 1;
                        TourneyChipsBtn2.Opacity = 0;
                        VIPPointsBtn1.Opacity = 1;
                        VIPPointsBtn2.Opacity = 0;
                        UseTicketsBtn1.Opacity = 1;
                        UseTicketsBtn2.Opacity = 0;
                        TournamentType = "R";
                        tvm.RegisterTicketNote = "Do you wish to pay " + tournamentInfo.BuyIn + " for this event?";
                        break;
                    case "TOURNEYCHIPS":
                        PayCashBtn1.Opacity = 1;
                        PayCashBtn2.Opacity = 0;
                        TourneyChipsBtn1.Opacity = 0;
                        TourneyChipsBtn2.Opacity = 1;
                        VIPPointsBtn1.Opacity = 1;
                        VIPPointsBtn2.Opacity = 0;
                        UseTicketsBtn1.Opacity = 1;
                        UseTicketsBtn2.Opacity = 0;
                        TournamentType = "TC";
                        tvm.RegisterTicketNote = "Do you wish to pay by Tournament chips " + tournamentInfo.TourneyChips.ToString() + " for this event?";
                        break;
                    case "VIPPOINTS":
                        PayCashBtn1.Opacity = 1;
                        PayCashBtn2.Opacity = 0;
                        TourneyChipsBtn1.Opacity = 1;
                        TourneyChipsBtn2.Opacity = 0;
                        VIPPointsBtn1.Opacity = 0;
                        VIPPointsBtn2.Opacity = 1;
                        UseTicketsBtn1.Opacity = 1;
                        UseTicketsBtn2.Opacity = 0;
                        TournamentType = "VP";
                        tvm.RegisterTicketNote = "Do you wish to pay by VIP Points " + tournamentInfo.VipPoints.ToString() + " for this event?";
                        break;
                    case "TICKETS":
                        PayCashBtn1.Opacity = 1;
                        PayCashBtn2.Opacity = 0;
                        TourneyChipsBtn1.Opacity = 1;
                        TourneyChipsBtn2.Opacity = 0;
                        VIPPointsBtn1.Opacity = 1;
                        VIPPointsBtn2.Opacity = 0;
                        UseTicketsBtn1.Opacity = 0;
                        UseTicketsBtn2.Opacity = 1;
                        TournamentType = "TK";
                        // Without a ticket the note is left as it was. It may still show the "No
                        // Ticket Found" text from earlier setup.
                        if (IsTicketExists == true)
                        {
                            tvm.RegisterTicketNote = "Congratulations!!! You already have a ticket for this tournament.";
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " SetTab " + ex.Message);
            }
        }

        /// <summary>
        /// Closes without registering but still notifies the caller first.
        /// </summary>
        private void OnBtnClosePopup(Object sender, EventArgs args)
        {
            TournyRegisterCommand?.Invoke();
            ClosePopup();
        }
        /// <summary>
        /// Rebuilds TournamentType from the visible selection, because SetRegistrationList can
        /// highlight an option without going through SetTab. The first Btn2 at opacity 1 wins, and
        /// if none is selected the previous value stays.
        /// </summary>
        public void CheckRegistrationType()
        {

            if (PayCashBtn2.Opacity == 1)
            {
                TournamentType = "R";
            }
            else if (TourneyChipsBtn2.Opacity == 1)
            {
                TournamentType = "TC";
            }
            else if (VIPPointsBtn2.Opacity == 1)
            {
                TournamentType = "VP";
            }
            else if (UseTicketsBtn2.Opacity == 1)
            {
                TournamentType = "TK";
            }

        }

        /// <summary>
        /// Builds one registration command from the selected payment type and the fetched status,
        /// sends it together with a credit refresh, and closes. When no command can be built it
        /// shows a toast explaining why.
        /// </summary>
        private void OnOK(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                CheckRegistrationType();

                // Registration is attempted only when the status says "Y". Any other value is
                // reported as already registered.
                if (tvm.playerRegStatus.REGALWD == "Y")
                {
                    string RegisterString = string.Empty;
                    if (Convert.ToDouble(tvm.playerRegStatus.MinLimit) == 0 && tvm.WithOutTicket == "true")
                    {
                        //FREEROLLTICKET is default Ticket name for free roll tournament  
                        RegisterString = string.Format("REGISTERPLAYER\t{0}\t{1}\tFREEROLLTICKET\tR\t{2}\tO\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    }
                    else if (Convert.ToDouble(tvm.playerRegStatus.MinLimit) >= 0 && TournamentType == "R" && App.objMainUserViewModel.PlayerChip >= Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                    {
                        // Command fields are the command name, tournament id, email, ticket (empty
                        // here), "R", IP address, payment code ("RM" for cash) and device, ending
                        // in a newline.
                        RegisterString = string.Format("REGISTERPLAYER\t{0}\t{1}\t\tR\t{2}\tRM\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    }
                    else if (TournamentType == "TC" && App.objMainUserViewModel.PlayerTourneyChips >= Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                    {
                        RegisterString = string.Format("REGISTERPLAYER\t{0}\t{1}\t\tR\t{2}\tTC\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    }
                    else if (TournamentType == "VP" && App.objMainUserViewModel.VIPChips >= Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                    {
                        RegisterString = string.Format("REGISTERPLAYER\t{0}\t{1}\t\tR\t{2}\tVP\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    }
                    else if (TournamentType == "TK" && (tvm.TicketName != "Select Ticket" && tvm.TicketName != "No Ticket Found" && !string.IsNullOrEmpty(tvm.TicketName)))
                    {
                        // Keeps only the text before the first '|', trimmed. For example, a picker
                        // entry "X1 | desc" sends "X1".
                        string TourTicket = tvm.TicketName.Split('|')[0].ToString().Trim();
                        RegisterString = string.Format("REGISTERPLAYER\t{0}\t{1}\t{2}\tR\t{3}\tTK\t{4}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, TourTicket, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    }

                    // An empty string means no branch matched, and the else-if chain below picks
                    // the toast for the failure.
                    if (!string.IsNullOrWhiteSpace(RegisterString))
                    {
                        // If SendCommand is null nothing is sent and the popup stays open without
                        // any message.
                        if (App.objMainUserViewModel.objAsyncSocketClient.SendCommand != null)
                        {
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(RegisterString);
                            // Requests credit info right after registering, so the balances held
                            // on the main view model can be refreshed.
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                            TournyRegisterCommand?.Invoke();
                            ClosePopup();
                        }
                    }
                    else if (TournamentType == "TK" && (string.IsNullOrEmpty(tvm.TicketName) || tvm.TicketName == "Select Ticket" || tvm.TicketName == "No Ticket Found"))
                    {
                        // Shown when the Tickets option is active but the name is still a
                        // placeholder or empty.
                        CustomToast.ShortMessage("You don't have any ticket for this tournament");
                    }
                    else if (TournamentType == "TC" && App.objMainUserViewModel.PlayerTourneyChips < Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                    {
                        CustomToast.ShortMessage("Not enough tourney chips to register");
                    }
                    else if (TournamentType == "VP" && App.objMainUserViewModel.VIPChips < Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                    {
                        CustomToast.ShortMessage("Not enough VIP points to register");
                    }
                    else
                    {
                        // Catches cash shortfalls and any case with no selected option.
                        CustomToast.ShortMessage("Not Enough Balance to register");
                    }
                }
                else
                {
                    CustomToast.ShortMessage("You are already Registered for this tournament");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnOK " + ex.Message);
            }
        }

        /// <summary>
        /// Cancel behaves like close: it notifies the caller and pops the popup.
        /// </summary>
        private void OnBtnCancel(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                TournyRegisterCommand?.Invoke();
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnCancel " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the cashier on its deposit screen and closes this popup. The push is queued on the
        /// main thread, so ClosePopup and the event run before the cashier page appears.
        /// </summary>
        private void OnBtnDepositClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // Skips the push when a CashierHomePage is already the top modal page,
                        // which avoids stacking duplicate cashier pages on repeated taps.
                        if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(CashierHomePage))
                        {
                            // Set before the push so the cashier page is created with its back
                            // button shown.
                            App.objMainUserViewModel.isBackBtnVisible = true;
                            Navigation.PushModalAsync(new CashierHomePage("DEPOSIT"));
                        }
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error " + this.GetType().Name + " OnDeposit " + ex.Message);
                    }
                }
               );

                ClosePopup();
                TournyRegisterCommand?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " OnDeposit " + ex.Message);
            }
        }

        /// <summary>
        /// A SelectedIndex of -1 (cleared selection) is ignored. A real choice replaces the ticket
        /// name used by OnOK and hides the picker again.
        /// </summary>
        private void TicketPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (TicketPicker.SelectedIndex >= 0)
                {
                    tvm.TicketName = TicketPicker.Items[TicketPicker.SelectedIndex];
                    TicketPicker.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + this.GetType().Name + " TicketPicker_SelectedIndexChanged " + ex.Message);
            }

        }

        /// <summary>
        /// Pops whichever popup is on top of the popup stack, and does nothing when the stack is
        /// empty. Callers do not wait for it because it is async void.
        /// </summary>
        public async void ClosePopup()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }

        /// <summary>
        /// Notifies the caller, then returns false so the base back-button handling still runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            TournyRegisterCommand?.Invoke();
            return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the flag here covers every way the popup can disappear, including closes
            // started outside this class.
            IsPageOpen = false;

        }
    }
}
