using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>A player's picture: the web address of an uploaded image, else the name of a built-in avatar.</summary>
    public class ProfileImageFromURL : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string source = value as string;
            if (string.IsNullOrEmpty(source))
                return ImageSource.FromFile("DefaultAvatar25");
            return source.StartsWith("http") ? ImageSource.FromUri(new Uri(source)) : ImageSource.FromFile(source);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>An image sent as a Base64 string.</summary>
    public class BinaryStringToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string data) || data.Length == 0)
                return null;
            byte[] bytes = System.Convert.FromBase64String(data);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }
}
