/*
 * Two WPF value converters turn a DateTime into display text, one as a date and one as a time of
 * day, and parse edited text back into a DateTime.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Text;

namespace ZALLALIA
{
    /// <summary>
    ///  数据转换
    /// </summary>
    public class DataToStringConverter : IValueConverter
    {
        #region IValueConverter 成员

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a DateTime; any other type, including null, makes the cast throw.
            return ((DateTime)value).ToString("yyyy-MM-dd");
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strDate = (string)value;
            // An empty box maps to the current moment instead of failing to parse; other text goes
            // to Convert.ToDateTime with the current culture, and a null string gives
            // DateTime.MinValue.
            if (strDate == "")
            {
                return DateTime.Now;
            }
            return Convert.ToDateTime(strDate);
        }
        #endregion
    }

    public class TimeToStringConverter : IValueConverter
    {

        #region IValueConverter 成员

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the time of day is shown; the date part is dropped on the way out.
            return ((DateTime)value).ToString("HH:mm:ss");
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strDate = (string)value;
            if (strDate == "")
            {
                return DateTime.Now;
            }
            // Parsing a time-only string such as 08:30:00 gives that time on today's date.
            return Convert.ToDateTime(strDate);
        }
        #endregion
    }

  
}
