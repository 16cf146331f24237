/*
 * Holds the data for one report entry in the batch export list and tells bound views about changes
 * through INotifyPropertyChanged. Every setter except FilePath compares with the stored value and
 * raises PropertyChanged only when it differs, so assigning the same value twice sends a single
 * notification.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace ZALLALIA
{
    public class GJLDataNode : INotifyPropertyChanged
    {
        #region 属性&初始化

        private string m_FilePath = string.Empty;       // 存储检测曲线报告路径
        private string m_FileName = string.Empty;       // 存储检测曲线报告名称       
        private string m_GJLID = string.Empty;          // 管节路编号
        /// <summary>
        /// Both dates start at the moment the node is constructed, not at any test or report time,
        /// until they are set.
        /// </summary>
        private DateTime m_TestDate = DateTime.Now;     // 检测日期
        private DateTime m_ReportDate = DateTime.Now;   // 报告日期
        private string m_IntegityState = string.Empty;  // 综合完整性状态
        /// <summary>
        /// Defaults to true, so a freshly created node starts checked.
        /// </summary>
        private bool m_IsCheckOrNot = true;             // 是否选中


        private int m_Number = 0;
        private int m_MGDWaveParaIndex = 0;



        public bool IsCheckOrNot
        {
            get
            {
                return m_IsCheckOrNot;
            }
            set
            {
                if (m_IsCheckOrNot != value)
                {
                    m_IsCheckOrNot = value;
                    // The name passed must match the property exactly, since a binding matches the
                    // event to its path by that string.
                    OnPropertyChanged("IsCheckOrNot");
                }
            }
        }

        public int Number
        {
            get
            {
                return m_Number;
            }
            set
            {
                if (m_Number != value)
                {
                    m_Number = value;
                    OnPropertyChanged("Number");
                }
            }

        }

        public int MGDWaveParaIndex
        {
            get
            {
                return m_MGDWaveParaIndex;
            }
            set
            {
                if (m_MGDWaveParaIndex != value)
                {
                    m_MGDWaveParaIndex = value;
                    OnPropertyChanged("MGDWaveParaIndex");
                }
            }
        }

        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
            set
            {
                // No change notification here: a view bound to FilePath keeps showing the old path
                // after it is set.
                m_FilePath = value;
            }
        }

        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                // String != compares contents ordinally, so re-setting the same name text raises
                // no event even from a different string instance.
                if (m_FileName != value)
                {
                    m_FileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        public string GJLID
        {
            get
            {
                return m_GJLID;
            }
            set
            {
                if (m_GJLID != value)
                {
                    m_GJLID = value;
                    OnPropertyChanged("GJLID");
                }
            }
        }

        public DateTime TestDate
        {
            get
            {
                return m_TestDate;
            }
            set
            {
                // DateTime comparison uses ticks only, so values with the same ticks but a
                // different Kind count as equal and raise nothing.
                if (m_TestDate != value)
                {
                    m_TestDate = value;
                    OnPropertyChanged("TestDate");
                }
            }
        }

        public DateTime ReportDate
        {
            get
            {
                return m_ReportDate;
            }
            set
            {
                if (m_ReportDate != value)
                {
                    m_ReportDate = value;
                    OnPropertyChanged("ReportDate");
                }
            }
        }

        public string IntegityState
        {
            get
            {
                return m_IntegityState;
            }
            set
            {
                // Null and empty string count as different, so switching between them does raise a
                // notification.
                if (m_IntegityState != value)
                {
                    m_IntegityState = value;
                    OnPropertyChanged("IntegityState");
                }
            }
        }
        #endregion

        //接口类必有的对属性的检测功能
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Checks for subscribers first; with none attached nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
