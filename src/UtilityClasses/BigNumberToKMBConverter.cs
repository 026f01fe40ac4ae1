/*
 * A one-way binding converter that shortens amounts. Text with slashes goes through it again, once
 * for each part.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>An amount in short form: 1500 is "1.5K", 2000000 "2M", 3000000000 "3B". Each part of "5/10" is shortened; other text stays.</summary>
    public class BigNumberToKMBConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // "1500/3000000" splits into parts that come back as "1.5K" and "3M", joined as
            // "1.5K/3M". A part that is not a number stays as it is.
            if (value is string text && text.Contains("/"))
                return string.Join("/", Array.ConvertAll(text.Split('/'), part => (string)Convert(part, targetType, parameter, culture)));
            // The value is read as invariant text. A value that does not parse, such as null, is
            // returned unchanged.
            if (!double.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return value;
            // The thresholds use the absolute size, so -2500 also gives "-2.5K".
            double size = Math.Abs(number);
            // The scale is chosen before rounding to two decimals. So 1234567 gives "1.23M", while
            // 999999 gives "1000K".
            return size >= 1e9 ? (number / 1e9).ToString("0.##", CultureInfo.InvariantCulture) + "B"
                : size >= 1e6 ? (number / 1e6).ToString("0.##", CultureInfo.InvariantCulture) + "M"
                : size >= 1e3 ? (number / 1e3).ToString("0.##", CultureInfo.InvariantCulture) + "K"
                : number.ToString("0.##", CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
