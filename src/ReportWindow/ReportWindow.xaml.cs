using System.IO;
using System.Windows;

namespace ZALLALIA
{
    /// <summary>
    /// 报表模式窗口, started by -report or -singlereport: the batch report of the .RCTP files in
    /// the folder of App.ReportProjectFileTxtPath.
    /// </summary>
    public partial class ReportWindow : Window
    {
        public ReportWindow()
        {
            InitializeComponent();
            Title = myAppVersionInfo.AppName;
            BatchReportCommands.Bind(this, reportMenu, () => App.GJLCurrentEWindowDefine == EWindowDefine.EBatchExportReport);
            BatchReportCommands.Bind(this, reportMenu, CustomCommands.ExitExportReportCommand, Close, null);
        }

        private void ReportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The project folder is the folder of the .txt; its .RCTP files make the report.
            if (App.ReportProjectFileTxtPath.Length == 0)
            {
                return;
            }
            App.FileProject.OpenFile = Path.GetFullPath(App.ReportProjectFileTxtPath);
            App.FileProject.GetPath();
            BatchReportCommands.Fill(batchView);
        }
    }
}
