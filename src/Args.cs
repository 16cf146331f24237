/*
 * Holds ten 32-bit test parameters, moves them to and from a 40-byte record of a binary file, and
 * reports changes through INotifyPropertyChanged. ReadFile and WriteFile use the same ten 4-byte
 * slots in the same order, so a record that is read and then written back keeps its layout.
 * ClearData zeroes all ten. Only ProjectMess and TestArgsBase raise PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
namespace ZALLALIA
{
    /// <summary>
    /// 基本参数编辑类
    /// </summary>
    public class Args : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing values in slot order: projectmess at offset 0, testargsbase at 4, reserve7 down
        /// to reserve1 at 8 through 32, and testdata at 36.
        /// </summary>
        private int projectmess;
        private int testargsbase;
        private int reserve7;
        private int reserve6;
        private int reserve5;
        private int reserve4;
        private int reserve3;
        private int reserve2;
        private int reserve1;
        private int testdata;

        public int ProjectMess
        {
            get { return projectmess; }
            set
            {
                // The equality check keeps PropertyChanged from firing when a read or clear stores
                // the value already held.
                if (projectmess != value)
                {
                    projectmess = value;
                    OnPropertyChanged("ProjectMess");
                }
            }
        }
        public int TestArgsBase
        {
            get { return testargsbase; }
            set
            {
                // Unlike ProjectMess, this setter stores and notifies on every assignment, so
                // ReadFile and ClearData raise TestArgsBase even when the value is unchanged.
                testargsbase = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs("TestArgsBase"));
                }
            }
        }
        /// <summary>
        /// The reserve and test-data setters only store the value, so nothing is notified when
        /// ReadFile or ClearData changes them.
        /// </summary>
        public int Reserve7
        {
            get { return reserve7; }
            set { reserve7 = value; }
        }
        public int Reserve6
        {
            get { return reserve6; }
            set { reserve6 = value; }
        }
        public int Reserve5
        {
            get { return reserve5; }
            set { reserve5 = value; }
        }
        public int Reserve4
        {
            get { return reserve4; }
            set { reserve4 = value; }
        }
        public int Reserve3
        {
            get { return reserve3; }
            set { reserve3 = value; }
        }
        public int Reserve2
        {
            get { return reserve2; }
            set { reserve2 = value; }
        }
        public int Reserve1
        {
            get { return reserve1; }
            set { reserve1 = value; }
        }
        public int TestData
        {
            get { return testdata; }
            set { testdata = value; }
        }
        /// <summary>
        /// 从文件中读取测试参数
        /// </summary>
        public bool ReadFile(byte[] buffer, int offset)
        {
            bool ret = true;
            // Each slot is four bytes that BitConverter reads in the machine's byte order, and the
            // record spans offset to offset+39. A buffer shorter than that throws partway through,
            // after the earlier properties have already been set. Otherwise the result is always
            // true.
            ProjectMess= BitConverter.ToInt32(buffer, offset);
            TestArgsBase = BitConverter.ToInt32(buffer, offset + 4);
            Reserve7 = BitConverter.ToInt32(buffer, offset + 8);
            Reserve6 = BitConverter.ToInt32(buffer, offset + 12);
            Reserve5 = BitConverter.ToInt32(buffer, offset + 16);
            Reserve4 = BitConverter.ToInt32(buffer, offset + 20);
            Reserve3 = BitConverter.ToInt32(buffer, offset + 24);
            Reserve2 = BitConverter.ToInt32(buffer, offset + 28);
            Reserve1 = BitConverter.ToInt32(buffer, offset + 32);
            TestData = BitConverter.ToInt32(buffer, offset + 36);
            return ret;
        }
        /// <summary>
        /// 测试参数写入到缓冲区
        /// </summary>
        public bool WriteFile(ref byte[] buffer, int offset)
        {
            // The offsets match ReadFile slot for slot. The caller's buffer must already hold
            // offset+40 bytes, because it is filled in place and the ref is never reassigned.
            MyBitConvert.Int32InBytes(ProjectMess, buffer, offset);
            MyBitConvert.Int32InBytes(TestArgsBase, buffer, offset + 4);
            MyBitConvert.Int32InBytes(Reserve7, buffer, offset + 8);
            MyBitConvert.Int32InBytes(Reserve6, buffer, offset + 12);
            MyBitConvert.Int32InBytes(Reserve5, buffer, offset + 16);
            MyBitConvert.Int32InBytes(Reserve4, buffer, offset + 20);
            MyBitConvert.Int32InBytes(Reserve3, buffer, offset + 24);
            MyBitConvert.Int32InBytes(Reserve2, buffer, offset + 28);
            MyBitConvert.Int32InBytes(Reserve1, buffer, offset + 32);
            MyBitConvert.Int32InBytes(TestData, buffer, offset + 36);
            return true;
        }
        /// <summary>
        /// 清除参数
        /// </summary>
        public bool ClearData()
        {
            // This goes through the setters, so TestArgsBase always notifies and ProjectMess
            // notifies only if it was non-zero.
            ProjectMess = 0;
            TestArgsBase = 0;
            Reserve7 = 0;
            Reserve6 = 0;
            Reserve5 = 0;
            Reserve4 = 0;
            Reserve3 = 0;
            Reserve2 = 0;
            Reserve1 = 0;
            TestData = 0;
            return true;
        }
      
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null test and the call cannot make the call throw.
            PropertyChangedEventHandler copy = PropertyChanged;
            if (copy != null)
            {
                copy(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }//Args class end
}
