/*
 * Keeps a history of analysis records in Record.xml under the application folder, and wraps
 * per-user registry keys for the application. AnalyseSaveRecord builds Record objects, reads any
 * existing list from the file, puts the new entries in front and rewrites the whole file, so the
 * newest records come first. CRegeditOpt creates HKEY_CURRENT_USER\Software\<company>\<assembly
 * name>. The other registry methods find that key through the CompanyName that
 * CreateAppRegistryKey stores, so it must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZALLALIA
{
    /// <summary>
    /// Public fields with defaults, so a record built by SaveRecord carries ProjectType and
    /// AnalysisTime without the caller setting them.
    /// </summary>
    public class Record
    {
        public string ProjectType = "钢筋笼";
        public string InstrumentNo = String.Empty;
        public string ProjectName = String.Empty;
        public string PileName = String.Empty;
        public string OriginalFile = String.Empty;
        public string AnalysisFile = String.Empty;
        /// <summary>
        /// Set when the record is created, with a 24-hour hour, so 14:05:09 stays 14:05:09.
        /// </summary>
        public string AnalysisTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        /// <summary>
        /// The parameterized SaveRecord always overwrites this default with its type argument.
        /// </summary>
        public int FileType = 1;
       
    }
    public class AnalyseSaveRecord
    {

        /// <summary>
        /// Puts the new record first and appends the existing records after it, so the file lists
        /// the newest first. Each call reads and rewrites the entire file.
        /// </summary>
        private static void AutoSave(Record record)
        {
            string path = App.appfilePath + "./Record.xml";
            List<Record> records = new List<Record>();
            records.Add(record);
            DirectoryInfo folder = new DirectoryInfo(path);

            if (File.Exists(path))
            {
                List<Record> CurrentRecords = XMLHelper.DecodeXML<List<Record>>(path);

                records.AddRange(CurrentRecords);
            }
            XMLHelper.SaveObjAsXml(records, path);


        }

        /// <summary>
        /// Fills a Record from the arguments. ProjectType and AnalysisTime keep their field
        /// defaults, with the time taken when the object is constructed.
        /// </summary>
        public static void SaveRecord(string InstrumentNo, string ProjectName, string PileName,
            string srcfile, string dstfile, int type)
        {
            Record record = new Record() { InstrumentNo = InstrumentNo, 
                ProjectName = ProjectName, PileName = PileName, 
                OriginalFile = srcfile, AnalysisFile = dstfile, FileType = type };
            AutoSave(record);
        }
        /// <summary>
        /// Copies the given records in their order, then appends those already in the file, so the
        /// batch comes ahead of older entries. The caller's list is not modified. An empty list
        /// still rewrites the file with its existing contents.
        /// </summary>
        public static void SaveRecord(List<Record> records)
        {
            string path = App.appfilePath + "\\Record.xml";
            List<Record> Currentrecords = new List<Record>();
            for (int i = 0; i < records.Count; i++)
            {
                Currentrecords.Add(records[i]);
            }
            DirectoryInfo folder = new DirectoryInfo(path);
            if (File.Exists(path))
            {
                List<Record> CurrentRecords = XMLHelper.DecodeXML<List<Record>>(path);

                Currentrecords.AddRange(CurrentRecords);
            }
            XMLHelper.SaveObjAsXml(Currentrecords, path);

        }
    }

    public class CRegeditOpt
    {
        public static string CompanyName {  get;  set; }
        /// <summary>
        /// True only after CreateAppRegistryKey has created or opened the application key.
        /// </summary>
        public static bool HasRegedited = false;

        static CRegeditOpt()
        {
            CompanyName = "";
        }

        #region 注册表操作

        /// <summary>
        /// 根据公司名称建立注册表键值
        /// </summary>
        /// <param name="strCompanyName">指定的公司名称</param>
        /// <returns>返回操作的结果</returns>
        public static bool CreateAppRegistryKey(string strCompanyName)
        {
            //首先判断是否给出公司名称
            if (string.IsNullOrEmpty(strCompanyName)) return false;

            //操作注册表中的软件安装列表
            Microsoft.Win32.RegistryKey hkmlSoftware = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
            if (hkmlSoftware == null) return false;

            //在软件安装列表中创建以公司名称命名的子键
            Microsoft.Win32.RegistryKey hkCompany = hkmlSoftware.CreateSubKey(strCompanyName);
            // Each early return closes the keys already opened, in reverse order of opening.
            if (hkCompany == null)
            {
                //关闭注册表键
                hkmlSoftware.Close();

                return false;
            }

            //获取当前应用程序的名称
            string strApplicationName =App.CurrentAssemblyName;
            if (string.IsNullOrEmpty(strApplicationName))
            {
                //关闭注册表键
                hkCompany.Close();
                hkmlSoftware.Close();

                return false;
            }

            //在公司名称的注册表键中创建当前应用程序的键值
            Microsoft.Win32.RegistryKey hkApplication = hkCompany.CreateSubKey(strApplicationName);
            // CreateSubKey opens the key if it already exists, so repeated calls succeed and set
            // the flag again.
            HasRegedited = (null != hkApplication);
            if (hkApplication != null)
                hkApplication.Close();

            //关闭注册表键
            hkCompany.Close();
            hkmlSoftware.Close();

            // Stored whenever this point is reached, even if the application key could not be
            // created.
            CompanyName = strCompanyName;
            return HasRegedited;
        }

        /// <summary>
        /// 获取当前应用程序所在的键值
        /// </summary>
        public static Microsoft.Win32.RegistryKey GetCurrentAppRegistryKey()
        {
            Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.CurrentUser;
            string strApplicationName =App.CurrentAssemblyName;
            // Opens the key for writing and returns null if the path does not exist, for example
            // before CreateAppRegistryKey has run. The caller must close the returned key.
            return hklm.OpenSubKey(@"Software\" + CompanyName + "\\" + strApplicationName, true);
        }

        /// <summary>
        /// 根据指定的键值名称在注册表相应的应用程序键值下创建子键
        /// </summary>
        public static bool CreateRegistrySubKey( string strRegistryKey)
        {
            //获取当前应用程序所在的注册表键值
            Microsoft.Win32.RegistryKey hkApplication = GetCurrentAppRegistryKey();
            if (hkApplication == null) return false;

            // Creates the subkey, or opens it if it already exists, under the application key;
            // both keys are closed before returning.
            Microsoft.Win32.RegistryKey hkRegistryKey = hkApplication.CreateSubKey(strRegistryKey);
            if (hkRegistryKey == null)
            {
                //关闭注册表键
                hkApplication.Close();
                return false;
            }

            //关闭注册表键
            hkRegistryKey.Close();
            hkApplication.Close();

            return true;
        }

        /// <summary>
        /// 获取软件注册表信息
        /// </summary>
        public static bool GetProductRegestryInfo(out string strMode, out string strDate,out string strId)
        {
            // The out values get defaults before the key lookup, so callers receive them even when
            // false is returned. Nothing is read from the key itself.
            strMode = "a";
            strDate = ShareElement.DateTimeToStr(DateTime.Now, 0);
            strId = "";
            Microsoft.Win32.RegistryKey hkApplication = GetCurrentAppRegistryKey();
            if (hkApplication == null) return false;


            return true;
        }
        #endregion
    }
}
