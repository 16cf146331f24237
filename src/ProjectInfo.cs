/*
 * Holds six project text fields and reports changes through INotifyPropertyChanged. It encodes the
 * fields in GB2312 into fixed-width, space-padded slots of a 419-byte record and reads them back.
 * ReadFile and ClearData go through the property setters, so they raise PropertyChanged for each
 * value that differs. For the project name, pile id, tester and test date they also set the shared
 * CAppFile.IsProjectMessageChange flag. WriteFile hands each non-empty value to WriteField, which
 * fits it to its slot.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Controls;

namespace ZALLALIA
{
    public class ProjectInfo :INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Slots by order and width: proname 80 bytes at offset 0, pileid 80 at 80, testplace 80 at
        /// 160, testpople 80 at 240, testdate 19 at 320, savepath 80 at 339.
        /// </summary>
        private string proname=string.Empty;
        private string pileid=string.Empty;
        private string testplace=string.Empty;
        private string testpople=string.Empty;
        private string testdate=string.Empty;
        private string savepath=string.Empty;

        public string ProName
        {
            get { return proname; }
            set {
                if (proname != value)
                {
                    proname = value;
                    // Setting this shared flag marks the project message as edited; TestPlace and
                    // SavePath leave it alone.
                    CAppFile.IsProjectMessageChange = true;
                    OnPropertyChanged("ProName");
                }
            }
        }
        public string PileId
        {
            get { return pileid; }
            set 
            {
                if (pileid != value)
                {
                    pileid = value;
                    CAppFile.IsProjectMessageChange = true;
                    OnPropertyChanged("PileId");
                }
            }
        }
        public string TestPlace
        {
            get { return testplace; }
            set
            {
                if (testplace != value)
                {
                    testplace = value;
                    OnPropertyChanged("TestPlace");
                }
            }
        }
        public string TestPople
        {
            get { return testpople; }
            set 
            {
                if (testpople != value)
                {
                    testpople = value;
                    CAppFile.IsProjectMessageChange = true;
                    OnPropertyChanged("TestPople");
                }
            }
        }
        public string TestDate
        {
            get { return testdate; }
            set 
            {
                if (testdate != value)
                {
                    testdate = value;
                    CAppFile.IsProjectMessageChange = true;
                    OnPropertyChanged("TestDate");
                }
            }
        }
        public string SavePath
        {
            get { return savepath; }
            set 
            {
                if (savepath != value)
                {
                    savepath = value;
                    OnPropertyChanged("SavePath");
                }
            }
        }
        /// <summary>
        /// 从文件中读取测试参数
        /// </summary>
        public bool ReadFile(byte[] buffer, int offset)
        {
            bool ret = true;
            // Only trailing spaces are trimmed, matching WriteField's padding. Trailing zero bytes
            // in a slot decode to '\0' characters and stay in the string.
            char datachar = ' ';
            //工程名称
            ProName = Encoding.GetEncoding("GB2312").GetString(buffer, offset, 80).TrimEnd(datachar);
            //桩的编号
            PileId = Encoding.GetEncoding("GB2312").GetString(buffer, offset + 80, 80).TrimEnd(datachar);
            //测试地点
            TestPlace = Encoding.GetEncoding("GB2312").GetString(buffer, offset + 80+80, 80).TrimEnd(datachar);
            //测试人员
            TestPople = Encoding.GetEncoding("GB2312").GetString(buffer, offset + 80+80+80, 80).TrimEnd(datachar);
            //测试日期
            TestDate = Encoding.GetEncoding("GB2312").GetString(buffer, offset + 320, 19).TrimEnd(datachar);
            // SavePath starts at 339, right after the 19-byte date slot (320+19), so the record
            // ends at offset+418.
            SavePath = Encoding.GetEncoding("GB2312").GetString(buffer, offset + 339, 80).TrimEnd(datachar);
            return ret;
        }
        /// <summary>
        /// 测试参数写入到缓冲区
        /// </summary>
        public bool WriteFile(ref byte[] buffer, int offset)
        {
            //工程名称
            if (!string.IsNullOrEmpty(ProName))
            {
                // Each value is cut to whole characters that fit its field and padded with spaces;
                // an empty value leaves the old bytes in the buffer.
                WriteField(ProName, buffer, offset, 80);
            }
            //桩的编号
            if (!string.IsNullOrEmpty(PileId))
            {
                WriteField(PileId, buffer, offset + 80, 80);
            }
            //测试地点
            if (!string.IsNullOrEmpty(TestPlace))
            {
                WriteField(TestPlace, buffer, offset + 160, 80);
            }
            //测试人员
            if (!string.IsNullOrEmpty(TestPople))
            {
                WriteField(TestPople, buffer, offset + 240, 80);
            }
            //测试日期
            if (!string.IsNullOrEmpty(TestDate))
            {
                // The date slot is 19 bytes, so a longer date string keeps only as many leading
                // characters as fit in 19 bytes.
                WriteField(TestDate, buffer, offset + 320, 19);
            }
            if (!string.IsNullOrEmpty(SavePath))
            {
                WriteField(SavePath, buffer, offset + 339, 80);
            }
            return true;
        }

        private static void WriteField(string text, byte[] buffer, int offset, int length)
        {
            Encoding encoding = Encoding.GetEncoding("GB2312");
            int count = text.Length;
            // The value is cut by characters rather than bytes, so a two-byte GB2312 character is
            // never split. One character is dropped at a time until the encoded prefix fits. For
            // example, 50 Chinese characters encode to 100 bytes, too many for an 80-byte slot, so
            // count falls to 40 (80 bytes). The loop always ends, because an empty prefix encodes
            // to 0 bytes.
            while (encoding.GetByteCount(text.Substring(0, count)) > length)
            {
                count--;
            }
            // The whole slot is overwritten first, so a shorter value leaves no bytes from an
            // earlier, longer one.
            for (int i = 0; i < length; i++)
            {
                buffer[offset + i] = 32;
            }
            // Exactly count characters are written, and the loop has kept them within length
            // bytes, so nothing spills into the next slot.
            encoding.GetBytes(text, 0, count, buffer, offset);
        }
        public bool ClearData()
        {
            // The setters compare first, so clearing fields that are already empty raises nothing
            // and leaves the edit flag as it was.
            ProName = string.Empty;
            PileId = string.Empty;
            TestPlace = string.Empty;
            TestPople = string.Empty;
            TestDate = string.Empty;
            SavePath = string.Empty;
            return true;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler copy = PropertyChanged;
            if (copy != null)
            {
                copy(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }//ProjectInfo class end
}
