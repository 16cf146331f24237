/*
 * Draws a label strip made of six horizontal guide lines and, for each entry of the wave manager's
 * LabelDataIndex, an ellipse placed horizontally by the matching DrawX value, with that value and
 * an "m" suffix printed below it. The static DrawGJ renders this into a WriteableBitmap through
 * System.Drawing for a given size and manager. The element itself draws through WPF: a change to
 * ActualWidth or ActualHeight, or IsReDraw becoming true, queues RefreshStaff. RefreshStaff caches
 * the size, resets IsReDraw, recomputes the scale in setValue and invalidates, and OnRender then
 * draws from those cached fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace ZALLALIA
{
    class DrawGJLBitMap:FrameworkElement
    {
        /// <summary>
        /// Setting this to true asks for a redraw. RefreshStaff sets it back to false so that the
        /// next true is again a change.
        /// </summary>
        public  static readonly DependencyProperty IsReDrawProperty;
        static DrawGJLBitMap()
        {
            IsReDrawProperty = DependencyProperty.Register("IsReDraw", typeof(bool), typeof(DrawGJLBitMap), new SampleMetadata(false, SampleMetadataOptions.SampleOption));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawGJLBitMap), new FrameworkPropertyMetadata(typeof(DrawGJLBitMap)));
        }
        /// <summary>
        /// 是否需要重绘
        /// </summary>
        public bool IsReDraw
        {
            get { return (bool)GetValue(IsReDrawProperty); }
            set { SetValue(IsReDrawProperty, value); }
        }
        /// <summary>
        /// Size and horizontal scale cached for OnRender; the 50 × 50 size is used until the first
        /// refresh.
        /// </summary>
        private double _actualWidth=50, _actualHeight=50, _pixelRadioX=1;
        private int LabeDataCount;
        private List<int> labedataindex;//伽马标记点数据的索引：硬件有伽马标记点数据的值对应的索引

        private float MinX, MaxX;
        /// <summary>
        /// Until setValue runs, X is null and LabeDataCount is 0, so the instance DrawGJ draws only
        /// the guide lines.
        /// </summary>
        private float[] X;
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            this.DrawGJ(drawingContext);
        }
        /// <summary>
        /// The System.Drawing bitmap wraps the back buffer directly, so waveBitmap must be at least
        /// width × height with 3 bytes per pixel (such as Bgr24). All drawing happens between Lock
        /// and Unlock, and AddDirtyRect marks the whole area for WPF to show.
        /// </summary>
        public static void DrawGJ(ref WriteableBitmap waveBitmap, int width, int height,WaveDataManager waveDataManager)
        {
            waveBitmap.Lock();
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, waveBitmap.BackBufferStride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, waveBitmap.BackBuffer))
            {
                using (System.Drawing.Graphics photo = System.Drawing.Graphics.FromImage(bitmap))
                {
                    System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black, 2f);
                    // graw equals height, so height - graw is 0. The lines fall at y = 2, h, 2h …
                    // 5h, the ellipses start at the top, and the labels sit just below 5h.
                    int graw=height;
                    // The first 100 pixels are a left margin; values are spread over the remaining
                    // rw pixels.
                    int rw = width-100;
                    float h=graw / 6f;
                    #region 释放 
                    photo.DrawLine(p, new System.Drawing.PointF(100, height - graw+2), new System.Drawing.PointF(width, height-graw+2));
                    photo.DrawLine(p, new System.Drawing.PointF(100,height-graw+ h), new System.Drawing.PointF(width,height-graw+h));
                    photo.DrawLine(p, new System.Drawing.PointF(100, height-graw + h * 2), new System.Drawing.PointF(width, height-graw + h * 2));
                    photo.DrawLine(p, new System.Drawing.PointF(100,height-graw + h * 3), new System.Drawing.PointF(width,height-graw + h * 3));
                    photo.DrawLine(p, new System.Drawing.PointF(100,height-graw + h * 4), new System.Drawing.PointF(width,height-graw + h * 4));
                    photo.DrawLine(p, new System.Drawing.PointF(100,height-graw + h * 5), new System.Drawing.PointF(width,height-graw + h * 5));
                    #endregion
                    System.Drawing.Pen p2 = new System.Drawing.Pen(System.Drawing.Color.Black, 2f);
                    
                    int count = waveDataManager.LabelDataIndex.Count;
                    List<int> labelDataInde = waveDataManager.LabelDataIndex;
                    double radio = 0;
                    float[] data = waveDataManager.DrawX.ToArray();
                    float max = myAlgorithm.GetMaxValue(data, data.Length);
                    float min = myAlgorithm.GetMinValue(data, data.Length);
                    // Raises max to the next half step above it, leaving room on the right. 3.2
                    // becomes 3.5, while 3.7 and 3.5 itself become 4.0, because (int) truncates
                    // before 0.5 is added.
                    float maxtoint = (float)((int)max + 0.5);
                    {
                        if (maxtoint > max)
                        {
                            max = maxtoint;
                        }
                        else
                        {
                            max = (float)(maxtoint + 0.5);
                        }
                    }
                    // A span that myAlgorithm.Equal reports as zero would divide by zero, so the
                    // scale falls back to 1 pixel per unit.
                    if (!myAlgorithm.Equal(max - min, 0))
                    {
                        radio = rw / (max - min);
                    }
                    else
                    {
                        radio = 1;
                    }
                    string roomTempText = String.Empty;
                    for (int i = 0; i < count; i++)
                    {
                        // x = (value - min) * radio + 100. For example, width 600, height 120, min
                        // 0 and max 2.5 give radio 200, so 1.0 lands at 300; the ellipse, graw / 8
                        // = 15 px wide, starts at 300 - 7 (integer division) and is h * 5 = 100 px
                        // tall. Each LabelDataIndex entry must be a valid index into DrawX.
                        photo.DrawEllipse(p2, (float)((data[labelDataInde[i]] - min) * radio) - graw / 16 + 100, height - graw, graw / 8, h * 5);
                        roomTempText = ShareElement.ValueToString(data[labelDataInde[i]], 2) + "m";
                        System.Drawing.Font drawFont = new System.Drawing.Font("仿宋体", 14, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                        System.Drawing.SolidBrush drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);                    
                        photo.DrawString(roomTempText, drawFont, drawBrush, (float)((data[labelDataInde[i]] - min) * radio - 15+100), height-graw+h*5+2);
                        drawFont.Dispose(); drawBrush.Dispose();
                    }
                }
            }
            waveBitmap.AddDirtyRect(new Int32Rect(0, 0, width, height));
            waveBitmap.Unlock();
          
        }
        public  void ExportGJL()
        {
        }
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.NewValue == e.OldValue)
                return;
            var propertyName = e.Property.Name;
            // Both triggers defer RefreshStaff through the dispatcher, so the refresh runs after
            // this property change has completed rather than inside it.
            if (string.Compare(propertyName, "ActualHeight") == 0 || string.Compare(propertyName, "ActualWidth") == 0)
                this.Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshStaff));
            // The IsReDraw check also stops the reset to false inside RefreshStaff from queuing
            // another refresh.
            if (string.Compare(propertyName, "IsReDraw") == 0 && IsReDraw)
                this.Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshStaff));

        }
        /// <summary>
        /// The size is cached and the scale recomputed before InvalidateVisual, so the following
        /// OnRender uses matching values.
        /// </summary>
        private void RefreshStaff()
        {
            _actualHeight = ActualHeight;
            _actualWidth = ActualWidth;
            IsReDraw = false;
            setValue();
            this.InvalidateVisual();
        }
        private void setValue()
        {
            LabeDataCount = App.GJLWaveDateManager.LabelDataIndex.Count;
            labedataindex = App.GJLWaveDateManager.LabelDataIndex;
            _pixelRadioX = 0;
            X = App.GJLWaveDateManager.DrawX.ToArray();
            MaxX = myAlgorithm.GetMaxValue(X,X.Length);
            MinX = myAlgorithm.GetMinValue(X,X.Length);
            float tmpMaxX = (float)((int)MaxX + 0.5);
            {
                if (tmpMaxX > MaxX)
                {
                    MaxX = tmpMaxX;
                }
                else
                {
                    MaxX = (float)(tmpMaxX + 0.5);
                }
            }
            if (!myAlgorithm.Equal(MaxX - MinX, 0))
            {
                // Unlike the bitmap version there is no left margin: MinX maps to x = 0 and MaxX
                // to the full ActualWidth.
                _pixelRadioX = ActualWidth / (MaxX - MinX);
            }
            else
            {
                _pixelRadioX = 1;
            }
        }
        /// <summary>
        /// Uses only the cached fields. It draws 4 px guide lines at y = 0, h … 5h, with h a sixth
        /// of the height, then 2 px ellipses centred vertically on the five bands with half-width
        /// height / 16, each labelled at y = 5h, 15 px left of its centre.
        /// </summary>
        private void DrawGJ(DrawingContext drawingContext)
          {
              Pen wavePen = new Pen(new SolidColorBrush(Colors.Black), 4);
              float h=(float)(_actualHeight / 6f);
              #region 释放 
              drawingContext.DrawLine(wavePen, new System.Windows.Point(0, 0), new System.Windows.Point(_actualWidth, 0));
              drawingContext.DrawLine(wavePen, new System.Windows.Point(0,h), new System.Windows.Point(_actualWidth, h));
              drawingContext.DrawLine(wavePen, new System.Windows.Point(0, h * 2), new System.Windows.Point(_actualWidth, h * 2));
              drawingContext.DrawLine(wavePen, new System.Windows.Point(0, h * 3), new System.Windows.Point(_actualWidth, h * 3));
              drawingContext.DrawLine(wavePen, new System.Windows.Point(0, h * 4), new System.Windows.Point(_actualWidth, h * 4));
              drawingContext.DrawLine(wavePen, new System.Windows.Point(0, h * 5), new System.Windows.Point(_actualWidth, h * 5));
              #endregion
              wavePen.Thickness = 2;
              for (int i = 0; i < LabeDataCount; i++)
              {
                  drawingContext.DrawEllipse(null, wavePen, new System.Windows.Point((X[labedataindex[i]] - MinX) * _pixelRadioX, h*5/2), _actualHeight /16, h * 5 / 2);
                  FormattedText text = new FormattedText(ShareElement.ValueToString(X[this.labedataindex[i]], 2) + "m", System.Globalization.CultureInfo.GetCultureInfo("zh-cn"), FlowDirection.LeftToRight, new Typeface("仿宋体"), 15, Brushes.Black);
                  drawingContext.DrawText(text, new System.Windows.Point((X[labedataindex[i]] - MinX) * _pixelRadioX-15, h*5));
              }
          }
    }
}
