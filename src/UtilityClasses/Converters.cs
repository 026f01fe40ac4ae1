using System;
using System.Globalization;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>A row's colour code ("#RRGGBB") as its name's colour; none is white.</summary>
    public class GameLobbyColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is string s && s.Length > 0 ? Color.FromHex(s) : Color.White;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>A VIP level as its star image.</summary>
    public class VIPStarImgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ImageSource.FromFile("Star_" + value);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>A time the server gives in UTC, as the device's local time.</summary>
    public class UTCDateTimeToDeviceDateTimeConverterClubMTT : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is DateTime d || value is string s && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out d) ? d.ToLocalTime().ToString("dd MMM HH:mm", CultureInfo.InvariantCulture) : value;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>A time the server gives in UTC, as the device's local time, for a format of the caller's own.</summary>
    public class UTCDateTimeToDeviceDateTimeConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is DateTime d ? d.ToLocalTime() : value;
    }

    /// <summary>A tournament's status ("Registering", "Announced" ...) as its status image.</summary>
    public class TournamentsStatusConverterTournament : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ImageSource.FromFile("TourneyStatus_" + value);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>The local date of a time, as "14 Dec 2026".</summary>
    public class DateTimeToDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is DateTime d ? d.ToLocalTime().ToString("dd MMM yyyy") : value;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>A career session's start as its local date (the row template asks for the "Date").</summary>
    public class ReportDateAndTime : DateTimeToDateConverter
    {
    }

    /// <summary>A career session's balance as its colour: a gain green, a loss red.</summary>
    public class ReportChipsColor : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToDouble(value ?? 0) < 0 ? Color.FromHex("#FF5050") : Color.FromHex("#39B54A");
    }

    /// <summary>An account number with all but its last four digits hidden.</summary>
    public class AccountNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is string s && s.Length > 4 ? new string('X', s.Length - 4) + s.Substring(s.Length - 4) : value;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
