/*
 * Fill checks that the project folder has .RCTP paths, puts the app into batch-report mode and
 * loads the report manager's nodes into the view's tree. The preview, print, EMF and Word commands
 * bound by the first Bind all read App.GJLBatchExportReportMng, which Fill prepares. The second
 * Bind adds one command binding and one menu item per call. Wait shows the wait window around the
 * long exports.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using ZALLALIA.PrintPreview;

namespace ZALLALIA
{
    /// <summary>
    /// 批量报告: fills a BatchExportReportView with the analysed (.RCTP) files of the project
    /// folder, and the preview, print, EMF and Word commands of that view.
    /// </summary>
    public static class BatchReportCommands
    {
        public static bool Fill(BatchExportReportView view)
        {
            // With no .RCTP path the message is shown and false is returned before the mode or the
            // manager is changed.
            if (App.FileProject.CurrentDocumentRCTPPath.Count == 0)
            {
                MessageBox.Show("当前目录没有分析文件(.RCTP)", "批量报告", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
            App.GJLCurrentEWindowDefine = EWindowDefine.EBatchExportReport;
            // SetValue runs before SetLDataNode, and only after both is LDataNode handed to the
            // view's tree.
            App.GJLBatchExportReportMng.SetValue();
            App.GJLBatchExportReportMng.SetLDataNode();
            view.exportRight.RefreshNode(App.GJLBatchExportReportMng.LDataNode);
            return true;
        }

        public static void Bind(Window window, MenuItem menu, Func<bool> canExecute)
        {
            Bind(window, menu, CustomCommands.PrintPreViewCommand, () => Preview(window), canExecute);
            Bind(window, menu, CustomCommands.PrintExportCommand, () => Print(), canExecute);
            Bind(window, menu, CustomCommands.ExportEMFImageCommand, () => Save(window, "EMF图片|*.emf", (path, report) => new ExportWord().GenerateEMF(path, report)), canExecute);
            Bind(window, menu, CustomCommands.ExportWordCommand, () => Save(window, "Word文档|*.doc", (path, report) => new ExportWord().GenerateBatchReport(path, report)), canExecute);
        }

        /// <summary>
        /// Binds the command on the window and lists it in the menu, whose item shows the
        /// command's text and key. A null canExecute always allows it.
        /// </summary>
        public static void Bind(Window window, MenuItem menu, RoutedCommand command, Action action, Func<bool> canExecute)
        {
            // canExecute is evaluated on each command requery, so whether the command is enabled
            // follows the app's current mode.
            window.CommandBindings.Add(new CommandBinding(command, (s, e) => action(), (s, e) => e.CanExecute = canExecute == null || canExecute()));
            menu.Items.Add(new MenuItem { Command = command });
        }

        /// <summary>
        /// Runs a long export with the wait window shown.
        /// </summary>
        public static void Wait(Action action)
        {
            CustomWait.Start();
            try
            {
                // The finally stops the wait window even if the action throws.
                action();
            }
            finally
            {
                CustomWait.Stop();
            }
        }

        private static MemoryStream CreateXps()
        {
            MemoryStream xps = new MemoryStream();
            // The lambda captures the xps variable itself, so if the export replaces the stream
            // through ref, the returned stream is the replacement.
            Wait(() => new ExportWord().GengrageMGDXps(ref xps, App.GJLBatchExportReportMng));
            return xps;
        }

        private static void Preview(Window owner)
        {
            // The stream stays open while the modal preview is shown and is disposed once it
            // closes.
            using (MemoryStream xps = CreateXps())
            {
                new PrintPreviewWindow(xps) { Owner = owner }.ShowDialog();
            }
        }

        private static void Print()
        {
            using (MemoryStream xps = CreateXps())
            {
                // This preview window is never shown; it only builds the document whose paginator
                // is printed.
                PrintPreviewWindow preview = new PrintPreviewWindow(xps);
                PrintDialog dialog = new PrintDialog();
                // Printing happens only if the user confirms the dialog; the preview window is
                // closed either way.
                if (dialog.ShowDialog() == true)
                {
                    dialog.PrintDocument(preview.viewer.Document.DocumentPaginator, "磁测报告");
                }
                preview.Close();
            }
        }

        private static void Save(Window owner, string filter, Action<string, GJLBatchExportReport> export)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = filter };
            // Cancelling skips both the export and the wait window.
            if (dialog.ShowDialog(owner) == true)
            {
                Wait(() => export(dialog.FileName, App.GJLBatchExportReportMng));
            }
        }
    }
}
