using System.Windows;

namespace ZALLALIA
{
    /// <summary>
    /// 主窗口: the analysis view, its menu of commands and the status bar
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = myAppVersionInfo.AppName;
        }

        /// <summary>
        /// Opens a .RCT or .RCTP file and shows it: the file tree, the data table and the curves.
        /// </summary>
        public bool OpenFile(string filePath)
        {
            if (!App.AppFile.OpenFile(filePath))
            {
                return false;
            }
            App.FileProject.OpenFile = filePath;
            App.FileProject.GetPath();
            App.GJLWaveDateManager.SetValue(App.AppFile);
            myMainView.paraBar.InitialTreeNode(App.FileProject.FileDocumentPath, App.FileProject.FilePath);
            myMainView.datagram.Refreshdata();
            myMainView.curveStaff.UpdataWave = true;
            Title = myAppVersionInfo.AppName + " - " + filePath;
            return true;
        }

        /// <summary>
        /// Opens the file given on the command line.
        /// </summary>
        public void OpenFileByClickDocument()
        {
            UpdateStatusInfo("正在打开工程件", 0);
            if (OpenFile(App.ArgsOpenFile.Trim()))
            {
                UpdateStatusInfo("打开工程文件完毕", 0);
            }
        }

        /// <summary>
        /// Saves the analysis as .RCTP beside the open file.
        /// </summary>
        public bool saveFile()
        {
            if (!App.AppFile.IsOpen)
            {
                return false;
            }
            App.AppFile.SaveProjectMessagFile(App.FileProject.OpenFile);
            CAppFile.isFileChange = false;
            App.FileProject.GetPath();
            myMainView.paraBar.InitialTreeNode(App.FileProject.FileDocumentPath, App.FileProject.FilePath);
            UpdateStatusInfo("保存文件完毕", 0);
            return true;
        }

        public void UpdateStatusInfo(string text, int value)
        {
            statusText.Text = text;
        }
    }
}
