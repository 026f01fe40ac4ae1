using System;
using System.Globalization;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>A converter that converts one way only, and the card helpers of the hand history's converters. Cards
    /// are two-letter codes ("AS", "TD"), a board or a winner's cards a comma-separated list of them; a card's image
    /// has the code's name in the player's deck.</summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        /// <summary>The card's image, none for an empty code.</summary>
        public static ImageSource Card(string code) => string.IsNullOrWhiteSpace(code) ? null : ImageSource.FromFile(SettingsImplementationChanges.CARDDECK + "_" + code.Trim());

        /// <summary>The list's cards, or none where the text is not a list of cards (a hand's strength).</summary>
        public static string[] Cards(object value)
        {
            string[] cards = (value as string ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return Array.TrueForAll(cards, c => c.Trim().Length == 2) ? cards : new string[0];
        }

        public static int Index(object parameter) => System.Convert.ToInt32(parameter);
    }

    /// <summary>A card code → its image.</summary>
    public class CardConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Card(value as string);
    }

    /// <summary>A number → true when it is not 0.</summary>
    public class IntToBoolConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToInt32(value) != 0;
    }

    /// <summary>A player's action → true when the player showed the cards.</summary>
    public class ShowdownView : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value as string == "SHOW" || value as string == "WIN";
    }

    /// <summary>A round's number → its name.</summary>
    public class HandHistoryGameStatus : OneWayConverter
    {
        static readonly string[] Names = { "Pre-Flop", "Flop", "Turn", "River", "Showdown" };

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int status = System.Convert.ToInt32(value);
            return status >= 0 && status < Names.Length ? Names[status] : value;
        }
    }

    /// <summary>A round's cards and a slot → the card in that slot.</summary>
    public class HandHistoryFaceCards : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] cards = Cards(value);
            int i = Index(parameter);
            return i < cards.Length ? Card(cards[i]) : null;
        }
    }

    /// <summary>The winner's cards and a slot → the card in that slot.</summary>
    public class HandVisualizerWinCards : HandHistoryFaceCards
    {
    }

    /// <summary>The winner's cards and a slot → whether that slot holds a card.</summary>
    public class HandVisualizerWinCardsVisibility : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Index(parameter) < Cards(value).Length;
    }

    /// <summary>A seat's position (D, SB, BB) → its badge.</summary>
    public class HandHistoryPlayerPosition : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrEmpty(value as string) ? null : ImageSource.FromFile("HHPosition" + value);
    }

    /// <summary>A player's action (FOLD, CALL, RAISE ...) → its badge.</summary>
    public class HandHistoryPlayerAction : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrEmpty(value as string) ? null : ImageSource.FromFile("HHAction" + value);
    }

    /// <summary>A round and the round to hide on (the parameter) → whether the round's header shows.</summary>
    public class HandHistoryHidePreflop : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToString(value) != System.Convert.ToString(parameter);
    }

    /// <summary>The hand's start → the caption above it.</summary>
    public class HandHistoryStartDate : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrEmpty(value as string) ? "" : "Start : " + value;
    }

    /// <summary>A round's text → true when it names a hand's strength rather than cards.</summary>
    public class HandHistoryHandStrength : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string) && Cards(value).Length == 0;
    }

    /// <summary>A player's action → the row's colour: the winner's stands out.</summary>
    public class HandHistoryWinnerText : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value as string == "WIN" ? Color.FromHex("#E3D41A") : Color.White;
    }
}
