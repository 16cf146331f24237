using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
namespace ZALLALIA
{
    /// <summary>
    /// 文件标志的操作类
    /// </summary>
    public class FileHeader
    {
        private string fileheader = string.Empty;
        private string fileversion = string.Empty;
        ///文件标志(标题域)
        public string HeaderData
        {
            get { return fileheader; }
            set { fileheader = value; }
        }
        //文件版本（版本域）
        public string FileVersion
        {
            get { return fileversion; }
        }
        /// <summary>
        /// 从文件中读取文件头
        /// </summary>
        /// <param name="buffer">缓冲</param>
        /// <param name="offset">偏移</param>
        public bool ReadFile(byte[] buffer, int offset)
        {
            bool ret = true;
            //文件标志
            char datachar = ' ';
            // The header is a 40-byte GB2312 field; only trailing spaces are trimmed, so zero
            // padding stays in the string.
            HeaderData = Encoding.GetEncoding("GB2312").GetString(buffer, offset, 40).TrimEnd(datachar);
            //解析读取的文件
            string tempstr = HeaderData;
            // The first four characters are dropped, and the version follows the first '-' of
            // what remains. "IXREMEX-V1.01" gives "V1.01". A header that is too short throws.
            tempstr = tempstr.Remove(0, 4);
            fileversion = tempstr.Remove(0, tempstr.IndexOf('-',0) + 1).Substring(0,tempstr.IndexOf('-',0) + 2);
            //记录文件版本
            if (App.GJLCurrentEWindowDefine == EWindowDefine.Main)
            {
                App.MainFileVersion = fileversion;
            }
            else
            {
                App.ExportFileVersion = fileversion;
            }
            return ret;
        }
        /// <summary>
        /// 将文件标志写入到缓冲区
        /// </summary>
        /// <param name="buffer">目的缓冲</param>
        /// <param name="offset">偏移位</param>
        public bool WriteFile(ref byte[] buffer, int offset)
        {
            // Writes only the encoded bytes and does no padding, so leftover buffer content after
            // the text stays in place. Text longer than 40 bytes overruns into the next field.
            if (!string.IsNullOrEmpty(HeaderData))
            {
                Encoding.GetEncoding("GB2312").GetBytes(HeaderData, 0, HeaderData.Length, buffer, offset);
            }
            return true;
        }
        /// <summary>
        /// 清除所有文件标准信息
        /// </summary>
        public bool ClearData()
        {
            HeaderData = string.Empty;
            fileversion = string.Empty;
            return true;
        }
    }//FileHeader class end
}
