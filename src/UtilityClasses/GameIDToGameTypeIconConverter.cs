using System;
using System.Globalization;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>A table's GameID to the icon of its game type.</summary>
    public class GameIDToGameTypeIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ImageSource.FromFile("GameTypeIcon" + value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
