/*
 * Shows the batch export page: a grid of GJLDataNode rows taken from App.GJLBatchExportReportMng,
 * a message panel bound two-way to its GJLBatchMessage, and buttons that reorder rows or check
 * them all. A reorder rewrites each node's Number, sorts the nodes by Number with a SortedList and
 * refills LDataNode. RefreshNode then rebinds the grid, reselects the row whose MGDWaveParaIndex
 * equals CurrentSelectIndex, and recomputes the message at the midpoint of that file's DrawX.
 * Selecting a row switches CurrentSelectIndex and the project message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections;
using System.Collections.Generic;
namespace ZALLALIA
{
    /// <summary>
    /// ExportRight.xaml 的交互逻辑
    /// </summary>
    public partial class ExportRight : UserControl
    {
        public ExportRight()
        {
            InitializeComponent();
            // The bindings read App.GJLBatchExportReportMng here in the constructor, so that
            // manager must exist before this control is created.
            InitializeBinding();
        }
        FloatToString_Magnetic floatToString_Magnetic = new FloatToString_Magnetic();
        FloatToString_Length floatToString_Length = new FloatToString_Length();

        private void InitializeBinding()
        {
            //绑定报告信息 将这个页面的message文字区域与 GJLBatchMessage.Height值进行绑定
            Binding hHeightBinding = new Binding("Height");
            // Binds to the message instance itself. UpdateGJLMessageValue copies values into this
            // same object, so the binding stays attached.
            hHeightBinding.Source = App.GJLBatchExportReportMng.GJLBatchMessage;//可以是任何object 对象
            hHeightBinding.Mode = BindingMode.TwoWay;
            hHeightBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // Height feeds HDisProperty, Z feeds ZDisProperty and D feeds DZDHDisProperty. TwoWay
            // with PropertyChanged writes every edit back to the source at once.
            this.message.SetBinding(ExportMessage.HDisProperty, hHeightBinding);
            //绑定报告信息中的Z值
            Binding ZBinding = new Binding("Z");
            ZBinding.Source = App.GJLBatchExportReportMng.GJLBatchMessage;//可以是任何object 对象
            ZBinding.Mode = BindingMode.TwoWay;
            ZBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.message.SetBinding(ExportMessage.ZDisProperty, ZBinding);
            //绑定报告信息中的D值
            Binding DBinding = new Binding("D");
            DBinding.Source = App.GJLBatchExportReportMng.GJLBatchMessage;//可以是任何object 对象
            DBinding.Mode = BindingMode.TwoWay;
            DBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.message.SetBinding(ExportMessage.DZDHDisProperty, DBinding);
        }
        public static DataToStringConverter dataToStringConverter = new DataToStringConverter();
        public static TimeToStringConverter timeToStringConverter = new TimeToStringConverter();
        public void RefreshNode(List<GJLDataNode> dataNodes)
        {
            // Clearing ItemsSource first forces the grid to re-read the list. A List<T> raises no
            // change notifications, and assigning the same instance again would not count as a
            // change.
            gDagaGrid.ItemsSource = null;
            gDagaGrid.ItemsSource = dataNodes;
            UpdateCurrentSelectItem();//选项
            // Takes the midpoint of the selected file's DrawX points by integer division: 501
            // points give index 250, and an empty list gives 0.
            int index = App.GJLBatchExportReportMng.LMGDWavePara[App.GJLBatchExportReportMng.CurrentSelectIndex].DrawX.Count;
            index =index/ 2;
            //只需绘制一条曲线<index几乎绘制中间部分>
            App.GJLBatchExportReportMng.UpdateGJLMessageValue(index);
        }


        private void UpdateCurrentSelectItem()
        {
            // Maps CurrentSelectIndex, which indexes the wave list, back to a grid row. Rows may
            // have been reordered, so the row position can differ from it.
            for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
            {
                if (App.GJLBatchExportReportMng.CurrentSelectIndex == App.GJLBatchExportReportMng.LDataNode[i].MGDWaveParaIndex)
                {
                    gDagaGrid.SelectedIndex = i;
                }
            }
        }

        private void IsSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Sets the check flag on every node, then rebuilds the grid so the checkboxes show the
            // new state.
            if (isSelectAll.IsChecked == true)
            {
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    App.GJLBatchExportReportMng.LDataNode[i].IsCheckOrNot = true;
                }
            }
            else
            {
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    App.GJLBatchExportReportMng.LDataNode[i].IsCheckOrNot = false;
                }
            }
            this.RefreshNode(App.GJLBatchExportReportMng.LDataNode);
        }

        private void gDagaGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Splits the width into ten units given out as 1, 1.5, 1.5, 1, 1 and 4. An 800-pixel
            // grid gives columns of 80, 120, 120, 80, 80 and 320.
            double gridListWidth = gDagaGrid.ActualWidth / 10;
            this.Colums1.Width = new DataGridLength(gridListWidth);
            this.Colums2.Width = new DataGridLength(gridListWidth * 1.5);
            this.Colums3.Width = new DataGridLength(gridListWidth * 1.5);
            this.Colums4.Width = new DataGridLength(gridListWidth);
            this.Colums5.Width = new DataGridLength(gridListWidth);
            this.Colums6.Width = new DataGridLength(gridListWidth * 4);
        }

        private void gDagaGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
        }

        private void gDagaGrid_SelectCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            GJLDataNode gridListNode = (GJLDataNode)this.gDagaGrid.SelectedItem;
            // Returns when no row is selected, as when the grid has no items.
            if (gridListNode == null)
                return;
            // MGDWaveParaIndex, not the row position, is the index into the parallel lists.
            App.GJLBatchExportReportMng.CurrentSelectIndex = gridListNode.MGDWaveParaIndex;//切换当前的数据源
            App.GJLBatchExportReportMng.SwithcProMessage();//切换工程信息
            this.ExportCurve.IsReDraw = true;
        }
        
        

        private void gDagaGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {

        }
        //上移到顶
        private void UpToTopClick(object sender, RoutedEventArgs e)
        {
            //gDagaGrid.SelectedIndex 不能为0
            if (gDagaGrid.SelectedIndex > 0)
            {
                //对number排序 
                GJLDataNode[] temp1 = App.GJLBatchExportReportMng.LDataNode.ToArray();//将每一个值赋值给 temp1
                // Numbers run from 1 to Count in row order. The selected node takes 1 and each
                // node above it moves down by one. With four rows and row 2 selected, the numbers
                // become 2, 3, 1, 4, and the sorted order is rows 2, 0, 1, 3.
                temp1[gDagaGrid.SelectedIndex].Number = 1;
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    if (i < gDagaGrid.SelectedIndex)
                    {
                        temp1[i].Number = temp1[i].Number + 1;
                    }
                }
                System.Collections.Generic.SortedList<int, GJLDataNode> Temp2 = new System.Collections.Generic.SortedList<int, GJLDataNode>();//一种线性表结构对元素进行排序
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    // SortedList.Add throws ArgumentException on a duplicate key, so the numbers
                    // must stay distinct.
                    Temp2.Add(temp1[i].Number, temp1[i]);//添加number 的坐标以及 对应的数据
                }
                // Values come back in ascending Number order.
                System.Collections.Generic.IList<GJLDataNode> resList = Temp2.Values;
                // Clearing and refilling keeps the same list instance that the manager holds.
                App.GJLBatchExportReportMng.LDataNode.Clear();
                for (int i = 0; i < resList.Count; i++)
                {
                    App.GJLBatchExportReportMng.LDataNode.Add(resList[i]);
                }
                this.RefreshNode(App.GJLBatchExportReportMng.LDataNode);
            }
        }

        private void UpTClick(object sender, RoutedEventArgs e)
        {
            //gDagaGrid.SelectedIndex 不能为0
            if (gDagaGrid.SelectedIndex > 0)
            {
                //对number排序 
                GJLDataNode[] temp1 = App.GJLBatchExportReportMng.LDataNode.ToArray();
                // Swaps the selected node's Number with the one above it. With numbers 2 and 3 at
                // rows 1 and 2, row 2 becomes 2 and row 1 becomes 3.
                temp1[gDagaGrid.SelectedIndex].Number = temp1[gDagaGrid.SelectedIndex].Number - 1;
                temp1[gDagaGrid.SelectedIndex - 1].Number = temp1[gDagaGrid.SelectedIndex].Number + 1;
                System.Collections.Generic.SortedList<int, GJLDataNode> Temp2 = new System.Collections.Generic.SortedList<int, GJLDataNode>();
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    Temp2.Add(temp1[i].Number, temp1[i]);
                }
                System.Collections.Generic.IList<GJLDataNode> resList = Temp2.Values;
                App.GJLBatchExportReportMng.LDataNode.Clear();
                for (int i = 0; i < resList.Count; i++)
                {
                    App.GJLBatchExportReportMng.LDataNode.Add(resList[i]);
                }
                this.RefreshNode(App.GJLBatchExportReportMng.LDataNode);
            }
        }

        private void DownClick(object sender, RoutedEventArgs e)
        {
            //gDagaGrid.SelectedIndex 不能为最后一项
            if (gDagaGrid.SelectedIndex >= 0 && gDagaGrid.SelectedIndex < App.GJLBatchExportReportMng.LDataNode.Count - 1)
            {
                //对number排序 
                GJLDataNode[] temp1 = App.GJLBatchExportReportMng.LDataNode.ToArray();
                // Mirror of UpTClick: with numbers 2 and 3 at rows 1 and 2, selecting row 1 makes
                // it 3 and row 2 becomes 2.
                temp1[gDagaGrid.SelectedIndex].Number = temp1[gDagaGrid.SelectedIndex].Number + 1;
                temp1[gDagaGrid.SelectedIndex + 1].Number = temp1[gDagaGrid.SelectedIndex].Number - 1;
                System.Collections.Generic.SortedList<int, GJLDataNode> Temp2 = new System.Collections.Generic.SortedList<int, GJLDataNode>();
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    Temp2.Add(temp1[i].Number, temp1[i]);
                }
                System.Collections.Generic.IList<GJLDataNode> resList = Temp2.Values;
                App.GJLBatchExportReportMng.LDataNode.Clear();
                for (int i = 0; i < resList.Count; i++)
                {
                    App.GJLBatchExportReportMng.LDataNode.Add(resList[i]);
                }
                this.RefreshNode(App.GJLBatchExportReportMng.LDataNode);
            }
        }

        private void DownToBottomClick(object sender, RoutedEventArgs e)
        {
            // Skips when nothing is selected or when the selected row is already last.
            if (gDagaGrid.SelectedIndex >= 0 && gDagaGrid.SelectedIndex != App.GJLBatchExportReportMng.LDataNode.Count - 1)
            {
                //对number排序 
                GJLDataNode[] temp1 = App.GJLBatchExportReportMng.LDataNode.ToArray();
                // The selected node takes Count and each node below it moves up by one. With four
                // rows and row 1 selected, the numbers become 1, 4, 2, 3, and the sorted order is
                // rows 0, 2, 3, 1.
                temp1[gDagaGrid.SelectedIndex].Number = App.GJLBatchExportReportMng.LDataNode.Count;
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    if (i > gDagaGrid.SelectedIndex)
                    {
                        temp1[i].Number = temp1[i].Number - 1;
                    }
                }
                System.Collections.Generic.SortedList<int, GJLDataNode> Temp2 = new System.Collections.Generic.SortedList<int, GJLDataNode>();
                for (int i = 0; i < App.GJLBatchExportReportMng.LDataNode.Count; i++)
                {
                    Temp2.Add(temp1[i].Number, temp1[i]);
                }
                System.Collections.Generic.IList<GJLDataNode> resList = Temp2.Values;
                App.GJLBatchExportReportMng.LDataNode.Clear();
                for (int i = 0; i < resList.Count; i++)
                {
                    App.GJLBatchExportReportMng.LDataNode.Add(resList[i]);
                }
                this.RefreshNode(App.GJLBatchExportReportMng.LDataNode);
            }

        }

        private void SP_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void CB_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void CB_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void BorderMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            return;
        }
    }
}
