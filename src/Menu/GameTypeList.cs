/*
 * Lists each GameTypes entry as a tappable label; a tap raises OnSelectGameType with that entry's
 * name and game id, passed through unchanged.
 */
using System;
using Xamarin.Forms;

namespace MimeZo.Views.Menu
{
    /// <summary>The games a filter can pick: tapping one tells OnSelectGameType its name and game id (0: all games).</summary>
    public class GameTypeList : ContentView
    {
        public static readonly (string Name, int GameId)[] GameTypes = { ("All Games", 0), ("Texas Hold'em", 1), ("Omaha", 2), ("5 Card Omaha", 4) };

        public event Action<string, int> OnSelectGameType;

        public GameTypeList()
        {
            var list = new StackLayout { BackgroundColor = Color.FromHex("#212029"), Padding = 5 };
            foreach (var (name, gameId) in GameTypes)
            {
                var row = new Label { Text = name, TextColor = Color.White, FontSize = 16, Padding = 8 };
                var tap = new TapGestureRecognizer();
                // The lambda captures the loop's own name and gameId, so each row reports its own
                // pair, for example "Omaha" with 2.
                tap.Tapped += (s, e) => OnSelectGameType?.Invoke(name, gameId);
                row.GestureRecognizers.Add(tap);
                list.Children.Add(row);
            }
            Content = list;
        }
    }
}
