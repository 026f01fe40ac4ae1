using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>A player's picture: the web address of an uploaded image, else the name of a built-in avatar.</summary>
    public class ProfileImageFromURL : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string source = value as string;
            if (string.IsNullOrEmpty(source))
                return ImageSource.FromFile("DefaultAvatar25");
            return source.StartsWith("http") ? ImageSource.FromUri(new Uri(source)) : ImageSource.FromFile(source);
        }
    }

    /// <summary>An image sent as a Base64 string.</summary>
    public class BinaryStringToImageConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string data) || data.Length == 0)
                return null;
            byte[] bytes = System.Convert.FromBase64String(data);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }
    }
}
