/*
 * Holds process-wide static state for the application and prepares it at start and exit. OnStartup
 * ends the launch when another process of the same name is running. Otherwise it reads
 * Environment.CommandLine: a report switch selects report mode, fills the report paths and points
 * StartupUri at the report window, and without one a segment containing RCT becomes ArgsOpenFile
 * and the exe's folder goes to appfilePath. App_Startup builds the registry path, sets
 * IsTrialTimeOut, merges the theme dictionaries and creates the shared managers, which other code
 * reaches through the static properties. App_Exit clears AppFile and FileProject.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;

namespace ZALLALIA
{
    public partial class App : Application
    {
        /// <summary>
        /// Win32 ShowWindow from user32; nCmdShow takes the standard show-state values, and the int
        /// result is nonzero when the window was visible before the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
        /// <summary>
        /// 声明全局变量当前为哪个窗口
        /// </summary>
        public static EWindowDefine GJLCurrentEWindowDefine = EWindowDefine.Main;
        #region 全局的变量
        /// <summary>
        /// 是否存在参数打开文件
        /// </summary>
        public static bool IsArgsOpenFile = false;
        /// <summary>
        /// 打开的参数文件路径
        /// </summary>
        public static string ArgsOpenFile = string.Empty;
        /// <summary>
        /// 全局的App文件管理类[文件发生变化时务必操作App文件管理实例来进行唯一的数据传递]
        /// </summary>
        public static CAppFile AppFile { get; set; }
        /// <summary>
        /// 全局的项目管理类
        /// </summary>
        public static CFileProject FileProject { get; set; }
        /// <summary>
        /// 当前应用程序是否为报表模式
        /// </summary>
        public static bool IsReportMode = false;
        /// <summary>
        /// Project .txt path taken from the command line in report mode; it stays empty otherwise.
        /// </summary>
        public static string ReportProjectFileTxtPath = string.Empty;
        /// <summary>
        /// Mode file path that follows the project .txt path in report mode; empty when nothing
        /// follows it.
        /// </summary>
        public static string ReportModeFilePath = string.Empty;
        /// <summary>
        /// 当前程序是否为单个报表预览模式（传入数据导出）
        /// </summary>
        public static bool IsSingleReportMode = false;
        /// <summary>
        /// 检测是否到期的时间
        /// </summary>
        public static bool IsTrialTimeOut { get; set; }
        /// <summary>
        /// 声明工程消息MAplite库管理管理工具
        /// </summary>
        public static GJLProjectMessage gJLProjectMessage { get; set; }
        /// <summary>
        /// 实例化批量导出报表管理器
        /// </summary>
        public static GJLBatchExportReport GJLBatchExportReportMng { get; set; }
        /// <summary>
        /// 实例化批量导出波形管理器
        /// </summary>
        public static WaveDataManager GJLWaveDateManager { get; set; }
        /// <summary>
        /// 声明波形绘图使用的位图Bitmap
        /// </summary>
        public static WriteableBitmap HoleBitmapwriteableBitmap { get; set; }

        #endregion

        #region  ----通用设置----
        /// <summary>
        /// 得到应用程序名称，用于读取注册表信息
        /// </summary>
        public static string CurrentAssemblyName
        {
            get
            {
                // Name of the assembly running this code, without extension or version;
                // SetRegistryKey appends it to the registry path.
                return Assembly.GetExecutingAssembly().GetName().Name;
            }
        }
        /// <summary>
        /// 得到或设置当前应用程序的版本信息，用于数据的格式检测
        /// </summary>
        public static string MainFileVersion { get; set; }
        /// <summary>
        /// 得到报表导出的格式
        /// </summary>
        public static string ExportFileVersion { get; set; }
        /// <summary>
        /// 程序的路径
        /// </summary>
        public static string appfilePath = "";
        // 程序注册表路径
        private string _strAppRegistryKey = @"Software\ExampleCompany\ZALLALIA";
        /// <summary>
        /// 获取或设置程序存储数据的注册表路径
        /// </summary>
        public string AppRegistryKey
        {
            // Holds the fixed default until SetRegistryKey rebuilds it from a vendor name and
            // CurrentAssemblyName.
            get { return _strAppRegistryKey; }
        }
        #endregion

        //声明一个启动应用程序启动时会传入参数的方法，传入参数时程序自动获取并打开指定的项目文件。
        protected override void OnStartup(StartupEventArgs e)
        {
            // base.OnStartup raises the Startup event, so any Startup handlers run before the
            // instance check and the argument parsing below.
            base.OnStartup(e);
            var strFilePath = string.Empty;
            //判断当前有自己的应用程序的另外一个实例在运行，如有，将它置于最前面。
           Process instance = Process.GetCurrentProcess();
           // Matches by process name only, so any other running process with the same name counts,
           // whatever folder it runs from.
           foreach (Process process in Process.GetProcessesByName(instance.ProcessName))
           {
               if (process.Id != instance.Id)
               {
                   // A second instance reports itself and asks the application to shut down; the
                   // return skips all argument parsing for this process.
                   MessageBox.Show("程序已启动!");
                   Application.Current.Shutdown();
                   ShowWindow(process.MainWindowHandle, 3);
                   return;
               }
           }
            #region  判断是否存在载入参数的情况
            // With no arguments no mode flag changes, and only the final block runs to record
            // appfilePath.
            if (e.Args.Length > 0)
            {
                // The first switch found ends the scan; -singlereport sets both flags, so it takes
                // the report branch with IsSingleReportMode also set.
                for (int i = 0; i < e.Args.Length; i++)
                {
                    if (e.Args[i] == "-report")
                    {
                        IsReportMode = true;
                        IsArgsOpenFile = false;
                        break;
                    }
                    else if (e.Args[i] == "-singlereport")
                    {
                        IsSingleReportMode = true;
                        IsReportMode = true;
                        IsArgsOpenFile = false;
                        break;
                    }
                }
                // The raw command line keeps the exe path and its quotes, so splitting on the
                // quote character alternates unquoted and quoted parts. Example:
                // "C:\a\ZALLALIA.exe" -report x.txt y splits into an empty string,
                // C:\a\ZALLALIA.exe and " -report x.txt y".
                string cmdLine = Environment.CommandLine;
                if (IsReportMode)
                {
                    string temreportprojectpath=string.Empty;
                    string temmodefilepath = string.Empty;
                    var strarry = cmdLine.Split('\"');
                    for (int i = 0; i < strarry.Length; i++)
                    {
                        // Expects "-report <project>.txt <mode file>". After trimming, the switch
                        // ("-report" or "-singlereport") is dropped where it leads the segment; a
                        // quoted project path is a segment of its own. Everything up to and
                        // including ".txt" is the project path and the rest is the mode file.
                        // Example: "-report a.txt b.xls" gives "a.txt" and "b.xls". If several
                        // segments match, the last one wins.
                        if (strarry[i].Contains("txt"))
                        {
                            var tem1 = strarry[i].TrimStart();
                            string reportSwitch = IsSingleReportMode ? "-singlereport" : "-report";
                            var tem2 = tem1.StartsWith(reportSwitch) ? tem1.Remove(0, reportSwitch.Length) : tem1;
                            var tem3 = tem2.TrimStart();
                            int xindex = tem3.IndexOf(".txt");
                            temreportprojectpath = tem3.Substring(0, xindex + 4);
                            temmodefilepath = tem3.Remove(0, xindex + 4).TrimStart();
                        }
                    }
                    // Both stay empty when no segment contains txt.
                    ReportProjectFileTxtPath = temreportprojectpath;
                    ReportModeFilePath = temmodefilepath;
                    // WPF opens StartupUri only after OnStartup returns, so setting it here
                    // replaces any StartupUri already set and opens the report window instead.
                    StartupUri = new Uri("ReportWindow/ReportWindow.xaml", UriKind.Relative);
                }
                else
                {
                    // Contains is case-sensitive, so only an upper-case RCT marks the file to
                    // open. An exe segment that precedes the file segment sets appfilePath before
                    // the break ends the loop.
                    var strarry = cmdLine.Split('\"');
                    for (int i = 0; i < strarry.Length; i++)
                    {
                        //若用右键发送参数，传入的是rct。若用默认打开，传入的是rctp。
                        if (strarry[i].Contains("RCT") || strarry[i].Contains("RCTP"))
                        {
                            strFilePath = strarry[i].TrimStart();
                            // Setting this makes the final block skip, so appfilePath is only what
                            // this loop found.
                            IsArgsOpenFile = true;
                            break;
                        }
                        else if (strarry[i].Contains("ZALLALIA.exe"))
                        {
                            // Removes the last backslash plus "ZALLALIA.exe", 13 characters,
                            // leaving the folder. Example: "C:\Tools\ZALLALIA.exe" gives
                            // "C:\Tools". A bare "ZALLALIA.exe" takes the exe's own folder.
                            appfilePath = strarry[i].LastIndexOf("\\") < 0 ? AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\') : strarry[i].Remove(strarry[i].LastIndexOf("\\"), 13);
                        }
                    }
                    // If the exe and the file share one unquoted segment, everything through
                    // ".exe" and the following space is cut. Example: "ZALLALIA.exe D:\a.RCT"
                    // gives "D:\a.RCT".
                    int nIndex = strFilePath.IndexOf(".exe");
                    if (nIndex != -1)
                    {
                        strFilePath = strFilePath.Remove(0, nIndex + 5);
                    }
                    // Empty when no segment contained RCT; IsArgsOpenFile then stays false.
                    ArgsOpenFile = strFilePath;
                }
            }
            // Runs in report mode, with no arguments, and when no file segment was found,
            // recording the exe folder the same way as the loop above.
            if (!IsArgsOpenFile)
            {
                var strarry = Environment.CommandLine.Split('\"');
                for (int i = 0; i < strarry.Length; i++)
                {
                    if (strarry[i].Contains("ZALLALIA.exe"))
                    {
                        appfilePath = strarry[i].LastIndexOf("\\") < 0 ? AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\') : strarry[i].Remove(strarry[i].LastIndexOf("\\"), 13);
                    }
                }
            }
            #endregion
        }
        #region  窗体的刷新逻辑//可移动到ConfigManage类中
        /// <summary>
        /// 初始化窗体的主题
        /// </summary>
        private void InitializeTheme()
        {
            // IsLoadTheme keeps the same dictionaries from being merged twice and is cleared after
            // loading; App_Startup sets it just before calling here.
            if (ConfigManage.IsLoadTheme)
            {
                string strSkinName = ConfigManage.CurrentTheme;
                // With CurrentTheme "Black" the URI resolves to ../Theme/Black/GrayTheme.xaml, and
                // the next two lines load its siblings. Later merged dictionaries win for
                // duplicate keys, so the order of these three adds decides which resource a shared
                // key gets. UserControlBase reads UserControlStaticStyle from the application
                // resources in its constructor, so this must run before any such control is built.
                App.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(string.Format("../Theme/{0}/GrayTheme.xaml", strSkinName), UriKind.Relative)) as ResourceDictionary);
                App.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(string.Format("../Theme/{0}/WindowBaseStyle.xaml", strSkinName), UriKind.Relative)) as ResourceDictionary);
                App.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(string.Format("../Theme/{0}/UserControlBaseStyle.xaml", strSkinName), UriKind.Relative)) as ResourceDictionary);
                ConfigManage.IsLoadTheme = false;
            }
        }
        #endregion
        #region  窗体的初始化
        /// <summary>
        /// 声明初始化全局实例的方法(负责程序启动时执行的方法)
        /// </summary>
        private void InitializeGlobal()
        {
            // Replaces any existing managers with fresh instances; the bitmap starts as null until
            // drawing code assigns one.
            App.AppFile = new CAppFile();
            App.FileProject = new CFileProject();
            App.GJLWaveDateManager = new WaveDataManager();
            App.gJLProjectMessage = new GJLProjectMessage();
            App.GJLBatchExportReportMng = new GJLBatchExportReport();
            App.HoleBitmapwriteableBitmap = null;
        }
        /// <summary>
        /// Only AppFile and FileProject are cleared; the other static managers keep their
        /// instances.
        /// </summary>
        private void Close()
        {
            App.AppFile = null;
            App.FileProject = null;
        }
        #endregion
        #region  注册模块
        /// <summary>
        /// Example: RegistryKey "Vendor" with assembly name ZALLALIA gives
        /// Software\Vendor\ZALLALIA, while CreateAppRegistryKey gets the vendor name alone.
        /// </summary>
        private void SetRegistryKey(string RegistryKey)
        {
            _strAppRegistryKey = @"Software\"+RegistryKey+@"\"+CurrentAssemblyName;
            CRegeditOpt.CreateAppRegistryKey(RegistryKey);
        }
        /// <summary>
        /// Its result decides in App_Startup whether the trial check runs at all.
        /// </summary>
        private bool CreateBaseSettingKey()
        {
            return CRegeditOpt.CreateRegistrySubKey("BaseSetting");
        }
        private bool IsTimeOutForTrial()
        {
            CTrialAndLogin cTrialAndLogin = new CTrialAndLogin();
            cTrialAndLogin.IsInTrial();
            return true;
        } 
        #endregion
        #region  维护窗体刷新的逻辑
  
        /// <summary>
        /// 窗体启动时载入的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            // The registry path is set before the BaseSetting subkey is created and the trial is
            // checked.
            SetRegistryKey("ExampleCompany");
            if (CreateBaseSettingKey())//成功创建注册表则检测电子时间
            {
                IsTrialTimeOut = IsTimeOutForTrial();
            }
            else
            {
                // Without the subkey the trial counts as not timed out.
                IsTrialTimeOut = false;
            }
            //初始化设置主题
            ConfigManage.IsLoadTheme = true;
            InitializeTheme();
            InitializeGlobal();
        } 
        #endregion

        /// <summary>
        /// 程序退出时发生的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_Exit(object sender, ExitEventArgs e)
        {
            Close();
        }
    }
}
