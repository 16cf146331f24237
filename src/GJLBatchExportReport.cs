/*
 * Loads the RCTP files listed for the open project document into three parallel lists (wave data,
 * opened file, project message), tracks which one is selected, and builds grid rows in LDataNode
 * from them. SetValue runs the load in order: clear the lists, pick the selected index from the
 * open file's path, open each file, then copy the selected project message into
 * CProjectMessagePara. SetLDataNode reads LGJLProjectMessage by position, so it has to run after
 * the load. UpdateGJLMessageValue and SwithcProMessage both read through CurrentSelectIndex and
 * copy field by field into the shared GJLBatchMessage and CProjectMessagePara objects.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace ZALLALIA
{
    public class GJLBatchExportReport
    {
        /// <summary>
        /// Index i in LMGDWavePara, LGJLProjectMessage and LMGDAppFile refers to the same file,
        /// CurrentDocumentRCTPPath[i], because GetAnalyseFiledata adds to all three in one step.
        /// </summary>
        public List<WaveDataManager> LMGDWavePara = new List<WaveDataManager>();//通过文件地址，存储WaveDataManage后续通过文件进行设置额外项目信息。
        public List<GJLProjectMessage> LGJLProjectMessage = new List<GJLProjectMessage>();//根据文件状态，存储项目信息，将每一个项目最为独立的文件去管理方便设置显示与否.
        public List<CAppFile> LMGDAppFile = new List<CAppFile>();
        public bool IsCurrentOpenFileAnalyse = false;//当前在界面打开的文件是否被解析数据加载
        /// <summary>
        /// Stays -1 until CurrentFileAnlayseAndSelectIndex runs. It indexes the three parallel
        /// lists, not LDataNode, whose rows can be reordered in the grid and point back through
        /// MGDWaveParaIndex.
        /// </summary>
        public int CurrentSelectIndex = -1;
        public List<GJLDataNode> LDataNode = new List<GJLDataNode>();//打开文档所对应的数据文件有哪些

        /// <summary>
        /// 根据索引更新当前选中文件的报告信息
        /// </summary>
        public void UpdateGJLMessageValue(int index)
        {
            // Lets the selected file's wave manager recompute its message for the given point
            // index. The five values are then copied into GJLBatchMessage one by one, so the
            // object that ExportRight binds to stays the same instance.
            LMGDWavePara[CurrentSelectIndex].UpdateGJLMessageValue(index);
            GJLBatchMessage.B = LMGDWavePara[CurrentSelectIndex].GJLMessage.B;
            GJLBatchMessage.D = LMGDWavePara[CurrentSelectIndex].GJLMessage.D;
            GJLBatchMessage.H = LMGDWavePara[CurrentSelectIndex].GJLMessage.H;
            GJLBatchMessage.Height = LMGDWavePara[CurrentSelectIndex].GJLMessage.Height;
            GJLBatchMessage.Z = LMGDWavePara[CurrentSelectIndex].GJLMessage.Z;
        }

        /// <summary>
        /// 获得项目文件  初始化 LMGDWavePara和LMGDAppFile两个对应的数据文件 用于通过解析打开文件
        /// </summary>
        public void GetAnalyseFiledata()
        {
            // Appends without clearing, so calling it twice without ClearValue lists each file
            // twice; SetValue clears first.
            for (int i = 0; i < App.FileProject.CurrentDocumentRCTPPath.Count; i++)
            {
                CAppFile appFile = new CAppFile(); 
                GJLProjectMessage gjlProjectMessagePara = new GJLProjectMessage();
                WaveDataManager waveData = new WaveDataManager(); 
                // FileOpenDocumentIndex is 1-based, hence the -1 when picking the document folder.
                // The full path is that folder, a backslash, then the RCTP file name.
                String RctpFilePath = App.FileProject.FileDocumentPath[App.FileProject.FileOpenDocumentIndex- 1] + "\\" + App.FileProject.CurrentDocumentRCTPPath[i];//串联文件地址
                appFile.OpenFile(RctpFilePath);//打开
                waveData.SetValue(appFile, false); // 对文件设置数据图表  false代表不绘图
                waveData.SetGJLProjectMessageData(appFile, gjlProjectMessagePara);//设置传递图表动态设置数据
                // All three lists are added to in the same order so their indexes stay aligned.
                LGJLProjectMessage.Add(gjlProjectMessagePara);
                LMGDWavePara.Add(waveData);
                LMGDAppFile.Add(appFile);
            }
        }
        /// <summary>
        /// Finds where the currently open file sits in the document's RCTP list by comparing full
        /// paths with culture-sensitive CompareTo. num counts the entries passed before the match,
        /// so a match on the third entry gives index 2. With no match, or an empty list, index 0 is
        /// selected and false is returned.
        /// </summary>
        public bool CurrentFileAnlayseAndSelectIndex()
        {
            bool IsFileMatch = false;
            int num = 0;
            //判断当前文件是不是已经被解析
            for (int i = 0; i < App.FileProject.CurrentDocumentRCTPPath.Count; i++)
            {
                if((App.FileProject.FileDocumentPath[App.FileProject.FileOpenDocumentIndex - 1] + "\\" + App.FileProject.CurrentDocumentRCTPPath[i]).CompareTo(App.FileProject.OpenFile)==0)
                {
                    IsFileMatch = true;
                    break;
                }
                num = num + 1;
            }
            if (IsFileMatch == true)//当前打开文件已经作为解析文件
            {
                this.CurrentSelectIndex = num;
            }
            else//当前打开文件没作为解析文件
            {
                this.CurrentSelectIndex = 0;//选择第一个项目位于工程列表的文件
            }
            return IsFileMatch;
        }
        //将打开的文件作缓冲
        public void SetLDataNode()
        {
            // Rebuilds the rows from scratch, dropping any order set by moving rows. Row i gets
            // Number i+1 and MGDWaveParaIndex i.
            LDataNode.Clear();
            int index = 0;
            int nodeNum = 1;
            for (int i = 0; i < App.FileProject.CurrentDocumentRCTPPath.Count; i++)
            {
                string rctpFileName = App.FileProject.CurrentDocumentRCTPPath[i];
                GJLDataNode node = new GJLDataNode();
                node.Number = nodeNum;
                node.FileName = App.FileProject.CurrentDocumentRCTPPath[i];//rctp文件名称
                node.FilePath = App.FileProject.FileDocumentPath[App.FileProject.FileOpenDocumentIndex - 1];//该rctp的文件目录
                // Trim removes NUL characters from both ends of the ID.
                node.GJLID = LGJLProjectMessage[index].HoleZhuanId.Trim('\0');//编号
                // Convert.ToDateTime throws FormatException when the stored text is not a date,
                // and gives DateTime.MinValue for null.
                node.ReportDate = Convert.ToDateTime(LGJLProjectMessage[index].ReportDate);//报告日期
                node.TestDate = Convert.ToDateTime(LGJLProjectMessage[index].TestDate);//测试日期
                // f2 keeps two decimals, so a length of 12.3 shows as 测试长度:12.30m.
                node.IntegityState = "测试长度:" + LGJLProjectMessage[index].MeasureLength.ToString("f2") + "m";//测试长度
                node.MGDWaveParaIndex = index;//存储LMGDWavePara 的索引

                LDataNode.Add(node);
                index = index + 1;
                nodeNum =nodeNum + 1;
            }
        }

        public void SetValue()
        {
            // The index is chosen before loading because it only needs the path list.
            // SwithcProMessage must come after GetAnalyseFiledata, since it reads
            // LGJLProjectMessage at that index. LDataNode is not rebuilt here.
            this.ClearValue();
            IsCurrentOpenFileAnalyse = CurrentFileAnlayseAndSelectIndex();
            GetAnalyseFiledata();//设置数据的解析
            SwithcProMessage();//设置项目信息
         
        }

        /// <summary>
        /// A single instance that SwithcProMessage overwrites field by field, so code holding a
        /// reference to it sees the selected file's values.
        /// </summary>
        public GJLProjectMessage CProjectMessagePara = new GJLProjectMessage();
        /// <summary>
        /// 切换当前选项的信息 通过LGJLProjectMessage[CurrentSelectIndex]的索引找到对应的项目信息，将其设置到统一的工程信息即GJLProjectMessage CProjectMessagePara
        /// </summary>
        public void SwithcProMessage()
        {
            //给工程信息的工程名称赋值
            CProjectMessagePara.ProjeceName = this.LGJLProjectMessage[this.CurrentSelectIndex].ProjeceName;
            CProjectMessagePara.HoleZhuanId = LGJLProjectMessage[CurrentSelectIndex].HoleZhuanId;//孔编号 
            CProjectMessagePara.TestPeople = LGJLProjectMessage[CurrentSelectIndex].TestPeople;//检测人员
            CProjectMessagePara.TestMachine = LGJLProjectMessage[CurrentSelectIndex].TestMachine;//检测设备
            CProjectMessagePara.UpDirection = LGJLProjectMessage[CurrentSelectIndex].UpDirection;//上行方向
            CProjectMessagePara.DesignLength = LGJLProjectMessage[CurrentSelectIndex].DesignLength;//设计桩长
            CProjectMessagePara.TestDate = LGJLProjectMessage[CurrentSelectIndex].TestDate;//检测日期
            CProjectMessagePara.DesigneLLength = LGJLProjectMessage[CurrentSelectIndex].DesigneLLength;//桩长
            CProjectMessagePara.ReportDate = LGJLProjectMessage[CurrentSelectIndex].ReportDate;//报表日期
            CProjectMessagePara.HoleBottomLocation = LGJLProjectMessage[CurrentSelectIndex].HoleBottomLocation;//钢筋笼底部距离孔底的距离
            CProjectMessagePara.HolePileDistance = LGJLProjectMessage[CurrentSelectIndex].HolePileDistance;//声测管间距（桩径）
            CProjectMessagePara.StartLocation = LGJLProjectMessage[CurrentSelectIndex].StartLocation;//测试起始位置
            CProjectMessagePara.OffsetAngle = LGJLProjectMessage[CurrentSelectIndex].OffsetAngle;//偏移角度
            CProjectMessagePara.MeasureLength = LGJLProjectMessage[CurrentSelectIndex].MeasureLength;//测试长度
            //桩径
            CProjectMessagePara.PileDiameter = LGJLProjectMessage[CurrentSelectIndex].PileDiameter;
            CProjectMessagePara.IsExportHoleOffseImage = LGJLProjectMessage[CurrentSelectIndex].IsExportHoleOffseImage;

            CProjectMessagePara.HoleToPileDistance = LGJLProjectMessage[CurrentSelectIndex].HoleToPileDistance;//孔桩距离
        }

        /// <summary>
        /// 清除设置项
        /// </summary>
        public void ClearValue()
        {
            // LDataNode and CurrentSelectIndex are left as they are.
            LMGDWavePara.Clear();
            LMGDAppFile.Clear();
            LGJLProjectMessage.Clear();
        }

        /// <summary>
        /// 根据当前选项设置的文件进行保存
        /// </summary>
        /// <returns></returns>
        public bool SaveCurrentSelectFile()
        {
            bool result=false;
            return result;
        }

        /// <summary>
        /// Shared message object that ExportRight binds two-way through Height, Z and D;
        /// UpdateGJLMessageValue writes into it.
        /// </summary>
        public Message GJLBatchMessage = new Message();

        public void SetPrintSetMessageChangeValue()
        { 
          
        }
    }
}
