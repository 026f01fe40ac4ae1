/*
 * A binding converter that looks up the parameter as a key in the bound dictionary and loads the
 * entry as an image file name.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>The image named by a dictionary's entry for the parameter's key.</summary>
    public class ConverterDict2Img : IValueConverter
    {
        /// <summary>
        /// The result is null when the value is not a dictionary, the parameter is null or the key
        /// is absent.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is System.Collections.IDictionary d && parameter != null && d.Contains(parameter) ? ImageSource.FromFile(System.Convert.ToString(d[parameter])) : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
