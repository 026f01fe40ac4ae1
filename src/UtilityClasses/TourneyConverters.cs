using System;
using System.Globalization;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>A count of rebuys or add-ons as the visibility of its icon.</summary>
    public class ConvertTourmentRImage : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToInt32(value ?? 0) > 0;
    }

    /// <summary>Late registration as the visibility of its icon.</summary>
    public class ConvertTourmentLateImage : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool b && b;
    }

    /// <summary>A sit-and-go (IsSTT) has no start time: the start time shows for the others.</summary>
    public class StartTimeVisibility : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>A header image URL as an image; the plain header without one.</summary>
    public class TourneyListHeaderImageFromURL : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrEmpty(value as string) ? ImageSource.FromFile("TourneyHeader") : ImageSource.FromUri(new Uri((string)value));
    }

    /// <summary>A player's chips as the colour of the name: grey once out of chips.</summary>
    public class WinnerTextColor : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToDouble(value ?? 0) > 0 ? Color.White : Color.Gray;
    }
}
