/*
 * Reads and writes a binary test file built from five sections at fixed byte offsets: header at 0,
 * Args at 40, ProjectInfo at 80, TestBaseArgs at 499 and test data from 533 on. OpenFile can first
 * offer to save pending edits. It then loads the whole file into one buffer, checks it with
 * IsFileWrong, and lets each section object parse its slice, choosing the test-data reader by
 * extension. SaveAsFile works the other way: it copies current values from App.gJLProjectMessage
 * and App.GJLWaveDateManager into the sections, sizes one buffer, has each section write into it,
 * and writes the buffer out.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;

namespace ZALLALIA
{
    /// <summary>
    /// 测试文件的读取与保存
    /// </summary>
    public class CAppFile : INotifyPropertyChanged
    {
        /// <summary>
        /// Static and shared by all instances; OpenFile offers a save when either flag is true, and
        /// SaveProjectMessagFile clears only IsProjectMessageChange.
        /// </summary>
        public static bool IsProjectMessageChange;
        public static bool isFileChange;

        public FileHeader m_FileHeader;
        public Args m_Args;
        public ProjectInfo m_ProjectInfo;
        public TestBaseArgs m_TestBaseArgs;
        public TestData m_TestData;

        private bool _bIsOpen;
        /// <summary>
        /// 0 after loading an .rct file, 1 after ReadFileP read an .rctp file, 2 when ReadFileP
        /// threw and the older layout was read instead.
        /// </summary>
        public int IsAnalyseFile;

        public CAppFile()
        {
            m_FileHeader = new FileHeader();
            m_Args = new Args();
            m_ProjectInfo = new ProjectInfo();
            m_TestBaseArgs = new TestBaseArgs();
            m_TestData = new TestData();
        }

        ~CAppFile()
        {
        }

        public bool IsOpen
        {
            get { return _bIsOpen; }
            set { _bIsOpen = value; }
        }

        // 检查文件头，格式正确时返回true
        private bool IsFileWrong(byte[] buffer)
        {
            bool isValid = true;
            // 533 is where the test-data section starts, so a shorter buffer cannot hold the fixed
            // sections.
            if( buffer.Length < 533 )
            {
                return false;
            }
            if( string.Compare(Encoding.GetEncoding("GB2312").GetString(buffer, 0, 7), "IXREMEX") != 0 )
            {
                return false;
            }
            // The Args section stores the section offsets at bytes 40, 44 and 76, and they must
            // equal the fixed offsets that OpenFile and SaveAsFile use.
            int projectInfoOffset = BitConverter.ToInt32(buffer, 40);
            int testBaseArgsOffset = BitConverter.ToInt32(buffer, 44);
            int testDataOffset = BitConverter.ToInt32(buffer, 76);
            if( projectInfoOffset != 80 || testBaseArgsOffset != 499 || testDataOffset != 533 )
            {
                return false;
            }
            return isValid;
        }

        public bool OpenFile(string filePath)
        {
            bool isOpened = false;
            // Pending edits are offered for saving only when a file is already open and the window
            // value is 0; the save goes to the open path with its extension swapped, e.g.
            // D:\data\P1.RCT is saved as D:\data\P1.RCTP.
            if( App.AppFile.IsOpen && App.GJLCurrentEWindowDefine == 0 )
            {
                if( IsProjectMessageChange || isFileChange )
                {
                    if( MessageBoxResult.Yes == MessageBox.Show("是否保存文件信息", "是否保存修改的文件信息", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) )
                    {
                        string savePath = App.FileProject.OpenFile.Remove(App.FileProject.OpenFile.LastIndexOf('.'));
                        savePath += ".RCTP";
                        SaveFile(savePath);
                        isFileChange = false;
                        IsProjectMessageChange = false;
                    }
                }
            }
            if( File.Exists(filePath) )
            {
                // A missing path skips this block, so the previous data stays loaded while IsOpen
                // becomes false.
                CloseFile();
                FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                long length = stream.Length;
                byte[] buffer = new byte[length];
                stream.Read(buffer, 0, (int)length);
                stream.Close();
                if( !IsFileWrong(buffer) )
                {
                    MessageBox.Show("文件格式错误", "文件格式错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                    IsOpen = false;
                    return false;
                }
                m_FileHeader.ReadFile(buffer, 0);
                m_Args.ReadFile(buffer, 40);
                m_ProjectInfo.ReadFile(buffer, 80);
                m_TestBaseArgs.ReadFile(buffer, 499);
                // The extension is the text after the last dot, and only all-upper or all-lower
                // forms match, so P1.Rct reaches the error branch after the fixed sections were
                // already read.
                string extension = filePath.Remove(0, filePath.LastIndexOf('.') + 1);
                if( extension == "RCT" || extension == "rct" )
                {
                    IsAnalyseFile = 0;
                    m_TestData.ReadFile(buffer, 533);
                }
                else if( extension == "RCTP" || extension == "rctp" )
                {
                    // ReadFileP is tried first and any SystemException falls back to the older
                    // analysis layout; ClearTextData runs before each attempt so data from the
                    // failed read is dropped.
                    try
                    {
                        m_TestData.ClearTextData();
                        m_TestData.ReadFileP(buffer, 533);
                        IsAnalyseFile = 1;
                    }
                    catch( SystemException )
                    {
                        // 按旧版分析文件格式读取
                        m_TestData.ClearTextData();
                        m_TestData.ReadFileOldP(buffer, 533);
                        IsAnalyseFile = 2;
                    }
                }
                else
                {
                    MessageBox.Show("错误的文件后缀名", "读文件错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                    IsOpen = false;
                    return false;
                }
                IsOpen = true;
                isOpened = true;
            }
            else
            {
                IsOpen = false;
            }
            return isOpened;
        }

        public void CloseFile()
        {
            m_TestData.ClearTextData();
            IsOpen = false;
        }

        /// <summary>
        /// An empty path makes the FileStream constructor throw ArgumentException, which SaveAsFile
        /// catches and shows.
        /// </summary>
        public bool SaveFile(string filePath = "")
        {
            return SaveAsFile(filePath);
        }

        public bool SaveAsFile(string filePath = "")
        {
            // False when the write fails; the error has been shown by then.
            bool isSaved = false;
            FileStream stream = null;
            try
            {
                stream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                // Size example: DataNumber 100, two labels and no local scale methods give 533 +
                // 2004 + 20 + (8 + 4 + 12 + 4) + 3 * 12 = 2621 bytes.
                int totalLength = 533;
                int labelCount = App.GJLWaveDateManager.LabelDataIndex.Count;
                int testDataLength = 4 + m_TestData.DataNumber * 4 * 5;
                int labelDataLength = 4 + labelCount * 8;
                int reserveLength1 = 8;
                int reserveLength2 = 4;
                int reserveLength3 = 4;
                int scaleLength = 0;
                byte[] buffer;
                string projectName, pileId;
                for( int i = 0; i < 3; i++ )
                {
                    // Each operate takes 3 plus 4 per local scale method four-byte values, e.g.
                    // two methods give (3 + 8) * 4 = 44 bytes.
                    int operateLength = 3 + App.GJLWaveDateManager.NewWaveOperates[i].LocalScaleMethods.Count * 4;
                    scaleLength += operateLength * 4;
                }
                totalLength = totalLength + testDataLength + labelDataLength + reserveLength1 + reserveLength2 + 12 + reserveLength3 + scaleLength;
                buffer = new byte[totalLength];
                for( int i = 0; i < totalLength; i++ )
                {
                    buffer[i] = 32;
                }
                // The section objects are refreshed from the current project and wave values here,
                // before the WriteFile calls below.
                m_ProjectInfo.ProName = App.gJLProjectMessage.ProjeceName;
                m_ProjectInfo.PileId = App.gJLProjectMessage.HoleZhuanId;
                m_ProjectInfo.TestPople = App.gJLProjectMessage.TestPeople;
                m_TestData._DesignLength = App.gJLProjectMessage.DesignLength;
                m_TestData._DesigneLLength = App.gJLProjectMessage.DesigneLLength;
                m_TestData._HoleToPileDistance = App.gJLProjectMessage.HoleToPileDistance;
                m_TestData.Int32Eincrease = App.GJLWaveDateManager.Int32Eincrease;
                // A new list is built, so later changes to the manager's label list do not change
                // the saved indices.
                m_TestData.LabeLineDepthindex = new System.Collections.Generic.List<int>(App.GJLWaveDateManager.LabelDataIndex);
                m_TestData.DataSmooth = App.GJLWaveDateManager.SmoothData;
                m_TestData.ESmooth = App.GJLWaveDateManager.SmoothType;
                for( int i = 0; i < 3; i++ )
                {
                    m_TestData.NewWaveOperates[i] = App.GJLWaveDateManager.NewWaveOperates[i];
                }
                m_ProjectInfo.TestDate = App.gJLProjectMessage.TestDate;
                m_TestBaseArgs.HolePileHoridis = App.gJLProjectMessage.HolePileDistance;
                m_TestBaseArgs.OffsetAngle = App.gJLProjectMessage.OffsetAngle;
                m_TestBaseArgs.PileDiameter = App.gJLProjectMessage.PileDiameter;
                m_FileHeader.WriteFile(ref buffer, 0);
                m_Args.WriteFile(ref buffer, 40);
                m_ProjectInfo.WriteFile(ref buffer, 80);
                m_TestBaseArgs.WriteFile(ref buffer, 499);
                // Test data is always written in the RCTP layout, whatever extension the path has.
                m_TestData.WriteFileP(ref buffer, 533);
                string softwareName = "IXREMEX_RLT(A)";
                projectName = App.gJLProjectMessage.ProjeceName;
                pileId = App.gJLProjectMessage.HoleZhuanId;
                AnalyseSaveRecord.SaveRecord(softwareName, projectName, pileId, App.FileProject.OpenFile, filePath, 0);
                // Set after FileHeader.WriteFile, so these two bytes replace whatever the header
                // wrote at offsets 8 and 12.
                buffer[8] = 53;
                buffer[12] = 50;
                stream.Write(buffer, 0, totalLength);
                stream.Flush();
                stream.Close();
                isSaved = true;
            }
            catch( ArgumentException ex )
            {
                // Only these five exception types are shown and turned into a false result; any
                // other exception leaves SaveAsFile.
                MessageBox.Show(ex.Message, "保存文件错误", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch( FileNotFoundException ex )
            {
                MessageBox.Show(ex.Message, "保存文件错误", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch( FileLoadException ex )
            {
                MessageBox.Show(ex.Message, "保存文件错误", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch( IOException ex )
            {
                MessageBox.Show(ex.Message, "保存文件错误", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch( UnauthorizedAccessException ex )
            {
                MessageBox.Show(ex.Message, "保存文件错误", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                if( stream != null )
                {
                    stream.Close();
                }
            }
            return isSaved;
        }

        public bool SaveProjectMessagFile(string filePath = "")
        {
            // The cut position comes from the open file's last dot, not from filePath, so filePath
            // must be at least that long; with both set to D:\a\P1.RCT the result is D:\a\P1.RCTP.
            string savePath = filePath.Remove(App.FileProject.OpenFile.LastIndexOf('.')) + ".RCTP";
            if( !SaveAsFile(savePath) )
            {
                return false;
            }
            // isFileChange is not cleared here.
            IsProjectMessageChange = false;
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot lead to a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if( handler != null )
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
