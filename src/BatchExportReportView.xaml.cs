/*
 * Hosts the batch export report layout as a user control; the constructor builds the XAML-defined
 * content, while the left-panel closing, document-pane change and mouse-move handlers have empty
 * bodies and change nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using System.Windows.Forms;
using System.ComponentModel;
using ZALLALIA;

namespace ZALLALIA
{
    public partial class BatchExportReportView : System.Windows.Controls.UserControl
    {
        public BatchExportReportView()
        {
            this.InitializeComponent();
        }

        private void OnLeft1Closed(object sender, CancelEventArgs e)//系统左边面板关闭
        {
        }

        private void OnDocPaneChildChanged(object sender, EventArgs e)//系统中间面板关闭
        {
        }


        #region 鼠标事件

        private void RVMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        #endregion

    }
}
