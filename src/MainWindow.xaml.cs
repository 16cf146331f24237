/*
 * Opens .RCT and .RCTP files into the shared App state and drives App.GJLWaveDateManager through
 * menu commands. These commands switch curves, move the current point, smooth, label, change units
 * and export, and most end by flagging the curve control to redraw. InitializeCommands binds every
 * command with a predicate: file commands need an open file in Main mode, and batch commands need
 * the batch mode that BatchReportCommands.Fill sets. Exports switch the drawn view through
 * DrawView and restore it afterwards. Edits set the CAppFile change marks, saves clear them, and
 * OnClosing offers to save while any mark is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using ZALLALIA.PrintPreview;

namespace ZALLALIA
{
    /// <summary>
    /// 主窗口: the analysis view, the menu of every CustomCommands command and the status bar
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The title starts as the app name; OpenFile appends the open path.
            Title = myAppVersionInfo.AppName;
            InitializeCommands();
            // The details panel redraws the curves, so like the commands it is enabled only while
            // a file is shown. RequerySuggested holds its handlers weakly, hence the field.
            followFileShown = (s, e) => myMainView.messageControl.IsEnabled = IsFileShown();
            // This runs once now so the panel starts in the right state before the first requery.
            followFileShown(this, EventArgs.Empty);
            CommandManager.RequerySuggested += followFileShown;
        }

        private readonly EventHandler followFileShown;

        #region 文件
        /// <summary>
        /// Opens a .RCT or .RCTP file and shows it: the file tree, the data table and the curves.
        /// </summary>
        public bool OpenFile(string filePath)
        {
            // If AppFile cannot open the path, the method returns before any project path, tree or
            // curve state is changed.
            if (!App.AppFile.OpenFile(filePath))
            {
                return false;
            }
            // The open path is recorded before GetPath is called; the tree below is built from
            // FileDocumentPath and FilePath.
            App.FileProject.OpenFile = filePath;
            App.FileProject.GetPath();
            App.GJLWaveDateManager.SetValue(App.AppFile);
            myMainView.paraBar.InitialTreeNode(App.FileProject.FileDocumentPath, App.FileProject.FilePath);
            myMainView.datagram.Refreshdata();
            // Setting these flags leaves the actual redraw and unit refresh to the curve control
            // and the view.
            myMainView.curveStaff.UpdataWave = true;
            myMainView.UpdataUnit = true;
            Title = myAppVersionInfo.AppName + " - " + filePath;
            return true;
        }

        /// <summary>
        /// Opens the file given on the command line.
        /// </summary>
        public void OpenFileByClickDocument()
        {
            // The argument goes through the same SwitchItemPro path as the open dialog and the
            // recent list; Trim removes surrounding spaces.
            myMainView.paraBar.SwitchItemPro(App.ArgsOpenFile.Trim());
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
            // The file is saved beside App.FileProject.OpenFile. On failure the change marks are
            // kept, so closing still asks.
            if (!App.AppFile.SaveProjectMessagFile(App.FileProject.OpenFile))
            {
                return false;
            }
            CAppFile.isFileChange = false;
            App.FileProject.GetPath();
            // The tree is rebuilt so that a newly written .RCTP file appears in it.
            myMainView.paraBar.InitialTreeNode(App.FileProject.FileDocumentPath, App.FileProject.FilePath);
            UpdateStatusInfo("保存文件完毕", 0);
            return true;
        }

        public void UpdateStatusInfo(string text, int value)
        {
            statusText.Text = text;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The prompt appears only while a file is open and a change mark is set. Answering No,
            // or a failed save, still lets the window close, because e.Cancel is never set.
            if (App.AppFile.IsOpen && (CAppFile.isFileChange || CAppFile.IsProjectMessageChange))
            {
                if (MessageBoxResult.Yes == MessageBox.Show("是否保存文件信息", "是否保存修改的文件信息", MessageBoxButton.YesNo, MessageBoxImage.Asterisk))
                {
                    saveFile();
                }
            }
        }

        private void OpenFileWithDialog()
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "测试文件|*.RCT;*.RCTP" };
            // Cancelling keeps the current file; a chosen file goes through SwitchItemPro like the
            // recent list.
            if (dialog.ShowDialog(this) == true)
            {
                myMainView.paraBar.SwitchItemPro(dialog.FileName);
            }
        }

        private void SaveAsFileWithDialog()
        {
            // The suggested name is the open file's name without its extension; the .RCTP filter
            // supplies the extension.
            SaveFileDialog dialog = new SaveFileDialog { Filter = "分析文件|*.RCTP", FileName = Path.GetFileNameWithoutExtension(App.FileProject.OpenFile) };
            // Both change marks are cleared only when the user confirms and SaveAsFile reports
            // success.
            if (dialog.ShowDialog(this) == true && App.AppFile.SaveAsFile(dialog.FileName))
            {
                CAppFile.isFileChange = false;
                CAppFile.IsProjectMessageChange = false;
            }
        }

        /// <summary>
        /// The files analysed before, newest first, from the record AnalyseSaveRecord keeps.
        /// </summary>
        private void RecentMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            MenuItem recentMenu = (MenuItem)sender;
            recentMenu.Items.Clear();
            // A null result from DecodeXML is treated as an empty record list.
            List<Record> records = XMLHelper.DecodeXML<List<Record>>(App.appfilePath + "./Record.xml") ?? new List<Record>();
            List<string> files = new List<string>();
            foreach (Record record in records)
            {
                // Only FileType 0 records are listed, and each path appears once, at the position
                // of its first record.
                if (record.FileType == 0 && !files.Contains(record.AnalysisFile))
                {
                    files.Add(record.AnalysisFile);
                    // WPF reads an underscore in a header as an access-key marker, so each one is
                    // doubled to show the path as written.
                    MenuItem item = new MenuItem { Header = record.AnalysisFile.Replace("_", "__") };
                    // The path is copied to a local so that each item's click handler opens its
                    // own path.
                    string file = record.AnalysisFile;
                    item.Click += (s, args) => myMainView.paraBar.SwitchItemPro(file);
                    recentMenu.Items.Add(item);
                }
            }
            // With no entries a disabled (无) item is shown, so the submenu never opens empty.
            if (files.Count == 0)
            {
                recentMenu.Items.Add(new MenuItem { Header = "(无)", IsEnabled = false });
            }
        }
        #endregion

        #region 曲线
        private static WaveDataManager Manager
        {
            get { return App.GJLWaveDateManager; }
        }

        private void Redraw()
        {
            // Drawing is left to the curve control; this only sets its UpdataWave flag.
            myMainView.curveStaff.UpdataWave = true;
        }

        /// <summary>
        /// Shows the Z, H or B curve with that view's own edits.
        /// </summary>
        private void ShowWave(GJLWaveType waveType)
        {
            // The new type is set before the other calls run. Unlike DrawView, this path calls
            // InitOperateValue.
            Manager.EGJLWaveType = waveType;
            Manager.InitOperateValue();
            Manager.SwithchWaveType();
            Manager.SetDrawValue();
            Manager.UpdateGJLMessageValue(Manager.CurrentLabelDataIndex);
            Redraw();
        }

        /// <summary>
        /// Recomputes the curves after an edit and keeps the current point.
        /// </summary>
        private void Recalculate()
        {
            // CalData runs before SetDrawValue so the drawn values come from the recomputed data.
            // isFileChange is set so that closing asks to save.
            Manager.CalData();
            Manager.SetDrawValue();
            Manager.UpdateGJLMessageValue(Manager.CurrentLabelDataIndex);
            CAppFile.isFileChange = true;
            Redraw();
        }

        /// <summary>
        /// Sets the smoothing and recomputes; the current point and the labels stay on the same
        /// samples, whose processed indices change with the number of inserted points.
        /// </summary>
        private void ApplySmoothing(Smooth smoothType, int smoothData)
        {
            // The current index is appended last so it can be taken back off after mapping. For
            // example, labels [10, 40] with current 25 become [10, 40, 25].
            List<int> indices = new List<int>(Manager.LabelDataIndex) { Manager.CurrentLabelDataIndex };
            // The indices are mapped to raw indices while the old smoothing is still set, then
            // mapped back under the new settings.
            MapAll(indices, Manager.SmoothToOrg);
            Manager.SmoothType = smoothType;
            Manager.SmoothData = smoothData;
            MapAll(indices, Manager.OrgToSmooth);
            // The current index is the last entry. The remaining entries refill LabelDataIndex in
            // place, so the same list object is kept.
            Manager.CurrentLabelDataIndex = indices[indices.Count - 1];
            indices.RemoveAt(indices.Count - 1);
            Manager.LabelDataIndex.Clear();
            Manager.LabelDataIndex.AddRange(indices);
            Recalculate();
            // MeasureLength is refreshed after recalculation, since smoothing changes the number
            // of processed points.
            App.gJLProjectMessage.MeasureLength = Manager.GetMeasureLength();
        }

        /// <summary>
        /// IndexMap takes the index by ref, which matches SmoothToOrg and OrgToSmooth.
        /// </summary>
        private delegate void IndexMap(ref int index);

        private static void MapAll(List<int> indices, IndexMap map)
        {
            for (int i = 0; i < indices.Count; i++)
            {
                // A list element cannot be passed by ref, so it goes through a local and is then
                // written back.
                int index = indices[i];
                map(ref index);
                indices[i] = index;
            }
        }

        private void Smoothing(Smooth smoothType)
        {
            DataSmoothing dialog = new DataSmoothing { Owner = this, SmoothType = smoothType };
            // The dialog is set up for the smoothing type before it is shown. Smoothing is applied
            // only when the dialog reports IsSmooth, so closing it otherwise changes nothing.
            dialog.SetContentBySmoothType();
            dialog.ShowDialog();
            if (dialog.IsSmooth)
            {
                ApplySmoothing(smoothType, dialog.SmoothData);
            }
        }

        private void MoveCurrent(int step)
        {
            // Logged downwards (direction 0), the index runs against the screen, as in GJLDrawWave's drag.
            step = Manager._Direction == 0 ? -step : step;
            // The index is clamped to [0, DrawX.Count - 1]. With 100 points at index 99, Down in
            // direction 1 gives 99 + 1 = 100, which clamps to 99. With no points the index becomes
            // 0.
            int index = Math.Max(0, Math.Min(Manager.DrawX.Count - 1, Manager.CurrentLabelDataIndex + step));
            Manager.CurrentLabelDataIndex = index;
            Manager.UpdateGJLMessageValue(index);
            Redraw();
        }

        private void SetUnit(string unit)
        {
            // Values are converted and redrawn only when the unit actually changes; UpdataUnit is
            // set on every call.
            if (Manager.Unit != unit)
            {
                Manager.Unit = unit;
                Manager.UpdateUnit();
                Manager.SetDrawValue();
                Manager.UpdateGJLMessageValue(Manager.CurrentLabelDataIndex);
                Redraw();
            }
            myMainView.UpdataUnit = true;
        }

        private void ShowProjectMessage()
        {
            // Scrolls the project details panel into view and puts the cursor in the project name
            // box.
            myMainView.messageControl.BringIntoView();
            myMainView.messageControl.projectName.Focus();
        }

        private void ExportExcel()
        {
            CMyExcel excel = new CMyExcel();
            // When the dialog is cancelled, nothing is read or switched.
            if (excel.ShowExportExcelDialog("导出Excel"))
            {
                // The workbook's second column holds the Z curve, whatever view is shown.
                GJLWaveType shown = DrawView(GJLWaveType.MagneticField_Z);
                // ToArray takes copies, so restoring the view below does not change the exported
                // data. Column one is DrawX and column two is DrawUpY.
                List<float[]> data = new List<float[]> { Manager.DrawX.ToArray(), Manager.DrawUpY.ToArray() };
                DrawView(shown);
                excel.DoExportExcel(data);
                UpdateStatusInfo("导出Excel完毕", 0);
            }
        }

        /// <summary>
        /// Every command with its keys, read from CustomCommands.
        /// </summary>
        private void ShowHotKeys()
        {
            StringBuilder text = new StringBuilder();
            // Only public static properties holding a RoutedUICommand are listed. Each line is the
            // property name, a tab, and its key gestures joined by commas, or nothing after the
            // tab when the command has none.
            foreach (PropertyInfo property in typeof(CustomCommands).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                RoutedUICommand command = property.GetValue(null, null) as RoutedUICommand;
                if (command == null)
                {
                    continue;
                }
                List<string> keys = new List<string>();
                foreach (InputGesture gesture in command.InputGestures)
                {
                    // Mouse gestures and other gesture types are skipped.
                    KeyGesture keyGesture = gesture as KeyGesture;
                    if (keyGesture != null)
                    {
                        keys.Add(keyGesture.DisplayString);
                    }
                }
                text.AppendLine(property.Name + "\t" + string.Join(", ", keys));
            }
            MessageBox.Show(text.ToString(), "快捷键", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        #endregion

        #region 导出
        /// <summary>
        /// Preview writes a temporary XPS file; Image and Report write to a path the user picks.
        /// </summary>
        private enum ExportKind { Image, Report, Preview }

        /// <summary>
        /// Exports the Z, H or B view of the open file; the view shown before is restored after.
        /// </summary>
        private void ExportView(GJLWaveType waveType, ExportKind kind)
        {
            // Preview writes to a uniquely named temporary .xps file; image and report exports ask
            // for a .doc path instead.
            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xps");
            if (kind != ExportKind.Preview)
            {
                SaveFileDialog dialog = new SaveFileDialog { Filter = "Word文档|*.doc", FileName = Path.GetFileNameWithoutExtension(App.FileProject.OpenFile) };
                // Cancelling returns before the view is switched.
                if (dialog.ShowDialog(this) != true)
                {
                    return;
                }
                fileName = dialog.FileName;
            }
            GJLWaveType shown = DrawView(waveType);
            // The finally restores the previously shown view even if the export throws.
            try
            {
                BatchReportCommands.Wait(() =>
                {
                    if (kind == ExportKind.Report)
                    {
                        new ExportWord().DoExportWordReport(fileName, Manager, App.gJLProjectMessage, waveType);
                    }
                    else
                    {
                        new ExportWord().DoExportImage(fileName, Manager, App.gJLProjectMessage);
                    }
                });
            }
            finally
            {
                DrawView(shown);
            }
            // If no file was written, nothing is previewed or reported.
            if (!File.Exists(fileName))
            {
                return;
            }
            if (kind == ExportKind.Preview)
            {
                // The stream is closed before the temporary file is deleted, because the open
                // FileStream would block deletion.
                using (FileStream xps = File.OpenRead(fileName))
                {
                    new PrintPreviewWindow(xps) { Owner = this }.ShowDialog();
                }
                File.Delete(fileName);
            }
            else
            {
                UpdateStatusInfo("导出完毕: " + fileName, 0);
            }
        }

        /// <summary>
        /// Draws another view's curve without InitOperateValue, so the undo list and a half-set
        /// local scale stay; returns the view drawn before.
        /// </summary>
        private GJLWaveType DrawView(GJLWaveType waveType)
        {
            GJLWaveType shown = Manager.EGJLWaveType;
            Manager.EGJLWaveType = waveType;
            Manager.SetDrawValue();
            return shown;
        }

        private void EnterBatchReport()
        {
            BatchExportReportView batchView = new BatchExportReportView();
            // Loading the folder's files clears the change marks; the open file's are kept.
            bool fileChange = CAppFile.isFileChange, messageChange = CAppFile.IsProjectMessageChange;
            // On failure Fill shows its message and the main view stays. On success the app is in
            // batch mode, which disables the file commands.
            if (BatchReportCommands.Fill(batchView))
            {
                mainContent.Content = batchView;
            }
            CAppFile.isFileChange = fileChange;
            CAppFile.IsProjectMessageChange = messageChange;
        }

        private void ExitBatchReport()
        {
            // The same view instance is put back, so its state from before the batch view is kept.
            // Main mode is restored so the file commands enable again.
            mainContent.Content = myMainView;
            App.GJLCurrentEWindowDefine = EWindowDefine.Main;
            Redraw();
        }
        #endregion

        #region 命令
        private bool IsFileShown()
        {
            // This returns false in batch mode even with a file open, which disables every file
            // command and the details panel.
            return App.AppFile != null && App.AppFile.IsOpen && App.GJLCurrentEWindowDefine == EWindowDefine.Main;
        }

        private void Bind(MenuItem menu, RoutedCommand command, Action action, Func<bool> canExecute)
        {
            BatchReportCommands.Bind(this, menu, command, action, canExecute);
        }

        private MenuItem AddMenu(string header)
        {
            MenuItem menu = new MenuItem { Header = header };
            // Top-level menus appear in the order they are added here.
            mainMenu.Items.Add(menu);
            return menu;
        }

        /// <summary>
        /// Binds each CustomCommands command and lists it in the menu with its key.
        /// </summary>
        private void InitializeCommands()
        {
            Func<bool> file = IsFileShown;
            // batch enables only the commands that make sense after Fill has switched to batch
            // mode.
            Func<bool> batch = () => App.GJLCurrentEWindowDefine == EWindowDefine.EBatchExportReport;

            MenuItem menu = AddMenu("文件");
            // Open is allowed with no file open, but not in batch mode.
            Bind(menu, CustomCommands.OpenFileCommand, OpenFileWithDialog, () => App.GJLCurrentEWindowDefine == EWindowDefine.Main);
            Bind(menu, CustomCommands.SaveFileCommand, () => saveFile(), file);
            Bind(menu, CustomCommands.SaveAsFileCommand, SaveAsFileWithDialog, file);
            MenuItem recentMenu = new MenuItem { Header = CustomCommands.RecentListCommand.Text };
            // A placeholder child makes the item open as a submenu so that SubmenuOpened fires;
            // the handler clears it.
            recentMenu.Items.Add(new MenuItem());
            recentMenu.SubmenuOpened += RecentMenu_SubmenuOpened;
            menu.Items.Add(recentMenu);
            // A null canExecute keeps Exit always enabled.
            Bind(menu, CustomCommands.ExitCommand, Close, null);

            menu = AddMenu("曲线");
            Bind(menu, CustomCommands.ZAxisCurve, () => ShowWave(GJLWaveType.MagneticField_Z), file);
            Bind(menu, CustomCommands.HorizontalAxisCurve, () => ShowWave(GJLWaveType.MagneticField_H), file);
            Bind(menu, CustomCommands.ZCCQDAxisCurve, () => ShowWave(GJLWaveType.MagneticField_B), file);
            Bind(menu, CustomCommands.ShowGJL, () => { Manager.IsShowGJL = !Manager.IsShowGJL; Redraw(); }, file);
            // Up and Down pass -1 and 1; MoveCurrent flips them for direction 0.
            Bind(menu, CustomCommands.Up, () => MoveCurrent(-1), file);
            Bind(menu, CustomCommands.Down, () => MoveCurrent(1), file);
            Bind(menu, CustomCommands.UnitSetmGs, () => SetUnit("mGs"), file);
            Bind(menu, CustomCommands.UnitSetnT, () => SetUnit("nT"), file);

            menu = AddMenu("处理");
            Bind(menu, CustomCommands.DataSmoothing, () => Smoothing(Smooth.MoveSmooth), file);
            Bind(menu, CustomCommands.InsertSmoothing, () => Smoothing(Smooth.InsertSmooth), file);
            // This smooths with amount 0 and the current type, through the same index mapping as
            // smoothing set from the dialog.
            Bind(menu, CustomCommands.RecoverH, () => ApplySmoothing(Manager.SmoothType, 0), file);
            Bind(menu, CustomCommands.Increase, () => { Manager.Int32Eincrease++; Recalculate(); }, file);
            // Int32Eincrease returns to 1 here; Increase raises it by one per use.
            Bind(menu, CustomCommands.ERecover, () => { Manager.Int32Eincrease = 1; Recalculate(); }, file);
            Bind(menu, CustomCommands.Recover, () => { Manager.Recover(); App.gJLProjectMessage.MeasureLength = Manager.GetMeasureLength(); Redraw(); }, file);
            Bind(menu, CustomCommands.Label, () => { Manager.LabeData(); CAppFile.isFileChange = true; Redraw(); }, file);
            // Cancel is enabled only while at least one label exists.
            Bind(menu, CustomCommands.Cancel, () => { Manager.RemoveLabeData(); CAppFile.isFileChange = true; Redraw(); }, () => file() && Manager.LabelDataIndex.Count > 0);
            Bind(menu, CustomCommands.CancelAll, () => { Manager.RemoveAllLabeData(); CAppFile.isFileChange = true; Redraw(); }, file);
            Bind(menu, CustomCommands.ProjectMessageCommand, ShowProjectMessage, file);

            menu = AddMenu("导出");
            Bind(menu, CustomCommands.ExportZImage, () => ExportView(GJLWaveType.MagneticField_Z, ExportKind.Image), file);
            Bind(menu, CustomCommands.ExportHImage, () => ExportView(GJLWaveType.MagneticField_H, ExportKind.Image), file);
            Bind(menu, CustomCommands.ExportZBImage, () => ExportView(GJLWaveType.MagneticField_B, ExportKind.Image), file);
            Bind(menu, CustomCommands.ExportZReport, () => ExportView(GJLWaveType.MagneticField_Z, ExportKind.Report), file);
            Bind(menu, CustomCommands.ExportHReport, () => ExportView(GJLWaveType.MagneticField_H, ExportKind.Report), file);
            Bind(menu, CustomCommands.ExportZBReport, () => ExportView(GJLWaveType.MagneticField_B, ExportKind.Report), file);
            Bind(menu, CustomCommands.ExportZPre, () => ExportView(GJLWaveType.MagneticField_Z, ExportKind.Preview), file);
            Bind(menu, CustomCommands.ExportHPre, () => ExportView(GJLWaveType.MagneticField_H, ExportKind.Preview), file);
            Bind(menu, CustomCommands.ExportZBPre, () => ExportView(GJLWaveType.MagneticField_B, ExportKind.Preview), file);
            Bind(menu, CustomCommands.CreateExcel, ExportExcel, file);

            menu = AddMenu("批量报告");
            Bind(menu, CustomCommands.ExportBatchReportCommand, EnterBatchReport, file);
            // Adds the batch preview, print, EMF and Word commands, enabled only in batch mode.
            BatchReportCommands.Bind(this, menu, batch);
            Bind(menu, CustomCommands.ExitExportReportCommand, ExitBatchReport, batch);

            menu = AddMenu("帮助");
            Bind(menu, CustomCommands.HotKeyCommand, ShowHotKeys, null);
            // The help commands have no condition.
            Bind(menu, CustomCommands.AboutCommand, () => new AboutWindowC { Owner = this }.ShowDialog(), null);
        }
        #endregion
    }
}
