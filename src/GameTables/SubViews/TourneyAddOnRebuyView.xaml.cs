/*
 * Shows a tournament rebuy or add-on prompt with a one-second countdown, and reports the player's
 * choice to whoever subscribes to PopupCommand. LoadTourneyAddonRebuyInfo fills the labels from a
 * TournamentRebuyAddOnData, picks the mode from its HeaderText, sets timeLeft and starts the
 * timer. UpdateTime then counts timeLeft down and closes the view at zero. The button handlers
 * raise a command string and, except for deposit, also close the view. ClosePopup stops the timer
 * and discards it, so the next load builds a new one.
 */
using System;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.Views.CocossharpGameTable.POPUPPAGES;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TouchEffect;

namespace MimeZo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyAddOnRebuyView : ContentView
    {
        /// <summary>
        /// Text of the countdown shown by the view; it defaults to "0" until a load sets it.
        /// </summary>
        public static readonly BindableProperty TimerCountProperty =
       BindableProperty.Create("TimerCount", typeof(string), typeof(TourneyAddOnRebuyView), "0");
        public string TimerCount
        {
            get { return (string)GetValue(TimerCountProperty); }
            set { SetValue(TimerCountProperty, value); }
        }

        public static readonly BindableProperty IsVisibleRebuyProperty =
       BindableProperty.Create("IsVisibleRebuy", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public bool IsVisibleRebuy
        {
            get { return (bool)GetValue(IsVisibleRebuyProperty); }
            set { SetValue(IsVisibleRebuyProperty, value); }
        }

        public static readonly BindableProperty IsVisibleAddOnProperty =
       BindableProperty.Create("IsVisibleAddOn", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public bool IsVisibleAddOn
        {
            get { return (bool)GetValue(IsVisibleAddOnProperty); }
            set { SetValue(IsVisibleAddOnProperty, value); }
        }

        /// <summary>
        /// Each command is sent as a one-element string array: "REBUYBREAK1", "REBUYBREAK2",
        /// "ADDON" or "DEPOSIT". It is raised only when a handler is attached.
        /// </summary>
        public event PopupCommandDelegate PopupCommand;

        public TournamentRebuyAddOnData ObjTourneyRebuyData = new TournamentRebuyAddOnData();
        /// <summary>
        /// Shared by the load, tick and close paths; ClosePopup sets it to null.
        /// </summary>
        System.Timers.Timer _timer = new System.Timers.Timer();
        public TourneyAddOnRebuyView()
        {
            // The view binds to its own bindable properties, so this is set before the XAML is
            // loaded.
            BindingContext = this;
            InitializeComponent();
            IsVisibleRebuy = false;
            IsVisibleAddOn = false;
        }

        public void LoadTourneyAddonRebuyInfo(TournamentRebuyAddOnData rebuyData)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // Both modes and the "* REBUY END" line are hidden first so only the mode
                        // matching HeaderText is shown, and neither is shown for any other header.
                        IsVisibleRebuy = false;
                        IsVisibleAddOn = false;
                        lblDeactivateRebuyMsg.IsVisible = false;
                        ObjTourneyRebuyData = rebuyData;
                        // ClosePopup leaves _timer null, so a load after a close needs a new timer
                        // here.
                        if (_timer == null)
                        {
                            _timer = new System.Timers.Timer();
                        }
                        // Until the first tick, the raw TotalTime is shown with " sec".
                        TimerCount = string.Format("{0} sec", ObjTourneyRebuyData.TotalTime);

                        // Stays zero when HeaderText is neither "Rebuy" nor "Add on".
                        TimeSpan interval = new TimeSpan(0, 0, 0);
                        if (ObjTourneyRebuyData.HeaderText == "Rebuy")
                        {
                            IsVisibleRebuy = true;
                            ImgRebuy1.IsEnabled = true;
                            ImgRebuy2.IsEnabled = true;
                            lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            lblEligibleBalanceValue.Text = ObjTourneyRebuyData.EligibleBalance;
                            lblRebuyCostValue.Text = ObjTourneyRebuyData.RubuyCost;
                            lblChipsToAddValue.Text = ObjTourneyRebuyData.ChipsToAdded;
                            lblTotalRebuyValue.Text = ObjTourneyRebuyData.TotalRebuys;
                            if (ObjTourneyRebuyData.IsDeactivateRebuy)
                            {
                                lblDeactivateRebuyMsg.IsVisible = true;
                                ImgRebuy1.IsEnabled = false;
                                ImgRebuy2.IsEnabled = false;
                            }
                            // If TotalTime cannot be converted to an integer, this throws, the
                            // catch below logs it, and the timer is not started.
                            interval = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));


                        }
                        else if (ObjTourneyRebuyData.HeaderText == "Add on")
                        {
                            IsVisibleAddOn = true;
                            lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            lblMessage.Text = "Do you want to buy add on " + ObjTourneyRebuyData.AddOnChips + " chips for " + ObjTourneyRebuyData.AddOnAmount + "?";
                            interval = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));
                        }

                        // For an interval under one day this gives back the same value: 90 seconds
                        // becomes "00:01:30" and parses to 1 min 30 s. A days part is not carried
                        // through the string.
                        timeLeft = TimeSpan.ParseExact(interval.ToString(@"hh\:mm\:ss"), @"hh\:mm\:ss", System.Globalization.CultureInfo.InvariantCulture);
                        _timer.Interval = 1000;
                        // Removing the handler before adding it keeps one subscription across
                        // repeated loads on the same timer; two would take two seconds off per
                        // tick.
                        _timer.Elapsed -= UpdateTime;
                        _timer.Elapsed += UpdateTime;
                        _timer.Start();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView " + ex.Message.ToString());
                    }
                });
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Remaining countdown; it is only changed inside main-thread callbacks, set by the load
        /// and decremented by UpdateTime.
        /// </summary>
        TimeSpan timeLeft;
        /// <summary>
        /// Runs on every Elapsed event of the one-second timer and removes one second from timeLeft
        /// each time.
        /// </summary>
        private void UpdateTime(object sender, EventArgs e)
        {
            // The timer ticks on a worker thread; the countdown changes the view on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
            try
            {
                // Remove 1 second from the timer's count.
                timeLeft = timeLeft.Subtract(TimeSpan.FromSeconds(1));
                // Display the timer.
                if (ObjTourneyRebuyData.HeaderText == "Rebuy")
                {
                    // Rebuy shows only the seconds part of timeLeft, and add-on shows minutes and
                    // seconds, so 90 seconds left shows as "01:30 sec" for add-on.
                    TimerCount = timeLeft.ToString(@"ss") + " sec";
                }
                else
                {
                    TimerCount = timeLeft.ToString(@"mm\:ss") + " sec";
                }

                // Hours are not checked; with TotalTime 2 the ticks give 1 s and then 0 s, and the
                // view closes on the second tick.
                if (timeLeft.Minutes == 0 && timeLeft.Seconds == 0)
                {
                    ClosePopup();
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error TourneyAddOnRebuyView-UpdateTime " + ex.Message.ToString()); }
            });
        }

        /// <summary>
        /// Raises "REBUYBREAK1" and closes the view; ImgRebuy1 is disabled by the load when
        /// IsDeactivateRebuy is set.
        /// </summary>
        void OnBtnRebuy1(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                if (this.PopupCommand != null)
                {
                    this.PopupCommand(new string[] { "REBUYBREAK1" });
                }
                ClosePopup();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnRebuy1 " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Same as OnBtnRebuy1 but raises "REBUYBREAK2".
        /// </summary>
        void OnBtnRebuy2(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                if (this.PopupCommand != null)
                {
                    this.PopupCommand(new string[] { "REBUYBREAK2" });
                }
                ClosePopup();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnRebuy2 " + ex.Message.ToString()); }
        }


        /// <summary>
        /// Only raises "ADDON" when the player's chips cover the add-on cost. The view stays open
        /// otherwise, so deposit can still be chosen before the countdown ends.
        /// </summary>
        void OnBtnAddOn(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // For example, with AddOnAmount "500" and PlayerChip 400, the toast below is shown
                // and no command is raised.
                if (App.objMainUserViewModel.PlayerChip >= Convert.ToDouble(ObjTourneyRebuyData.AddOnAmount))
                {
                    if (this.PopupCommand != null)
                    {
                        this.PopupCommand(new string[] { "ADDON" });
                    }
                    ClosePopup();
                }
                else
                {
                    CustomToast.ShortMessage("You do not have enough chips for ADD ON. Please click on Deposit to add funds for ADD ON");
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnAddOn " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Deposit does not close the view or stop the countdown.
        /// </summary>
        void OnBtnDeposit(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                if (this.PopupCommand != null)
                {
                    this.PopupCommand(new string[] { "DEPOSIT" });
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnDeposit " + ex.Message.ToString()); }
        }

        void OnBtnClosePopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ClosePopup();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnClosePopup " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Hides the view and ends the countdown; it is used by the timer tick and by every button
        /// except deposit.
        /// </summary>
        public void ClosePopup()
        {
            try
            {
                // Posted to the main thread so it can be called from any thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        this.IsVisible = false;
                        if (_timer != null)
                        {
                            _timer.Stop();
                        }
                        // The stopped timer keeps its UpdateTime subscription, but it is no longer
                        // referenced here.
                        _timer = null;
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup INNER " + ex.Message.ToString());
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup " + ex.Message.ToString());
            }
        }
    }
}
