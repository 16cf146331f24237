/*
 * Draws a ruler scale on a WPF element: a baseline along one edge, major ticks that four minor
 * ticks split into fifths, numeric labels, an optional unit and a description. A change to a
 * property registered with SampleMetadata and the SampleOption flag sets a dirty flag and queues
 * one RefreshRuler call on the dispatcher. That call invalidates the visual so OnRender runs
 * again. OnRender caches the actual size in fields, then hands off to DrawHorRuler or DrawVerRuler
 * according to StaffOrientation. Each of those first calls CalculatePara to derive the value step
 * and cell count from GraduationBeg, GraduationEnd and GraduationCount. When cells are too small
 * for their text, labels are thinned to every second, fourth or eighth cell, and so on. OffsetHor
 * and OffsetVer shift the scale and add extra cells beyond the shifted start.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZALLALIA
{
    public class CRulerControl : FrameworkElement
    {
        /// <summary>
        /// Most properties use SampleMetadata with SampleOption, so changing them schedules a
        /// repaint through OnPropertyChanged; the defaults give a vertical ruler on the left edge
        /// running from 0 to 250.
        /// </summary>
        public static readonly DependencyProperty StaffLoactionProperty = DependencyProperty.Register("StaffLoaction", typeof(StaffLoaction), typeof(CRulerControl), new SampleMetadata(StaffLoaction.left, SampleMetadataOptions.SampleOption));
        public static readonly DependencyProperty StaffOrientationProperty = DependencyProperty.Register("StaffOrientation", typeof(StaffOrientation), typeof(CRulerControl), new SampleMetadata(StaffOrientation.Vertocal, SampleMetadataOptions.SampleOption));
        public static readonly DependencyProperty GraduationBegProperty = DependencyProperty.Register("GraduationBeg", typeof(double), typeof(CRulerControl), new SampleMetadata(0.0, SampleMetadataOptions.SampleOption));
        public static readonly DependencyProperty GraduationEndProperty = DependencyProperty.Register("GraduationEnd", typeof(double), typeof(CRulerControl), new SampleMetadata(250.0, SampleMetadataOptions.SampleOption));
        /// <summary>
        /// Registered with plain UIPropertyMetadata, like DecimalCount, so the SampleMetadata cast
        /// in OnPropertyChanged yields null for it and setting it alone queues no repaint there;
        /// its value is the number of major cells the range is divided into.
        /// </summary>
        public static readonly DependencyProperty GraduationCountProperty = DependencyProperty.Register("GraduationCount", typeof(int), typeof(CRulerControl), new UIPropertyMetadata(10));
        public static readonly DependencyProperty RulerUnitProperty = DependencyProperty.Register("RulerUnit", typeof(string), typeof(CRulerControl), new SampleMetadata("", SampleMetadataOptions.SampleOption));
        public static readonly DependencyProperty RulerDescriptionProperty = DependencyProperty.Register("RulerDescription", typeof(string), typeof(CRulerControl), new SampleMetadata("", SampleMetadataOptions.SampleOption));
        /// <summary>
        /// Pixel shift of the horizontal scale; a nonzero value also makes DrawHorRuler add cells
        /// beyond the shifted start.
        /// </summary>
        public static readonly DependencyProperty OffsetHorProperty = DependencyProperty.Register("OffsetHor", typeof(float), typeof(CRulerControl), new SampleMetadata(0f, SampleMetadataOptions.SampleOption));
        /// <summary>
        /// Pixel shift of the vertical scale; a nonzero value also makes DrawVerRuler add cells
        /// beyond the shifted start.
        /// </summary>
        public static readonly DependencyProperty OffsetVerProperty = DependencyProperty.Register("OffsetVer", typeof(float), typeof(CRulerControl), new SampleMetadata(0f, SampleMetadataOptions.SampleOption));
        /// <summary>
        /// Number of decimals passed to ShareElement.ValueToString for every label.
        /// </summary>
        public static readonly DependencyProperty DecimalCountProperty = DependencyProperty.Register("DecimalCount", typeof(int), typeof(CRulerControl), new UIPropertyMetadata(0));


        /// <summary>
        /// True while a RefreshRuler call is queued; it keeps further property changes from
        /// queueing another until that call has run.
        /// </summary>
        private bool _sampleStatusDirty;
        public StaffLoaction StaffLoaction
        {
            get { return (StaffLoaction)GetValue(StaffLoactionProperty); }
            set { SetValue(StaffLoactionProperty, value); }
        }
        public StaffOrientation StaffOrientation
        {
            get { return (StaffOrientation)GetValue(StaffOrientationProperty); }
            set { SetValue(StaffOrientationProperty, value); }
        }

        public double GraduationBeg
        {
            get { return (double)GetValue(GraduationBegProperty); }
            set { SetValue(GraduationBegProperty, value); }
        }

        public double GraduationEnd
        {
            get { return (double)GetValue(GraduationEndProperty); }
            set { SetValue(GraduationEndProperty, value); }
        }

        public int GraduationCount
        {
            get { return (int)GetValue(GraduationCountProperty); }
            set { SetValue(GraduationCountProperty, value); }
        }

        public bool IsArrow { get; set; }

        public string RulerUnit
        {
            get { return (string)GetValue(RulerUnitProperty); }
            set { SetValue(RulerUnitProperty, value); }
        }

        public string RulerDescription
        {
            get { return (string)GetValue(RulerDescriptionProperty); }
            set { SetValue(RulerDescriptionProperty, value); }
        }

        public float OffsetHor
        {
            get { return (float)GetValue(OffsetHorProperty); }
            set { SetValue(OffsetHorProperty, value); }
        }

        public float OffsetVer
        {
            get { return (float)GetValue(OffsetVerProperty); }
            set { SetValue(OffsetVerProperty, value); }
        }
        public int DecimalCount
        {
            get { return (int)GetValue(DecimalCountProperty); }
            set { SetValue(DecimalCountProperty, value); }
        }
        static CRulerControl()
        {
            // Makes a style keyed on CRulerControl apply as this element's default style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CRulerControl), new FrameworkPropertyMetadata(typeof(CRulerControl)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.NewValue == e.OldValue) return;
            SampleMetadata metadata = e.Property.GetMetadata(typeof(CRulerControl)) as SampleMetadata;
            if (metadata != null)
            {
                // The dirty check merges a burst of changes, such as setting GraduationBeg,
                // GraduationEnd and RulerUnit together, into one queued RefreshRuler and therefore
                // one repaint.
                if (metadata.Options.HasFlag(SampleMetadataOptions.SampleOption) && !_sampleStatusDirty)
                {
                    _sampleStatusDirty = true;
                    // BeginInvoke runs RefreshRuler later on the UI thread, after the current
                    // work, instead of repainting inside the property change.
                    Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshRuler));
                }
            }
        }
        #region 呈现
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // The size is copied into fields so every drawing helper in this pass works from the
            // same width and height.
            _actualWidth = ActualWidth;
            _actualHeight = ActualHeight;
            SolidColorBrush BackGround = new SolidColorBrush(Colors.White);//设置背景色
            // The white background is painted first over the whole area, so it is present even
            // when the size check below stops the drawing.
            drawingContext.DrawRectangle(BackGround, null, new Rect(0, 0, _actualWidth, _actualHeight));
            // A width or height of exactly 1 leaves only the background: no baseline, ticks or
            // labels are drawn.
            if (_actualWidth == 1 || _actualHeight == 1) return;
            Pen CenterLine = new Pen(new SolidColorBrush(Colors.Black), 1);
            // Frozen before use; this one pen draws the baseline and every tick in the pass.
            CenterLine.Freeze();
            if (StaffOrientation == StaffOrientation.Horizontal)
            {
                DrawHorRuler(drawingContext, CenterLine);
            }
            else
            {
                DrawVerRuler(drawingContext, CenterLine);
            }

            CenterLine = null;
        }

        /// <summary>
        /// 用来接收属性修改的通知
        /// </summary>
        private void RefreshRuler()
        {
            // Clearing the flag first lets the next property change queue a new refresh.
            _sampleStatusDirty = false;
            // InvalidateVisual makes WPF call OnRender again with the current property values.
            this.InvalidateVisual();
        }
        #endregion
        #region 水平RULER的实现
        /// <summary>
        ///  画水平标尺
        /// </summary>
        /// <param name="drawingContext"></param>
        private void DrawHorRuler(DrawingContext drawingContext, Pen pen)
        {
            #region 画主

            // For a bottom ruler the baseline runs along the top edge at y 0, and its ticks and
            // labels go downward. Otherwise the baseline runs along the bottom edge and they go
            // upward.
            double HRD = StaffLoaction == ZALLALIA.StaffLoaction.bottom ? 0 : _actualHeight;
            drawingContext.DrawLine(pen, new Point(0, HRD), new Point(_actualWidth, HRD));
            CalculatePara();//计算画表级标时所需的基本参数
            // Multiplying by the step and dividing by it again leaves cellWith equal to the width
            // divided by the cell count. For example, width 500 with GraduationCount 10 gives 50
            // pixels per major cell, whatever the value range.
            double smallCellCount = _bigCellCount * _graduationBigStep;

            double cellWith = (_actualWidth / smallCellCount) * _graduationBigStep;
            // The label for one step past GraduationEnd serves as the widest expected label when
            // the spacing is sized.
            string strValue = ShareElement.ValueToString(GraduationEnd + _graduationBigStep, DecimalCount);
            FormattedText formattedText = GetFormattedText(strValue, _fontSize, true);
            // Half the label width again is kept as a gap between neighbouring labels.
            double maxtxtWith = formattedText.Width * 1.5;
            int txtFlag = 1;
            if (cellWith < maxtxtWith)
            {
                // Labels go on every txtFlag-th cell, a power of two. A label width of 20 needs 30
                // pixels; with 12-pixel cells the ratio is 2.5, log2 is about 1.32 and its ceiling
                // is 2, so txtFlag is 4 and every fourth tick gets a label.
                txtFlag = (int)Math.Ceiling(Math.Log(maxtxtWith / cellWith, 2));//log求整
                txtFlag = (int)Math.Pow(2, txtFlag * 1);//如果为2的2次幂为4；
            }
            // A zero width makes txtFlag 0; as in the vertical ruler, every tick is then labelled.
            if (txtFlag == 0) txtFlag = 1;
            // Labels sit 6 pixels below a top baseline, or 6 pixels plus their height above a
            // bottom one.
            double textY = StaffLoaction == ZALLALIA.StaffLoaction.bottom ? (HRD + 6) : (HRD - 6 - formattedText.Height);
            double X = 1;
            formattedText = null;

            double dbigcellData = 0;
            for (int i = 0; i <= _bigCellCount; i++)
            {
                // Major tick i lies i cells right of OffsetHor. Ticks left of 0 or more than 15
                // pixels past the right edge are skipped, but X still holds the last computed
                // position for the steps below.
                X = OffsetHor + cellWith * i;
                if (X < 0 || X > _actualWidth + 15) continue;
                DrawBigCellHor(drawingContext, pen, X, HRD, cellWith);
                if (i % txtFlag == 0)
                {
                    // Tick i shows GraduationBeg plus i steps: with 0 to 250 in 10 cells, tick 4
                    // reads 100.
                    dbigcellData = GraduationBeg + i * _graduationBigStep;
                    strValue = ShareElement.ValueToString(dbigcellData, DecimalCount);
                    DrawText(drawingContext, strValue, X, textY);
                }
                // After the last regular tick, one more cell past GraduationEnd is drawn if it
                // still fits inside the control, which is the case when a negative offset pulls
                // the scale left.
                if (i == _bigCellCount)
                {
                    if (X + cellWith < _actualWidth)
                    {
                        X += cellWith;
                        DrawBigCellHor(drawingContext, pen, X, HRD, cellWith);
                        if ((i + 1) % txtFlag == 0)
                        {
                            dbigcellData = GraduationBeg + (i + 1) * _graduationBigStep;
                            strValue = ShareElement.ValueToString(dbigcellData, DecimalCount);
                            DrawText(drawingContext, strValue, X, textY);
                        }
                    }
                }
            }
            // When myAlgorithm.Equal does not judge the offset equal to 0, extra cells are drawn
            // beyond the scale until X leaves the control; the do-while always draws at least one.
            if (myAlgorithm.Equal(OffsetHor, 0f) == false)
            {
                // A positive offset starts at OffsetHor and steps left, with values counting down
                // from 0. A negative one starts at the last X from the loop above and steps right,
                // continuing from the last labelled value.
                X = OffsetHor > 0f ? OffsetHor : X;
                dbigcellData = OffsetHor > 0f ? 0 : dbigcellData;//标尺的数值
                int AddOrCat = 1;
                do
                {
                    X += cellWith * ((OffsetHor > 0f) ? -1 : 1);
                    DrawBigCellHor(drawingContext, pen, X, HRD, cellWith);
                    // Every txtFlag-th extra cell gets a label, so with every tick labelled each
                    // extra cell does.
                    if (AddOrCat % txtFlag == 0)
                    {
                        // Only labelled cells change the value, so each label advances by txtFlag
                        // steps to cover the cells passed since the previous label.
                        dbigcellData += (_graduationBigStep * txtFlag) * ((OffsetHor > 0f) ? -1 : 1);
                        strValue = ShareElement.ValueToString(dbigcellData, DecimalCount);
                        DrawText(drawingContext, strValue, X, textY);
                    }
                    AddOrCat++;
                } while (X > 0 && X < _actualWidth);
            }
            if (!string.IsNullOrEmpty(RulerUnit))
            {
                formattedText = GetFormattedText(RulerUnit, _fontSize, true);//设置字体样式属性
                // The unit is right-aligned 1 pixel from the right edge, on the same row as the
                // tick labels.
                X = _actualWidth - 1 - formattedText.Width;//米 
                drawingContext.DrawText(formattedText, new Point(X, textY));
            }
            if (!string.IsNullOrEmpty(RulerDescription))
            {
                formattedText = GetFormattedText(RulerDescription, _fontSize, true);//设置字体样式属性
                // The description goes one text row further from the baseline than the labels and
                // is centred horizontally.
                textY = StaffLoaction == ZALLALIA.StaffLoaction.bottom ? HRD + 6 + formattedText.Height : HRD - 6 - formattedText.Height * 2;
                X = (_actualWidth - formattedText.Width) / 2;
                drawingContext.DrawText(formattedText, new Point(X, textY));
            }
            #endregion
        }

        /// <summary>
        /// Draws one major cell starting at X: a 5-pixel major tick, then four 3-pixel minor ticks
        /// at fifths of W, so W 50 puts them at X+10, +20, +30 and +40. The ticks point downward
        /// for a bottom ruler and upward otherwise.
        /// </summary>
        private void DrawBigCellHor(DrawingContext drawingContext, Pen pen, double X, double Y, double W)
        {
            #region 大单元格标尺
            double yStart = StaffLoaction == ZALLALIA.StaffLoaction.bottom ? (Y + 5) : (Y - 5);
            double yStartX = StaffLoaction == ZALLALIA.StaffLoaction.bottom ? (Y + 3) : (Y - 3);
            // The major tick is left out at X 0 or less, so none is drawn on the left edge itself.
            if (X > 0)
                drawingContext.DrawLine(pen, new Point(X, Y), new Point(X, yStart));
            for (int i = 1; i < 5; i++)
            {
                X += (0.2 * W);
                // Minor ticks outside 0 to the control width are skipped one by one, so a cell
                // that crosses an edge is drawn only in part.
                if (X < 0 || X > _actualWidth) continue;
                drawingContext.DrawLine(pen, new Point(X, Y), new Point(X, yStartX));
            }
            #endregion
        }

        /// <summary>
        /// 画文本
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="strValue"></param>
        /// <param name="textX"></param>
        /// <param name="textY"></param>
        /// <param name="bHor"></param>
        /// <param name="isNegative"></param>
        private void DrawText(DrawingContext drawingContext, string strValue,
            double textX, double textY, bool bHor = true, bool isNegative = false)
        {
            // The minus sign is appended to the end of the text; DrawVerRuler passes the absolute
            // value together with this flag.
            if (isNegative)
                strValue += "-";
            FormattedText formattedText = GetFormattedText(strValue, _fontSize, bHor);
            if (bHor)//对于水平位置，开始X坐标减去字符串宽的1/2,对于竖直，开始Y坐标、
            {
                // Horizontal labels are centred on textX and skipped when the tick lies left of 0.
                if (textX < 0) return;
                textX -= formattedText.Width / 2;
            }
            else
            {
                // Vertical labels are centred on textY and skipped when half their height would
                // cross the top edge or come within 2 pixels of the bottom edge.
                if (textY < formattedText.Height / 2 || textY > _actualHeight - 2 - formattedText.Height / 2) return;
                textY -= formattedText.Height / 2;
            }
            drawingContext.DrawText(formattedText, new Point(textX, textY));
            formattedText = null;
        }


        #endregion
        #region 垂直Ruler的实现
        /// <summary>
        /// 画垂直标尺
        /// </summary>
        /// <param name="drawingContext"></param>
        private void DrawVerRuler(DrawingContext drawingContext, Pen pen)
        {
            #region 画主
            // For a right ruler the baseline runs along the left edge at x 0, and its ticks and
            // labels go right. Otherwise the baseline runs along the right edge.
            double xPos = StaffLoaction == ZALLALIA.StaffLoaction.right ? 0 : _actualWidth;
            drawingContext.DrawLine(pen, new Point(xPos, 0), new Point(xPos, _actualHeight));
            CalculatePara();//计算画表级标时所需的基本参数
            double smallCellCount = _bigCellCount * _graduationBigStep;
            // As in the horizontal case, this is the height divided by the cell count: height 400
            // with 10 cells gives 40 pixels.
            double cellWith = (_actualHeight / smallCellCount) * _graduationBigStep;
            string strValue = ShareElement.ValueToString(GraduationEnd + _graduationBigStep, DecimalCount);
            FormattedText formattedText = GetFormattedText(strValue, _fontSize, false);
            // The spacing here depends on 1.5 times the label height, and txtFlag is then derived
            // as a power of two in the same way as for the horizontal ruler.
            double maxtxtHeight = formattedText.Height * 1.5;
            double maxtxtWith = formattedText.Width;
            int txtFlag = 1;
            if (cellWith < maxtxtHeight)
            {
                txtFlag = (int)Math.Ceiling(Math.Log(maxtxtHeight / cellWith, 2));
                txtFlag = (int)Math.Pow(2, txtFlag * 1);
            }
            // Labels start 6 pixels from the baseline, on the tick side.
            double textX = StaffLoaction == ZALLALIA.StaffLoaction.right ? xPos + 6 : (xPos - 6);
            double Y = 1;
            formattedText = null;

            double dbigcellData = 0;
            for (int i = 0; i <= _bigCellCount; i++)
            {
                // Values grow upward: tick 0 sits 1 pixel above the bottom edge shifted by
                // OffsetVer, and each later tick is one cell higher. DrawBigCellVer and DrawText
                // do the bounds checks for this loop.
                Y = OffsetVer + _actualHeight - 1 - cellWith * i;
                DrawBigCellVer(drawingContext, pen, xPos, Y, cellWith);
                // Keeps the modulo below from dividing by a zero txtFlag.
                if (txtFlag == 0) txtFlag = 1;
                if (i % txtFlag == 0)
                {
                    bool isnegativeValue = false;
                    dbigcellData = GraduationBeg + i * this._graduationBigStep;
                    // Negative values are formatted by magnitude and DrawText adds the sign
                    // through its isNegative flag, so -25 becomes 25 plus the flag.
                    if (dbigcellData < 0)
                    {
                        dbigcellData = -dbigcellData;
                        isnegativeValue = true;
                    }
                    strValue = ShareElement.ValueToString(dbigcellData, DecimalCount);
                    DrawText(drawingContext, strValue, textX, Y, false, isnegativeValue);

                }
            }
            if (myAlgorithm.Equal(OffsetVer, 0f) == false)
            {
                // A positive offset starts at OffsetVer and steps up, continuing from the last
                // labelled value. A negative one starts at the bottom edge shifted by the offset
                // and steps down from 0.
                Y = OffsetVer > 0f ? OffsetVer : _actualHeight + OffsetVer;//实际图像高度
                dbigcellData = OffsetVer > 0f ? dbigcellData : 0;//标尺的数值
                int AddOrCat = OffsetVer > 0f ? -1 : 1;
                int bbb = 1;
                do
                {
                    Y += cellWith * AddOrCat;
                    if (bbb % txtFlag == 0)
                    {
                        // AddOrCat is -1 when moving up, so each label adds txtFlag steps going up
                        // and subtracts them going down.
                        dbigcellData += -1 * txtFlag * _graduationBigStep * AddOrCat;
                        strValue = ShareElement.ValueToString(dbigcellData, DecimalCount);
                        DrawText(drawingContext, strValue, textX, Y, false);
                    }
                    DrawBigCellVer(drawingContext, pen, xPos, Y, cellWith);
                    bbb++;
                } while (Y >= 0 && Y <= _actualHeight);
            }

            if (!string.IsNullOrEmpty(RulerUnit))
            {
                formattedText = GetFormattedText(RulerUnit, _fontSize, false);//设置字体样式属性
                // The unit is drawn at the top, 1 pixel down, next to the baseline.
                Y = 1;
                drawingContext.DrawText(formattedText, new Point(textX, Y));
            }
            if (!string.IsNullOrEmpty(RulerDescription))
            {
                double DESH = 0;
                // The description is stacked one character per row and centred vertically; its x
                // sits left of the centre by twice the current character's width plus 5.
                for (int i = 0; i < RulerDescription.Length; i++)
                {
                    formattedText = GetFormattedText(RulerDescription.Substring(i, 1), _fontSize, true);//设置字体样式属性
                    DESH = (ActualHeight / 2) - formattedText.Height * RulerDescription.Length / 2;
                    textX = _actualWidth / 2 - formattedText.Width * 2 - 5;
                    drawingContext.DrawText(formattedText, new Point(textX, DESH + formattedText.Height * i));
                }
            }
            #endregion
        }


        /// <summary>
        /// 画大单元格切割线
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="pen"></param>
        /// <param name="X">大单元格线起始X坐标</param>
        /// <param name="Y">大单元格线起始Y坐标</param>
        /// <param name="dbigcell">竖直方向大单元格的高度</param>
        private void DrawBigCellVer(DrawingContext drawingContext, Pen pen,
            double X, double Y, double dbigcell)
        {
            #region 大单元格标尺
            // The major tick is 5 pixels and the minor ticks 3 pixels long, pointing right for a
            // right ruler and left otherwise.
            double xStart = StaffLoaction == ZALLALIA.StaffLoaction.right ? (X + 5) : (X - 5);
            double xStartY = StaffLoaction == ZALLALIA.StaffLoaction.right ? (X + 3) : (X - 3);
            // The major tick is drawn only from 0 down to one pixel short of the bottom edge.
            if (Y >= 0 && Y <= _actualHeight - 1)
                drawingContext.DrawLine(pen, new Point(X, Y), new Point(xStart, Y));
            for (int i = 1; i < 5; i++)
            {
                // Minor ticks go upward from Y at fifths of the cell, matching the upward growth
                // of the scale: a 40-pixel cell gives ticks at Y-8, -16, -24 and -32.
                Y -= dbigcell * 0.2;
                if (Y < 0 || Y > _actualHeight) continue;
                drawingContext.DrawLine(pen, new Point(X, Y), new Point(xStartY, Y));
            }
            #endregion
        }


        /// <summary>
        /// 字符串格式化
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private FormattedText GetFormattedText(string strValue, int fontSize, bool bHor)
        {
            // Each call builds a new FormattedText with the zh-cn culture, one fixed font family
            // and black text; the vertical ruler passes false to get right-to-left flow.
            FormattedText formattedText = new FormattedText
                    (strValue,  //要绘制的字符串
                    System.Globalization.CultureInfo.GetCultureInfo("zh-cn"),
                     bHor ? FlowDirection.LeftToRight : FlowDirection.RightToLeft,
                    new Typeface(new FontFamily("仿宋体"),
                        FontStyles.Normal,
                        FontWeights.Normal,
                        FontStretches.Normal),
                        fontSize,
                        System.Windows.Media.Brushes.Black
                        );//设置字体样式属性
            return formattedText;
        }



        #endregion

        #region 计算相关参数
        /// <summary>
        /// Copies of ActualWidth and ActualHeight taken in OnRender; 50 is only the starting value
        /// before the first render.
        /// </summary>
        private double _actualWidth = 50;
        private double _actualHeight = 50;
        //一个表级长度包含多少个大标尺
        private int _bigCellCount = 5;
        //一个大标尺物理代表多少长度
        private double _graduationBigStep = 1.0;
        /// <summary>
        /// Font size used for every label, the unit and the description.
        /// </summary>
        private int _fontSize = 14;

        /// <summary>
        /// Must run before cellWith is derived. For example, 0 to 250 with 10 cells gives a step of
        /// 25. A count of 0 sets the step to 1 and the cell count to 0, so the drawing loops reach
        /// only index 0.
        /// </summary>
        private void CalculatePara()
        {
            if (GraduationCount == 0)
            {
                _graduationBigStep = 1;
            }
            else
            {
                _graduationBigStep = (GraduationEnd - GraduationBeg) / GraduationCount;
            }
            _bigCellCount = GraduationCount;
        }
        #endregion
    }





}
