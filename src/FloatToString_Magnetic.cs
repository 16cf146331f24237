/*
 * Formats a boxed float with two decimals through ShareElement.ToString and parses text back with
 * Convert.ToSingle. Convert.ToSingle uses the current thread culture and ignores the culture
 * argument. Any value that is not a float makes the cast throw.
 */
using System;

namespace ZALLALIA
{
    /// <summary>
    /// 磁场值显示: a field value or gradient with two decimals
    /// </summary>
    public class FloatToString_Magnetic : System.Windows.Data.IValueConverter
    {
        object System.Windows.Data.IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ShareElement.ToString((float)value, 2);
        }

        object System.Windows.Data.IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToSingle((string)value);
        }
    }
}
