/*
 * Holds one curve's display settings: its label, colour, line-style index and line-width index.
 * Each property setter raises PropertyChanged only when the value actually changes, so bound views
 * refresh without redundant notifications. The copy constructor and Copy write the backing fields
 * directly and raise no events, so bindings on an existing item are not refreshed by Copy.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace ZALLALIA
{
    /// <summary>
    /// 曲线定义类
    /// </summary>
    public class CurveStyleItem : INotifyPropertyChanged
    {
        //曲线名称
        private string _sLabelContent = "";

        //颜色
        private Color _clr = Colors.Black;

        /// <summary>
        /// Plain integers with no range check; whatever list they index lives outside this class.
        /// </summary>
        private int _styleIndex, _widthIndex;

        public CurveStyleItem()
        {

        }

        /// <summary>
        /// Reads the other item's four values through its getters; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public CurveStyleItem(CurveStyleItem other)
        {
            _sLabelContent = other.sLabelContent;
            _clr = other.clrValue;
            _styleIndex = other.lineStyleIndex;
            _widthIndex = other.lineWidthIndex;
        }

        /// <summary>
        /// Assigning fields instead of properties means subscribers are not told about the change,
        /// so a bound view keeps showing the old values until it rebinds.
        /// </summary>
        public void Copy(CurveStyleItem other)
        {
            _sLabelContent = other.sLabelContent;
            _clr = other.clrValue;

            _styleIndex = other.lineStyleIndex;
            _widthIndex = other.lineWidthIndex;
        }

        //下面定义曲线的属性
        ////设置曲线名称
        public string sLabelContent
        {
            get
            {
                return _sLabelContent;
            }
            set
            {
                // The inequality check suppresses a notification when the same label is assigned
                // again, e.g. setting "A" to "A" raises nothing.
                if (_sLabelContent != value)
                {
                    _sLabelContent = value;
                    OnPropertyChanged("sLabelContent");
                }
            }
        }

        //获取曲线颜色
        public Color clrValue
        {
            get
            {
                return _clr;
            }
            set
            {
                if (_clr != value)
                {
                    _clr = value;
                    OnPropertyChanged("clrValue");
                }
            }
        }

        public int lineStyleIndex
        {
            get
            {
                return _styleIndex;
            }
            set
            {
                if (_styleIndex != value)
                {
                    _styleIndex = value;
                    OnPropertyChanged("lineStyleIndex");
                }
            }
        }

        public int lineWidthIndex
        {
            get
            {
                return _widthIndex;
            }
            set
            {
                if (_widthIndex != value)
                {
                    _widthIndex = value;
                    OnPropertyChanged("lineWidthIndex");
                }
            }
        }

        //重载事件，连接属性值变化的通知消息
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed in must match the property name exactly, or WPF bindings will ignore the
        /// notification; the null check covers the case with no subscribers.
        /// </summary>
        private void OnPropertyChanged(string PropertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChangedEventArgs MyEventArgs = new PropertyChangedEventArgs(PropertyName);
                PropertyChanged(this, MyEventArgs);
            }
        }

    }
}
