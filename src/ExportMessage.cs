/*
 * Draws three labelled readings, H, Z and DZDH, as rows of text into a bitmap that the element
 * paints on render. Setting any of those values, or a change in the element's actual size, lands
 * in the OnPropertyChanged override, which sets a dirty flag and queues RefreshStaff on the
 * dispatcher instead of drawing at once. RefreshStaff copies the size, DrawWaveMsg rebuilds the
 * bitmap with GDI+ over its back buffer, and InvalidateVisual makes OnRender paint it.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace ZALLALIA
{
    public class ExportMessage : FrameworkElement
    {
        /// <summary>
        /// Raised only by the CLR setters below; values set through SetValue or a binding reach the
        /// dependency property without going through them, so no event fires.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)//触发提醒事件
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Each of the three properties registers SampleMetadata with SampleOption, which is the
        /// flag OnPropertyChanged checks before queueing a redraw.
        /// </summary>
        public static readonly DependencyProperty HDisProperty=DependencyProperty.Register("H",typeof(float),typeof(ExportMessage),new SampleMetadata(0.0f,SampleMetadataOptions.SampleOption));
        public static readonly DependencyProperty ZDisProperty = DependencyProperty.Register("Z", typeof(float), typeof(ExportMessage), new SampleMetadata(0.0f, SampleMetadataOptions.SampleOption));
        public static readonly DependencyProperty DZDHDisProperty = DependencyProperty.Register("DZDH", typeof(float), typeof(ExportMessage), new SampleMetadata(0.0f, SampleMetadataOptions.SampleOption));

        public float H
        {
            get { return (float)GetValue(HDisProperty); }
            set
            {
                SetValue(HDisProperty, value);
                this.OnPropertyChanged("H");
            }
        }
        public float Z
        {
            get { return (float)GetValue(ZDisProperty); }
            set {
                SetValue(ZDisProperty, value);
                OnPropertyChanged("Z");
            }
        }

        public float DZDH
        {
            get { return (float)GetValue(DZDHDisProperty); }
            set
            {
                SetValue(DZDHDisProperty, value);
                OnPropertyChanged("DZDH");
            }
        }

        /// <summary>
        /// Overwritten with the real size in RefreshStaff before the first bitmap is drawn, so
        /// these starting values never reach the screen.
        /// </summary>
        double _FactualHeight = 200;  //实际高度
        double _FactualWidth = 80;    //实际宽度
        /// <summary>
        /// True while a refresh is queued and not yet run; it lets several value changes share one
        /// queued RefreshStaff.
        /// </summary>
        bool _bsampleStatusDirty=false; //属性发生变化
        //构造函数
        static ExportMessage()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExportMessage), new FrameworkPropertyMetadata(typeof(ExportMessage)));
        }
        WriteableBitmap _waveMsgBitmap=null;
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)//属性发生变化
        {
            base.OnPropertyChanged(e);
            if (e.NewValue == e.OldValue)//属性值未发生改变
                return;

            string strPropertyName = e.Property.Name;            
            // ActualHeight and ActualWidth changes queue a refresh every time, without checking
            // the dirty flag, so a resize always picks up the new size.
            if (string.Compare(strPropertyName, "ActualHeight") == 0 || string.Compare(strPropertyName, "ActualWidth") == 0)//高度宽度发生改变
            {
                 _bsampleStatusDirty = true;
                this.Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshStaff));
            }
            else
            {
                SampleMetadata asSampleMetadata = e.Property.GetMetadata(typeof(ExportMessage)) as SampleMetadata;
                // For other properties only those registered with SampleOption metadata count, and
                // only if no refresh is already waiting.
                if (asSampleMetadata != null && asSampleMetadata.Options.HasFlag(SampleMetadataOptions.SampleOption) && !_bsampleStatusDirty)//刷新
                {
                    _bsampleStatusDirty = true;
                    this.Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshStaff));
                }
            }
        }
        protected override void OnRender(DrawingContext drawingContext)//获取DrawingContext和重绘控件
        {            
            base.OnRender(drawingContext);

            if (_waveMsgBitmap != null)
            {
                this.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);//关闭抗锯齿
                //绘制
                drawingContext.DrawImage(_waveMsgBitmap, new Rect(0, 0, _FactualWidth, _FactualHeight));
            }
        }

        private void DrawWaveMsg()//绘制波形信息   
        {
            // Needs at least 2 pixels of height and 4 of width: a width of 3.5 gives (int)2.5 = 2,
            // below 3, so nothing is drawn and the previous bitmap stays.
            if ((int)(_FactualHeight - 1) < 1 || (int)(_FactualWidth - 1) < 3)
                return;

            _waveMsgBitmap = null;
            // Replacing the bitmap before the null check means a failed creation leaves
            // _waveMsgBitmap null and OnRender then paints nothing.
            _waveMsgBitmap = DrawImageTool.CreateWriteableBitmap((int)_FactualWidth, (int)_FactualHeight, 96, 96);
            if (_waveMsgBitmap == null)
                return;

            var mainwindow = System.Windows.Application.Current.MainWindow;
            int nWidth = (int)_FactualWidth;
            int nHeight = (int)_FactualHeight;
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black, 2);
            System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            _waveMsgBitmap.Lock();//锁定位图
            // The GDI+ bitmap wraps the back buffer with its stride, so every GDI+ draw writes
            // straight into the WPF bitmap; this must stay between Lock and Unlock, with the
            // buffer laid out as 24-bit RGB.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(nWidth, nHeight, _waveMsgBitmap.BackBufferStride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, _waveMsgBitmap.BackBuffer))//建立位图
            {
                using (System.Drawing.Graphics memg1 = System.Drawing.Graphics.FromImage(bitmap))
                {
                    memg1.SmoothingMode = SmoothingMode.HighQuality;//消除锯齿
                    System.Drawing.Pen mypen = new System.Drawing.Pen(System.Drawing.Color.Black);//颜色
                    mypen.Width = 0.5f;//线宽度

                    Rectangle BaseRect = new System.Drawing.Rectangle(1, 1, nWidth - 3, nHeight - 3);//总体区域

                    int nMin = 40;//最小宽度
                    // Text occupies a fixed band 120 pixels tall at the top, three rows of 40,
                    // whatever the element's height.
                    Rectangle rtTextRect = new Rectangle(1, 1, nWidth - 3, nMin * 3);
                    StringFormat strFormat = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Near };//对齐方式
                    RectangleF PerRect = new RectangleF(rtTextRect.X, rtTextRect.Y + rtTextRect.Height / 3, rtTextRect.Width, rtTextRect.Height / 3);
                    string strTest = @"WWWWWWWWWWWWWWWWWWWWW";
                    // One font size, fitted to a row using a 21-character test string, serves all
                    // three rows so they match.
                    float fSuitableSize = ShareElement.GetSuitableFontSize(memg1, "新宋体", strTest, new Rectangle((int)PerRect.X, (int)PerRect.Y, (int)PerRect.Width, (int)PerRect.Height));
                    for (int index = 1; index <= 3; index++)//显示时刻、波形、波形信息
                    {
                        // Each pass draws the line under its row: with a row height of 40 the
                        // lines fall at y = 41, 81 and 121.
                        memg1.DrawLine(mypen, rtTextRect.X, rtTextRect.Y + rtTextRect.Height / 3 * index, rtTextRect.X + rtTextRect.Width, rtTextRect.Y + rtTextRect.Height / 3 * index);
                        RectangleF textRect = new RectangleF(rtTextRect.X, rtTextRect.Y + rtTextRect.Height / 3 * (index - 1), rtTextRect.Width, rtTextRect.Height / 3);
                        string strPerMsg = @"";
                        switch (index)
                        {
                            case 1:
                                // f2 rounds to two decimals, so an H of 3.456 shows as H: 3.46m.
                                strPerMsg = "H: " + H.ToString("f2") + "m";
                                break;
                            case 2:
                                // Z and DZDH take their unit from App.GJLWaveDateManager.Unit at
                                // draw time; DZDH adds /m after it.
                                strPerMsg = "Z: " + Z.ToString("f2") + App.GJLWaveDateManager.Unit;
                                break;
                            case 3:
                                strPerMsg = "DZDH: " + DZDH.ToString("f2") + App.GJLWaveDateManager.Unit + "/m";
                                break;
                            default:
                                break;
                        }
                        using (System.Drawing.Font rowFont = new System.Drawing.Font("新宋体", fSuitableSize))
                        using (SolidBrush rowBrush = new SolidBrush(System.Drawing.Color.Black))
                            memg1.DrawString(strPerMsg, rowFont, rowBrush, textRect, strFormat);
                    }
                    memg1.Flush();
                    memg1.Dispose();
                    mypen.Dispose();
                }
            }
            pen.Dispose(); br.Dispose();
            // Marks the whole bitmap changed so WPF copies the new pixels when it is unlocked.
            _waveMsgBitmap.AddDirtyRect(new System.Windows.Int32Rect(0, 0, nWidth, nHeight));
            _waveMsgBitmap.Unlock();//解除锁定
        }

        private void RefreshStaff()//刷新
        {
            // Cleared before drawing so any later value change can queue another refresh.
            _bsampleStatusDirty = false;
            _FactualWidth = ActualWidth;
            _FactualHeight = ActualHeight;

            DrawWaveMsg();//绘制波形信息

            this.InvalidateVisual();
        }
    }
}
