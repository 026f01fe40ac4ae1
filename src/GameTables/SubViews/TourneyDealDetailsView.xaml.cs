/*
 * Shows a tournament deal popup: it fills a player list from a delimited deal string and runs a
 * one-second countdown that closes the popup when it runs out. LoadTourneyDealInfo does all its
 * work on the main thread: it parses rows into the bound collection, then starts the timer from
 * PopupTime minus ElapsedTime. The timer, the accept and decline buttons and the close button all
 * end in ClosePopup, which hides the view and drops the timer. The buttons also raise PopupCommand
 * with an accept or decline string; the timeout raises nothing.
 */
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using System;
using System.Collections.ObjectModel;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyDealDetailsView : ContentView
    {

        /// <summary>
        /// Receives "ICMACCEPT" from the accept button, and "ICMDECLINED" from both the reject and
        /// close buttons.
        /// </summary>
        public event CocossharpGameTable.POPUPPAGES.PopupCommandDelegate PopupCommand;

        /// <summary>
        /// Rows for the player list; each load clears and refills this same instance.
        /// </summary>
        private ObservableCollection<DealDataClass> TourneyDealPlayerlist = new ObservableCollection<DealDataClass>();

        /// <summary>
        /// Countdown text bound by the view; it is "0" until the first load.
        /// </summary>
        public static readonly BindableProperty TimerCountProperty = BindableProperty.Create("TimerCount", typeof(string), typeof(TourneyDealDetailsView), "0", BindingMode.TwoWay, null, null);
        public string TimerCount { get => (string)GetValue(TimerCountProperty); set => SetValue(TimerCountProperty, value); }
        public static readonly BindableProperty ReadyToDealProperty = BindableProperty.Create("ReadyToDeal", typeof(string), typeof(TourneyDealDetailsView), "0", BindingMode.TwoWay, null, null);
        public string ReadyToDeal { get => (string)GetValue(ReadyToDealProperty); set => SetValue(ReadyToDealProperty, value); }

        Timer DealPopupOpenTimer = new Timer();
        TimeSpan timeLeft;
        public TourneyDealDetailsView()
        {
            // Binding to the view itself lets the XAML bind to TimerCount and ReadyToDeal.
            BindingContext = this;
            InitializeComponent();
        }
        public void LoadTourneyDealInfo(string DealData, int PopupTime, int ElapsedTime)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    TourneyDealPlayerlist.Clear();
                    // An empty string leaves the list cleared and does not touch ItemsSource.
                    if (DealData != "")
                    {
                        var Alldata = DealData.Split('|');
                        if (Alldata.Length > 0)
                        {
                            for (int i = 0; i < Alldata.Length; i++)
                            {
                                // Each segment must give at least three parts, number then name
                                // then payout, so "1]A-500|2]B-300" yields rows ("1","A","500")
                                // and ("2","B","300"); a shorter segment throws, and the catch
                                // below logs it and keeps the rows added so far.
                                var parts = Alldata[i].Split(']', '-');

                                // Only the row whose name equals the signed-in user's email gets
                                // the highlight colour.
                                var color = parts[1].Trim() == App.objMainUserViewModel.UserEmail ? "#FFFF00" : "#FFFFFF";



                                TourneyDealPlayerlist.Add(new DealDataClass
                                {
                                    PlayerSrNo = parts[0].Trim(),
                                    PlayerName = parts[1].Trim(),
                                    PlayerPayout = parts[2].Trim(),
                                    PlayerColor = color
                                });
                            }
                        }
                        // This runs only once every segment has parsed.
                        TourneyDealPlayerList.ItemsSource = TourneyDealPlayerlist;
                    }
                }
                catch (Exception ex) { ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 1]" + ex.Message.ToString() + ex.StackTrace); }


                try
                {
                    // For example, PopupTime 30 and ElapsedTime 12 show "18 sec" at once, and the
                    // first tick shows "00:17 sec".
                    int RemainingTime = PopupTime - ElapsedTime;
                    // ClosePopup sets the timer to null, so a load after a close builds a new one
                    // here.
                    if (DealPopupOpenTimer == null)
                    {
                        DealPopupOpenTimer = new Timer();
                    }

                    TimerCount = string.Format("{0} sec", RemainingTime);

                    // The countdown starts from the remaining time as it is, days and sign kept,
                    // so a time already run out closes the popup at the first tick.
                    timeLeft = TimeSpan.FromSeconds(RemainingTime);

                    // One tick per 1000 ms matches the one second that UpdateTime subtracts.
                    DealPopupOpenTimer.Interval = 1000;
                    // Detaching before attaching keeps a single UpdateTime handler when a load
                    // reuses a timer that was not closed; two would take two seconds off per tick.
                    DealPopupOpenTimer.Elapsed -= UpdateTime;
                    DealPopupOpenTimer.Elapsed += new ElapsedEventHandler(UpdateTime);
                    DealPopupOpenTimer.Start();
                }
                catch (Exception ex) { ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 2]" + ex.Message.ToString() + ex.StackTrace); }

            });
        }

        /// <summary>
        /// The timer raises this off the main thread; it changes timeLeft and the bindable TimerCount on
        /// the main thread.
        /// </summary>
        private void UpdateTime(object sender, EventArgs e)
        {
            // The timer ticks on a worker thread; the countdown changes the view on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
            try
            {
                // When timeLeft starts at zero, the first tick goes below zero and closes the popup.
                timeLeft = timeLeft.Subtract(TimeSpan.FromSeconds(1));
                // The format shows only the minutes and seconds parts, so any whole hours in
                // timeLeft are not displayed.
                TimerCount = timeLeft.ToString(@"mm\:ss") + " sec";


                if (timeLeft <= TimeSpan.Zero)
                {
                    // A timeout only closes the popup; unlike the buttons, it sends no command to
                    // PopupCommand.
                    ClosePopup();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo-UpdateTime " + ex.Message.ToString());
            }

            });
        }
        void OnBtnAccept(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // The command is raised before closing, so a handler runs while the popup is still
                // visible.
                PopupCommand?.Invoke("ICMACCEPT");
                ClosePopup();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnAccept " + ex.Message.ToString() + ex.StackTrace); }
        }

        void OnBtnReject(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                PopupCommand?.Invoke("ICMDECLINED");
                ClosePopup();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnReject " + ex.Message.ToString() + ex.StackTrace); }
        }

        /// <summary>
        /// Closing by this button counts as a decline, the same as reject.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                PopupCommand?.Invoke("ICMDECLINED");
                ClosePopup();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace); }
        }

        /// <summary>
        /// It queues its work on the main thread, so the timer's worker thread and the button
        /// handlers can both call it.
        /// </summary>
        public void ClosePopup()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        IsVisible = false;
                        if (DealPopupOpenTimer != null)
                        {
                            DealPopupOpenTimer.Stop();
                        }
                        // With the timer gone, ticks already queued still run, and a later load
                        // starts a fresh timer.
                        DealPopupOpenTimer = null;
                    }
                    catch (Exception ex) { ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup INNER " + ex.Message.ToString()); }
                });
            }
            catch (Exception ex) { ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup " + ex.Message.ToString()); }
        }
    }
}
