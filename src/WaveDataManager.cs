/*
 * Keeps one borehole magnetic record and turns it into the curves that are drawn and read out.
 * SetValue copies four raw series from a CAppFile: depth, the X channel and two root-sum-square
 * magnitudes. CalData then rebuilds the processed lists, and SetDrawValue copies the selected wave
 * and its derivative into the draw lists. CalData always runs the same chain: smoothing or spline
 * insertion, stored local rescaling, top and bottom flattening, finite-difference derivatives,
 * gain and the mGs-to-nT factor. Elimination and zoom edits are stored per wave slot in raw-sample
 * indices, mapped through OrgToSmooth and SmoothToOrg, and end by calling CalData, SetDrawValue
 * and UpdateGJLMessageValue in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using ZALLALIA;
using System.Windows;
namespace ZALLALIA
{
    /// <summary>
    /// 波形数据管理
    /// </summary>
    public class WaveDataManager : INotifyPropertyChanged
    {
        #region 局部放大坐标
        /// <summary>
        /// Set by SetGJLProjectMessageData to the raw depth where the run begins: the last Depth2
        /// value when _Direction is 0, otherwise the first.
        /// </summary>
        public float StarLocation { get; set; }
        /// <summary>
        /// Set by SetGJLProjectMessageData to the largest raw Depth2 value over DataNumber samples,
        /// without the hole-to-pile offset that the project copy adds.
        /// </summary>
        public float BottomLocation { get; set; }
        #endregion
        #region 参数定义
        //深度
        private List<float> depth = new List<float>();
        // 垂直安装磁传感器

        private List<float> x = new List<float>();
        // 水平面内传感器

        private List<float> sqrtxyz = new List<float>();
        // 空间磁场
        private List<float> sqrtyz = new List<float>();

        // z的导数
        private List<float> _dzdu = new List<float>();
        // sqrtxyz的导数
        private List<float> _dSqrtxyzdu = new List<float>();
        // sqrtyz的导数
        private List<float> _dSqrtyzdu = new List<float>();

        // 处理后的深度
        private List<float> depthdeal = new List<float>();

        // 垂直安装磁传感器

        private List<float> xdeal = new List<float>();

        // 水平面内传感器

        private List<float> sqrtxyzdeal = new List<float>();

        // 空间磁场
        private List<float> sqrtyzdeal = new List<float>();

        // z的导数
        private List<float> _dzdudeal = new List<float>();
        // sqrtxyz的导数
        private List<float> _dSqrtxyzdudeal = new List<float>();
        // sqrtyz的导数
        private List<float> _dSqrtyzdudeal = new List<float>();

        // 二次插值特殊项
        private List<bool> _bInsert = new List<bool>();
        /// <summary>
        /// One flag per processed sample: true for a point taken from the spline grid, false for an
        /// original sample. Only the two spline routines clear and refill it, and for downward data
        /// it is reversed together with the value lists so the flags stay aligned.
        /// </summary>
        public List<bool> BInsert
        {
            get { return _bInsert; }
        }


        // 波形的数量(包含原始数据 插值数据)
        public int dataNumer;
        // 测量速度 向上/向下
        public byte _Direction;

        //平滑点数
        Smooth _smoothType;
        /// <summary>
        /// onePiont表示按照点数平滑 
        /// thirdLine表示按照三次样条插值方法处理
        /// </summary>
        public Smooth SmoothType
        {
            // The value decides two things. CalData uses it to choose between spline insertion and
            // the Hull moving average. SmoothToOrg and OrgToSmooth use it to decide whether
            // indices are scaled at all.
            get { return _smoothType; }
            // Setting the type raises no notification and triggers no recalculation; CalData must
            // be called for the new type to take effect.
            set
            {
                _smoothType = value;
            }
        }

        int _smoothData;
        /// <summary>
        /// With InsertSmooth this is N, the number of spline points placed between neighbouring raw
        /// samples. Otherwise it is the window length passed to HullMoveAverage. Zero or a negative
        /// value skips both routines and leaves the processed lists as plain copies of the raw
        /// data.
        /// </summary>
        public int SmoothData
        {
            get { return _smoothData; }
            // A plain setter with no recalculation; SetValue and Recover write the backing field
            // directly before calling CalData.
            set
            {
                _smoothData = value;
            }
        }


        // list方式画图（单位 X）
        private List<float> _DrawUpY = new List<float>();
        /// <summary>
        /// Derivative of the selected wave, one entry per processed sample, filled only by
        /// SetDrawValue from the matching derivative list.
        /// </summary>
        private List<float> _DrawDownY = new List<float>();
        /// <summary>
        /// Processed depths used as the horizontal axis; GetMeasureLength reads label depths from
        /// here, so labels are processed indices into this list.
        /// </summary>
        private List<float> _DrawX = new List<float>();

        // 标记点
        private List<int> _LabelDataIndex = new List<int>();

        int _CurrentLabelDataIndex;
        /// <summary>
        /// Index of the selected point in the processed lists, not in the raw lists. Elimination
        /// and zoom methods pass it through SmoothToOrg before storing it, and
        /// UpdateGJLMessageValue uses it directly.
        /// </summary>
        public int CurrentLabelDataIndex
        {
            get { return _CurrentLabelDataIndex; }
            set
            {

                _CurrentLabelDataIndex = value;
            }
        }
        //检层仪类型。
        GJLWaveType _gJLWaveType;

        //单位
        string _Unit = "mGs";

        // 放大倍数
        int eincrease = 1;
        /// <summary>
        /// Gain factor applied by VEIncrease to every processed wave and derivative; values of 1 or
        /// less leave the data unamplified.
        /// </summary>
        public int Int32Eincrease
        {
            get { return eincrease; }
            set
            {
                // The event fires only on a real change, so assigning 1 when the gain is already 1
                // (as ClearValue and Recover may do) notifies nobody.
                if (eincrease != value)
                {
                    eincrease = value;
                    OnPropertyChanged("Int32Eincrease");
                }
            }
        }
        //局图放大系数
        bool _isShowGJL;
        public bool IsShowGJL
        {
            get { return _isShowGJL; }
            set { _isShowGJL = value; }
        }


        /// <summary>
        /// Decides which wave SetDrawValue copies and which slope UpdateGJLMessageValue reports.
        /// The editing slot curView only follows this value after InitOperateValue runs, so setting
        /// it alone does not redirect elimination or zoom edits.
        /// </summary>
        public GJLWaveType EGJLWaveType
        {
            get { return _gJLWaveType; }
            set { _gJLWaveType = value; }
        }
        /// <summary>
        /// Count of raw samples read from the file. With spline insertion the processed lists are
        /// longer: m raw samples give m + (m - 1) * N points, e.g. 4 samples with N = 2 give 10.
        /// </summary>
        public int DataNumber
        {
            get { return dataNumer; }
        }

        public List<float> DrawUpY
        {
            get { return _DrawUpY; }
        }

        public List<float> DrawDownY
        {
            get { return _DrawDownY; }
        }

        public List<float> DrawX
        {
            get { return _DrawX; }
        }

        public List<int> LabelDataIndex
        {
            get { return _LabelDataIndex; }
        }

        public string Unit
        {
            get { return _Unit; }
            set { _Unit = value; }
        }

        /// <summary>
        /// Readout for the selected point: height, the three wave values and the slope D, all
        /// rewritten by UpdateGJLMessageValue.
        /// </summary>
        public Message GJLMessage = new Message();

        /// <summary>
        /// 记录当前编辑的波形信息
        /// </summary>
        private NewWaveOperate[] waveOperates = new NewWaveOperate[3];

        /// <summary>
        /// Three edit slots, indexed 0, 1 and 2. InitOperateValue maps Z, H and B to these indices
        /// through curView, and EliminateSignal and LocalScale apply slot 0 to xdeal, slot 1 to
        /// sqrtyzdeal and slot 2 to sqrtxyzdeal. ClearValue leaves the slots null until SetValue
        /// fills them.
        /// </summary>
        public NewWaveOperate[] NewWaveOperates
        {
            get
            {
                return waveOperates;
            }
            set
            {
                waveOperates = value;
            }
        }

        // 当前局部缩放区间
        public LocalScaleMethod curLocalScaleMethod;
        // 当前显示的波形
        private int curView;
        /// <summary>
        /// Pending zoom bounds in raw indices. For upward data "unset" is start -1 and end
        /// dataNumer; for downward data it is start dataNumer and end -1. LocalZoomInterval
        /// compares against these sentinels.
        /// </summary>
        public int lastStartIndex;
        public int lastEndIndex;
        // 操作记录
        public List<int> OperateType = new List<int>();
        #endregion

        /// <summary>
        /// 计算处理后的
        /// </summary>
        /// <returns></returns>
        public float GetMeasureLength()
        {
            // An empty label list leaves the result at 0.
            float result = 0;
            if (LabelDataIndex.Count == 1)
            {
                // A single label gives its processed depth, to which the hole-to-pile distance is
                // added further down.
                result = _DrawX[LabelDataIndex[0]];
            }
            if (LabelDataIndex.Count > 1)
            {
                // Several labels give the depth span between the deepest and shallowest label, in
                // any order; e.g. labels at 3.2, 7.5 and 5.0 give 7.5 - 3.2 = 4.3. Duplicate
                // labels do not change the span.
                float MaxDepth = _DrawX[LabelDataIndex[0]];
                float MinDepth = _DrawX[LabelDataIndex[0]];

                for (int i = 1; i < LabelDataIndex.Count; i++)
                {
                    if (MaxDepth < _DrawX[LabelDataIndex[i]])
                    {
                        MaxDepth = _DrawX[LabelDataIndex[i]];
                    }
                    if (MinDepth > _DrawX[LabelDataIndex[i]])
                    {
                        MinDepth = _DrawX[LabelDataIndex[i]];
                    }
                }
                result = MaxDepth - MinDepth;
            }
            // 假如标记点数量为1  有孔对测井 长度 = 处理后的深度 +孔井距
            if (LabelDataIndex.Count == 1)
            {
                // Reads the global project message, so SetGJLProjectMessageData copies this file's
                // distance there before calling this method.
                result += App.gJLProjectMessage.HoleToPileDistance;
            }
            return result;
        }
        /// <summary>
        /// 读取数据导入软件的数据
        /// </summary>
        /// <param name="appFile"></param>
        /// <param name="gJLProjectMessage"></param>


        public void SetGJLProjectMessageData(CAppFile appFile, GJLProjectMessage gJLProjectMessage)
        {
            // Scans only the first DataNumber entries of Depth2, so the file's depth list must
            // hold at least that many.
            float BottomLocation = myAlgorithm.GetMaxValue(appFile.m_TestData.Depth2.ToArray(), appFile.m_TestData.DataNumber);
            float StartLocation = 0;
            // The starting depth depends on the run direction: with _Direction 0 the run starts at
            // the last recorded depth, otherwise at the first.
            if (_Direction == 0)
            {
                StartLocation = appFile.m_TestData.Depth2[appFile.m_TestData.Depth2.Count - 1];
            }
            else
            {
                StartLocation = appFile.m_TestData.Depth2[0];
            }

            // GetMeasureLength adds this file's 试孔桩距 to a single label, so it is copied first.
            gJLProjectMessage.HoleToPileDistance = appFile.m_TestData._HoleToPileDistance;
            // Reads LabelDataIndex and _DrawX, so SetValue calls this only after CalData and
            // SetDrawValue have filled the draw lists.
            float MeasureLength = GetMeasureLength();
            this.StarLocation = StartLocation;
            this.BottomLocation = BottomLocation;
            gJLProjectMessage.ProjeceName = appFile.m_ProjectInfo.ProName;
            gJLProjectMessage.HoleZhuanId = appFile.m_ProjectInfo.PileId;
            gJLProjectMessage.TestPeople = appFile.m_ProjectInfo.TestPople;
            // The machine name is a fixed string here rather than read from the file.
            gJLProjectMessage.TestMachine = "IXREMEX_RLT(A)";
            gJLProjectMessage.UpDirection = appFile.m_TestBaseArgs.Direction;
            gJLProjectMessage.DesignLength = appFile.m_TestData._DesignLength;
            gJLProjectMessage.TestDate = appFile.m_ProjectInfo.TestDate;
            gJLProjectMessage.DesigneLLength = appFile.m_TestData._DesigneLLength;
            // The report date is today's date, formatted year-month-day.
            gJLProjectMessage.ReportDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            // The project copy of the bottom and start locations includes the file's hole-to-pile
            // distance; the StarLocation and BottomLocation properties above do not.
            gJLProjectMessage.HoleBottomLocation = BottomLocation + appFile.m_TestData._HoleToPileDistance;
            gJLProjectMessage.HolePileDistance = appFile.m_TestBaseArgs.HolePileHoridis; //孔井距
            gJLProjectMessage.StartLocation = StartLocation + appFile.m_TestData._HoleToPileDistance; //判断参数
            gJLProjectMessage.OffsetAngle = appFile.m_TestBaseArgs.OffsetAngle;
            gJLProjectMessage.MeasureLength = MeasureLength;
            gJLProjectMessage.PileDiameter = appFile.m_TestBaseArgs.PileDiameter;
        }



        /// <summary>
        /// Loads a file and leaves the manager ready to draw. The steps run in a fixed order:
        /// clear, raw copy, restore saved edits, CalData, SetDrawValue, select the middle point,
        /// optionally fill the project message, then refresh the readout.
        /// </summary>
        public void SetValue(CAppFile appFile, bool isSetProjectMessage = true)
        {
            // Also resets the wave type to Z, so InitOperateValue below always selects slot 0.
            ClearValue();

            _Direction = appFile.m_TestBaseArgs.Direction;

            // Every raw series (Depth2, X, Y, Z) is indexed up to this count, so each must hold at
            // least DataNumber values.
            dataNumer = appFile.m_TestData.DataNumber;
            // Needs _Direction and dataNumer already set, because the zoom sentinels are built
            // from them.
            InitOperateValue();
            for (int i = 0; i < 3; i++)
            {
                NewWaveOperates[i] = new NewWaveOperate();
                // These sentinel indices lie outside the data and mean "no elimination".
                // CalEliminateSignal skips the flattening when both ends hold them.
                NewWaveOperates[i].TopEliminateSignalIndex = _Direction == (byte)Direction.Up ? -1 : dataNumer;
                NewWaveOperates[i].BottomEliminateSignalIndex = _Direction == (byte)Direction.Up ? dataNumer : -1;
            }
            float[] z, y, x;
            z = appFile.m_TestData.Z.ToArray();
            y = appFile.m_TestData.Y.ToArray();
            x = appFile.m_TestData.X.ToArray();
            for (int i = 0; i < dataNumer; i++)
            {
                this.depth.Add(appFile.m_TestData.Depth2[i]);
                this.x.Add(x[i]);
                // Magnitude of all three components, computed in float and rounded through
                // Math.Sqrt; e.g. x = 3, y = 4, z = 0 gives 5 here and 4 for the y-z magnitude
                // below.
                this.sqrtxyz.Add((float)Math.Sqrt(z[i] * z[i] + y[i] * y[i] + x[i] * x[i]));
                this.sqrtyz.Add((float)Math.Sqrt(z[i] * z[i] + y[i] * y[i]));
            }

            //编辑过的波形
            if (appFile.IsAnalyseFile == 1)
            {
                // Mode 1 restores the saved smoothing, type and gain before CalData, so VEIncrease
                // and the index mapping already use the stored values when the curves are rebuilt.
                _smoothData = appFile.m_TestData.DataSmooth;
                SmoothType = appFile.m_TestData.ESmooth;
                Int32Eincrease = appFile.m_TestData.Int32Eincrease;
                // --------读取复制的标记信息------
                for (int i = 0; i < appFile.m_TestData.LabeLineDepthindex.Count; i++)
                {
                    //对应新的标记点
                    this._LabelDataIndex.Add(appFile.m_TestData.LabeLineDepthindex[i]);
                }

                //---------------------------------
                for (int i = 0; i < 3; i++)
                {
                    // A null saved slot keeps the default sentinel slot created above.
                    if (appFile.m_TestData.NewWaveOperates[i] != null)
                    {
                        NewWaveOperates[i] = appFile.m_TestData.NewWaveOperates[i];
                    }
                }
            }
            // Mode 2 forces spline insertion with the saved point count but restores neither the
            // gain nor any saved edits.
            if (appFile.IsAnalyseFile == 2)
            {
                _smoothData = appFile.m_TestData.DataSmooth;
                SmoothType = Smooth.InsertSmooth;
                // --------读取复制的标记信息------
                for (int i = 0; i < appFile.m_TestData.LabeLineDepthindex.Count; i++)
                {
                    //对应新的标记点
                    this._LabelDataIndex.Add(appFile.m_TestData.LabeLineDepthindex[i]);
                }
                //---------------------------------
            }
            //编辑后的曲线是绘制的处理后的数据
            CalData();
            // CalData must run first, because SetDrawValue only copies the processed lists.
            SetDrawValue();

            //默认放在中间
            int temp = DataNumber / 2;
            // The middle raw sample is mapped to its processed index; e.g. 101 samples with
            // insertion N = 2 give 50, then 50 * 3 = 150.
            OrgToSmooth(ref temp);
            _CurrentLabelDataIndex = temp;
            // Skipped when the caller only wants the curves reloaded; the readout below then uses
            // whatever hole-to-pile distance the project message already holds.
            if (isSetProjectMessage)
            {
                SetGJLProjectMessageData(appFile, ZALLALIA.App.gJLProjectMessage);
            }
            // After the project data, so the height adds this file's 试孔桩距.
            UpdateGJLMessageValue(_CurrentLabelDataIndex);
            // Loading counts as no change, so both dirty flags are cleared after the internal
            // property updates.
            CAppFile.isFileChange = false;
            CAppFile.IsProjectMessageChange = false;
        }

        /// <summary>
        /// 初始化操作数据
        /// </summary>
        public void InitOperateValue()
        {
            // Selects the edit slot for the current wave type; an unknown type keeps the previous
            // slot.
            switch (_gJLWaveType)
            {
                case GJLWaveType.MagneticField_Z:
                    curView = 0;
                    break;
                case GJLWaveType.MagneticField_H:
                    curView = 1;
                    break;
                case GJLWaveType.MagneticField_B:
                    curView = 2;
                    break;
                default:
                    break;
            }

            // Both pending zoom bounds return to their direction-specific unset values, and the
            // current interval object is reset to match.
            lastStartIndex = _Direction == (byte)Direction.Up ? -1 : dataNumer;
            lastEndIndex = _Direction == (byte)Direction.Up ? dataNumer : -1;
            curLocalScaleMethod.LocalScaleStartIndex = lastStartIndex;
            curLocalScaleMethod.LocalScaleEndIndex = lastEndIndex;

            // Replaces the pending-operation history rather than clearing it, so a list obtained
            // from this field earlier no longer follows it.
            OperateType = new List<int>();
        }

        /// <summary>
        /// 更新画图数据
        /// 默认绘制 z方向数据
        /// </summary>
        public void SetDrawValue()
        {
            // Rebuilds all three draw lists from the processed lists; an unrecognised wave type
            // leaves them empty.
            _DrawUpY.Clear();
            _DrawX.Clear();
            _DrawDownY.Clear();
            switch (_gJLWaveType)
            {
                case GJLWaveType.MagneticField_Z:
                    // Loops over xdeal.Count and indexes the depth and derivative lists with the
                    // same index, so all processed lists must be the same length, as CalData
                    // produces them.
                    for (int i = 0; i < xdeal.Count; i++)
                    {
                        _DrawUpY.Add(xdeal[i]);
                        _DrawX.Add(depthdeal[i]);
                        _DrawDownY.Add(_dzdudeal[i]);
                    }
                    break;
                case GJLWaveType.MagneticField_H:
                    for (int i = 0; i < xdeal.Count; i++)
                    {
                        _DrawUpY.Add(sqrtyzdeal[i]);
                        _DrawX.Add(depthdeal[i]);
                        _DrawDownY.Add(_dSqrtyzdudeal[i]);
                    }
                    break;
                case GJLWaveType.MagneticField_B:
                    for (int i = 0; i < xdeal.Count; i++)
                    {
                        _DrawUpY.Add(sqrtxyzdeal[i]);
                        _DrawX.Add(depthdeal[i]);
                        _DrawDownY.Add(_dSqrtxyzdudeal[i]);
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 更新数据 本身数据 与输出的单位为毫高斯
        /// 将毫高斯转换为纳特
        /// </summary>
        public void UpdateUnit()
        {
            // Converts the processed data in place by a factor of 100: dividing when Unit is no
            // longer "nT", multiplying when it now is. Each call assumes Unit has just been
            // switched, so repeating it without a switch compounds the factor. The draw lists are
            // not rebuilt here.
            if (string.Compare(_Unit, "nT") != 0)
            {
                for (int i = 0; i < xdeal.Count; i++)
                {
                    xdeal[i] = xdeal[i] / 100;
                    sqrtxyzdeal[i] = sqrtxyzdeal[i] / 100;
                    sqrtyzdeal[i] = sqrtyzdeal[i] / 100;
                    _dzdudeal[i] = _dzdudeal[i] / 100;
                    _dSqrtxyzdudeal[i] = _dSqrtxyzdudeal[i] / 100;
                    _dSqrtyzdudeal[i] = _dSqrtyzdudeal[i] / 100;
                }
            }
            else
            {
                for (int i = 0; i < xdeal.Count; i++)
                {
                    // E.g. 2.5 mGs becomes 250 nT.
                    xdeal[i] = xdeal[i] * 100;
                    sqrtxyzdeal[i] = sqrtxyzdeal[i] * 100;
                    sqrtyzdeal[i] = sqrtyzdeal[i] * 100;
                    _dzdudeal[i] = _dzdudeal[i] * 100;
                    _dSqrtxyzdudeal[i] = _dSqrtxyzdudeal[i] * 100;
                    _dSqrtyzdudeal[i] = _dSqrtyzdudeal[i] * 100;
                }
            }
        }

        /// <summary>
        /// 计算数据
        /// </summary>
        public void CalData()
        {
            // Always starts again from the raw lists, so every stored edit is replayed from
            // scratch on each call instead of being applied to the previous output.
            depthdeal.Clear();
            xdeal.Clear();
            sqrtxyzdeal.Clear();
            sqrtyzdeal.Clear();
            _dzdu.Clear();
            _dSqrtxyzdu.Clear();
            _dSqrtyzdu.Clear();

            _dzdudeal.Clear();
            _dSqrtxyzdudeal.Clear();
            _dSqrtyzdudeal.Clear();
            // Plain copies first; the smoothing step then overwrites them, or leaves them as they
            // are when SmoothData is zero or negative.
            for (int i = 0; i < dataNumer; i++)
            {
                depthdeal.Add(depth[i]);
                xdeal.Add(x[i]);
                sqrtxyzdeal.Add(sqrtxyz[i]);
                sqrtyzdeal.Add(sqrtyz[i]);
            }

            //平滑处理
            //按照点数处理
            //	插值
            if (_smoothType == Smooth.InsertSmooth)
            {
                ThreeTimeInsertAlgorithm();
            }
            //按照均分平滑处理
            else
            {
                HellMoveAverageAlgorithm();
            }
            //局部缩放处理
            LocalScale();

            //信号消除
            EliminateSignal();

            //求导 导数处理

            if (_Direction == (byte)Direction.Up)
            {
                for (int i = 0; i < depthdeal.Count; i++)
                {
                    if (i < depthdeal.Count - 1)
                    {
                        // E.g. depths 1.0 and 1.5 with values 10 and 12 give (12 - 10) / 0.5 = 4.
                        _dzdudeal.Add((xdeal[i + 1] - xdeal[i]) / (depthdeal[i + 1] - depthdeal[i]));
                        _dSqrtxyzdudeal.Add((sqrtxyzdeal[i + 1] - sqrtxyzdeal[i]) / (depthdeal[i + 1] - depthdeal[i]));
                        _dSqrtyzdudeal.Add((sqrtyzdeal[i + 1] - sqrtyzdeal[i]) / (depthdeal[i + 1] - depthdeal[i]));
                    }
                    else
                    {
                        _dzdudeal.Add(_dzdudeal[i - 1]);
                        _dSqrtxyzdudeal.Add(_dSqrtxyzdudeal[i - 1]);
                        _dSqrtyzdudeal.Add(_dSqrtyzdudeal[i - 1]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < depthdeal.Count; i++)
                {
                    if (i == 0)
                    {
                        _dzdudeal.Add((xdeal[i] - xdeal[i + 1]) / (depthdeal[i] - depthdeal[i + 1]));
                        _dSqrtxyzdudeal.Add((sqrtxyzdeal[i] - sqrtxyzdeal[i + 1]) / (depthdeal[i] - depthdeal[i + 1]));
                        _dSqrtyzdudeal.Add((sqrtyzdeal[i] - sqrtyzdeal[i + 1]) / (depthdeal[i] - depthdeal[i + 1]));
                    }
                    else
                    {
                        _dzdudeal.Add((xdeal[i - 1] - xdeal[i]) / (depthdeal[i - 1] - depthdeal[i]));
                        _dSqrtxyzdudeal.Add((sqrtxyzdeal[i - 1] - sqrtxyzdeal[i]) / (depthdeal[i - 1] - depthdeal[i]));
                        _dSqrtyzdudeal.Add((sqrtyzdeal[i - 1] - sqrtyzdeal[i]) / (depthdeal[i - 1] - depthdeal[i]));

                    }
                }
            }
            //波形放大
            VEIncrease();

            //将毫高斯的单位转换为纳特
            if (string.Compare(Unit, "nT") == 0)
            {
                for (int i = 0; i < xdeal.Count; i++)
                {
                    xdeal[i] = xdeal[i] * 100;
                    sqrtxyzdeal[i] = sqrtxyzdeal[i] * 100;
                    sqrtyzdeal[i] = sqrtyzdeal[i] * 100;
                    _dzdudeal[i] = _dzdudeal[i] * 100;
                    _dSqrtxyzdudeal[i] = _dSqrtxyzdudeal[i] * 100;
                    _dSqrtyzdudeal[i] = _dSqrtyzdudeal[i] * 100;
                }
            }
        }


        /// <summary>
        /// 滑动平均算法
        ///	返回的数据停止点数的插值算法
        /// </summary>

        private void HellMoveAverageAlgorithm()
        {
            // Smooths the three raw waves with HullMoveAverage over N points and writes the first
            // m results into the processed lists by index, so their length stays at dataNumer and
            // depthdeal is left unchanged.
            int N = SmoothData;
            int m = dataNumer;
            if (N <= 0 || m <= 0)
                return;


            HullMoveAverage hullMoveAverageX = new HullMoveAverage(N, x.ToArray(), m);
            hullMoveAverageX.CalHMA();

            HullMoveAverage hullMoveAveragesqrtyz = new HullMoveAverage(N, sqrtyz.ToArray(), m);
            hullMoveAveragesqrtyz.CalHMA();


            HullMoveAverage hullMoveAveragesqrtxyz = new HullMoveAverage(N, sqrtxyz.ToArray(), m);
            hullMoveAveragesqrtxyz.CalHMA();

            for (int i = 0; i < m; i++)
            {
                xdeal[i] = hullMoveAverageX.FAHMA[i];
                sqrtyzdeal[i] = hullMoveAveragesqrtyz.FAHMA[i];
                sqrtxyzdeal[i] = hullMoveAveragesqrtxyz.FAHMA[i];
            }
        }

        /// <summary>
        /// 波形插值
		///	dn=N+1,即在原始两个采样点之间增加N个点
        /// </summary>
        private void ThreeTimeInsertAlgorithm()
        {
            // Rebuilds the processed lists at higher density. A cubic spline is fitted through
            // each raw wave, sampled on an interpolation grid, and merged with the original
            // samples in depth order. The _bInsert flags record which points are original.
            int N = SmoothData;
            int m = dataNumer;
            if (N <= 0 || m <= 0)
                return;

            float[] tempdepth = depth.ToArray();
            float[] tempX = x.ToArray();

            float[] tempsqrtxyz = sqrtxyz.ToArray();
            float[] tempsqrtyz = sqrtyz.ToArray();

            // 如果是上测,数据倒序排列,从下往上,需要将X，Y数据都做倒序
            if (_Direction == (byte)Direction.Down)
            {
                tempdepth = myAlgorithm.Reverse(tempdepth, m);
                tempX = myAlgorithm.Reverse(tempX, m);
                tempsqrtxyz = myAlgorithm.Reverse(tempsqrtxyz, m);
                tempsqrtyz = myAlgorithm.Reverse(tempsqrtyz, m);
            }

            //利用插值进行曲线平滑

            Spline spY = new Spline(tempdepth, tempX, (int)m, Spline.BoundaryCondition.GivenSecondOrder, 0, 0);
            Spline sqrtxyzY = new Spline(tempdepth, tempsqrtxyz, (int)m, Spline.BoundaryCondition.GivenSecondOrder, 0, 0);
            Spline sqrtyzY = new Spline(tempdepth, tempsqrtyz, (int)m, Spline.BoundaryCondition.GivenSecondOrder, 0, 0);


            // The grid holds N * (m - 1) + 2 points; e.g. m = 4 and N = 2 give 8. Only the first
            // spline's depth grid is used for the merge; the other two grids only supply values.
            float[] Hcutdepth = new float[N * (m - 1) + 2];
            float[] HcutX = new float[N * (m - 1) + 2];

            float[] Hcutsqrtxyzdepth = new float[N * (m - 1) + 2];
            float[] Hcutsqrtxyz = new float[N * (m - 1) + 2];

            float[] Hcutsqrtyzdepth = new float[N * (m - 1) + 2];
            float[] Hcutsqrtyz = new float[N * (m - 1) + 2];

            spY.AutoInterp(N * (m - 1) + 2, ref Hcutdepth, ref HcutX);
            sqrtxyzY.AutoInterp(N * (m - 1) + 2, ref Hcutsqrtxyzdepth, ref Hcutsqrtxyz);
            sqrtyzY.AutoInterp(N * (m - 1) + 2, ref Hcutsqrtyzdepth, ref Hcutsqrtyz);

            // These locals shadow the fields of the same name; the fields are assigned through
            // this. at the end.
            List<float> deal = new List<float>();
            List<float> xdeal = new List<float>();
            List<float> sqrtxyzdeal = new List<float>();
            List<float> sqrtyzdeal = new List<float>();

            _bInsert.Clear();
            int cnt1 = 0;
            int cnt2 = 0;
            // Produces m + (m - 1) * N outputs. At each step it takes the next raw sample if its
            // depth is at or before the next grid depth, otherwise the next grid point.
            for (int i = 0; i < m + (m - 1) * N; i++)
            {
                if (cnt1 < m && tempdepth[cnt1] <= Hcutdepth[cnt2])
                {
                    // 如果深度相等，跳过下一个深度
                    if (tempdepth[cnt1] == Hcutdepth[cnt2])
                    {
                        cnt2 = cnt2 + 1;
                    }
                    deal.Add(tempdepth[cnt1]);
                    xdeal.Add(tempX[cnt1]);
                    sqrtxyzdeal.Add(tempsqrtxyz[cnt1]);
                    sqrtyzdeal.Add(tempsqrtyz[cnt1]);



                    _bInsert.Add(false);
                    cnt1 = cnt1 + 1;

                }
                else
                {

                    // Keeps the grid index inside the array once the grid is used up.
                    if (cnt2 < (m - 1) * N + 2)
                    {
                        deal.Add(Hcutdepth[cnt2]);
                        xdeal.Add(HcutX[cnt2]);

                        sqrtyzdeal.Add(Hcutsqrtyz[cnt2]);
                        sqrtxyzdeal.Add(Hcutsqrtxyz[cnt2]);
                        _bInsert.Add(true);
                        cnt2 = cnt2 + 1;

                    }


                }


            }

            // 如果是上部正常数据倒序输出
            // XData, sqrtxyzdeal, sqrtyzdeal Zdeal, depthdeal 真正的处理的数据
            if (_Direction == (byte)Direction.Down)
            {
                // Reversing the merged lists and the flags restores the original downward order,
                // so processed and raw lists still run in the same direction.
                _bInsert.Reverse();
                depthdeal = new List<float>(myAlgorithm.Reverse(deal.ToArray(), deal.Count));
                this.xdeal = new List<float>(myAlgorithm.Reverse(xdeal.ToArray(), deal.Count));

                this.sqrtxyzdeal = new List<float>(myAlgorithm.Reverse(sqrtxyzdeal.ToArray(), deal.Count));
                this.sqrtyzdeal = new List<float>(myAlgorithm.Reverse(sqrtyzdeal.ToArray(), deal.Count));

            }
            else
            {
                // Upward data is already in order, and the fields take the new lists directly.
                depthdeal = deal;
                this.xdeal = xdeal;
                this.sqrtxyzdeal = sqrtxyzdeal;
                this.sqrtyzdeal = sqrtyzdeal;
            }
        }


        /// <summary>
        /// 处理后的数据求导收的滑动平均
        /// </summary>

        private void DownHellMoveAverageAlgorithm()
        {
            // Applies the same Hull moving average to the three derivative lists instead of the
            // waves. It reads and writes the first dataNumer entries.
            int N = SmoothData;
            int m = dataNumer;
            if (N <= 0 || m <= 0)
                return;

            HullMoveAverage hullMoveAverageX = new HullMoveAverage(N, this._dzdudeal.ToArray(), m);
            hullMoveAverageX.CalHMA();

            HullMoveAverage hullMoveAverageSqrtxyz = new HullMoveAverage(N, this._dSqrtxyzdudeal.ToArray(), m);
            hullMoveAverageSqrtxyz.CalHMA();


            HullMoveAverage hullMoveAverageesqrtyz = new HullMoveAverage(N, this._dSqrtyzdudeal.ToArray(), m);
            hullMoveAverageesqrtyz.CalHMA();

            for (int i = 0; i < m; i++)
            {
                this._dzdudeal[i] = hullMoveAverageX.FAHMA[i];
                _dSqrtxyzdudeal[i] = hullMoveAverageSqrtxyz.FAHMA[i];
                _dSqrtyzdudeal[i] = hullMoveAverageesqrtyz.FAHMA[i];
            }
        }

        /// <summary>
        /// 是处理后的数据求导 后进行样条插值
        /// </summary>

        private void DownThreeTimeInsertAlgorithm()
        {
            // Spline-fits the three derivative lists against raw depth and merges them with the
            // interpolation grid in the same way as ThreeTimeInsertAlgorithm. It replaces
            // depthdeal, the derivative lists and the _bInsert flags.
            int N = SmoothData;
            int m = dataNumer;
            if (N <= 0 || m <= 0)
                return;

            float[] tempdepth = depth.ToArray();
            // The arrays are taken with the derivative lists' current length, while the spline is
            // built over m points.
            float[] tempX = _dzdudeal.ToArray();
            float[] tempsqrtxyz = _dSqrtxyzdudeal.ToArray();
            float[] tempsqrtyz = _dSqrtyzdudeal.ToArray();

            // 如果是上测,数据倒序排列,从下往上,需要将X，Y数据都做倒序
            if (_Direction == (byte)Direction.Down)
            {
                tempdepth = myAlgorithm.Reverse(tempdepth, m);
                tempX = myAlgorithm.Reverse(tempX, m);
                tempsqrtxyz = myAlgorithm.Reverse(tempsqrtxyz, m);
                tempsqrtyz = myAlgorithm.Reverse(tempsqrtyz, m);
            }

            //利用插值进行曲线平滑

            Spline spY = new Spline(tempdepth, tempX, (int)m, Spline.BoundaryCondition.GivenSecondOrder, 0, 0);
            Spline sqrtxyzY = new Spline(tempdepth, tempsqrtxyz, (int)m, Spline.BoundaryCondition.GivenSecondOrder, 0, 0);
            Spline sqrtyzY = new Spline(tempdepth, tempsqrtyz, (int)m, Spline.BoundaryCondition.GivenSecondOrder, 0, 0);


            float[] Hcutdepth = new float[N * (m - 1) + 2];
            float[] HcutX = new float[N * (m - 1) + 2];

            float[] Hcutsqrtxyzdepth = new float[N * (m - 1) + 2];
            float[] Hcutsqrtxyz = new float[N * (m - 1) + 2];

            float[] Hcutsqrtyzdepth = new float[N * (m - 1) + 2];
            float[] Hcutsqrtyz = new float[N * (m - 1) + 2];

            spY.AutoInterp(N * (m - 1) + 2, ref Hcutdepth, ref HcutX);
            sqrtxyzY.AutoInterp(N * (m - 1) + 2, ref Hcutsqrtxyzdepth, ref Hcutsqrtxyz);
            sqrtyzY.AutoInterp(N * (m - 1) + 2, ref Hcutsqrtyzdepth, ref Hcutsqrtyz);

            List<float> deal = new List<float>();
            List<float> xdeal = new List<float>();
            List<float> sqrtxyzdeal = new List<float>();
            List<float> sqrtyzdeal = new List<float>();

            _bInsert.Clear();

            int cnt1 = 0;
            int cnt2 = 0;
            for (int i = 0; i < m + (m - 1) * N; i++)
            {
                if (cnt1 < m && tempdepth[cnt1] <= Hcutdepth[cnt2])
                {
                    // 如果深度相等，跳过下一个深度
                    if (tempdepth[cnt1] == Hcutdepth[cnt2])
                    {
                        cnt2 = cnt2 + 1;
                    }
                    deal.Add(tempdepth[cnt1]);

                    xdeal.Add(tempX[cnt1]);
                    sqrtxyzdeal.Add(tempsqrtxyz[cnt1]);
                    sqrtyzdeal.Add(tempsqrtyz[cnt1]);

                    _bInsert.Add(false);
                    cnt1 = cnt1 + 1;

                }
                else
                {

                    if (cnt2 < (m - 1) * N + 2)
                    {
                        deal.Add(Hcutdepth[cnt2]);
                        xdeal.Add(HcutX[cnt2]);

                        sqrtyzdeal.Add(Hcutsqrtyz[cnt2]);
                        sqrtxyzdeal.Add(Hcutsqrtxyz[cnt2]);
                        _bInsert.Add(true);
                        cnt2 = cnt2 + 1;

                    }
                }


            }

            // 如果是上部正常数据倒序输出
            // XData, sqrtxyzdeal, sqrtyzdeal Zdeal, depthdeal 真正的处理的数据
            if (_Direction == (byte)Direction.Down)
            {
                // As in the wave version, everything is reversed back so the derivative lists keep
                // the downward order.
                _bInsert.Reverse();
                depthdeal = new List<float>(myAlgorithm.Reverse(deal.ToArray(), deal.Count));
                this._dzdudeal = new List<float>(myAlgorithm.Reverse(xdeal.ToArray(), deal.Count));
                this._dSqrtxyzdudeal = new List<float>(myAlgorithm.Reverse(sqrtxyzdeal.ToArray(), deal.Count));
                this._dSqrtyzdudeal = new List<float>(myAlgorithm.Reverse(sqrtyzdeal.ToArray(), deal.Count));
            }
            else
            {
                depthdeal = deal;
                this._dzdudeal = xdeal;
                this._dSqrtxyzdudeal = sqrtxyzdeal;
                this._dSqrtyzdudeal = sqrtyzdeal;
            }
        }


        /// <summary>
        /// 波形放大
        /// </summary>

        public void VEIncrease()
        {
            // A gain of 1 or less returns at once; only a real gain reaches ExpAmplify.
            if (eincrease <= 1)
                return;
            // Every processed list is assumed to hold at least xdeal.Count entries, which CalData
            // ensures.
            int m = xdeal.Count;
            float[] XData = new float[m];
            float[] sqrtyzData = new float[m];
            float[] sqrtxyzData = new float[m];
            float[] Zdata = new float[m];
            float[] dSqrtxyzData = new float[m];
            float[] dSqrtyzData = new float[m];

            // Downward data is copied in reverse so ExpAmplify always receives samples in the same
            // order as upward data; the write-back below reverses again.
            if (_Direction == (byte)Direction.Down)
            {
                for (int i = 0; i < m; i++)
                {
                    sqrtxyzData[i] = this.sqrtxyzdeal[m - 1 - i];
                    sqrtyzData[i] = this.sqrtyzdeal[m - 1 - i];
                    XData[i] = this.xdeal[m - 1 - i];
                    dSqrtxyzData[i] = this._dSqrtxyzdudeal[m - 1 - i];
                    dSqrtyzData[i] = this._dSqrtyzdudeal[m - 1 - i];
                    Zdata[i] = this._dzdudeal[m - 1 - i];
                }
            }
            else
            {
                for (int i = 0; i < m; i++)
                {
                    sqrtxyzData[i] = this.sqrtxyzdeal[i];
                    sqrtyzData[i] = this.sqrtyzdeal[i];
                    XData[i] = this.xdeal[i];
                    dSqrtxyzData[i] = this._dSqrtxyzdudeal[i];
                    dSqrtyzData[i] = this._dSqrtyzdudeal[i];
                    Zdata[i] = this._dzdudeal[i];

                }
            }

            // Each of the six series is amplified over its whole range, index 0 to m - 1, with the
            // same factor.
            myAlgorithm.ExpAmplify(ref sqrtyzData, m, 0, m - 1, eincrease);
            myAlgorithm.ExpAmplify(ref sqrtxyzData, m, 0, m - 1, eincrease);
            myAlgorithm.ExpAmplify(ref XData, m, 0, m - 1, eincrease);
            myAlgorithm.ExpAmplify(ref dSqrtyzData, m, 0, m - 1, eincrease);
            myAlgorithm.ExpAmplify(ref dSqrtxyzData, m, 0, m - 1, eincrease);
            myAlgorithm.ExpAmplify(ref Zdata, m, 0, m - 1, eincrease);

            // The lists are cleared and refilled rather than overwritten, keeping the same list
            // objects and the same length m.
            xdeal.Clear();
            sqrtxyzdeal.Clear();
            sqrtyzdeal.Clear();
            _dzdudeal.Clear();
            _dSqrtxyzdudeal.Clear();
            _dSqrtyzdudeal.Clear();
            if (_Direction == (byte)Direction.Down)
            {
                for (int i = 0; i < m; i++)
                {
                    xdeal.Add(XData[m - 1 - i]);
                    sqrtxyzdeal.Add(sqrtxyzData[m - 1 - i]);
                    sqrtyzdeal.Add(sqrtyzData[m - 1 - i]);
                    _dzdudeal.Add(Zdata[m - 1 - i]);
                    _dSqrtxyzdudeal.Add(dSqrtxyzData[m - 1 - i]);
                    _dSqrtyzdudeal.Add(dSqrtyzData[m - 1 - i]);
                }
            }
            else
            {
                for (int i = 0; i < m; i++)
                {
                    xdeal.Add(XData[i]);
                    sqrtxyzdeal.Add(sqrtxyzData[i]);
                    sqrtyzdeal.Add(sqrtyzData[i]);
                    _dzdudeal.Add(Zdata[i]);
                    _dSqrtxyzdudeal.Add(dSqrtxyzData[i]);
                    _dSqrtyzdudeal.Add(dSqrtyzData[i]);
                }
            }

        }


        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearValue()
        {
            // The gain is reset first: its change recomputes through the 增幅 box's binding, which
            // must still find the lists filled.
            Int32Eincrease = 1;
            // Both the raw and processed lists are emptied, so nothing may read them until
            // SetValue refills them.
            this.depth.Clear();
            this.depthdeal.Clear();
            this.x.Clear();
            this.sqrtxyz.Clear();
            this.sqrtyz.Clear();
            this._dzdu.Clear();
            this._dSqrtxyzdu.Clear();
            this._dSqrtyzdu.Clear();

            this.xdeal.Clear();
            this.sqrtxyzdeal.Clear();
            this.sqrtyzdeal.Clear();
            this._dzdudeal.Clear();
            this._dSqrtxyzdudeal.Clear();
            this._dSqrtyzdudeal.Clear();

            _DrawUpY.Clear();
            _DrawDownY.Clear();
            _DrawX.Clear();

            LabelDataIndex.Clear();


            _smoothData = 0;
            // The wave type always returns to Z here, so a reloaded file opens on the Z view.
            _gJLWaveType = GJLWaveType.MagneticField_Z; //检层仪类型

            //处理后的当前选择点索引
            _CurrentLabelDataIndex = 0;

            // Leaves three null slots; methods that index NewWaveOperates fail until SetValue
            // creates the slots.
            NewWaveOperates = new NewWaveOperate[3];
            lastStartIndex = 0;
            lastEndIndex = 0;
            curView = 0;
            // A fresh pending zoom interval; SetValue's InitOperateValue then fills in the
            // direction-specific sentinels.
            curLocalScaleMethod = new LocalScaleMethod();
            OperateType.Clear();
        }


        //恢复
        public void Recover()
        {
            // Undoes edits on the current view only. Gain, point count and labels return to
            // defaults, and the current slot gets fresh sentinels. The other two slots keep their
            // eliminations and zoom intervals, which CalData still applies.
            Int32Eincrease = 1;

            // With a point count of 0, SmoothToOrg and OrgToSmooth become identity mappings and
            // both smoothing routines return early.
            _smoothData = 0;
            this.LabelDataIndex.Clear();

            NewWaveOperates[curView] = new NewWaveOperate();
            NewWaveOperates[curView].TopEliminateSignalIndex = _Direction == (byte)Direction.Up ? -1 : dataNumer;
            NewWaveOperates[curView].BottomEliminateSignalIndex = _Direction == (byte)Direction.Up ? dataNumer : -1;
            // Resets the pending zoom bounds and the history and re-derives curView from the wave
            // type.
            InitOperateValue();
            CalData();
            SetDrawValue();
            //默认放在中间
            int temp = DataNumber / 2;
            OrgToSmooth(ref temp);
            _CurrentLabelDataIndex = temp;
            UpdateGJLMessageValue(_CurrentLabelDataIndex);

            // A recover counts as no change, so both dirty flags are cleared.
            CAppFile.isFileChange = false;
            CAppFile.IsProjectMessageChange = false;
        }


        /// <summary>
        /// 更具角标更新提示信息
        /// </summary>
        public void UpdateGJLMessageValue(int index)
        {

            // The index is a processed index; height is the processed depth plus the project's
            // hole-to-pile distance.
            GJLMessage.Height = depthdeal[index] + App.gJLProjectMessage.HoleToPileDistance;
            GJLMessage.Z = xdeal[index];
            GJLMessage.H = sqrtyzdeal[index];
            GJLMessage.B = sqrtxyzdeal[index];
            // The slope is taken between neighbouring raw samples, found in the processed lists.
            // The index goes back to raw, the neighbour pair is chosen, and both ends are mapped
            // forward again. E.g. upward data with insertion N = 2: processed 7 becomes raw 2, the
            // pair is raw 3 and 2, and D uses processed points 9 and 6.
            SmoothToOrg(ref index);
            int index2 = -1;
            int index3 = -1;
            if (_Direction == (byte)Direction.Up)
            {
                index2 = index + 1;
                index3 = index;
                // At the last raw sample of upward data there is no next sample, so the pair
                // shifts to the previous two samples.
                if (index2 == depth.Count)
                {
                    index2 = index;
                    index3 = index - 1;
                }

                OrgToSmooth(ref index3);
                OrgToSmooth(ref index2);
            }
            else
            {
                index2 = index;
                index3 = index - 1;
                // For downward data the pair is the sample and the one before it; at sample 0 it
                // shifts to samples 1 and 0.
                if (index2 == 0)
                {
                    index2 = index + 1;
                    index3 = index;
                }
                OrgToSmooth(ref index3);
                OrgToSmooth(ref index2);
            }
            // D is read from the processed values, so it reflects gain, rescaling and the unit. An
            // unknown wave type leaves the previous D in place.
            switch (_gJLWaveType)
            {
                case GJLWaveType.MagneticField_Z:
                    GJLMessage.D = (xdeal[index2] - xdeal[index3]) / (depthdeal[index2] - depthdeal[index3]);
                    break;
                case GJLWaveType.MagneticField_H:
                    GJLMessage.D = (sqrtyzdeal[index2] - sqrtyzdeal[index3]) / (depthdeal[index2] - depthdeal[index3]);
                    break;
                case GJLWaveType.MagneticField_B:
                    GJLMessage.D = (sqrtxyzdeal[index2] - sqrtxyzdeal[index3]) / (depthdeal[index2] - depthdeal[index3]);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 顶部信号消除
        /// </summary>
        public void TopSignalElimination(bool isElimination)
        {
            // Turning elimination off stores the sentinel, which makes CalEliminateSignal skip the
            // top end.
            int index = _Direction == (byte)Direction.Up ? -1 : dataNumer;
            if (isElimination)
            {
                index = CurrentLabelDataIndex;
                // The selected processed index is stored in raw form, so the edit survives a
                // change in the insertion point count.
                SmoothToOrg(ref index);
                OperateType.Add(0);
            }
            else
            {
                // Removes only the first 0 in the history.
                OperateType.Remove(0);
            }
            // Only the slot of the current view changes; the other two waves keep their own
            // settings.
            NewWaveOperates[curView].TopEliminateSignalIndex = index;

            // Recalculate, redraw and refresh the readout, in that order, so the readout reads the
            // new processed lists.
            CalData();
            SetDrawValue();
            UpdateGJLMessageValue(CurrentLabelDataIndex);
        }

        /// <summary>
        /// 底部消除信号
        /// </summary>
        public void BottomSignalElimination(bool isElimination)
        {
            // The bottom default sentinels are the reverse of the top ones: dataNumer for upward
            // data, -1 for downward.
            int index = _Direction == (byte)Direction.Up ? dataNumer : -1;
            if (isElimination)
            {
                index = CurrentLabelDataIndex;
                SmoothToOrg(ref index);
                OperateType.Add(1);
            }
            else
            {
                // Removes only the first 1 in the history.
                OperateType.Remove(1);
            }
            NewWaveOperates[curView].BottomEliminateSignalIndex = index;

            CalData();
            SetDrawValue();
            UpdateGJLMessageValue(CurrentLabelDataIndex);
        }

        /// <summary>
        /// 局部缩放起点
        /// </summary>
        public bool LocalZoomStart(bool isZoomStart)
        {
            // Sets the start of the pending zoom interval. It fails if the start is not before the
            // pending end in the data's direction, or if it falls strictly inside an interval
            // already stored for the current view. Both checks may each show a message.
            bool isSuccess = true;
            // Passing false resets the start to its sentinel; that still goes through the checks
            // below.
            int index = _Direction == (byte)Direction.Up ? -1 : dataNumer;
            if (isZoomStart)
            {
                index = CurrentLabelDataIndex;
                SmoothToOrg(ref index);
            }
            // Upward data needs start < end and downward data needs start > end. An unset end is a
            // sentinel beyond the data, so any real start passes.
            if (_Direction == (byte)Direction.Up && index >= curLocalScaleMethod.LocalScaleEndIndex
                || _Direction == (byte)Direction.Down && index <= curLocalScaleMethod.LocalScaleEndIndex)
            {
                isSuccess = false;
                MessageBox.Show("局部缩放终点应在局部缩放起点右侧！");
            }

            //判断是否已经存在的局部缩放区间范围内编辑
            if (NewWaveOperates[curView].LocalScaleMethods != null && NewWaveOperates[curView].LocalScaleMethods.Count > 0)
            {
                for (int i = 0; i < NewWaveOperates[curView].LocalScaleMethods.Count; i++)
                {
                    LocalScaleMethod method = NewWaveOperates[curView].LocalScaleMethods[i];
                    // Only points strictly inside a stored interval are refused, so a new interval
                    // may share an endpoint with an existing one.
                    if (_Direction == (byte)Direction.Up
                        && index > method.LocalScaleStartIndex && index < method.LocalScaleEndIndex
                        ||
                        (_Direction == (byte)Direction.Down
                        && index > method.LocalScaleEndIndex && index < method.LocalScaleStartIndex))
                    {
                        isSuccess = false;
                        MessageBox.Show("无法在已做缩放的区间内选择区间缩放起点！");
                        break;
                    }
                }
            }
            // The bound and the history change only on success; a refused start leaves the
            // previous pending start in place.
            if (isSuccess)
            {
                curLocalScaleMethod.LocalScaleStartIndex = index;
                lastStartIndex = index;
                if (isZoomStart)
                {
                    OperateType.Add(2);
                }
                else
                {
                    OperateType.Remove(2);
                }
            }


            return isSuccess;
        }

        /// <summary>
        /// 局部缩放终点
        /// </summary>
        public bool LocalZoomEnd(bool isZoomEnd)
        {
            // Mirrors LocalZoomStart for the end bound: it must lie after the pending start in the
            // data's direction and outside every stored interval of the current view.
            bool isSuccess = true;
            int index = _Direction == (byte)Direction.Up ? dataNumer : -1;
            if (isZoomEnd)
            {
                index = CurrentLabelDataIndex;
                SmoothToOrg(ref index);
            }
            //判断是否是合理的区间
            if (_Direction == (byte)Direction.Up && index <= curLocalScaleMethod.LocalScaleStartIndex
                || _Direction == (byte)Direction.Down && index >= curLocalScaleMethod.LocalScaleStartIndex)
            {
                isSuccess = false;
                MessageBox.Show("局部缩放终点应在局部缩放起点右侧！");
            }
            //判断是否已经存在的局部缩放区间范围内编辑
            if (NewWaveOperates[curView].LocalScaleMethods != null && NewWaveOperates[curView].LocalScaleMethods.Count > 0)
            {
                for (int i = 0; i < NewWaveOperates[curView].LocalScaleMethods.Count; i++)
                {
                    LocalScaleMethod method = NewWaveOperates[curView].LocalScaleMethods[i];
                    if (_Direction == (byte)Direction.Up
                        && index > method.LocalScaleStartIndex && index < method.LocalScaleEndIndex
                        ||
                        (_Direction == (byte)Direction.Down
                        && index > method.LocalScaleEndIndex && index < method.LocalScaleStartIndex))
                    {
                        isSuccess = false;
                        MessageBox.Show("无法在已做局部缩放的区间内选择区间缩放终点！");
                        break;
                    }
                }
            }
            if (isSuccess)
            {
                curLocalScaleMethod.LocalScaleEndIndex = index;
                lastEndIndex = index;

                if (isZoomEnd)
                {
                    OperateType.Add(3);
                }
                else
                {
                    OperateType.Remove(3);
                }
            }


            return isSuccess;
        }

        /// <summary>
        /// Commits the pending interval. Both bounds must be set and correctly ordered. A dialog
        /// then asks for the target range, the interval is stored in the current view's slot, and
        /// the curves are rebuilt. Cancelling the dialog keeps the pending bounds.
        /// </summary>
        public bool LocalZoomInterval()
        {
            bool isSuccess = true;
            if ((_Direction == (byte)Direction.Down
                && lastStartIndex != dataNumer && lastEndIndex != -1 && lastStartIndex > lastEndIndex)
                ||
                (_Direction == (byte)Direction.Up
                && lastStartIndex != -1 && lastEndIndex != dataNumer && lastStartIndex < lastEndIndex))
            {
                //弹出局部缩放窗体，输入缩放范围
                LocalScaleWindow localScaleWindow = new LocalScaleWindow();
                if (localScaleWindow.ShowDialog() == true) //点击确定
                {
                    curLocalScaleMethod.LocalScaleMax = localScaleWindow.maxValue;
                    curLocalScaleMethod.LocalScaleMin = localScaleWindow.minValue;

                    // The stored interval keeps raw indices, so CalLocalScale maps it to processed
                    // indices on every recalculation.
                    NewWaveOperates[curView].LocalScaleMethods.Add(curLocalScaleMethod);
                    OperateType.Remove(2);
                    OperateType.Remove(3);

                    CalData();
                    SetDrawValue();
                    UpdateGJLMessageValue(App.GJLWaveDateManager.CurrentLabelDataIndex);

                    //重新初始化
                    lastStartIndex = _Direction == (byte)Direction.Up ? -1 : dataNumer;
                    lastEndIndex = _Direction == (byte)Direction.Up ? dataNumer : -1;
                    curLocalScaleMethod = new LocalScaleMethod() { LocalScaleStartIndex = lastStartIndex, LocalScaleEndIndex = lastEndIndex };

                }
                else
                {
                    isSuccess = false;
                }
            }
            else
            {
                // Reached when either bound is still a sentinel or the two are in the wrong order.
                MessageBox.Show("请选择局部缩放起点或终点！", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                isSuccess = false;
            }
            return isSuccess;
        }



        /// <summary>
        /// 标记数据
        /// </summary>
        public void LabeData()
        {
            // Stores the processed index; duplicates are allowed and do not change the measured
            // span.
            LabelDataIndex.Add(_CurrentLabelDataIndex);

            //更新测量长度
            App.gJLProjectMessage.MeasureLength = GetMeasureLength();
        }

        /// <summary>
        /// 取消标记最后一个数据
        /// </summary>
        public void RemoveLabeData()
        {
            // Removes the most recently added label; the list must not be empty, because
            // RemoveAt(-1) throws ArgumentOutOfRangeException.
            LabelDataIndex.RemoveAt(LabelDataIndex.Count - 1);

            //更新测量长度
            App.gJLProjectMessage.MeasureLength = GetMeasureLength();
        }
        /// <summary>
        /// 取消所有标记数据
        /// </summary>
        public void RemoveAllLabeData()
        {
            // With no labels the measured length becomes 0.
            LabelDataIndex.Clear();
            //更新测量长度
            App.gJLProjectMessage.MeasureLength = GetMeasureLength();
        }


        /// <summary>
        /// 切换波形类型
        /// </summary>
        public void SwithchWaveType()
        {
            switch (_gJLWaveType)
            {
                case GJLWaveType.MagneticField_Z:
                    break;
                case GJLWaveType.MagneticField_H:
                    break;
                case GJLWaveType.MagneticField_B:
                    break;
            }

        }

        #region 新平滑算法
        /// <summary>
        /// 信号消除
        /// </summary>
        public void EliminateSignal()
        {
            // The slot numbers match curView from InitOperateValue and the wave pairing in
            // SetDrawValue: 0 for Z, 1 for H, 2 for B.
            CalEliminateSignal(0, ref xdeal);
            CalEliminateSignal(1, ref sqrtyzdeal);
            CalEliminateSignal(2, ref sqrtxyzdeal);
        }

        /// <summary>
        /// Flattens the ends of one wave. Every processed sample above the top bound takes the
        /// value at the top bound, and every sample beyond the bottom bound takes the value at the
        /// bottom bound. Upward data counts from low indices and downward data from high ones.
        /// </summary>
        private void CalEliminateSignal(int index, ref List<float> Data)
        {
            int tempTop = NewWaveOperates[index].TopEliminateSignalIndex;
            int tempBottom = NewWaveOperates[index].BottomEliminateSignalIndex;
            // Sentinels stay outside the data after mapping: -1 becomes -(N + 1) and dataNumer
            // moves past the end, so the loops below never touch them.
            OrgToSmooth(ref tempTop);
            OrgToSmooth(ref tempBottom);
            if ((_Direction == (byte)Direction.Down && (tempTop < Data.Count || tempBottom > -1))
                || (_Direction == (byte)Direction.Up && (tempTop > -1 || tempBottom < Data.Count)))
            {
                for (int i = 0; i < depthdeal.Count; i++)
                {
                    // E.g. upward data with top index 3: samples 0 to 3 all become Data[3].
                    if ((i >= tempTop && _Direction == (byte)Direction.Down)
                        || (i <= tempTop && _Direction == (byte)Direction.Up))
                    {
                        Data[i] = Data[tempTop];
                    }

                }
                for (int i = 0; i < depthdeal.Count; i++)
                {
                    if ((i <= tempBottom && _Direction == (byte)Direction.Down)
                        || (i >= tempBottom && _Direction == (byte)Direction.Up))
                    {
                        Data[i] = Data[tempBottom];
                    }
                }
            }
        }

        /// <summary>
        /// 局部缩放
        /// </summary>
        public void LocalScale()
        {
            CalLocalScale(0, ref xdeal);
            CalLocalScale(1, ref sqrtyzdeal);
            CalLocalScale(2, ref sqrtxyzdeal);
        }

        /// <summary>
        /// Rescales each stored interval of one wave. The interval's values are collected, their
        /// minimum and maximum found, and every value in the interval mapped linearly onto the
        /// stored target range. Intervals are applied in list order, so a later interval sees the
        /// result of an earlier one.
        /// </summary>
        private void CalLocalScale(int index, ref List<float> Data)
        {
            //注意此处原始的缩放范围只计算了局部的范围 并没有计算整体的范围
            int method_Num = NewWaveOperates[index].LocalScaleMethods != null ? NewWaveOperates[index].LocalScaleMethods.Count : 0;
            //处理局部缩放区间
            for (int j = 0; j < method_Num; j++)
            {
                LocalScaleMethod temp = NewWaveOperates[index].LocalScaleMethods[j];
                int tempStart = temp.LocalScaleStartIndex;
                int tempEnd = temp.LocalScaleEndIndex;
                OrgToSmooth(ref tempStart);
                OrgToSmooth(ref tempEnd);
                // The buffer has exactly as many slots as the interval holds, both ends included.
                float[] Cutdepth = new float[Math.Abs(tempEnd - tempStart) + 1];
                int j1 = 0;
                for (int i = 0; i < depthdeal.Count; i++)
                {
                    // Intervals with equal bounds or an empty target range are skipped entirely.
                    if (CheckLocalScale(temp))
                    {
                        if ((i <= tempStart && i >= tempEnd && _Direction == (byte)Direction.Down) ||
                       (i >= tempStart && i <= tempEnd && _Direction == (byte)Direction.Up))
                        {
                            Cutdepth[j1] = Data[i];
                            j1++;
                        }
                    }

                }
                float ZMax = (float)myAlgorithm.GetMaxValue(Cutdepth, j1);
                float ZMin = (float)myAlgorithm.GetMinValue(Cutdepth, j1);
                for (int i = 0; i < depthdeal.Count; i++)
                {
                    if (CheckLocalScale(temp))
                    {
                        if (((i <= tempStart && i >= tempEnd && _Direction == (byte)Direction.Down) ||
                       (i >= tempStart && i <= tempEnd && _Direction == (byte)Direction.Up)))
                        {

                            // E.g. values from 2 to 6 mapped onto 0 to 100: value 4 normalises to
                            // 0 and becomes 50.
                            float Normalized = 2 * (Data[i] - ZMin) / (ZMax - ZMin) - 1;
                            Data[i] = (temp.LocalScaleMax - temp.LocalScaleMin) * (Normalized + 1) / 2 + temp.LocalScaleMin;   //不能直接用Normalized 进行局部缩放范围的计算
                        }
                    }

                }
            }
        }



        /// <summary>
        /// Accepts an interval only when its indices differ and its target maximum and minimum
        /// differ, both judged by myAlgorithm.Equal.
        /// </summary>
        private bool CheckLocalScale(LocalScaleMethod method)
        {
            bool b = false;
            // 有效性检测
            if (!(myAlgorithm.Equal(method.LocalScaleStartIndex - method.LocalScaleEndIndex, 0)) &&
                    !(myAlgorithm.Equal(method.LocalScaleMax - method.LocalScaleMin, 0)))
            {
                b = true;
            }
            return b;
        }
        #endregion




        /// <summary>
        /// 转换为原始数据角标用于显示
        /// </summary>
        /// <param name="Index"></param>
        public void SmoothToOrg(ref int Index)
        {
            // Maps a processed index back to the raw sample at or before it, by integer division
            // with N + 1; e.g. N = 3 maps 9 to 2. The index is unchanged unless spline insertion
            // is active with a nonzero count.
            if (SmoothType == Smooth.InsertSmooth)
            {
                if (SmoothData != 0)
                {
                    Index = Index / (SmoothData + 1);
                }
            }
        }
        /// <summary>
        /// 将原始数据的角标转为处理后数据的角标进行 标记 界面选择等操作
        /// </summary>
        /// <param name="Index"></param>
        public void OrgToSmooth(ref int Index)
        {
            // The inverse mapping: raw sample k sits at processed index k * (N + 1), because the
            // merge puts exactly N grid points between neighbouring raw samples.
            if (SmoothType == Smooth.InsertSmooth)
            {
                if (SmoothData != 0)
                {
                    Index = Index * (SmoothData + 1);
                }
            }
        }

        /// <summary>
        /// Raised only for Int32Eincrease in this class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

}
