/*
 * Gathers static helpers for a WPF program: input validation over the logical tree, date-string
 * parsing and epoch conversion, and length-prefixed UTF-16 string I/O on a FileStream. It also
 * covers number formatting and decimal counting, Roman numeral conversion, text measuring, and
 * font fitting with System.Drawing. The methods share no state except the two public font-size
 * fields that GetSuitableFontSize reads. WriteString and ReadString form a pair: ReadString reads
 * back what WriteString wrote when the stream is positioned at the same place.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace ZALLALIA
{
    public class ShareElement
    {
        /// <summary>
        /// Starting size and step for GetSuitableFontSize; as public static fields they can be
        /// changed at run time, and the change affects every later call.
        /// </summary>
        public static float ORIGINAL_FONT_SIZE = 16f;
        public static float FONT_SIZE_STEP = 0.5f;

        /***************数值操作接口**************************/
        /// <summary>
        /// 是否为2的整数次幂
        /// </summary>
        public static bool IsPower2(int iValue)
        {
            // Subtracting one and masking clears the lowest set bit, so a nonzero result means
            // more than one bit was set. For 8 (1000) the mask 0111 gives 0, so true; for 6 (0110)
            // & 0101 gives 0100, so false. Zero also yields true.
            return (iValue & (iValue - 1)) == 0;
        }

        /// <summary>
        /// 判断输入是否合法
        /// </summary>
        public static bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if (node != null && Validation.GetHasError(node))
            {
                // Check if it is a visual element.
                if (node is IInputElement)
                {
                    // Focus the invalid element
                    Keyboard.Focus((IInputElement)node);
                }
                // A node with a binding error ends the search at once, leaving keyboard focus on
                // it so the first invalid field is the one shown.
                return false;
            }

            // If this dependency object is valid, check all child dependency objects 
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                // Logical children can be plain objects such as strings, which are skipped; each
                // DependencyObject is checked recursively, depth first.
                if (subnode is DependencyObject)
                {
                    // If a child dependency object is invalid, return false immediately,
                    // otherwise keep checking
                    if (IsValid((DependencyObject)subnode) == false)
                    {
                        return false;
                    }
                }
            }
            // Reached only when no node in the whole subtree reports Validation.HasError.
            return true;
        }



        /***************时间操作接口**************************/
        /// <summary>
        /// 内存初始化
        /// </summary>
        public static void memset(Array buffer, int c, int bytessize)
        {
            // bytessize counts bytes, not elements, so an int[4] needs 16 to be covered fully.
            // Only the low byte of c is stored, so 0x1FF writes 0xFF.
            for (int i = 0; i < bytessize; i++)
            {
                Buffer.SetByte(buffer, i, (byte)c);
            }
        }

        /// <summary>
        /// 字符串转日期
        /// </summary>
        public static System.DateTime StrToDateTime(string sDate)
        {
            System.DateTime tempDate;
            if (System.DateTime.TryParse(sDate, out tempDate))
            {
                return tempDate;
            }
            // DateTime.MinValue marks a string that did not parse. GetTimeSpan subtracts it like
            // any other date, so a bad string yields a span measured from that minimum.
            return System.DateTime.MinValue;
        }

        /// <summary>
        /// 时间转字符
        /// </summary>
        public static string DateTimeToStr(System.DateTime _date, int iType = 2)
        {
            // 0 gives the date only, 1 adds time to the second, and any other value adds
            // milliseconds.
            if (iType == 0)
            {
                return _date.ToString("yyyy-MM-dd");
            }
            else if (iType == 1)
            {
                return _date.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                return _date.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }

        /// <summary>
        /// 获取人类可读时间的时间差值
        /// </summary>
        public static TimeSpan GetTimeSpan(string _curTime, string _baseTime)
        {
            System.DateTime curTime = ShareElement.StrToDateTime(_curTime);
            System.DateTime baseTime = ShareElement.StrToDateTime(_baseTime);
            // The span is positive when _curTime is later than _baseTime.
            return curTime - baseTime;
        }

        /// <summary>
        /// 获取开始时间后的秒数
        /// </summary>
        public static long GetSeconds(string strTime)
        {
            System.DateTime sdate;
            // An unparseable string falls back to the current local time rather than failing.
            if (!System.DateTime.TryParse(strTime, out sdate))
            {
                sdate = DateTime.Now;
            }

            // The result is whole seconds since midnight of 1970-01-01 as parsed by
            // DateTime.Parse; the cast truncates toward zero, so 90.9 seconds becomes 90.
            TimeSpan ts = sdate - DateTime.Parse("1970-01-01 00:00:00");
            return ((long)ts.TotalSeconds);
        }
        public static long GetMilliSeconds(string strTime)
        {
            System.DateTime sdate;
            if (!System.DateTime.TryParse(strTime, out sdate))
            {
                sdate = DateTime.Now;
            }

            // Same as GetSeconds but in milliseconds; ltime2DateTime turns such a count back into
            // a DateTime.
            TimeSpan ts = sdate - DateTime.Parse("1970-01-01 00:00:00");
            return ((long)ts.TotalMilliseconds);
        }

        /// <summary>
        /// 将据开始时间的
        /// </summary>
        public static DateTime ltime2DateTime(long MilliSecond)
        {
            // A negative count returns the current time instead of a date before 1970.
            if (MilliSecond < 0)
            {
                return DateTime.Now;
            }

            TimeSpan ts = TimeSpan.FromMilliseconds(MilliSecond);
            DateTime time1970 = DateTime.Parse("1970-01-01 00:00:00");
            // For 1500 the result is 1.5 seconds after midnight of 1970-01-01.
            return time1970 + ts;
        }


        /// <summary>
        /// Reads a string stored as a 4-byte Int32 byte count followed by that many UTF-16
        /// little-endian bytes, the layout WriteString produces. On a null or unreadable stream, or
        /// a length that is negative or larger than what remains, __str stays empty, though in the
        /// length case the 4 prefix bytes have already been consumed.
        /// </summary>
        public static void ReadString(ref FileStream fs, out string __str)
        {
            __str = "";
            if (fs == null || !fs.CanRead)
                return;


            int nameLen = 0;
            byte[] tmp4bytes = new byte[10];
            fs.Read(tmp4bytes, 0, 4);
            nameLen = BitConverter.ToInt32(tmp4bytes, 0);
            if (nameLen < 0 || nameLen > fs.Length - fs.Position)
                return;

            byte[] tmpbytes = new byte[nameLen + 2];
            fs.Read(tmpbytes, 0, nameLen);
            // A 3-character string has the prefix 6 and is decoded from those 6 bytes.
            __str = Encoding.Unicode.GetString(tmpbytes, 0, nameLen);

            tmp4bytes = null;
            tmpbytes = null;
        }

        public static void WriteString(ref FileStream fs, string __str)
        {
            if (fs == null || !fs.CanWrite)
                return;

            // A null or empty string is written as two NUL characters, so the prefix is 4 and
            // ReadString returns "\0\0" rather than an empty string.
            if (string.IsNullOrEmpty(__str))
                __str = "\0\0";
            int nameLen = __str.Length;
            // The buffer holds the text plus one spare character and is at least 4 bytes, so the
            // same array can first carry the prefix; for "ab" it is 6 bytes.
            int len = (nameLen + 1) * 2; // need write 4 bytes to bytes
            len = len < 4 ? 4 : len;
            byte[] tmpbytes = new byte[len];

            // The prefix is the byte count of the UTF-16 text, which ReadString reads back.
            MyBitConvert.Int32InBytes(nameLen * 2, tmpbytes, 0);
            fs.Write(tmpbytes, 0, 4);

            // Reuses the buffer from offset 0; the prefix is already on the stream, so overwriting
            // it loses nothing.
            Encoding.Unicode.GetBytes(__str, 0, nameLen, tmpbytes, 0);
            fs.Write(tmpbytes, 0, nameLen * 2);
        }

        public static int ConcreteGradeToIndex(int ConcreteGrade)
        {
            // Grades step by 5 from 15: 15 maps to 0 and 30 to 3, and integer division sends 32 to
            // 3 as well. IndexToConreteGrade maps 3 back to 30.
            return (ConcreteGrade - 15) / 5;
        }

        public static int IndexToConreteGrade(int nIndex)
        {
            return nIndex * 5 + 15;
        }


        public static System.Drawing.Color ConvertClr(System.Windows.Media.Color _clr)
        {
            byte red = _clr.R;
            byte blue  = _clr.B;
            byte green = _clr.G;

            // Copies the four channels unchanged from a WPF color into a GDI+ color.
            return System.Drawing.Color.FromArgb(_clr.A, red, green, blue);
        }


        /// <summary>
        /// Counts how many times the fraction must be multiplied by 10 to reach 1. For example,
        /// 0.05 gives 2. Negative values, and a fraction below 1e-9 such as a rounding residue,
        /// return 0.
        /// </summary>
        public static int GetDecimalNum(double dvalue)
        {
            // Keeps only the fractional part; the int cast truncates toward zero, so 3.05 leaves
            // 0.05.
            double d = dvalue - (int)dvalue;
            if (d < 0.000000001)
            {
                return 0;
            }
            int tempint = 0;
            int i = 1;
            int decimals = 0;
            do
            {
                // Each pass scales the fraction by the next power of ten until its integer part
                // reaches 1. The count is therefore the position of the first nonzero decimal
                // digit: 1.25 gives 1, because 0.25 times 10 is already 2.5.
                tempint = (int)(i * d);
                if (tempint < 1)
                {
                    i = i * 10;
                    ++decimals;
                }
            }
            while (tempint < 1);

            return decimals;
        }

        public static int GetDecimalNum(float fvalue)
        {
            float f = fvalue - (int)fvalue;
            // The float overload uses a threshold of 1e-7 instead of 1e-9.
            if (f < 0.0000001)
            {
                return 0;
            }
            int tempint = 0;
            int i = 1;
            int decimals = 0;
            do
            {
                // Same scan as the double overload; for 2.5f the fraction 0.5 gives 1.
                tempint = (int)(i * f);
                if (tempint < 1)
                {
                    i *= 10;
                    ++decimals;
                }
            }
            while (tempint < 1);
            
            return decimals;
        }

        /// <summary>
        /// 按照给定的小数位数转换成字符写
        /// </summary>
        public static string ToString(double dValue, int idecimal)
        {
            if (idecimal == 0)
            {
                // Zero places rounds to a whole number, so 2.6 gives "3".
                return dValue.ToString("0");
            }
            if (idecimal > 15)
            {
                // Above 15 places the default ToString is used instead; the float overload
                // switches at 6.
                return dValue.ToString();
            }

            string struc = "0.";
            for (int i = 0; i < idecimal; i++)
            {
                struc += "0";
            }

            // The custom pattern rounds to exactly idecimal places and pads with zeros, using the
            // current culture's separator: 3.14159 with 2 gives "3.14", and 2 with 2 gives "2.00".
            return dValue.ToString(struc);
        }

        public static string ToString(float fValue, int idecimal)
        {
            if (idecimal == 0)
            {
                return fValue.ToString("0");
            }
            if (idecimal > 6)
            {
                return fValue.ToString();
            }

            string struc = "0.";
            for (int i = 0; i < idecimal; i++)
            {
                struc += "0";
            }

            return fValue.ToString(struc);
        }

        public static string DecToRoman(int iDecimal)
        {
            string[] romans = new string[]{
         "I","IV","V","IX","X","XL","L","XC",
         "C","CD","D","CM","M"};
            int[] decimals = new int[]{1,4,5,9,10,40,50,90,100,400,500,900,1000};
            string result = "";
            // Greedy from the largest value, with the subtractive pairs in the table, so no
            // separate rule is needed: 1994 yields M, CM, XC, IV, that is MCMXCIV. Zero or
            // negative input returns an empty string.
            for (int i = 12; i >= 0; --i)
            {
                while (iDecimal >= decimals[i])
                {
                    iDecimal = iDecimal - decimals[i];
                    result = result + romans[i];
                }
            }

            return result;
        }

        public static int RomanToDec(string iRoman)
        {
            // Each two-letter pair sits just after the single letter it shares, so the loop from
            // index 12 downward tries CM before M, CD before D and so on, and pairs are removed
            // before their letters can be counted alone.
            string[] romans = new string[]{
         "I","V","IV","X","IX","L","XL","C","XC",
         "D","CD","M","CM"};
            int[] decimals = new int[]{1,5,4,10,9,50,40,100,90,500,400,1000,900};
            int iDecimal = 0;
            // Tracing MCMXCIV: CM adds 900 leaving MXCIV, M adds 1000, XC adds 90 and IV adds 4,
            // for 1994; the loop stops once the text is empty.
            for (int i = 12; i >= 0 && iRoman.Length > 0; --i)
            {
                ConvertDigit(ref iRoman, ref iDecimal, romans[i], decimals[i]);
            }

            return iDecimal;
        }
        public static void ConvertDigit(ref string AText, ref int IntRes, string Rom, int Arab)
        {
            // Upper-casing first lets lower-case numerals count; the caller's string is replaced
            // through ref.
            AText = AText.ToUpper();
            int i = 0;
            do
            {
                // Every occurrence of Rom anywhere in the text is counted and removed, one per
                // pass, so AText shrinks and the caller's next symbol sees only what is left.
                i = AText.IndexOf(Rom);
                if (i == -1)
                    break;
                IntRes = IntRes + Arab;
                AText = AText.Remove(i, Rom.Length);
            }
            while (i != -1 && AText.Length > 0);
        }

        public static void swap<T>(ref T val1, ref T val2)
        {
            T tempVal = val1;
            val1 = val2;
            val2 = tempVal;
        }

        /// <summary>
        /// 获取文字显示占用空间
        /// </summary>
        /// <param name="strValue">需要测量的值</param>
        /// <param name="dw">宽度</param>
        /// <param name="dh">高度</param>
        public static int MeasureLineCount(string strValue, int fontsize, string fontFamily, double dw, double dh)
        {
            FormattedText formattedText = new FormattedText(
                strValue,
                System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontsize,
                System.Windows.Media.Brushes.Black);

            // Rounds the single-line width divided by dw to the nearest whole number: a width of
            // 250 in a box 100 wide gives 2.5 + 0.5, so 3 lines.
            int iline = (int)((double)formattedText.WidthIncludingTrailingWhitespace / dw + 0.5);
            return iline;
        }

        public static void UpdateTargetData(DependencyObject target, DependencyProperty dp, bool bSaveAndValidate = true)
        {
            BindingExpression be = BindingOperations.GetBindingExpression(target, dp);
            if (bSaveAndValidate)
            {
                // UpdateSource pushes the control's current value into the bound source and runs
                // its validation rules; the other branch reloads the control from the source
                // instead.
                be.UpdateSource();
            }
            else
            {
                //将Source更新逻辑到UI绑定的上面。
                be.UpdateTarget();
            }
        }

        public static double MeasureTextWidth(string text, double fontSize, string fontFamily)
        {
            FormattedText formattedText = new FormattedText(
                    text,
                    System.Globalization.CultureInfo.InvariantCulture,
                    FlowDirection.LeftToRight,
                    new Typeface(fontFamily.ToString()),
                    fontSize,
                    System.Windows.Media.Brushes.Black);

            // The width of the text laid out on one line, trailing spaces included, in WPF
            // device-independent units.
            return formattedText.WidthIncludingTrailingWhitespace;
        }

        public static string ValueToString(object value, int iDecimal) // iDecimak c# string.Format("{0:N2}", value)
        {
            // For iDecimal 2 the format becomes "{0:N2}", so 1234.5 prints as 1,234.50 in a
            // culture that groups with commas.
            string struc = string.Format("N{0}", iDecimal);
            struc = "{0:" + struc + "}";
            return string.Format(struc, value);
        }

        /// <summary>
        /// Shrinks from ORIGINAL_FONT_SIZE in steps of FONT_SIZE_STEP until the text fits the
        /// rectangle, or until one more step would leave no size.
        /// </summary>
        public static float GetSuitableFontSize(System.Drawing.Graphics g, string fontname, string content,
            System.Drawing.Rectangle rectangle)
        {
            float fontsize = ShareElement.ORIGINAL_FONT_SIZE;  //从最大尺寸开始  
            System.Drawing.Font ft = new System.Drawing.Font(fontname, ShareElement.ORIGINAL_FONT_SIZE);  //实现定义一个字体对象  
            //计算文本长宽  
            float contentWidth = g.MeasureString(content, ft).Width;
            float contentHeight = g.MeasureString(content, ft).Height;
            // Width and height are both measured at each step. The guard on fontsize stops
            // shrinking once it is no larger than one step, so with the defaults the smallest
            // result is 0.5, reached after 31 steps.
            while ((contentWidth > rectangle.Width || contentHeight > rectangle.Height) && fontsize > ShareElement.FONT_SIZE_STEP)
            {
                // Each previous font is disposed before the next is made, and the last one after
                // the loop, so no font outlives the call.
                ft.Dispose();
                fontsize -= ShareElement.FONT_SIZE_STEP;  //以FONT_SIZE_STEP的幅度缩小字体  
                ft = new System.Drawing.Font(fontname, fontsize);
                contentWidth = g.MeasureString(content, ft).Width;
                contentHeight = g.MeasureString(content, ft).Height;
            }
            ft.Dispose();
            return fontsize;
        }

    }
}
