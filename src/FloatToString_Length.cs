using System;

namespace ZALLALIA
{
    /// <summary>
    /// 深度显示: a depth in metres with two decimals and its unit, e.g. 12.50m
    /// </summary>
    public class FloatToString_Length : System.Windows.Data.IValueConverter
    {
        object System.Windows.Data.IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ShareElement.ToString((float)value, 2) + "m";
        }

        object System.Windows.Data.IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToSingle(((string)value).TrimEnd('m'));
        }
    }
}
