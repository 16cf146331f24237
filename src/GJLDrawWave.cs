/*
 * Draws a two-panel magnetic-field chart as a WPF element, with the measured component on top and
 * its gradient below, both plotted against depth. Drawing uses System.Drawing straight into the
 * back buffer of a WriteableBitmap, and OnRender scales that bitmap onto the element. A refresh is
 * queued on the dispatcher when the size changes or IsReDraw becomes true. RefreshStaff then runs
 * three steps in order: SetValue copies the arrays, CalculateRadio derives ranges and pixel
 * scales, and DrawWave paints. Mouse dragging moves a current-depth marker, and a right-click near
 * that marker opens a menu of editing operations carried out by the application's data manager.
 * ExportGJLWave reuses the same steps to paint into a bitmap the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.Windows.Media.TextFormatting;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Drawing;

namespace ZALLALIA
{
    /// <summary>
    /// Holds copies of one data manager's depth and curve arrays, together with the scales derived
    /// from them. Every drawing and hit-testing method converts data values to pixels through these
    /// shared fields, so SetValue and CalculateRadio must run before any of them.
    /// </summary>
    public class GJLDrawWave : FrameworkElement
    {
        /// <summary>
        /// Set when a refresh has been queued and cleared at the start of RefreshStaff. For
        /// properties registered with the sample option, it keeps a burst of changes from queuing
        /// more than one refresh.
        /// </summary>
        protected bool _bsampleStatusDirty;

        /// <summary>
        /// Pixels reserved for the depth ruler. This is taken off the height before the remaining
        /// height is split 70/30 between the two panels.
        /// </summary>
        private const int _BottomRulerHeight = 40;//标尺长高
        /// <summary>
        /// Pixels reserved on the left for the value rulers, and the X offset of every plot point.
        /// The literal 100 used for the current-depth line and in DrawBigCellHor equals this value.
        /// </summary>
        private const int _LeftRulerWidth = 100;//左y轴写宽度

        private const int _RightWidth = 0;//最右边

        /// <summary>
        /// Smallest depth in _x, set by CalculateRadio. It is subtracted from each depth before
        /// scaling, so this depth maps to the left edge of the plot.
        /// </summary>
        private float _MinDepth;//最小深度
        /// <summary>
        /// Number of samples copied by SetValue. At zero, CheckOK fails and nothing is plotted or
        /// hit-tested.
        /// </summary>
        private int ICountData;//数据总数

        /// <summary>
        /// Lower bound of the upper panel's value axis, written by CalculateRadio.
        /// </summary>
        private float _MinYUp;//上曲线最小值；
        /// <summary>
        /// Lower bound of the lower panel's value axis, written by CalculateRadio.
        /// </summary>
        private float _MinYDown;//下曲线最小值；
        /// <summary>
        /// Average of the upper curve, drawn as the dashed reference line in DrawUpWave.
        /// </summary>
        private float _MidYUp;//上曲线平均值；
        /// <summary>
        /// Average of the lower curve, drawn as the dashed reference line in DrawDownWave.
        /// </summary>
        private float _MidYDown;//下曲线平均值；
        private float _EMinYUp;//上曲线最小值；
        private float _EMinYDown;//下曲线最小值；
        private float _EMidYUp;//上曲线平均值；
        private float _EMidYDown;//下曲线平均值；
        /// <summary>
        /// Depth of each sample, copied from DrawX. One index addresses _x, _yUp and _yDown
        /// together, and all marker and label indices point into it.
        /// </summary>
        private float[] _x;//x坐标值，深度
        /// <summary>
        /// Upper-panel values copied from DrawUpY, in the same order as _x.
        /// </summary>
        private float[] _yUp;//y坐标值，半径
        /// <summary>
        /// Lower-panel values copied from DrawDownY, in the same order as _x.
        /// </summary>
        private float[] _yDown;//y坐标值，半径
        private float[] _EyUp;//y坐标值，半径
        private float[] _EyDown;//y坐标值，半径
        private int _eincrease; //增益系数
        /// <summary>
        /// Selects the curve colour, the axis labels and which of the three NewWaveOperates entries
        /// becomes curWaveOperate.
        /// </summary>
        private GJLWaveType _gJLWaveType;//四分量类型



        /// <summary>
        /// Mean absolute spacing between neighbouring depths, from SetLabelPrecision. Batch-mode
        /// dragging uses it to turn the file's shift into a number of samples.
        /// </summary>
        private double _labelPrecision;//数据精度

        /// <summary>
        /// Bitmap shown on screen. DrawWave() replaces it on every refresh, and until the first
        /// refresh it is null.
        /// </summary>
        private System.Windows.Media.Imaging.WriteableBitmap _waveBitmap;

        /// <summary>
        /// Horizontal pixel distance that matches one shift step. CalculateRadio sets it to Shift /
        /// 1000 as a fraction of the depth span, times the plot width. For example, Shift 50 over a
        /// 10 m span on a 900 px plot gives 0.05 / 10 * 900 = 4.5 px.
        /// </summary>
        private float _mouseYiju; //鼠标拖动的反应距离m 此值还需根据x也就是深度矫正


        /// <summary>
        /// Index into _x of the current-depth marker. SetValue reloads it from the manager's
        /// CurrentLabelDataIndex, and dragging clamps it to 0..ICountData-1.
        /// </summary>
        public int LineDepthindex; //标记的深度对应的索引

        /// <summary>
        /// Dragging only acts while this is true. It is cleared on button release and also when the
        /// pointer leaves, so a release outside the element cannot leave dragging on.
        /// </summary>
        private bool isLeftButtonDown;

     

        /// <summary>
        /// When true, DrawWave() leaves out the current-depth dashed line. ExportGJLWave sets it.
        /// </summary>
        private bool _isExportImage; //显示曲线或者导出曲线

        public int drawindex;

        /// <summary>
        /// Operation record for the current wave type, chosen from NewWaveOperates by index 0, 1 or
        /// 2. Its elimination indices decide which menu items are enabled. It keeps its old value
        /// when the count is zero or the type matches none of the three cases.
        /// </summary>
        private NewWaveOperate curWaveOperate;


        /// <summary>
        /// Setting this to true queues a redraw through OnPropertyChanged. RefreshStaff sets it
        /// back to false, so the next true is a real change. The dependency property system raises
        /// no change when a value is set to what it already holds.
        /// </summary>
        public bool IsReDraw
        {
            get { return (bool)this.GetValue(IsReDrawProperty); }
            set { this.SetValue(IsReDrawProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsReDraw.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsReDrawProperty =
            DependencyProperty.Register("IsReDraw", typeof(bool), typeof(GJLDrawWave), new SampleMetadata(false, SampleMetadataOptions.SampleOption));


        /// <summary>
        /// Stretches the last painted bitmap over the size recorded by the last SetValue. It draws
        /// nothing before the first successful DrawWave.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (_waveBitmap != null)
            {
                drawingContext.DrawImage(_waveBitmap, new Rect(0, 0, _actualWidth, _actualHeight));
            }
        }

        /// <summary>
        /// Turns property changes into refreshes queued on the dispatcher rather than drawing
        /// inline, so the work runs after the current layout or input pass.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.NewValue == e.OldValue)  //如果新值等于旧值，直接返回
                return;

            string strPropertyName = e.Property.Name;

            // ActualWidth and ActualHeight change after layout. Each change marks the state dirty
            // and queues a refresh, whatever the dirty flag held before.
            if (string.Compare(strPropertyName, "ActualHeight") == 0
                || string.Compare(strPropertyName, "ActualWidth") == 0)
            {
                _bsampleStatusDirty = true;

                // Deferring the call lets SetValue read the ActualWidth and ActualHeight that
                // layout has just settled.
                this.Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshStaff));

                return;
            }
            else if (string.Compare(strPropertyName, "IsReDraw") == 0 && this.IsReDraw)
            {
                this.Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshStaff));
                return;
            }
            // Any other property registered with SampleMetadata carrying SampleOption queues a
            // single refresh. While the dirty flag stays set, later changes queue nothing until
            // RefreshStaff clears it.
            SampleMetadata _sampleMetadata = e.Property.GetMetadata(typeof(GJLDrawWave)) as SampleMetadata; //属性的元数据
            if (_sampleMetadata != null && _sampleMetadata.Options.HasFlag(SampleMetadataOptions.SampleOption)
                && !this._bsampleStatusDirty)
            {
                _bsampleStatusDirty = true;
                this.Dispatcher.BeginInvoke(new SampleOptionChangedDelegate(RefreshStaff));
            }
        }


        /// <summary>
        /// Rebuilt on every qualifying right-click, so each item's enabled state reflects the data
        /// at that moment.
        /// </summary>
        ContextMenu _contextMenu;
        /// <summary>
        /// Opens the editing menu only when a file is open, the window is not in batch export, and
        /// the click lands within 10 px horizontally of the current-depth line.
        /// </summary>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            if (!this.CheckOK())
                return;
            if (App.GJLCurrentEWindowDefine != EWindowDefine.EBatchExportReport && App.AppFile.IsOpen)
            {
                float mouseXPos;
                // Subtracting the left ruler width puts the pointer in the same frame as curX,
                // which is measured from the plot's left edge.
                mouseXPos = (float)e.GetPosition(this).X - _LeftRulerWidth;
                float curX;
                // Depth to pixel conversion. For example, _x = 12.5, _MinDepth = 10 and a ratio of
                // 90 px/m give 225 px.
                curX = (float)((this._x[LineDepthindex] - _MinDepth) * _pixelRadioX);
                if (Math.Abs(mouseXPos - curX) < 10)
                {

                    GetItemRightContextMenu();
                    _contextMenu.PlacementTarget = this;
                    _contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
                    _contextMenu.IsOpen = true;

                }

            }
        }

        //创建右键菜单
        private void GetItemRightContextMenu()
        {
          
            // Builds the menu items for top and bottom interference elimination, local zoom start,
            // end and interval, undo, and mark. Each item's enabled state is read from
            // curWaveOperate, the data manager and isOperateZoom.
            _contextMenu = new ContextMenu();

            int DataCount = ICountData;
            // With insert smoothing, ICountData counts the smoothed points. (n - 1) * (k + 1) + 1
            // points are turned back into the original n. For example, 21 points with SmoothData 4
            // give 20 / 5 + 1 = 5.
            if (App.GJLWaveDateManager.SmoothType == Smooth.InsertSmooth&& App.GJLWaveDateManager.SmoothData!= 0)
            {
                DataCount = (ICountData - 1) / (App.GJLWaveDateManager.SmoothData+1) + 1;

            }

            MenuItem dingYiTopSignalElimination = new MenuItem();
            dingYiTopSignalElimination.Header = "上部干扰信号消除";
            dingYiTopSignalElimination.Click += new RoutedEventHandler(TopSignalElimination_Click);
            // Enabled only while TopEliminateSignalIndex still holds its untouched end value for
            // the current direction: -1 when _direction is 1, and DataCount otherwise.
            dingYiTopSignalElimination.IsEnabled = _direction == 1 ? this.curWaveOperate.TopEliminateSignalIndex == -1 : this.curWaveOperate.TopEliminateSignalIndex == DataCount;

            _contextMenu.Items.Add(dingYiTopSignalElimination);

            MenuItem dingYiBottomnSignalElimination = new MenuItem();
            dingYiBottomnSignalElimination.Header = "下部干扰信号消除";
            dingYiBottomnSignalElimination.Click += new RoutedEventHandler(BottomSignalElimination_Click);
            // Mirror of the top rule. The untouched end value is DataCount when _direction is 1,
            // and -1 otherwise.
            dingYiBottomnSignalElimination.IsEnabled = _direction == 1 ? this.curWaveOperate.BottomEliminateSignalIndex == DataCount : this.curWaveOperate.BottomEliminateSignalIndex == -1;

            _contextMenu.Items.Add(dingYiBottomnSignalElimination);

            _contextMenu.Items.Add(new Separator());

            MenuItem _StartIndex = new MenuItem();
            _StartIndex.Header = "局部缩放起点";
            _StartIndex.Click += new RoutedEventHandler(LocalZoomStart_Click);
            // Zoom start can be set only while lastStartIndex is still at its untouched end for
            // the current direction.
            _StartIndex.IsEnabled = _direction == 1 ? App.GJLWaveDateManager.lastStartIndex == -1 : App.GJLWaveDateManager.lastStartIndex == (DataCount);

            _contextMenu.Items.Add(_StartIndex);

            MenuItem _EndIndex = new MenuItem();
            _EndIndex.Header = "局部缩放终点";
            _EndIndex.Click += new RoutedEventHandler(LocalZoomEnd_Click);
            // Zoom end follows the mirrored rule on lastEndIndex.
            _EndIndex.IsEnabled = _direction == 1 ? App.GJLWaveDateManager.lastEndIndex == (DataCount) : App.GJLWaveDateManager.lastEndIndex == -1;

            _contextMenu.Items.Add(_EndIndex);


            MenuItem _Close = new MenuItem();
            _Close.Header = "局部缩放区间";
            _Close.Click += new RoutedEventHandler(LocalZoomInterval_Click);
            // Applying the interval becomes available only after this control has set a zoom start
            // or end successfully.
            _Close.IsEnabled = isOperateZoom;

            _contextMenu.Items.Add(_Close);

            _contextMenu.Items.Add(new Separator());


            MenuItem _LastCancel = new MenuItem();
            _LastCancel.Header = "撤销上一步";
            // Undo is always enabled. LastCancel_Click handles an empty history itself.
            _LastCancel.Click += new RoutedEventHandler(LastCancel_Click);

            _contextMenu.Items.Add(_LastCancel);

            _contextMenu.Items.Add(new Separator());

            MenuItem _Mark = new MenuItem();
            _Mark.Header = "标注";
            // Mark is always enabled and calls LabeData on the application's data manager.
            _Mark.Click += new RoutedEventHandler(Mark_Click);

            _contextMenu.Items.Add(_Mark);
        }

        /// <summary>
        /// Performs the top elimination on the application's data manager, flags the file as
        /// changed, and requests a redraw.
        /// </summary>
        private void TopSignalElimination_Click(object sender, RoutedEventArgs e)
        {
            App.GJLWaveDateManager.TopSignalElimination(true);
            CAppFile.isFileChange = true;
            this.IsReDraw = true;
        }
        /// <summary>
        /// Performs the bottom elimination on the application's data manager, flags the file as
        /// changed, and requests a redraw.
        /// </summary>
        private void BottomSignalElimination_Click(object sender, RoutedEventArgs e)
        {

            App.GJLWaveDateManager.BottomSignalElimination(true);
            CAppFile.isFileChange = true;

            this.IsReDraw = true;
        }

        /// <summary>
        /// True while a zoom start or end is pending. It controls whether DrawWave() draws the zoom
        /// boundary lines and whether the interval item is enabled.
        /// </summary>
        private bool isOperateZoom = false;
        /// <summary>
        /// Passing true carries the operation out. The control enters zoom mode and redraws only
        /// when the manager reports success.
        /// </summary>
        private void LocalZoomStart_Click(object sender, RoutedEventArgs e)
        {

            if (App.GJLWaveDateManager.LocalZoomStart(true))
            {
                isOperateZoom = true;
                this.IsReDraw = true;
            }

        }

        /// <summary>
        /// Same as LocalZoomStart_Click, for the zoom end point.
        /// </summary>
        private void LocalZoomEnd_Click(object sender, RoutedEventArgs e)
        {

            if (App.GJLWaveDateManager.LocalZoomEnd(true))
            {
                isOperateZoom = true;
                this.IsReDraw = true;
            }
        }
        /// <summary>
        /// Undoes the most recent recorded operation by calling the matching manager method with
        /// false. The code is read from the last entry of OperateType.
        /// </summary>
        private void LastCancel_Click(object sender, RoutedEventArgs e)
        {
            if (App.GJLWaveDateManager.OperateType.Count > 0)
            {
                // Codes 0 to 3 stand for top elimination, bottom elimination, zoom start and zoom
                // end. Any other code only sets the file-changed flag.
                Int32 lastOperateType = App.GJLWaveDateManager.OperateType[App.GJLWaveDateManager.OperateType.Count - 1];
                switch (lastOperateType)
                {
                    case 0://0定义上部滤波坐
                        App.GJLWaveDateManager.TopSignalElimination(false);
                        break;
                    case 1://1定义下部滤波
                        App.GJLWaveDateManager.BottomSignalElimination(false);
                        break;
                    case 2://2局部缩放起点
                        App.GJLWaveDateManager.LocalZoomStart(false);
                        break;
                    case 3://3局部缩放终点
                        App.GJLWaveDateManager.LocalZoomEnd(false);
                        break;
                }
                CAppFile.isFileChange = true;
            }
            else
            {
                // With no history left, zoom mode is cleared so that the boundary lines and the
                // interval item go away.
                this.isOperateZoom = false;
            }
            // The redraw happens on both branches, so the chart always reloads the manager's state
            // after an undo.
            this.IsReDraw = true;
        }

        /// <summary>
        /// Applies the pending zoom interval. On success it marks the file changed and ends zoom
        /// mode.
        /// </summary>
        private void LocalZoomInterval_Click(object sender, RoutedEventArgs e)
        {
            if (App.GJLWaveDateManager.LocalZoomInterval())
            {
                CAppFile.isFileChange = true;
                this.isOperateZoom = false;
                this.IsReDraw = true;
            }

        }
        private void Mark_Click(object sender, RoutedEventArgs e)
        {
            App.GJLWaveDateManager.LabeData();
            this.IsReDraw = true;
        }

        /// <summary>
        /// 导出图片设置
        /// </summary>
        /// <param name="writeableBitmap">图片</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        public void ExportGJLWave(ref WriteableBitmap writeableBitmap, int width, int height, WaveDataManager waveDataManager, GJLWaveType gJLWaveType)
        {
            // A null target means nothing is drawn and no state changes.
            if (writeableBitmap == null)
                return;
          
            // Makes DrawWave() skip the current-depth line on later on-screen refreshes as well,
            // because nothing shown here sets it back.
            _isExportImage = true;

            // Loads data from the given manager at the export size, not the on-screen size. The
            // unit still comes from the application's data manager.
            SetValue(waveDataManager, width, height, gJLWaveType);

            CalculateRadio();

            // Paints into the caller's bitmap and leaves _waveBitmap and the on-screen image
            // untouched.
            DrawWave(ref writeableBitmap);
        }

        /// <summary>
        /// 传入可选参数
        /// </summary>
        /// <param name="waveDataManager">数据类</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        private void SetValue(WaveDataManager waveDataManager, int width, int height, GJLWaveType gJLWaveType)
        {
            // The export dimensions replace the on-screen size in the shared fields until the next
            // RefreshStaff.
            this._actualHeight = height;
            this._actualWidth = width;
            // Cleared before refilling so that labels from the previous data never carry over.
            LabeLineDepthindex.Clear();
            this._Unit = App.GJLWaveDateManager.Unit;
          
            LineDepthindex = waveDataManager.CurrentLabelDataIndex;
            _eincrease = waveDataManager.Int32Eincrease;

            // The count comes from DrawX. DrawUpY and DrawDownY are read with the same indices, so
            // they must be at least as long.
            ICountData = waveDataManager.DrawX.Count;

            this._direction = waveDataManager._Direction;

            // With no data, the old arrays are kept but ICountData is zero, so CheckOK blocks
            // their use.
            if (ICountData > 0)
            {
                _x = new float[ICountData];
                _yUp = new float[ICountData];
                _yDown = new float[ICountData];

                for (int ii = 0; ii < ICountData; ii++)
                {
                    this._x[ii] = waveDataManager.DrawX[ii];
                    this._yUp[ii] = waveDataManager.DrawUpY[ii];
                    this._yDown[ii] = waveDataManager.DrawDownY[ii];

                }
                // The type is updated only when there is data. An empty manager leaves the
                // previous type and operation record in place.
                _gJLWaveType = gJLWaveType;

                for (int i = 0; i < waveDataManager.LabelDataIndex.Count; i++)
                {
                    LabeLineDepthindex.Add(waveDataManager.LabelDataIndex[i]);
                }


                // The operation list is indexed by component: Z uses 0, H uses 1 and B uses 2.
                switch (_gJLWaveType)
                {
                    case GJLWaveType.MagneticField_Z:
                        this.curWaveOperate = waveDataManager.NewWaveOperates[0];
                        break;
                    case GJLWaveType.MagneticField_H:
                        this.curWaveOperate = waveDataManager.NewWaveOperates[1];
                        break;
                    case GJLWaveType.MagneticField_B:
                        this.curWaveOperate = waveDataManager.NewWaveOperates[2];
                        break;
                }
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void RefreshStaff()
        {

            // Cleared first so that property changes made during this refresh can queue another
            // one.
            _bsampleStatusDirty = false;

            // The order matters: the scales in CalculateRadio need the fresh arrays and size, and
            // DrawWave needs those scales.
            SetValue();

            CalculateRadio();

            DrawWave();

            // Returning to false lets the next IsReDraw = true register as a change.
            this.IsReDraw = false;
            // Schedules OnRender, which shows the bitmap just painted.
            this.InvalidateVisual();
        }
        /// <summary>
        /// 传入可选参数
        /// </summary>
        private void SetValue()
        {
            // Unlike the export overload, the size comes from layout.
            _actualHeight = (float)this.ActualHeight;
            _actualWidth = (float)this.ActualWidth;
            _Unit = App.GJLWaveDateManager.Unit;
            LabeLineDepthindex.Clear();
            WaveDataManager waveDataManager;
            // In batch export with an item selected, the chart shows that item's manager.
            // Otherwise it shows the application's manager.
            if (App.GJLCurrentEWindowDefine == EWindowDefine.EBatchExportReport)
            {
                if (App.GJLBatchExportReportMng.CurrentSelectIndex<0)
                {
                    waveDataManager = App.GJLWaveDateManager;
                }
                else
                waveDataManager = App.GJLBatchExportReportMng.LMGDWavePara[App.GJLBatchExportReportMng.CurrentSelectIndex];
            }
            else
                waveDataManager = App.GJLWaveDateManager;

            // The marker position is stored in the manager, so it survives refreshes and is
            // updated by dragging.
            LineDepthindex = waveDataManager.CurrentLabelDataIndex;
            _eincrease = waveDataManager.Int32Eincrease;


            ICountData = waveDataManager.DrawX.Count;

            this._direction = waveDataManager._Direction;
            if (ICountData > 0)
            {
                _x = new float[ICountData];
                _yUp = new float[ICountData];
                _yDown = new float[ICountData];

                for (int ii = 0; ii < ICountData; ii++)
                {
                    this._x[ii] = waveDataManager.DrawX[ii];


                    // Fills the same slots as the export overload, in a different order.
                    this._yDown[ii] = waveDataManager.DrawDownY[ii];

                    this._yUp[ii] = waveDataManager.DrawUpY[ii];

                }
                // The wave type is taken from the manager itself, not from a parameter.
                _gJLWaveType = waveDataManager.EGJLWaveType;

                for (int i = 0; i < waveDataManager.LabelDataIndex.Count; i++)
                {
                    LabeLineDepthindex.Add(waveDataManager.LabelDataIndex[i]);
                }


                switch (_gJLWaveType)
                {
                    case GJLWaveType.MagneticField_Z:
                        this.curWaveOperate = waveDataManager.NewWaveOperates[0];
                        break;
                    case GJLWaveType.MagneticField_H:
                        this.curWaveOperate = waveDataManager.NewWaveOperates[1];
                        break;
                    case GJLWaveType.MagneticField_B:
                        this.curWaveOperate = waveDataManager.NewWaveOperates[2];
                        break;
                }
            }
        }

        /// <summary>
        /// Guards every array access: it requires at least one sample and all three arrays
        /// allocated.
        /// </summary>
        private bool CheckOK()
        {
            if (ICountData <= 0 || _x == null || _yDown == null || _yUp == null)
                return false;
            return true;
        }

        /// <summary>
        /// 计算Radi，将数据坐标转化为像素坐标
        /// </summary>
        private void CalculateRadio()
        {

            // Without data, the ranges and ratios keep their previous or default values.
            if (!CheckOK())
                return;

            // Plot width excludes the left ruler. For example, a width of 1000 gives 900 px.
            int iSpaceWave = (int)_actualWidth - _LeftRulerWidth; //曲线宽度默认
            // Integer split of the height left after the ruler. For example, a height of 250 gives
            // 210, split into 147 for the top panel and 63 for the bottom.
            int iHeight1 = ((int)_actualHeight - _BottomRulerHeight) * 7 / 10;//上图像
            int iHeight2 = ((int)_actualHeight - _BottomRulerHeight) * 3 / 10;//下图大小

            // Each panel scales to its own min and max over all samples, so the curve fills its
            // panel's height.
            _MaxYUp = myAlgorithm.GetMaxValue(this._yUp, ICountData);
            _MaxYDown = myAlgorithm.GetMaxValue(this._yDown, ICountData);

            _MinYUp = myAlgorithm.GetMinValue(this._yUp, ICountData);
            _MinYDown = myAlgorithm.GetMinValue(this._yDown, ICountData);

            _MidYUp = myAlgorithm.GetAverageValue(this._yUp, ICountData);
            _MidYDown = myAlgorithm.GetAverageValue(this._yDown, ICountData);

            _MaxDepth = myAlgorithm.GetMaxValue(this._x, ICountData);
            _MinDepth = myAlgorithm.GetMinValue(this._x, ICountData);

            // Rounds the right end of the depth axis past the data to a half-metre step. A maximum
            // of 12.3 becomes 12.5, while 12.5 or 12.7 becomes 13.0.
            float iMaxDepth = (float)((int)_MaxDepth + 0.5);
            if (iMaxDepth > _MaxDepth)
            {
                _MaxDepth = iMaxDepth;
            }
            else
                _MaxDepth = iMaxDepth + 0.5f;


            // A zero depth span would divide by zero. It falls back to a ratio of 1 and a zero
            // drag step instead.
            if (!myAlgorithm.Equal((_MaxDepth - _MinDepth), 0))
            {
                // Pixels per depth unit. For example, 900 px over a span of 10 gives 90.
                _pixelRadioX = iSpaceWave / (_MaxDepth - _MinDepth);
                // In batch export the shift comes from the selected file. With nothing selected,
                // SetValue draws the open file, and the open file's shift is used.
                if (App.GJLCurrentEWindowDefine == EWindowDefine.EBatchExportReport && App.GJLBatchExportReportMng.CurrentSelectIndex >= 0)
                {
                    // In batch export the shift comes from the currently selected file; with none
                    // selected, SetValue draws the open file, whose shift is used.
                    this._mouseYiju = (float)(App.GJLBatchExportReportMng.LMGDAppFile[
                                                App.GJLBatchExportReportMng.CurrentSelectIndex
                                            ].m_TestBaseArgs.Shift * 1.0 / 1000 / (_MaxDepth - _MinDepth) * iSpaceWave);
                }
                else//正常
                {
                    this._mouseYiju = (float)(App.AppFile.m_TestBaseArgs.Shift * 1.0 / 1000 / (_MaxDepth - _MinDepth) * iSpaceWave);
                }
            }
            else
            {
                _pixelRadioX = 1.0;
                _mouseYiju = 0.0f;
            }

            // Pixels per value unit for the top panel. For example, a range from 1000 to 2000 in
            // 147 px gives 0.147. A flat curve uses 1.
            if (!myAlgorithm.Equal((_MaxYUp - _MinYUp), 0))
                _pixelRadioYUp = iHeight1 / (_MaxYUp - _MinYUp);
            else
                _pixelRadioYUp = 1.0f;

            // The same ratio for the bottom panel, measured against its own height.
            if (!myAlgorithm.Equal((_MaxYDown - _MinYDown), 0))
                _pixelRadioYDown = iHeight2 / (_MaxYDown - _MinYDown);
            else
                _pixelRadioYDown = 1.0f;

            //设置曲线精度
            SetLabelPrecision();
        }

        /// <summary>
        /// 设置精度
        /// </summary>
        private void SetLabelPrecision()
        {
            // The differences telescope to _x[0] - _x[n-1], so the result is the first-to-last
            // distance divided by the number of gaps. Depths 10 to 12 over 21 samples give 0.1.
            // With a single sample the divisor is zero and the double result is NaN.
            double Deltaminus = 0.0f;
            for (int i = 0; i < ICountData - 1; i++)
            {
                Deltaminus = Deltaminus + _x[i] - _x[i + 1];
            }
            _labelPrecision = Math.Abs(Deltaminus / (ICountData - 1));

        }

        /// <summary>
        /// Only records that the left button is down. The work happens in OnMouseMove.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.isLeftButtonDown = true;

        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            this.isLeftButtonDown = false;
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.isLeftButtonDown = false;
        }
        /// <summary>
        /// While the left button is held, moves the marker toward the pointer by whole steps and
        /// writes the new index back to the data manager. It then requests a redraw.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!CheckOK())
                return;
            // Outside batch export, steps come from the application's manager and shift. Batch
            // export uses the selected file's settings.
            if (App.GJLCurrentEWindowDefine != EWindowDefine.EBatchExportReport)
            {
                if (App.AppFile.IsOpen && this.isLeftButtonDown == true)
                {
                    //获取鼠标相对窗体位置
                    System.Windows.Point point = e.GetPosition(this);
                    float mouseXPos;
                    mouseXPos = (float)point.X - _LeftRulerWidth;

                    //曲线当前所在的位置水平坐标
                    float curX;
                    // The marker's current position, in the same plot-relative frame as mouseXPos.
                    curX = (float)((this._x[LineDepthindex] - _MinDepth) * _pixelRadioX);

                    //直接返回整数倍的鼠标反映距离
                    int times = myAlgorithm.beishu(Math.Abs(mouseXPos - curX), this._mouseYiju);
                    //调整数值
                    App.GJLWaveDateManager.OrgToSmooth(ref times);

                    // With _direction 0, samples are stored in the opposite order to the screen,
                    // so dragging right lowers the index. With 1 it raises it.
                    if (mouseXPos - curX > 0)//向右拖动
                    {
                        if (_direction == 0)
                        { LineDepthindex -= times; }
                        else
                        {
                            LineDepthindex += times;
                        }
                    }
                    else //向左拖动
                    {
                        if (_direction == 0)
                        {
                            LineDepthindex += times;
                        }
                        else
                        {
                            LineDepthindex -= times;
                        }
                    }

                    // Clamping keeps the index valid for _x, whatever the step count.
                    if (LineDepthindex < 0)
                        LineDepthindex = 0;
                    if (LineDepthindex > ICountData - 1)
                        LineDepthindex = ICountData - 1;

                    // Stored in the manager because SetValue reloads LineDepthindex from it on the
                    // next refresh.
                    App.GJLWaveDateManager.CurrentLabelDataIndex = LineDepthindex;
                    App.GJLWaveDateManager.UpdateGJLMessageValue(LineDepthindex);
                    // The redraw runs RefreshStaff, which re-reads the manager and shows the moved
                    // marker.
                    this.IsReDraw = true;

                }
            }
            else//批量导出
            {
                // In batch export, dragging needs a selected item whose file is open.
                int curSelectGJLIndex = App.GJLBatchExportReportMng.CurrentSelectIndex;
                if (curSelectGJLIndex >= 0 && App.GJLBatchExportReportMng.LMGDAppFile[curSelectGJLIndex].IsOpen && this.isLeftButtonDown == true)
                {

                    //获取鼠标相对窗体位置
                    System.Windows.Point point = e.GetPosition(this);
                    float mouseXPos;
                    mouseXPos = (float)point.X - _LeftRulerWidth;

                    //曲线当前所在的位置水平坐标
                    float curX;
                    curX = (float)((this._x[LineDepthindex] - _MinDepth) * _pixelRadioX);

                    //直接返回整数倍的鼠标反映距离
                    int times = myAlgorithm.beishu(Math.Abs(mouseXPos - curX), this._mouseYiju);

                    int difNums = 0;
                    // Converts the file's shift into a sample count. Shift is divided by the
                    // spacing times 1000. For example, Shift 50 with spacing 0.025 gives 50 / 25 =
                    // 2 samples per step.
                    difNums = (int)(App.GJLBatchExportReportMng.LMGDAppFile[curSelectGJLIndex].m_TestBaseArgs.Shift / (_labelPrecision * 1000));
                    // A shift smaller than one spacing truncates to zero. It is raised to 1 so
                    // that dragging still moves the marker.
                    if (difNums == 0)
                        difNums = 1;
                    times = times * difNums;
                    if (mouseXPos - curX > 0)//向右拖动
                    {
                        // Direction is read from the selected file's test arguments, not from
                        // _direction.
                        if (App.GJLBatchExportReportMng.LMGDAppFile[curSelectGJLIndex].m_TestBaseArgs.Direction == 0)
                        { LineDepthindex -= times; }
                        else
                        {
                            LineDepthindex += times;
                        }
                    }
                    else //向左拖动
                    {
                        if (App.GJLBatchExportReportMng.LMGDAppFile[curSelectGJLIndex].m_TestBaseArgs.Direction == 0)
                        {
                            LineDepthindex += times;
                        }
                        else
                        {
                            LineDepthindex -= times;
                        }
                    }

                    if (LineDepthindex < 0)
                        LineDepthindex = 0;
                    if (LineDepthindex > ICountData - 1)
                        LineDepthindex = ICountData - 1;


                    // Updates the batch manager's display values and the selected item's stored
                    // index, so the next SetValue picks up the new index.
                    App.GJLBatchExportReportMng.UpdateGJLMessageValue(LineDepthindex);
                    App.GJLBatchExportReportMng.LMGDWavePara[curSelectGJLIndex].CurrentLabelDataIndex = LineDepthindex;

                    this.IsReDraw = true;

                }
            }
        }


        private NewWaveOperate[] waveOperates = new NewWaveOperate[3];
        /// <summary>
        /// 绘图
        /// </summary>
        private void DrawWave(ref WriteableBitmap waveBitmap)
        {
            if (waveBitmap == null)
                return;

            int width = (int)_actualWidth;
            int height = (int)_actualHeight;

            System.Drawing.Pen PenFigureLines = new System.Drawing.Pen(System.Drawing.Color.Black, 2);

            System.Drawing.Brush BrushBackGround = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            System.Drawing.Pen penDash = new System.Drawing.Pen(System.Drawing.Color.Gray, 2);
            penDash.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            System.Drawing.Pen lazyDash = new System.Drawing.Pen(System.Drawing.Color.Black, 1.5f);
            lazyDash.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // The back buffer may only be written between Lock and Unlock.
            waveBitmap.Lock();

            // The GDI+ bitmap wraps the WPF back buffer without copying and reads it as 24-bit RGB
            // with the WPF stride. The target must therefore be at least width by height in a
            // matching 24-bit layout.
            using (Bitmap bmp = new Bitmap(width, height, waveBitmap.BackBufferStride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, waveBitmap.BackBuffer))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                System.Drawing.Pen MyPen = new System.Drawing.Pen(System.Drawing.Color.Black)
                {
                    Width = 1.0f
                };

                System.Drawing.RectangleF regionTotalDraw = new System.Drawing.RectangleF(0, 0, (float)width, (float)height);
                // The top panel starts after the left ruler. DrawUpWave drops points beyond its
                // width when measured from the panel's left edge.
                System.Drawing.RectangleF regionUp = new System.Drawing.RectangleF(_LeftRulerWidth, 0,
                    (float)width, (float)(height - _BottomRulerHeight) * 7 / 10);

                #region 绘制上图
                this.DrawUpWave(g, regionUp);

                System.Drawing.RectangleF regionLeftUp = new System.Drawing.RectangleF(0, 0, _LeftRulerWidth, (float)(height - _BottomRulerHeight) * 7 / 10);
                // Draws the vertical axis on the ruler's right edge. The next two lines add its
                // arrowhead at the top.
                g.DrawLine(MyPen, new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y), new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y + regionLeftUp.Height));
                g.DrawLine(MyPen, new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y), new PointF(regionLeftUp.X + regionLeftUp.Width - 4, regionLeftUp.Y + 6));
                g.DrawLine(MyPen, new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y), new PointF(regionLeftUp.X + regionLeftUp.Width + 4, regionLeftUp.Y + 6));

                string reulterstate = this.GetRulerState(true);

                this.DrawLeftRuler(g, regionLeftUp, reulterstate, true);

                //绘制上图下边的箭头与线段
                g.DrawLine(MyPen, new PointF(regionTotalDraw.X + regionTotalDraw.Width, (float)((height - _BottomRulerHeight) * 7 / 10)),
                    new PointF(regionTotalDraw.X + regionTotalDraw.Width - 6, (float)((height - _BottomRulerHeight) * 7 / 10 + 4)));
                g.DrawLine(MyPen, new PointF(regionTotalDraw.X + regionTotalDraw.Width, (float)((height - _BottomRulerHeight) * 7 / 10)),
                                   new PointF(regionTotalDraw.X + regionTotalDraw.Width - 6, (float)((height - _BottomRulerHeight) * 7 / 10 - 4)));
                g.DrawLine(MyPen, new System.Drawing.Point((int)regionTotalDraw.X, (height - _BottomRulerHeight) * 7 / 10), new System.Drawing.Point((int)(regionTotalDraw.X + regionTotalDraw.Width), (height - _BottomRulerHeight) * 7 / 10));
                #endregion

                #region 绘制下图
                // The bottom panel starts one pixel below the top panel and uses the remaining 30%
                // of the plot height.
                System.Drawing.RectangleF regionDown = new System.Drawing.RectangleF(_LeftRulerWidth, regionUp.Bottom + 1,
                    (float)width, (float)(height - _BottomRulerHeight) * 3 / 10);
                this.DrawDownWave(g, regionDown);
                System.Drawing.RectangleF regionLeftDown = new System.Drawing.RectangleF(0, regionDown.Y, _LeftRulerWidth, (float)(height - _BottomRulerHeight) * 3 / 10);
                g.DrawLine(MyPen, new PointF(regionLeftDown.X + regionLeftDown.Width, regionLeftDown.Y), new PointF(regionLeftDown.X + regionLeftDown.Width, regionLeftDown.Y + regionLeftDown.Height));

                reulterstate = this.GetRulerState(false);
                this.DrawLeftRuler(g, regionLeftDown, reulterstate, false);
                #endregion

                //绘制底部标尺
                System.Drawing.RectangleF regionBottom = new System.Drawing.RectangleF(_LeftRulerWidth, regionDown.Y + regionDown.Height,
                   (float)(width - _LeftRulerWidth), _BottomRulerHeight);
                this.DrawDownRuler(g, regionBottom);

                //绘制标记点
                if (LabeLineDepthindex.Count > 0)
                {
                    // Label lines span both panels, so the rectangle covers all height above the
                    // depth ruler.
                    System.Drawing.RectangleF regionWave = new System.Drawing.RectangleF(regionLeftUp.Width, 0,
                        (float)(width - _LeftRulerWidth), (float)(height - _BottomRulerHeight));
                    this.DrawLabelLine(g, regionWave);
                }

                //刷新位图
                g.Flush();
                g.Dispose();
                MyPen.Dispose();
            }
            PenFigureLines.Dispose(); BrushBackGround.Dispose(); penDash.Dispose(); lazyDash.Dispose();

            // The whole surface is marked dirty, so WPF re-reads the entire buffer.
            waveBitmap.AddDirtyRect(new System.Windows.Int32Rect(0, 0, width, height));
            waveBitmap.Unlock();
        }

        /// <summary>
        /// 绘制井径曲线
        /// </summary>
        private void DrawWave()
        {
            // Sizes under 1 px high or 3 px wide paint nothing and keep the previous bitmap.
            if ((int)_actualHeight < 1 || (int)_actualWidth < 3)
                return;

            _waveBitmap = null;
            // A new 96 DPI bitmap at the current size is created on each refresh, so resizing
            // needs no extra handling.
            _waveBitmap = DrawImageTool.CreateWriteableBitmap((int)_actualWidth, (int)_actualHeight, 96, 96);


            if (_waveBitmap == null)
                return;

            int width = (int)_actualWidth;
            int height = (int)_actualHeight;

            System.Drawing.Pen PenFigureLines = new System.Drawing.Pen(System.Drawing.Color.Black, 2);

            System.Drawing.Brush BrushBackGround = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            System.Drawing.Pen penDash = new System.Drawing.Pen(System.Drawing.Color.Gray, 2);
            penDash.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            System.Drawing.Pen lazyDash = new System.Drawing.Pen(System.Drawing.Color.Black, 1.5f);
            lazyDash.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            _waveBitmap.Lock();

            using (Bitmap bmp = new Bitmap(width, height, _waveBitmap.BackBufferStride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, _waveBitmap.BackBuffer))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                System.Drawing.Pen MyPen = new System.Drawing.Pen(System.Drawing.Color.Black)
                {
                    Width = 1.0f
                };

                System.Drawing.RectangleF regionTotalDraw = new System.Drawing.RectangleF(0, 0, (float)width, (float)height);
                System.Drawing.RectangleF regionUp = new System.Drawing.RectangleF(_LeftRulerWidth, 0,
                    (float)width, (float)(height - _BottomRulerHeight) * 7 / 10);

                #region 绘制上图
                this.DrawUpWave(g, regionUp);

                System.Drawing.RectangleF regionLeftUp = new System.Drawing.RectangleF(0, 0, _LeftRulerWidth, (float)(height - _BottomRulerHeight) * 7 / 10);
                g.DrawLine(MyPen, new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y), new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y + regionLeftUp.Height));
                g.DrawLine(MyPen, new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y), new PointF(regionLeftUp.X + regionLeftUp.Width - 4, regionLeftUp.Y + 6));
                g.DrawLine(MyPen, new PointF(regionLeftUp.X + regionLeftUp.Width, regionLeftUp.Y), new PointF(regionLeftUp.X + regionLeftUp.Width + 4, regionLeftUp.Y + 6));

                string reulterstate = this.GetRulerState(true);

                this.DrawLeftRuler(g, regionLeftUp, reulterstate, true);

                //绘制上图下边的箭头与线段
                g.DrawLine(MyPen, new PointF(regionTotalDraw.X + regionTotalDraw.Width, (float)((height - _BottomRulerHeight) * 7 / 10)),
                    new PointF(regionTotalDraw.X + regionTotalDraw.Width - 6, (float)((height - _BottomRulerHeight) * 7 / 10 + 4)));
                g.DrawLine(MyPen, new PointF(regionTotalDraw.X + regionTotalDraw.Width, (float)((height - _BottomRulerHeight) * 7 / 10)),
                                   new PointF(regionTotalDraw.X + regionTotalDraw.Width - 6, (float)((height - _BottomRulerHeight) * 7 / 10 - 4)));
                g.DrawLine(MyPen, new System.Drawing.Point((int)regionTotalDraw.X, (height - _BottomRulerHeight) * 7 / 10), new System.Drawing.Point((int)(regionTotalDraw.X + regionTotalDraw.Width), (height - _BottomRulerHeight) * 7 / 10));
                #endregion

                #region 绘制下图
                System.Drawing.RectangleF regionDown = new System.Drawing.RectangleF(_LeftRulerWidth, regionUp.Bottom + 1,
                    (float)width, (float)(height - _BottomRulerHeight) * 3 / 10);
                this.DrawDownWave(g, regionDown);
                System.Drawing.RectangleF regionLeftDown = new System.Drawing.RectangleF(0, regionDown.Y, _LeftRulerWidth, (float)(height - _BottomRulerHeight) * 3 / 10);
                g.DrawLine(MyPen, new PointF(regionLeftDown.X + regionLeftDown.Width, regionLeftDown.Y), new PointF(regionLeftDown.X + regionLeftDown.Width, regionLeftDown.Y + regionLeftDown.Height));

                reulterstate = this.GetRulerState(false);
                this.DrawLeftRuler(g, regionLeftDown, reulterstate, false);
                #endregion

                //绘制底部标尺
                System.Drawing.RectangleF regionBottom = new System.Drawing.RectangleF(_LeftRulerWidth, regionDown.Y + regionDown.Height,
                   (float)(width - _LeftRulerWidth), _BottomRulerHeight);
               this.DrawDownRuler(g, regionBottom);

                //绘制当前深度
                if (!_isExportImage)
                {

                    if (this.CheckOK())//绘制线条
                    {
                        // The added 100 equals _LeftRulerWidth and moves the line into the plot
                        // area.
                        float curX = (float)((this._x[LineDepthindex] - _MinDepth) * _pixelRadioX + regionTotalDraw.X + 100);

                        g.DrawLine(lazyDash, new PointF(curX, (float)regionTotalDraw.Y), new PointF(curX, (float)(regionTotalDraw.Y + regionTotalDraw.Height - _BottomRulerHeight)));
                    }
                }
                //绘制标记点
                if (LabeLineDepthindex.Count > 0)
                {
                    System.Drawing.RectangleF regionWave = new System.Drawing.RectangleF(regionLeftUp.Width, 0,
                        (float)(width - _LeftRulerWidth), (float)(height - _BottomRulerHeight));
                    this.DrawLabelLine(g, regionWave);
                }

                //绘制曲线截取
                System.Drawing.RectangleF region = new System.Drawing.RectangleF(regionLeftUp.Width, 0,
                       (float)(width - _LeftRulerWidth), (float)(height - _BottomRulerHeight));

                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.DarkBlue, 1.5f);

                // The stored zoom start index goes through OrgToSmooth before it is used to index
                // _x.
                int lastStartIndex = App.GJLWaveDateManager.lastStartIndex;
                App.GJLWaveDateManager.OrgToSmooth(ref lastStartIndex);
                //左边

                if ((lastStartIndex > -1 && _direction == 1)
                    || (lastStartIndex < ICountData && _direction == 0))
                {
                    if (this.isOperateZoom)
                    {
                        float curX = (float)((this._x[lastStartIndex] - _MinDepth) * _pixelRadioX + region.X);
                        g.DrawLine(pen, new PointF(curX, (float)region.Y), new PointF(curX, (float)(region.Y + region.Height)));
                    }
                }
                 // The same variable is reused for the end index, which goes through the same
                 // conversion.
                 lastStartIndex = App.GJLWaveDateManager.lastEndIndex;
                App.GJLWaveDateManager.OrgToSmooth(ref lastStartIndex);

                // Mirror of the start test: with _direction 1 the end must be below ICountData,
                // and with 0 above -1.
                if ((lastStartIndex < ICountData && _direction == 1)
                    || (lastStartIndex > -1 && _direction == 0))
                {
                    if (this.isOperateZoom)
                    {
                        float curX = (float)((this._x[lastStartIndex] - _MinDepth) * _pixelRadioX + region.X);
                        g.DrawLine(pen, new PointF(curX, (float)region.Y), new PointF(curX, (float)(region.Y + region.Height)));
                    }
                }



                //刷新位图
                g.Flush();
                g.Dispose();
                MyPen.Dispose(); pen.Dispose();
            }
            PenFigureLines.Dispose(); BrushBackGround.Dispose(); penDash.Dispose(); lazyDash.Dispose();

            _waveBitmap.AddDirtyRect(new System.Windows.Int32Rect(0, 0, width, height));
            _waveBitmap.Unlock();
        }

        /// <summary>
        /// 绘制标记线
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rectangle">曲线区域</param>
        private void DrawLabelLine(System.Drawing.Graphics g, System.Drawing.RectangleF rectangle)
        {
            //直线绘制标记线
            System.Drawing.Pen markPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1.4f);
            // The displayed length adds the hole-to-pile distance to the plotted depth; in batch
            // export, the selected item's, as the ruler does.
            float holeToPileDistance = App.GJLCurrentEWindowDefine != EWindowDefine.EBatchExportReport || App.GJLBatchExportReportMng.CurrentSelectIndex < 0
                ? App.gJLProjectMessage.HoleToPileDistance : App.GJLBatchExportReportMng.LGJLProjectMessage[App.GJLBatchExportReportMng.CurrentSelectIndex].HoleToPileDistance;

            for (int i = 0; i < LabeLineDepthindex.Count; i++)
            {
                // Each label index must be valid for _x. The list is refilled with the arrays in
                // SetValue.
                float Afloat = (float)((this._x[(LabeLineDepthindex[i])] - _MinDepth) * _pixelRadioX + rectangle.X);
                g.DrawLine(markPen, new PointF(Afloat, rectangle.Y), new PointF(Afloat, rectangle.Y + rectangle.Height));


                string valueStr1 = string.Empty;
                valueStr1 = ShareElement.ToString(_x[(LabeLineDepthindex[i])] + holeToPileDistance, 2) + "m";
                valueStr1 = "测试长度:" + valueStr1;
                // The measured text width places the caption's right end 5 px left of the line.
                float HalfTextLenth = g.MeasureString(valueStr1, new System.Drawing.Font("宋体", 11)).Width;

                g.DrawString(valueStr1, new System.Drawing.Font("宋体", 11), new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                    new PointF(Afloat - HalfTextLenth - 5, rectangle.Y + rectangle.Height - 18));


            }
        }
        /// <summary>
        /// 根据四分量类型 ，返回标尺名称
        /// </summary>
        /// <returns></returns>
        private string GetRulerState(bool upandDown)
        {
            string reulterstate = string.Empty;
            if (upandDown)
            {
                switch (_gJLWaveType)
                {
                    case GJLWaveType.MagneticField_Z:
                        reulterstate = "磁场垂直分量曲线";
                        break;
                    case GJLWaveType.MagneticField_H:
                        reulterstate = "水平分量曲线";
                        break;
                    case GJLWaveType.MagneticField_B:
                        reulterstate = "总磁场强度曲线";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (_gJLWaveType)
                {
                    case GJLWaveType.MagneticField_Z:
                        reulterstate = "磁场垂直分量梯度曲线";
                        break;
                    case GJLWaveType.MagneticField_H:
                        reulterstate = "磁场水平分量梯度曲线";
                        break;
                    case GJLWaveType.MagneticField_B:
                        reulterstate = "总磁场强度梯度曲线";
                        break;
                    default:
                        break;
                }
            }
            return reulterstate;
        }

        /// <summary>
        /// 绘制上图
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rectangle">区域</param>
        private void DrawUpWave(System.Drawing.Graphics g, System.Drawing.RectangleF rectangle)
        {
            if (!CheckOK())
                return;

            System.Drawing.Pen PenFigureLines = new System.Drawing.Pen(System.Drawing.Color.Black, 2);

            System.Drawing.Brush BrushBackGround = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            // Sized for every sample, but index only advances for points inside the panel.
            System.Drawing.PointF[] point = new System.Drawing.PointF[ICountData];

            System.Drawing.Pen penDash = new System.Drawing.Pen(System.Drawing.Color.Gray, 2);
            penDash.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            string str = string.Empty;

            int index = 0;
            
            float curX = 0;
            float curY = 0;
            // The component sets both the colour and the unit label, so Z, H and B curves are told
            // apart consistently across both panels.
            switch (_gJLWaveType)
            {
                case GJLWaveType.MagneticField_Z:
                    str = "Z(" + _Unit + ")";
                    PenFigureLines.Color = System.Drawing.Color.Red;
                    break;
                case GJLWaveType.MagneticField_H:
                    str = "H(" + _Unit + ")";
                    PenFigureLines.Color = System.Drawing.Color.Green;
                    break;
                case GJLWaveType.MagneticField_B:
                    str = "B(" + _Unit + ")";
                    PenFigureLines.Color = System.Drawing.Color.Purple;
                    break;
                
                default:
                    break;
            }

            for (int i = 0; i < ICountData; i++)
            {
                // Y is measured down from the maximum, so high values sit at the top. With max
                // 2000, min 1000 and ratio 0.147, the value 1500 lands at 73.5 px.
                curX = (float)((_x[i] - _MinDepth) * _pixelRadioX);
                curY = (float)((_MaxYUp - _yUp[i]) * _pixelRadioYUp);
                // Points outside the panel are skipped. The next accepted point joins the last
                // accepted one, bridging any gap.
                if (curX < 0)
                    continue;
                if (curX > rectangle.Width)
                    continue;
                if (curY < 0)
                    continue;
                if (curY > rectangle.Height)
                    continue;

                point[index].Y = curY + rectangle.Y;
                point[index].X = curX + rectangle.X;
                if (index > 0)
                    g.DrawLine(PenFigureLines, point[index - 1], point[index]);
                index = index + 1;
            }

            point = null;
            float penoint = 0f;

            //用来绘制参照线
            penoint = (this._MaxYUp - this._MidYUp) * (float)(_pixelRadioYUp) + rectangle.Y;
            g.DrawLine(penDash, new PointF((float)rectangle.X, (float)penoint), new PointF((float)(rectangle.X + rectangle.Width), (float)penoint));

            g.DrawString(str, new System.Drawing.Font("仿宋体", 12), BrushBackGround, rectangle.X + 15, rectangle.Y + 20);
        }

        /// <summary>
        /// 绘制下图
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="rectangle">区域</param>
        private void DrawDownWave(System.Drawing.Graphics g, System.Drawing.RectangleF rectangle)
        {
            if (!CheckOK())
                return;
            System.Drawing.Pen PenFigureLines = new System.Drawing.Pen(System.Drawing.Color.Black, 2);

            System.Drawing.Brush BrushBackGround = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            System.Drawing.PointF[] point = new System.Drawing.PointF[ICountData];

            System.Drawing.Pen penDash = new System.Drawing.Pen(System.Drawing.Color.Gray, 2);
            penDash.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            string str = string.Empty;

            int index = 0;

            float curX = 0;
            float curY = 0;
            // Same colour per component as the top panel. The label adds "/m" because this panel
            // shows a gradient.
            switch (_gJLWaveType)
            {
                case GJLWaveType.MagneticField_Z:
                    PenFigureLines.Color = System.Drawing.Color.Red;
                    str = "dz/dh(" + _Unit + "/m)";
                    break;
                case GJLWaveType.MagneticField_H:
                    PenFigureLines.Color = System.Drawing.Color.Green;
                    str = "dH/dh(" + _Unit + "/m)";
                    break;
                case GJLWaveType.MagneticField_B:
                    PenFigureLines.Color = System.Drawing.Color.Purple;
                    str = "dB/dh(" + _Unit + "/m)";
                    break;

                default:
                    break;
            }
            for (int i = 0; i < ICountData; i++)
            {
                curX = (float)((_x[i] - _MinDepth) * _pixelRadioX);
                curY = (float)((_MaxYDown - _yDown[i]) * _pixelRadioYDown);
                if (curX < 0)
                    continue;
                if (curX > rectangle.Width)
                    continue;
                if (curY < 0)
                    continue;
                if (curY > rectangle.Height)
                    continue;

                point[index].Y = curY + rectangle.Y;
                point[index].X = curX + rectangle.X;
                if (index > 0)
                    g.DrawLine(PenFigureLines, point[index - 1], point[index]);
                index = index + 1;
            }

            point = null;
            float penoint = 0f;

            penoint = (this._MaxYDown - this._MidYDown) * (float)(_pixelRadioYDown) + rectangle.Y;
            g.DrawLine(penDash, new PointF((float)rectangle.X, (float)penoint), new PointF((float)(rectangle.X + rectangle.Width), (float)penoint));

            g.DrawString(str, new System.Drawing.Font("仿宋体", 12), BrushBackGround, rectangle.X + 15, rectangle.Y + 20);
        }




        /// <summary>
        /// 绘制左侧标尺
        /// </summary>
        /// <param name="g">Graphics</param>
        private void DrawLeftRuler(System.Drawing.Graphics g, System.Drawing.RectangleF rectangle, string reulterstate, bool isUpOrDown)
        {
            float minY = 0.0f;
            float maxY = 0.0f;
            float totalWidth = rectangle.Height;
            if (isUpOrDown)
            {
                minY = (float)(this._MinYUp);
                maxY = (float)(this._MaxYUp);
            }
            else
            {
                minY = (float)(this._MinYDown);
                maxY = (float)(this._MaxYDown);
            }

            this.DrawVerRuler(g, rectangle, minY, maxY, reulterstate, _Unit);
        }

        /// <summary>
        /// 绘制底部标尺
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rectangleF"></param>
        private void DrawDownRuler(System.Drawing.Graphics g, System.Drawing.RectangleF rectangleF)
        {
            float curDepth = 0.0f;
            float minDepth = 0.0f;
            if (App.GJLCurrentEWindowDefine != EWindowDefine.EBatchExportReport || App.GJLBatchExportReportMng.CurrentSelectIndex < 0)
            {
                curDepth = (float)this._MaxDepth;
                curDepth = (float)curDepth + App.gJLProjectMessage.HoleToPileDistance;

                minDepth = (float)this._MinDepth;
                minDepth = (float)minDepth + App.gJLProjectMessage.HoleToPileDistance;
                this.DrawHorRuler(g, rectangleF, minDepth, curDepth);
            }
            else
            {
                curDepth = (float)this._MaxDepth;
                curDepth = (float)curDepth + App.GJLBatchExportReportMng.LGJLProjectMessage[App.GJLBatchExportReportMng.CurrentSelectIndex].HoleToPileDistance;

                minDepth = (float)this._MinDepth;
                minDepth = (float)minDepth + App.GJLBatchExportReportMng.LGJLProjectMessage[App.GJLBatchExportReportMng.CurrentSelectIndex].HoleToPileDistance;
                this.DrawHorRuler(g, rectangleF, minDepth, curDepth);
            }
        }

        /// <summary>
        /// Draws eight divisions from minY at the bottom to maxY at the top, with tick marks, inner
        /// labels and a vertical title.
        /// </summary>
        private void DrawVerRuler(System.Drawing.Graphics backBufferGraphics, System.Drawing.RectangleF rectangle, float minY, float maxY, string state, string Unit)
        {
            System.Drawing.Pen PenLine = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
            System.Drawing.StringFormat drawFormat = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.DirectionVertical);//声明一个绘图格式
            drawFormat.LineAlignment = System.Drawing.StringAlignment.Center;//上下居中
            drawFormat.Alignment = System.Drawing.StringAlignment.Center;//水平居中
            System.Drawing.StringFormat penMiddle = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap);//声明一个绘图格式
            penMiddle.LineAlignment = System.Drawing.StringAlignment.Center;//上下居中
            penMiddle.Alignment = System.Drawing.StringAlignment.Far;//右对齐


            int iNumbers = 8;
            int bigcell_m = 8;

            double lowY = minY;
            double HighY = maxY;
            // Value per division. For example, a range from 1000 to 2000 gives 125.
            double CellY = (HighY - lowY) / iNumbers;
            double DimBigCell = bigcell_m * CellY;

            double MyHeight = rectangle.Height;
            // This reduces to the height divided by eight, giving pixels per division. For
            // example, 147 px gives 18.375. A zero range makes it NaN.
            double BigCell = MyHeight / DimBigCell * CellY;
            //绘制的时候，坐标系统与数据坐标不一致，所以计算绘制的坐标
            string valueStr1 = ShareElement.ValueToString(HighY + CellY, 2);
            double bX = rectangle.X + rectangle.Width;
            double bY = 0;
            double tempY = 0;
            double Beginy = rectangle.Y;


            // Runs from the bottom (ii = 0) to the top (ii = 8), one tick per division.
            for (int ii = 0; ii <= bigcell_m; ii++)
            {
                tempY = MyHeight - 1 - BigCell * ii;

                DrawBigCellVer(backBufferGraphics, bX, tempY, BigCell, Beginy, MyHeight);
                bY = lowY + ii * CellY;
                // Values in mGs get two decimals. Other units are rounded to whole numbers.
                if (string.Compare(Unit, "mGs") == 0)
                {
                    valueStr1 = ShareElement.ValueToString(bY, 2);
                }
                else
                {
                    valueStr1 = ShareElement.ValueToString(bY, 0);
                }
                //绘制文字时候
                if (ii != bigcell_m && ii != 0)
                {
                    // The label box is 16 px high, centred on the tick, and right-aligned 5 px
                    // inside the ruler column.
                    System.Drawing.Rectangle textRect = new System.Drawing.Rectangle((int)rectangle.X, (int)(tempY + Beginy - 8), (int)rectangle.Width - 5, 16);
                    float fontSize = ShareElement.GetSuitableFontSize(backBufferGraphics, "仿宋体", valueStr1, textRect);
                    backBufferGraphics.DrawString(valueStr1, new System.Drawing.Font("仿宋体", fontSize, System.Drawing.FontStyle.Regular),
                        new System.Drawing.SolidBrush(System.Drawing.Color.Black), (System.Drawing.RectangleF)textRect, penMiddle);

                }
            }




            //绘制左侧名称

            System.Drawing.RectangleF drawnamerectangle = new System.Drawing.RectangleF((float)(rectangle.X + (rectangle.Width) / 10), (float)rectangle.Y, (float)((rectangle.Width) / 5), (float)(rectangle.Height));

            //动态调整字的大小
            float _datagridString_FontSize = ShareElement.ORIGINAL_FONT_SIZE;
            // Shrinks the font until the title fits the name column, which is one fifth of the
            // ruler width. For vertical text, the measured height is the width on screen.
            System.Drawing.Font _datagridString_Font = new System.Drawing.Font("黑体", ShareElement.ORIGINAL_FONT_SIZE);
            float valueStringWidth = backBufferGraphics.MeasureString(state, _datagridString_Font).Height;
            while (valueStringWidth > drawnamerectangle.Width)
            {
                _datagridString_Font.Dispose();
                _datagridString_FontSize -= ShareElement.FONT_SIZE_STEP;
                _datagridString_Font = new System.Drawing.Font("黑体", _datagridString_FontSize);
                valueStringWidth = backBufferGraphics.MeasureString(state, _datagridString_Font).Height;
            }

            backBufferGraphics.DrawString(state, new System.Drawing.Font("黑体", _datagridString_FontSize, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), drawnamerectangle, drawFormat);

        }

        /// <summary>
        /// 条坐标线
        /// </summary>
        /// <param name="backBufferGraphics">图像区</param>
        /// <param name="X">线的水平位置</param>
        /// <param name="Y">线的垂直位置</param>
        /// <param name="dbigcell">竖长</param>
        private void DrawBigCellVer(System.Drawing.Graphics backBufferGraphics, double X, double Y,
            double dbigcell, double StartY, double _actualHeight)
        {
            //线的左端点X坐标
            double DimX2 = X - 5;

            System.Drawing.Pen PenLine = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
            //线的Y坐标
            if (Y >= 0 && Y <= _actualHeight - 1)
                backBufferGraphics.DrawLine(PenLine, new PointF((float)(X), (float)(Y + StartY)), new PointF((float)(DimX2), (float)(Y + StartY)));
        }

        /// <summary>
        /// Estimates text width from the character count: 8 px per character up to six characters,
        /// and 7 px per character plus 2 beyond that. It draws the text only when Y is clear of
        /// both ends.
        /// </summary>
        private void DrawTextVer(System.Drawing.Graphics backBufferGraphics, string strValue, double X, double Y, double StartY, double _actualHeight)
        {
            System.Drawing.Font MyFont = new System.Drawing.Font("仿宋体", 10);
            if (strValue.Length <= 6)
            {
                X = X - strValue.Length * 8;
            }
            else
            {
                X = X - strValue.Length * 7 - 2;
            }
            if (Y + 10 < _actualHeight && Y - 5 > 0)
                backBufferGraphics.DrawString(strValue, MyFont, new System.Drawing.SolidBrush(System.Drawing.Color.Black), (float)X, (float)(Y + StartY - 8));
        }

        /// <summary>
        /// 绘制深度标尺
        /// </summary>
        /// <param name="backBufferGraphics"></param>
        /// <param name="rectangle"></param>
        /// <param name="minDepth"></param>
        /// <param name="maxDepth"></param>
        private void DrawHorRuler(System.Drawing.Graphics backBufferGraphics, System.Drawing.RectangleF rectangle, float minDepth, float maxDepth)
        {
            System.Drawing.Pen PenFigureLines = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
            backBufferGraphics.DrawLine(PenFigureLines, new PointF((float)rectangle.X, (float)rectangle.Y),
                new PointF((float)(rectangle.X + rectangle.Width), (float)rectangle.Y));

            int iNumbers = 10;
            int bigcell_m = 10;

            double lowY = minDepth;
            double HighY = maxDepth;
            double CellY = (HighY - lowY) / iNumbers;
            double DimBigCell = bigcell_m * CellY;

            double MyHeight = rectangle.Width;//这块是宽度

            // This reduces to the width divided by ten. For example, a 900 px ruler gives 90 px
            // per division.
            double BigCell = MyHeight / DimBigCell * CellY;
            string valueStr1 = valueStr1 = ShareElement.ValueToString(HighY + CellY, 2);
            double AX = 0f;
            double AY = 0f;
            double bX = rectangle.X;
            double bY = rectangle.Y;
            for (int ii = 0; ii <= bigcell_m; ii++)
            {
                AX = BigCell * ii + rectangle.X;
                DrawBigCellHor(backBufferGraphics, AX, bY, BigCell, (int)(rectangle.Width + rectangle.X));
                // The last tick gets an extra short mark 1.5 px to its left, so it stays visible
                // at the right edge.
                if (ii == bigcell_m)
                {
                    backBufferGraphics.DrawLine(PenFigureLines, new PointF((float)AX - 1.5f, (float)bY), new PointF((float)AX - 1.5f, (float)bY + 3));

                }
                valueStr1 = ShareElement.ValueToString(lowY + ii * CellY, 2);

                System.Drawing.StringFormat penMiddle = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap);//声明一个绘图格式
                penMiddle.LineAlignment = System.Drawing.StringAlignment.Center;//上下居中
                penMiddle.Alignment = System.Drawing.StringAlignment.Center;//水平居中

                // Each label box is 40 px wide (the ruler height constant), centred on the tick 20
                // px to its left.
                System.Drawing.Rectangle textRect = new System.Drawing.Rectangle((int)AX - 20, (int)rectangle.Y + 6, _BottomRulerHeight, 16);

                float fontSize = ShareElement.GetSuitableFontSize(backBufferGraphics, "仿宋体", valueStr1, textRect);
                // The last label is drawn at a point 16 px left of the tick, so it does not run
                // past the right edge.
                if (ii == bigcell_m)
                {
                    backBufferGraphics.DrawString(valueStr1, new System.Drawing.Font("仿宋体", fontSize, System.Drawing.FontStyle.Regular),
                       new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF((float)AX - 16, rectangle.Y + 14), penMiddle);
                }
                else
                {
                    backBufferGraphics.DrawString(valueStr1, new System.Drawing.Font("仿宋体", fontSize, System.Drawing.FontStyle.Regular),
                       new System.Drawing.SolidBrush(System.Drawing.Color.Black), (System.Drawing.RectangleF)textRect, penMiddle);
                }

            }

            backBufferGraphics.DrawString("深度(m)", new System.Drawing.Font("黑体", 11, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), (float)(rectangle.Width / 2 + 60 - 35 + rectangle.X), (float)(10 + bY + 12 + rectangle.Y));
        }

        /// <summary>
        /// Draws one major tick 5 px tall at X, then four minor ticks 3 px tall at each fifth of
        /// the division.
        /// </summary>
        private void DrawBigCellHor(System.Drawing.Graphics backBufferGraphics,
            double X, double Y, double dbigcell, int width)
        {
            //线的下端点Y坐标
            double DimY2 = Y + 5;
            double Dim10Y2 = Y + 3;
            //线的X坐标

            System.Drawing.Pen PenLine = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
            // The major tick is drawn only right of x = 100, so the first tick at the ruler's left
            // edge is not drawn here. It is also limited to 20 px past the given width.
            if (X <= width + 20 && X > 100)
                backBufferGraphics.DrawLine(PenLine, new PointF((float)(X), (float)(Y)), new PointF((float)(X), (float)(DimY2)));
            for (int ii = 1; ii < 5; ii++)
            {
                X = X + 0.2 * dbigcell;
                if (X >= 0 && X <= width)
                    backBufferGraphics.DrawLine(PenLine, new PointF((float)(X), (float)(Y)), new PointF((float)(X), (float)(Dim10Y2)));
            }
        }

        /// <summary>
        /// Default size until SetValue copies the laid-out or export size.
        /// </summary>
        private float _actualWidth = (float)500;//实际宽度
        private float _actualHeight = (float)250;//实际高度
        /// <summary>
        /// After CalculateRadio, this holds the rounded right end of the depth axis, not the raw
        /// maximum.
        /// </summary>
        private float _MaxDepth = (float)20;//深度的最大值
        private float _MaxYUp = (float)2000; //最大值
        private float _MaxYDown = (float)2000; //最大值
        private float _EMaxYUp = (float)2000; //最大值
        private float _EMaxYDown = (float)2000; //最大值
        /// <summary>
        /// Pixels per depth unit, shared by plotting, the marker line, labels and mouse hit-tests.
        /// </summary>
        private double _pixelRadioX = (double)1;//X轴方向的用于计算像素点变换的比率
        private float _pixelRadioYUp = (float)1;//Y轴方向的用于计算像素点变换的比率
        private float _pixelRadioYDown = (float)1;//Y轴方向的用于计算像素点变换的比率

        private string _strContentUp = string.Empty;
        private string _strContentDown = string.Empty;
        /// <summary>
        /// Unit text shown in axis labels. The value "mGs" also selects two-decimal ruler labels.
        /// </summary>
        private string _Unit = "mGs";

        /// <summary>
        /// Public list of indices into _x for the marked depths. SetValue refills it from the
        /// manager's LabelDataIndex.
        /// </summary>
        public List<int> LabeLineDepthindex = new List<int>();//标记的深度的索引列表

        /// <summary>
        /// Copied from the manager's _Direction. Value 0 reverses the index order against the
        /// screen for dragging, menu enabling and zoom boundaries.
        /// </summary>
        private int _direction;

     

    }



}
