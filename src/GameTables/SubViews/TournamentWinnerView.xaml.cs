/*
 * Shows a tournament-result popup. AddMessage builds the player's result message on the UI thread
 * from the tournament name, rank and winnings, and ends it with either a deposit notice or a
 * better-luck line. ClosePopup hides the view, and the close-button touch handler only forwards to
 * it. Each step catches its own exceptions and writes them to the trace log instead of passing
 * them to the caller.
 */
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentWinnerView : ContentView
    {
        public TournamentWinnerView()
        {
            InitializeComponent();
        }

        public void AddMessage(string Tourname, double WinningAmount, string MyRank)
        {
            // The label updates are queued to the main thread, so this method returns before the
            // text changes, and any failure inside is only logged.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The greeting takes the email from the app-wide user view model; if reading
                    // it throws, the catch runs before lblMessage is set, so the earlier message
                    // stays on screen.
                    lblMessageHeader.Text = "Dear " + App.objMainUserViewModel.UserEmail + ",";
                    // Each fragment is its own Span, so the values (name, rank, amount) can use
                    // the highlight colour while the text around them stays white, all at size 16.
                    FormattedString formattedString = new FormattedString();
                    formattedString.Spans.Add(new Span
                    {
                        Text = "Thank you for playing the ",
                        TextColor = Color.White,
                        FontSize = 16,
                    });
                    formattedString.Spans.Add(new Span
                    {
                        Text = Tourname,
                        TextColor = Color.FromHex("#289FF2"),
                        FontSize = 16,
                    });
                    formattedString.Spans.Add(new Span
                    {
                        Text = " Tournament.\n\nYou placed ",
                        TextColor = Color.White,
                        FontSize = 16,
                    });
                    formattedString.Spans.Add(new Span
                    {
                        Text = MyRank,
                        TextColor = Color.FromHex("#289FF2"),
                        FontSize = 16,
                    });
                    // Only a strictly positive amount counts as a win. For example, 250.5 reads
                    // "…and won 250.5 which has been deposited…". Zero or a negative amount gets
                    // the consolation ending instead.
                    if (WinningAmount > 0)
                    {
                        formattedString.Spans.Add(new Span
                        {
                            Text = " in the tournament and won ",
                            TextColor = Color.White,
                            FontSize = 16,
                        });
                        formattedString.Spans.Add(new Span
                        {
                            Text = WinningAmount.ToString(),
                            TextColor = Color.FromHex("#289FF2"),
                            FontSize = 16,
                        });
                        formattedString.Spans.Add(new Span
                        {
                            Text = " which has been deposited in your account.",
                            TextColor = Color.White,
                            FontSize = 16,
                        });
                    }
                    else
                    {
                        formattedString.Spans.Add(new Span
                        {
                            Text = " in the tournament.\n\nWe wish you better luck next time.",
                            TextColor = Color.White,
                            FontSize = 16,
                        });
                    }
                    // Assigning a new FormattedString replaces the previous message, so repeated
                    // calls do not stack up text.
                    lblMessage.FormattedText = formattedString;
                }
                catch (System.Exception ex)
                {
                    UtilityClasses.ModCommon.TraceLog("Error TournamentWinnerView-AddMessage " + ex.Message);
                }
            });
        }

        /// <summary>
        /// Runs when a touch on the close control completes.
        /// </summary>
        void OnBtnClosePopup(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                ClosePopup();
            }
            catch (System.Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error TournamentWinnerView-OnBtnClosePopup " + ex.Message);
            }
        }

        public void ClosePopup()
        {
            try
            {
                // The animation takes 1 ms and sets IsVisible to false on each tick, so the view
                // hides almost at once through the animation system rather than by direct
                // assignment.
                this.Animate("HIDETOURNEYWINNERVIEW", new Animation((v) =>
                {
                    IsVisible = false;
                }, 0, 1), 1, 1, Easing.Linear, null);
            }
            catch (System.Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error TournamentWinnerView-ClosePopup " + ex.Message);
            }
        }
    }
}
