/*
 * Holds a WPF user control that redraws its wave views when a boolean dependency property is
 * switched on, plus three value converters used by bindings. Setting UpdataWave to true queues
 * RefreshDrawWave on the control's dispatcher. That method marks the wave for redraw, shows and
 * marks the bitmap when IsShowGJL is set or collapses it otherwise, and then sets UpdataWave back
 * to false so that the next true triggers again. The converters map bool to Visibility, text to
 * DateTime through ShareElement, and a float depth to two-decimal text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZALLALIA
{
    #region 自定义Label控件
    /// <summary>
    /// 自定义Label对象控件用来显示波形对象
    /// </summary>
    public partial class CurveStaff : UserControl
    {
        #region 初始化函数
        public CurveStaff()
        {
            InitializeComponent();
        }
        #endregion

        #region 属性及相关函数
        //  将该属性作为Dependency property
        public static readonly DependencyProperty UpdataCurrentDisplayViewProperty =
         DependencyProperty.Register(
           "UpdataWave",
            typeof(Boolean),
            typeof(CurveStaff),
            new SampleMetadata(false, SampleMetadataOptions.SampleOption));

        public Boolean UpdataWave
        {
            get => (Boolean)GetValue(UpdataCurrentDisplayViewProperty);
            set => SetValue(UpdataCurrentDisplayViewProperty, value);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if( e.NewValue == e.OldValue )
            {
                return;
            }
            // The property is matched by its registered name; the reset to false in
            // RefreshDrawWave raises another change, but it fails the UpdataWave check, so no
            // second refresh is queued.
            if( 0 == string.Compare(e.Property.Name, "UpdataWave") && UpdataWave )
            {
                // Dispatcher用了通过自己的方法执行回调函数
                // 通过BeginInvoke来调用，回调很快返回，当前线程不需要等待完成，BeginInvoke返回一个事件句柄
                Dispatcher.BeginInvoke(new refreshWave(RefreshDrawWave));
            }
        }
        private void RefreshDrawWave()
        {
            GJLWave.IsReDraw = true;
            // The manager's values are updated for the current label index before the bitmap is
            // marked for redraw.
            App.GJLWaveDateManager.UpdateGJLMessageValue(App.GJLWaveDateManager.CurrentLabelDataIndex);
            if( App.GJLWaveDateManager.IsShowGJL )
            {
                gJLBitmap.Visibility = Visibility.Visible;
                gJLBitmap.drawGJLBitMap.IsReDraw = true;
            }
            else
            {
                gJLBitmap.Visibility = Visibility.Collapsed;
            }
            // Resetting here lets a later assignment of true count as a change again.
            UpdataWave = false;
        }
        #endregion
    }
    #endregion

    #region 自定义IValueConverter类
    /// <summary>
    /// 布尔值与可见性之间的转换
    /// </summary>
    public class Boolen2VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws for null or a non-bool value; false gives Collapsed, so the
            // element also takes no layout space.
            if( (bool)value )
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Hidden and Collapsed both map back to false.
            if( (Visibility)value == Visibility.Visible )
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 文本与日期之间的转换
    /// </summary>
    public class Text2DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A value that is not a string reaches StrToDateTime as null.
            return ShareElement.StrToDateTime(value as string);
        }
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return ShareElement.DateTimeToStr((DateTime)value, 2);
        }
    }

    /// <summary>
    /// 为了让横向坐标不出现浮点误差，进行了转换
    /// </summary>
    public class FloatDepth2TextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Rounding to two decimals keeps float error out of axis labels, e.g. 2.3f shows as
            // 2.30 and 1.23456f as 1.23; the current culture's decimal separator is used.
            string strValue = ((float)value).ToString("0.00");
            return strValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            string strValue = value as string;
            // Parsing also uses the current culture; text that does not parse returns the int 0,
            // not a float.
            if( float.TryParse(strValue, out float actualValue) )
            {
                return actualValue;
            }
            return 0;
        }
    }
    #endregion
}
