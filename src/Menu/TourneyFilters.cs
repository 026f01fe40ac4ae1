/*
 * Offers one button per status; each sets the static Status without raising an event. Reset sets
 * Status to "" and raises ItemClicked_Reset with the click's own args.
 */
using System;
using Xamarin.Forms;

namespace MimeZo.Views.Menu
{
    /// <summary>The tournament lobby's filter: by status; Reset shows them all again.</summary>
    public class TourneyFilters : ContentView
    {
        /// <summary>The status shown ("" for all).</summary>
        public static string Status = "";
        public event EventHandler ItemClicked_Reset;

        public TourneyFilters()
        {
            var layout = new StackLayout { BackgroundColor = Color.FromHex("#232122"), Padding = 10 };
            foreach (var status in new[] { "Registering", "Running" })
            {
                // The StyleId comes from the status, for example "BtnRunning".
                var option = new Button { Text = status, StyleId = "Btn" + status };
                // Each lambda captures its own loop's status, so the Running button sets
                // "Running".
                option.Clicked += (s, e) => Status = status;
                layout.Children.Add(option);
            }
            var reset = new Button { Text = "Reset", StyleId = "BtnReset" };
            reset.Clicked += (s, e) =>
            {
                Status = "";
                ItemClicked_Reset?.Invoke(this, e);
            };
            layout.Children.Add(reset);
            Content = layout;
        }
    }
}
