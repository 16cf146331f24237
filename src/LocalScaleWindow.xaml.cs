/*
 * Holds a dialog that reads a maximum and a minimum value from two text boxes, plus WPF value
 * converters and validation rules for numeric and date text. The dialog filters keystrokes down to
 * sign, digit and dot characters. On OK it checks each box against a strict number pattern, and it
 * closes with DialogResult true only when both parse and the maximum exceeds the minimum. The
 * converters map strings to and from int, float or DateTime. The validation rules accept integers
 * or angles, some with an optional unit suffix, inside fixed ranges.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Text.RegularExpressions;
using System.Windows.Interop;
namespace ZALLALIA
{
    /// <summary>
    /// LocalScaleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LocalScaleWindow : Window
    {
        /// <summary>
        /// Read these after the dialog returns true. A box that fails to parse leaves its field at
        /// the previous value, and that value still takes part in the max/min comparison.
        /// </summary>
        public float maxValue = -100;
        public float minValue = 100;
        public LocalScaleWindow()
        {
            InitializeComponent();
        }

        private void text_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Rejects typed text that has any character other than '-', a digit or '.'. The order
            // of characters is not checked here, so text such as "1-.-" can be typed and is caught
            // later by OK_Click.
            Regex re = new Regex("[^-0-9.]+");
            e.Handled = re.IsMatch(e.Text);
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The pattern needs digits before a dot and after it: "-3.5" and "12" pass, while
            // ".5", "5." and "1.2.3" fail.
            Regex re = new Regex("^(-?\\d+)(\\.\\d+)?$");
            bool isValid = true;
            if (re.IsMatch(txtMaxValue.Text.ToString()) && double.TryParse(txtMaxValue.Text.ToString(), out double result))
            {
                maxValue = (float)result;
            }
            else
            { isValid = false; MessageBox.Show("最大值输入不合法！", "提示", MessageBoxButton.OK, MessageBoxImage.Error); }
            if (re.IsMatch(txtMinValue.Text.ToString()) && double.TryParse(txtMinValue.Text.ToString(), out result))
            {
                minValue = (float)result;
            }
            else
            { isValid = false; MessageBox.Show("最小值输入不合法！", "提示", MessageBoxButton.OK, MessageBoxImage.Error); }
            // This check runs even after a parse error, so a second message can follow. Equal
            // values are rejected: max 5 and min 5 gives the max-below-min message.
            if (maxValue > minValue)
            {
                // Setting DialogResult on a window shown with ShowDialog closes it.
                if (isValid)
                    DialogResult = true;
            }
            else
            {
                MessageBox.Show("最大值不得小于最小值！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog. maxValue and minValue keep whatever an earlier OK attempt stored.
            DialogResult = false;
        }
    }
    /// <summary>
    /// 将string转换为Int32
    /// </summary>
    public class StringToInt32Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        object System.Windows.Data.IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = (string)value;
            try
            {
                // Converts the incoming object directly. Text that is not an integer becomes 0,
                // and null also gives 0 through Convert.ToInt32. Only FormatException is caught.
                return System.Convert.ToInt32(value);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        object System.Windows.Data.IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxes, so value must be a boxed int.
            return System.Convert.ToString((int)value);
        }

        #endregion
    }

    /// <summary>
    /// 将Int32转换为String
    /// </summary>
    public class Int32ToStringConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        object System.Windows.Data.IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxes, so value must be a boxed int.
            return System.Convert.ToString((int)value);
        }

        object System.Windows.Data.IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = (string)value;
            try
            {
                // Text that is not an integer becomes 0; only FormatException is caught.
                return System.Convert.ToInt32(value);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        #endregion
    }

    /// <summary>
    /// 将float转换为String
    /// </summary>
    public class FloatToStringConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        object System.Windows.Data.IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed float.
            return ShareElement.ToString((float)value, 2);
        }

        object System.Windows.Data.IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parses with the current culture; text that is not a number throws here.
            return System.Convert.ToSingle((string)value);
        }

        #endregion
    }

    /// <summary>
    /// 将string转化为DateTime格式显示
    /// </summary>
    public class TestDataConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members
        object System.Windows.Data.IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = (string)value;
            // An empty string shows the current time instead of failing. Null skips this branch,
            // and Convert.ToDateTime turns it into DateTime.MinValue.
            if (s == "")
            {
                return DateTime.Now;
            }
            else
            {
                return System.Convert.ToDateTime(s);
            }
        }
        object System.Windows.Data.IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime s = (DateTime)value;
            // Writes back as year-month-day with a 24-hour clock and seconds.
            return s.ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion
    }
    public class KZDisConverterRangeValidationRule : ValidationRule
    {
        /// <summary>
        /// Accepts an integer from 0 to 1000, optionally followed by m. "250m" has its m at index
        /// 3, the last position, so "250" is parsed and passes. "m5" fails because m comes first,
        /// and "25m5" fails because m is not last.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string s = (string)value;
            // Must be between 0 and 1000.
            int sum = 0;
            try
            {
                int index_Front = s.IndexOf("m");
                int index_Rear = s.LastIndexOf("m");
                if (index_Front == 0)
                { return new ValidationResult(false, null); }
                else if (index_Front < 0)
                { sum = System.Convert.ToInt32((string)value); }
                else//[0,index_Front)* 等于【0,3,len-1】
                {
                    if (index_Rear < s.Length - 1)
                    { return new ValidationResult(false, null); }
                    // Remove keeps everything before the first m.
                    sum = System.Convert.ToInt32(s.Remove(index_Front));
                }

                if (sum < 0 || sum > 1000)
                { return new ValidationResult(false, null); }
            }
            catch (FormatException e)
            {
                // Non-numeric text fails with the parser's message; other exception types are not
                // caught.
                return new ValidationResult(false, e.Message);
            }

            return new ValidationResult(true, null);
        }
    }

    public class HoleToPileConverterRangeValidationRule : ValidationRule
    {
        /// <summary>
        /// Same parsing as KZDisConverterRangeValidationRule, but the range is -5 to 5. "-3m"
        /// becomes -3 and passes, while "6" fails.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string s = (string)value;
            // Must be between -5 and 5.
            int sum = 0;
            try
            {
                int index_Front = s.IndexOf("m");
                int index_Rear = s.LastIndexOf("m");
                if (index_Front == 0)
                { return new ValidationResult(false, null); }
                else if (index_Front < 0)
                { sum = System.Convert.ToInt32((string)value); }
                else//[0,index_Front)* 等于【0,3,len-1】
                {
                    if (index_Rear < s.Length - 1)
                    { return new ValidationResult(false, null); }
                    sum = System.Convert.ToInt32(s.Remove(index_Front));
                }

                if (sum < -5 || sum > 5)
                { return new ValidationResult(false, null); }
            }
            catch (FormatException e)
            {
                return new ValidationResult(false, e.Message);
            }

            return new ValidationResult(true, null);
        }
    }
    public class PileRRangeValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Cast.
            string s = (string)value;
            // Must be between 0 and 2000.
            int sum = 0;
            try
            {
                // Only a plain integer is accepted, with no unit. "1500" passes, and "1500mm"
                // throws FormatException and fails with its message.
                sum = System.Convert.ToInt32(s);
                if (sum < 0 || sum > 2000)
                { return new ValidationResult(false, null); }
            }
            catch (FormatException e)
            {
                return new ValidationResult(false, e.Message);
            }
            return new ValidationResult(true, null);
        }
    }
    public class OffsetAngleRangeValidationRule : ValidationRule
    {
        /// <summary>
        /// Accepts a number from 0 to 359, fractions allowed, optionally followed by °. 359 passes
        /// and 359.5 fails.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string s = (string)value;
            // Must be between 0 and 359.
            float sum = 0;
            try
            {
                int index = s.LastIndexOf("°");
                if (index == 0)
                { return new ValidationResult(false, null); }
                else if (index < 0)
                { sum = System.Convert.ToSingle((string)value); }
                else//[0,index_Front)* 等于【0,3,len-1】
                {
                    // The ° may be the last or next-to-last character. In "45°" its index 2 is not
                    // below 3-2=1, so "45" is parsed. A ° followed by two or more characters
                    // fails.
                    if (index < s.Length - 2)
                    { return new ValidationResult(false, null); }
                    // Remove drops the ° and anything after it.
                    sum = System.Convert.ToSingle(s.Remove(index));
                }
                //判断数字是小于0还是大于359;
                if (sum < 0 || sum > 359)
                { return new ValidationResult(false, null); }
            }
            catch (FormatException e)
            {
                return new ValidationResult(false, e.Message);
            }
            return new ValidationResult(true, null);
        }
    }
}
