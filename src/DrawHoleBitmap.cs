/*
 * A WPF element that draws a hole-position map: a blue pile circle, a north arrow and an orange
 * marker whose place around the pile encodes a distance (0..1000) and a clockwise bearing from
 * north (0..359). CurrentDis and CurrrentAngle are dependency properties, and a change to either
 * goes through OnPropertyChanged into Refresh, which places the marker by polar maths in
 * CalculePointByAngledis and asks for a redraw. Dragging the marker runs the other way:
 * OnMouseMove turns the cursor into distance and bearing with CalculateDisAngle and writes them
 * back to the properties. OnRender re-centres the pile vertically each pass and places the marker
 * again before drawing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ZALLALIA
{
    /// <summary>
    /// Distance 1000 always maps to _maxDis pixels from the pile centre, so the marker stays on or
    /// inside that ring.
    /// </summary>
    public class DrawHoleBitmap : FrameworkElement
    {
        #region 配置数据参数
        /// <summary>
        /// Cached layout size, read again from ActualWidth/ActualHeight in OnInitialized and on
        /// every render; used for the background, the north-arrow length, the label position and
        /// IsWrongPoint.
        /// </summary>
        private double _actualWidth = 50;
        private double _actualHeight = 50;

        /// <summary>
        /// Pile centre in pixels; X keeps this fixed value, Y is replaced by half the height on
        /// each render.
        /// </summary>
        private float _BigCircleX = 168.5f;
        private float _BigCircleY = 130.5f;
        /// <summary>
        /// Pixel radius for distance 1000: a distance of 500 lies 50 px from the centre.
        /// </summary>
        private float _maxDis = 100f;

        /// <summary>
        /// Distance in thousandths of _maxDis; the default 1000 puts the marker on the outer ring.
        /// </summary>
        public static readonly DependencyProperty CurrentDisProperty = DependencyProperty.Register("CurrentDis", typeof(int), typeof(DrawHoleBitmap),
           new SampleMetadata(1000, SampleMetadataOptions.SampleOption));

        /// <summary>
        /// Bearing in degrees, clockwise from north (screen up); Refresh and OnRender move the
        /// marker only for 0..359.
        /// </summary>
        public static readonly DependencyProperty CurrrentAngleProperty = DependencyProperty.Register("CurrrentAngle", typeof(int),
            typeof(DrawHoleBitmap), new SampleMetadata(0, SampleMetadataOptions.SampleOption));

        /// <summary>
        /// Pile size; Refresh scales 1..2000 to a drawn radius, and values outside that range leave
        /// the last radius in place.
        /// </summary>
        public static readonly DependencyProperty PileRProperty = DependencyProperty.Register("PileR", typeof(int), typeof(DrawHoleBitmap),
           new SampleMetadata(0, SampleMetadataOptions.SampleOption));

        /// <summary>
        /// Drawn pile radius in pixels; 50 equals what PileR 1000 yields in Refresh.
        /// </summary>
        private double _piler = 50;

        /// <summary>
        /// Marker centre in pixels, written by the mouse handlers and by CalculePointByAngledis,
        /// read by the hit test and OnRender.
        /// </summary>
        private float _smallCircleX;
        private float _smallCircleY;
        /// <summary>
        /// True only between a mouse-down on the marker and the next button-up; OnMouseMove ignores
        /// moves while it is false.
        /// </summary>
        private bool _canMoveSmallCircle = false;

        /// <summary>
        /// Used for every degree/radian conversion in both directions, so both stay consistent with
        /// each other.
        /// </summary>
        private const double PI = 3.1415926;
        #endregion


        /// <summary>
        /// Makes theme style lookup use this type as its default style key.
        /// </summary>
        static DrawHoleBitmap()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawHoleBitmap), new
                FrameworkPropertyMetadata(typeof(DrawHoleBitmap)));
        }

        /// <summary>
        /// Each CLR setter stores the dependency value first and then raises the PropertyChanged
        /// event with the property name.
        /// </summary>
        public int CurrentDis
        {
            get { return (int)GetValue(CurrentDisProperty); }
            set
            {
                SetValue(CurrentDisProperty, value);
                OnPropertyChanged("CurrentDis");
            }
        }

        public int CurrrentAngle
        {
            get { return (int)GetValue(CurrrentAngleProperty); }
            set { SetValue(CurrrentAngleProperty, value); OnPropertyChanged("CurrrentAngle"); }
        }

        public int PileR
        {
            get { return (int)GetValue(PileRProperty); }
            set { SetValue(PileRProperty, value); OnPropertyChanged("PileR"); }
        }

        /// <summary>
        /// Redraws when any of the three map properties changes; other dependency properties only
        /// reach the base handler.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.NewValue == e.OldValue)
                return;

            string propName = e.Property.Name;
            if (String.Compare(propName, "CurrentDis") == 0 ||
               String.Compare(propName, "CurrrentAngle") == 0 ||
               String.Compare(propName, "PileR") == 0)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Starts the marker straight above the pile at full ring distance, which matches the
        /// defaults of distance 1000 and angle 0.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            _actualHeight = this.ActualHeight;
            _actualWidth = this.ActualWidth;

            _smallCircleX = _BigCircleX;
            _smallCircleY = _BigCircleY - _maxDis;
        }

        /// <summary>
        /// Pens, brushes and texts are built anew on each pass; drawing order sets stacking, so the
        /// background comes first and the marker is drawn over the pile.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            _actualHeight = this.ActualHeight;
            _actualWidth = this.ActualWidth;

            // The pile centre is moved to half the current height on every render. Hit tests and
            // angle maths read _BigCircleY, so they follow the latest layout, and the marker is
            // placed again around it. _BigCircleX stays at its fixed value.
            _BigCircleY = (float)_actualHeight / 2;
            // Out-of-range values skip the re-placement, so the marker keeps its last position.
            if (CurrentDis <= 1000 && CurrentDis >= 0 && CurrrentAngle >= 0 && CurrrentAngle <= 359)
                CalculePointByAngledis(CurrentDis, CurrrentAngle);

            SolidColorBrush _brush = new SolidColorBrush(Colors.White);
            Pen _pen = new Pen(new SolidColorBrush(Colors.Black), 1);

            drawingContext.DrawRectangle(_brush, _pen, new System.Windows.Rect(0, 0, _actualWidth, _actualHeight));

            //显示孔位图
            FormattedText _datatype = new FormattedText
                 (
                                    "孔位图",
                                    System.Globalization.CultureInfo.GetCultureInfo("zh-cn"),
                                    System.Windows.FlowDirection.LeftToRight,
                                    new Typeface("仿宋体"),
                                    25,
                                    new SolidColorBrush(Colors.Black) //Typeface : 字体族集体
                );
            drawingContext.DrawText(_datatype, new System.Windows.Point(20, 10));

            //画N 指向
            _brush = null;
            _brush = new SolidColorBrush(Colors.Blue);
            Pen _pen1 = new Pen(new SolidColorBrush(Colors.Blue), 1);
            // The north line hangs down from the arrow tip and grows with a third of the control
            // height.
            drawingContext.DrawLine(_pen1, new System.Windows.Point(45, 90), new System.Windows.Point(45, 90 + _actualHeight / 3 + 10));
            drawingContext.DrawGeometry(_brush, _pen1, System.Windows.Media.Geometry.Parse("M 40 90 L 45 82 L 50 90 Z"));

            _datatype = null;
            _datatype = new FormattedText
                (
                                   "N",
                                   System.Globalization.CultureInfo.GetCultureInfo("zh-cn"),
                                   System.Windows.FlowDirection.LeftToRight,
                                   new Typeface("楷书"),
                                   20,
                                   new SolidColorBrush(Colors.Black) //Typeface : 字体族集体
               );
            drawingContext.DrawText(_datatype, new System.Windows.Point(55, 74));

            //画桩
            _brush = null;
            _brush = new SolidColorBrush(Colors.Blue);
            // The pile is drawn with the same radius on both axes, from PileR through Refresh.
            drawingContext.DrawEllipse(_brush, _pen, new System.Windows.Point((double)_BigCircleX, (double)_BigCircleY), _piler, _piler);

            //拖动小圆
            _brush = null;
            _brush = new SolidColorBrush(Colors.Orange);
            drawingContext.DrawEllipse(_brush, _pen, new System.Windows.Point(_smallCircleX, _smallCircleY), 5, 5);

            // The label shows the stored integers, so during a drag it reads the clamped or
            // truncated values, not the raw cursor distance.
            FormattedText _disAngle = new FormattedText(ShareElement.ToString(CurrentDis, 0) + "mm" + "," + ShareElement.ToString(CurrrentAngle, 0) + "°",
                                 System.Globalization.CultureInfo.GetCultureInfo("zh-cn"),
                                 System.Windows.FlowDirection.LeftToRight,
                                 new Typeface("仿宋体"),
                                 20,
                                 new SolidColorBrush(Colors.Black) //Typeface : 字体族集体
         );
            drawingContext.DrawText(_disAngle, new System.Windows.Point((_actualWidth * 2 / 3 - 20), 10));
        }

        /// <summary>
        /// A press starts a drag only when it lands within the hit radius used by
        /// isPointISmallnCircle; any other press clears the drag flag.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Point Pos = e.GetPosition(this);

            //计算鼠标位置和小圆圆心的距离
            if (isPointISmallnCircle(Pos) == true)
            {
                _canMoveSmallCircle = true;
                // Captured, so the button-up still arrives when it happens outside the control.
                CaptureMouse();
            }
            else
            {
                _canMoveSmallCircle = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_canMoveSmallCircle == true)
            {
                Point Pos = e.GetPosition(this);

                int currentDis = 0;
                int currentAngle = 0;
                // False means the cursor is past distance 1000; the marker is then pinned to the
                // ring along the cursor's bearing instead of following the cursor.
                if (CalculateDisAngle(Pos, out currentDis, out currentAngle) == false)
                {
                    currentDis = 1000;
                    CalculePointByAngledis(currentDis, currentAngle);
                }
                else
                {
                    // Inside the ring the marker follows the cursor exactly.
                    _smallCircleX = (float)Pos.X;
                    _smallCircleY = (float)Pos.Y;
                }

                // When these values change, Refresh re-places the marker from the integer values,
                // which can shift it slightly from the raw cursor position.
                CurrentDis = currentDis;
                CurrrentAngle = currentAngle;
            }
        }

        /// <summary>
        /// Ends any drag and gives up the capture taken on mouse-down.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            _canMoveSmallCircle = false;
            ReleaseMouseCapture();
        }

        //点是否符合要求
        private bool IsWrongPoint(Point point)
        {
            // Measures from the middle of the control, not from the pile centre, and returns true
            // when the point lies within _maxDis of it.
            float distance = 0f;
            float xdis = (float)(point.X - _actualWidth / 2);
            float ydis = (float)(point.Y - _actualHeight / 2);
            distance = xdis * xdis + ydis * ydis;
            if ((float)Math.Sqrt(distance) - _maxDis > 0)
            {
                return false;
            }
            return true;
        }

        //计算当前点是否在可以移动的圆内
        private bool isPointISmallnCircle(Point point)
        {
            // Hit test against the marker with a 9 px tolerance, larger than the 5 px radius
            // drawn, so it is easier to grab.
            float distance = 0f;
            float xdis = (float)(point.X - _smallCircleX);
            float ydis = (float)(point.Y - _smallCircleY);
            distance = xdis * xdis + ydis * ydis;
            if ((float)Math.Sqrt(distance) - 9 > 0)
            {
                return false;
            }
            return true;
        }

        //计算距离和角度
        private bool CalculateDisAngle(Point point, out int currentDis, out int currentAngle)
        {
            bool _isInRing = false;

            float _mousex = (float)point.X;
            float _mousey = (float)point.Y;

            float _xdis = _mousex - _BigCircleX;
            float _ydis = _mousey - _BigCircleY;

            float _dis = (float)Math.Sqrt(_xdis * _xdis + _ydis * _ydis);
            // Asin of |dx|/dis gives only 0..90. The branches below turn it into a full bearing
            // using the signs of dx and dy. Screen y grows downward, so a negative dy means north.
            // On the pile centre itself there is no bearing, and 0 is taken.
            int _angle = _dis > 0 ? (int)(Math.Asin(Math.Abs(_xdis) / _dis) * 180 / PI) : 0; //基本角度

            // Axis cases are tested before the quadrants, so points straight along an axis get
            // exact 0/90/180/270 values; in the north-east quadrant the base angle is already the
            // bearing.
            if (myAlgorithm.Equal(_xdis, 0) && _ydis < 0)
            {
                _angle = 0;
            }
            else if (_xdis > 0 && _ydis < 0)
            {
            }
            else if (_xdis > 0 && myAlgorithm.Equal(_ydis, 0))
            {
                _angle = 90;
            }
            else if (_xdis > 0 && _ydis > 0)
            {
                // South-east, for example: dx=30, dy=40 gives dis=50, base 36 (asin 0.6,
                // truncated), bearing 180-36=144.
                _angle = 180 - _angle;
            }
            else if (myAlgorithm.Equal(_xdis, 0) && _ydis > 0)
            {
                _angle = 180;
            }
            else if (_xdis < 0 && _ydis > 0)
            {
                // South-west: the base angle is measured from south, so it is added to 180.
                _angle = 180 + _angle;
            }
            else if (_xdis < 0 && myAlgorithm.Equal(_ydis, 0))
            {
                _angle = 270;
            }
            else if (_xdis < 0 && _ydis < 0)
            {
                // North-west with a base of 0 would give 360, so it is held at 359 to keep the
                // bearing in 0..359.
                if (360 - _angle == 360)
                {
                    _angle = 359;
                }
                else
                {
                    _angle = 360 - _angle;
                }
            }

            // Scaled to thousandths of _maxDis and truncated: dx=50, dy=-50 gives dis≈70.71 and
            // distance 707, bearing 45.
            currentDis = (int)((_dis / _maxDis) * 1000);
            currentAngle = _angle;

            if (currentDis <= 1000)
            {
                _isInRing = true;
            }

            return _isInRing;
        }

        //通过计算出来的角度和距离计算点位置
        private void CalculePointByAngledis(int _currentdis, int _currentAngle)
        {
            // Pixel distance from the scaled value, e.g. 500 becomes 50 px.
            float _trueDis = (float)_currentdis * _maxDis / 1000;
            if (myAlgorithm.Equal(_currentAngle, 0))
            {
                _smallCircleX = _BigCircleX;
                _smallCircleY = _BigCircleY - _trueDis;

                return;
            }

            // Every non-axis range uses x = cx + d·sin θ, y = cy − d·cos θ, since screen y grows
            // down; 500 at 30° gives x = 193.5 and y = cy − 43.3. An angle outside 0..359 matches
            // no branch and leaves the marker unchanged.
            if (_currentAngle > 0 && _currentAngle < 90)
            {
                _smallCircleX = (float)(_BigCircleX + _trueDis * Math.Sin(_currentAngle * PI / 180));
                _smallCircleY = (float)(_BigCircleY - _trueDis * Math.Cos(_currentAngle * PI / 180));

                return;
            }

            if (myAlgorithm.Equal(_currentAngle, 90))
            {
                _smallCircleX = (float)(_BigCircleX + _trueDis);
                _smallCircleY = _BigCircleY;

                return;
            }

            if (_currentAngle > 90 && _currentAngle < 180)
            {
                _smallCircleX = (float)(_BigCircleX + _trueDis * Math.Sin(_currentAngle * PI / 180));
                _smallCircleY = (float)(_BigCircleY - _trueDis * Math.Cos(_currentAngle * PI / 180));

                return;
            }

            if (myAlgorithm.Equal(_currentAngle, 180))
            {
                _smallCircleX = _BigCircleX;
                _smallCircleY = (float)(_BigCircleY + _trueDis);

                return;
            }

            if (_currentAngle > 180 && _currentAngle < 270)
            {
                _smallCircleX = (float)(_BigCircleX + _trueDis * Math.Sin(_currentAngle * PI / 180));
                _smallCircleY = (float)(_BigCircleY - _trueDis * Math.Cos(_currentAngle * PI / 180));

                return;
            }

            if (myAlgorithm.Equal(_currentAngle, 270))
            {
                _smallCircleX = (float)(_BigCircleX - _trueDis);
                _smallCircleY = _BigCircleY;

                return;
            }

            if (_currentAngle > 270 && _currentAngle < 360)
            {
                _smallCircleX = (float)(_BigCircleX + _trueDis * Math.Sin(_currentAngle * PI / 180));
                _smallCircleY = (float)(_BigCircleY - _trueDis * Math.Cos(_currentAngle * PI / 180));

                return;
            }
        }

        #region 事件
        /// <summary>
        /// Raised from the CLR property setters only; changes made straight through SetValue or
        /// bindings do not raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        //触发属性变化
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //值改变
        private void Refresh()
        {
            if (PileR <= 2000 && PileR > 0)
            {
                // Linear scale: PileR 1000 gives 50 px, 2000 gives 100 px.
                _piler = ((double)PileR * 1.0 / 1000 * 50);
            }

            // Redraw is requested only for a valid distance and angle, so an out-of-range value
            // leaves the picture as it was.
            if (CurrentDis <= 1000 && CurrentDis >= 0 && CurrrentAngle >= 0 && CurrrentAngle <= 359)
            {
                CalculePointByAngledis(CurrentDis, CurrrentAngle);
                this.InvalidateVisual();
            }
        }

        protected bool _bsampleStatusDirty;
    }
}
