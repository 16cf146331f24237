/*
 * Shows the test readings in a grid and writes grid edits back. Refreshdata reads the paired
 * Depth2 and X lists from App.AppFile.m_TestData and lays them out column by column into DataNode1
 * rows of up to six Height/Z pairs, filling unused cells with -6666. dataNodes1 is the list the
 * grid is bound to. When a row edit ends, RebuildFromRows is queued on the dispatcher and reads
 * the same rows back column by column, skipping -6666 cells, so the readings return in their
 * original order. It then replaces both lists, passes them through
 * App.GJLWaveDateManager.SetValue, marks the file as changed and flags the curve view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;


namespace ZALLALIA
{
    /// <summary>
    /// DataGram.xaml 的交互逻辑
    /// </summary>
   
    public partial class DataGram : UserControl
    {
        public List<TextBox> textBoxes = new List<TextBox>();
        /// <summary>
        /// Rows bound to gDagaGrid. Refreshdata fills this list and RebuildFromRows reads it back,
        /// so both depend on the same column-major layout.
        /// </summary>
        public List<DataNode1> dataNodes1 = new List<DataNode1>();
        public DataGram()
        {
            InitializeComponent();
           
        }
       
        /// <summary>
        /// Rebuilds the rows from m_TestData. Reading k goes to row k % Index and column k / Index,
        /// so each column holds one contiguous run of Index readings.
        /// </summary>
        public void Refreshdata()
        {
            // List<T> sends no change notifications, and assigning the same instance again would
            // not change ItemsSource. Clearing it first makes the grid re-read the rows when the
            // list is assigned again after the rebuild.
            gDagaGrid.ItemsSource = null;
            dataNodes1.Clear();
            // With count 0 the first test matches, Index is 0, the loop never runs and the grid
            // ends up empty.
            int count = App.AppFile.m_TestData.DataNumber;
            int Index = 0;
            // Index is the row count. A multiple of 6 gives six full columns (12 → 2 rows);
            // failing that, a multiple of 5 gives five (10 → 2 rows). Otherwise, with q = count /
            // 5 and r = count % 5: if r > q, one extra row is used with at most five columns (9 →
            // 2 rows of 5 + 4); else q rows are used and a sixth column takes the r leftovers (11
            // → 2 rows of 6 + 5).
            if (count % 6 == 0) { Index = count / 6; }
            else if (count % 5 == 0) { Index = count / 5; }
            else if (count % 5 > (count - (count % 5)) / 5) { Index = (count + 5) / 5; }
            else
            {
                Index = (count - (count % 5)) / 5;
            }

            // Should a lookup still throw, the catch builds the single row of 3 readings, and for
            // any other count the grid keeps only the rows added before the throw.
            try
            {
                for (int i = 0; i < Index; i++)
                {
                    // Each branch repeats the test that chose Index, so the shape of every row
                    // matches how Index was computed.
                    if (count % 6 == 0)
                    {
                        // Column c of row i takes reading i + Index * c. With 12 readings, row 0
                        // gets 0, 2, 4, 6, 8, 10 and row 1 gets 1, 3, 5, 7, 9, 11.
                        DataNode1 model = new DataNode1
                        {
                            Height = App.AppFile.m_TestData.Depth2[i],
                            Z = App.AppFile.m_TestData.X[i],
                            Height1 = App.AppFile.m_TestData.Depth2[i + Index],
                            Z1 = App.AppFile.m_TestData.X[i + Index],
                            Height2 = App.AppFile.m_TestData.Depth2[i + Index * 2],
                            Z2 = App.AppFile.m_TestData.X[i + Index * 2],
                            Height3 = App.AppFile.m_TestData.Depth2[i + Index * 3],
                            Z3 = App.AppFile.m_TestData.X[i + Index * 3],
                            Height4 = App.AppFile.m_TestData.Depth2[i + Index * 4],
                            Z4 = App.AppFile.m_TestData.X[i + Index * 4],
                            Height5 = App.AppFile.m_TestData.Depth2[i + Index * 5],
                            Z5 = App.AppFile.m_TestData.X[i + Index * 5]
                        };
                        dataNodes1.Add(model);
                    }
                    else if (count % 5 == 0)
                    {

                        // Five full columns. The sixth pair holds -6666, the empty marker that
                        // RebuildFromRows skips.
                        DataNode1 model = new DataNode1
                        {
                            Height = App.AppFile.m_TestData.Depth2[i],
                            Z = App.AppFile.m_TestData.X[i],
                            Height1 = App.AppFile.m_TestData.Depth2[i + Index],
                            Z1 = App.AppFile.m_TestData.X[i + Index],
                            Height2 = App.AppFile.m_TestData.Depth2[i + Index * 2],
                            Z2 = App.AppFile.m_TestData.X[i + Index * 2],
                            Height3 = App.AppFile.m_TestData.Depth2[i + Index * 3],
                            Z3 = App.AppFile.m_TestData.X[i + Index * 3],
                            Height4 = App.AppFile.m_TestData.Depth2[i + Index * 4],
                            Z4 = App.AppFile.m_TestData.X[i + Index * 4],
                            Height5 = -6666,
                            Z5 = -6666
                        };

                        dataNodes1.Add(model);
                    }
                    else if (count % 5 > (count - (count % 5)) / 5)
                    {
                        // A row whose fifth column still lands inside the data is a full
                        // five-column row. With 9 readings (Index 2), row 0 holds 0, 2, 4, 6, 8
                        // because 8 < 9, while row 1 fails 1 + 8 < 9 and takes the partial branch.
                        if (i + Index * 4 < count)
                        {

                            DataNode1 model = new DataNode1
                            {
                                Height = App.AppFile.m_TestData.Depth2[i],
                                Z = App.AppFile.m_TestData.X[i],
                                Height1 = App.AppFile.m_TestData.Depth2[i + Index],
                                Z1 = App.AppFile.m_TestData.X[i + Index],
                                Height2 = App.AppFile.m_TestData.Depth2[i + Index * 2],
                                Z2 = App.AppFile.m_TestData.X[i + Index * 2],
                                Height3 = App.AppFile.m_TestData.Depth2[i + Index * 3],
                                Z3 = App.AppFile.m_TestData.X[i + Index * 3],
                                Height4 = App.AppFile.m_TestData.Depth2[i + Index * 4],
                                Z4 = App.AppFile.m_TestData.X[i + Index * 4],
                                Height5 = -6666,
                                Z5 = -6666
                            };
                            dataNodes1.Add(model);
                        }
                        else
                        {

                            // With 1, 2, 3 or 7 readings the last rows run out before column
                            // 3; those cells are left empty.
                            DataNode1 model = new DataNode1
                            {
                                Height = App.AppFile.m_TestData.Depth2[i],
                                Z = App.AppFile.m_TestData.X[i],
                                Height1 = i + Index < count ? App.AppFile.m_TestData.Depth2[i + Index] : -6666,
                                Z1 = i + Index < count ? App.AppFile.m_TestData.X[i + Index] : -6666,
                                Height2 = i + Index * 2 < count ? App.AppFile.m_TestData.Depth2[i + Index * 2] : -6666,
                                Z2 = i + Index * 2 < count ? App.AppFile.m_TestData.X[i + Index * 2] : -6666,
                                Height3 = i + Index * 3 < count ? App.AppFile.m_TestData.Depth2[i + Index * 3] : -6666,
                                Z3 = i + Index * 3 < count ? App.AppFile.m_TestData.X[i + Index * 3] : -6666,
                                Height4 = -6666,
                                Z4 = -6666,
                                Height5 = -6666,
                                Z5 = -6666
                            };
                            dataNodes1.Add(model);
                        }
                    }
                    else 
                    {
                        // Here Index is count / 5 and the remainder r is at most Index, so only
                        // the first r rows reach a sixth column. With 11 readings (Index 2), row 0
                        // holds 0, 2, 4, 6, 8, 10 and row 1 holds 1, 3, 5, 7, 9.
                        if (i + Index * 5 < count)
                        {

                            DataNode1 model = new DataNode1
                            {
                                Height = App.AppFile.m_TestData.Depth2[i],
                                Z = App.AppFile.m_TestData.X[i],
                                Height1 = App.AppFile.m_TestData.Depth2[i + Index],
                                Z1 = App.AppFile.m_TestData.X[i + Index],
                                Height2 = App.AppFile.m_TestData.Depth2[i + Index * 2],
                                Z2 = App.AppFile.m_TestData.X[i + Index * 2],
                                Height3 = App.AppFile.m_TestData.Depth2[i + Index * 3],
                                Z3 = App.AppFile.m_TestData.X[i + Index * 3],
                                Height4 = App.AppFile.m_TestData.Depth2[i + Index * 4],
                                Z4 = App.AppFile.m_TestData.X[i + Index * 4],
                                Height5 = App.AppFile.m_TestData.Depth2[i + Index * 5],
                                Z5 = App.AppFile.m_TestData.X[i + Index * 5]
                            };
                            dataNodes1.Add(model);
                        }
                        else
                        {

                            // Rows past the remainder still have all five columns, because 5 *
                            // Index never exceeds count in this branch.
                            DataNode1 model = new DataNode1
                            {
                                Height = App.AppFile.m_TestData.Depth2[i],
                                Z = App.AppFile.m_TestData.X[i],
                                Height1 = App.AppFile.m_TestData.Depth2[i + Index],
                                Z1 = App.AppFile.m_TestData.X[i + Index],
                                Height2 = App.AppFile.m_TestData.Depth2[i + Index * 2],
                                Z2 = App.AppFile.m_TestData.X[i + Index * 2],
                                Height3 = App.AppFile.m_TestData.Depth2[i + Index * 3],
                                Z3 = App.AppFile.m_TestData.X[i + Index * 3],
                                Height4 = App.AppFile.m_TestData.Depth2[i + Index * 4],
                                Z4 = App.AppFile.m_TestData.X[i + Index * 4],
                                Height5 = -6666,
                                Z5 = -6666
                            };
                            dataNodes1.Add(model);
                        }                    
                    }

                }
            }
            catch (Exception)
            {
                if(count==3)
                {
                    DataNode1 model = new DataNode1
                    {
                        Height = App.AppFile.m_TestData.Depth2[0],
                        Z = App.AppFile.m_TestData.X[0],
                        Height1 = App.AppFile.m_TestData.Depth2[1],
                        Z1 = App.AppFile.m_TestData.X[1],
                        Height2 = App.AppFile.m_TestData.Depth2[2],
                        Z2 = App.AppFile.m_TestData.X[2],
                        Height3 = -6666,
                        Z3 = -6666,
                        Height4 = -6666,
                        Z4 = -6666,
                        Height5 = -6666,
                        Z5 = -6666
                    };
                    dataNodes1.Add(model);
                }
                
            }

            gDagaGrid.ItemsSource = dataNodes1;
            
        }

        public static DatagridConverter DatagridConverter = new DatagridConverter();

        private void DataGram_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void gDagaGrid_TarUpdated(object sender, DataTransferEventArgs e)
        {



        }

        private void dataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            
        }

        private void rowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // WPF raises RowEditEnding before the row's cells are written to the item, so the
            // rebuild waits until the edit is committed.
            Dispatcher.BeginInvoke(new Action(RebuildFromRows));
        }

        /// <summary>
        /// Walks the rows one column at a time, so the readings come back in index order. With 7
        /// readings laid out as rows 0, 2, 4, 6 and 1, 3, 5, column 0 yields 0, 1 and column 1
        /// yields 2, 3, and so on.
        /// </summary>
        private void RebuildFromRows()
        {
            List<float> newdata = new List<float>();
            List<float> newx = new List<float>();
            for (int i = 0; i < dataNodes1.Count; i++)
            {
                // A cell counts as empty by its Height alone, and the cast truncates toward zero.
                // Any height above -6667 up to -6666 is therefore dropped together with its Z.
                if ((int)dataNodes1[i].Height != -6666)
                {
                    newdata.Add(dataNodes1[i].Height);
                    newx.Add(dataNodes1[i].Z);
                }
            }
            // The same check repeats for columns 1 to 5 in turn. Running these loops in any other
            // order would scramble the readings.
            for (int i = 0; i < dataNodes1.Count; i++)
            {
                if ((int)dataNodes1[i].Height1 != -6666)
                {
                    newdata.Add(dataNodes1[i].Height1);
                    newx.Add(dataNodes1[i].Z1);
                }
            }
            for (int i = 0; i < dataNodes1.Count; i++)
            {
                if ((int)dataNodes1[i].Height2 != -6666)
                {
                    newdata.Add(dataNodes1[i].Height2);
                    newx.Add(dataNodes1[i].Z2);
                }
            }       
            for (int i = 0; i < dataNodes1.Count; i++)
            {
                if ((int)dataNodes1[i].Height3 != -6666)
                {
                    newdata.Add(dataNodes1[i].Height3);
                    newx.Add(dataNodes1[i].Z3);
                }
            }        
            for (int i = 0; i < dataNodes1.Count; i++)
            {
                if ((int)dataNodes1[i].Height4 != -6666)
                {
                    newdata.Add(dataNodes1[i].Height4);
                    newx.Add(dataNodes1[i].Z4);
                }
            }              
            for (int i = 0; i < dataNodes1.Count; i++)
            {
                if ((int)dataNodes1[i].Height5 != -6666)
                {
                    newdata.Add(dataNodes1[i].Height5);
                    newx.Add(dataNodes1[i].Z5);
                }
            }
            // The main window is looked up as MainWindow to reach the curve staff, whose
            // UpdataWave flag is raised once the manager has the new data.
            MainWindow mainwindow = Application.Current.MainWindow as MainWindow;
           
            // Both lists are replaced before SetValue runs, and SetValue receives App.AppFile, so
            // it sees the edited readings. The lists keep equal lengths because each Height is
            // added together with its Z.
            App.AppFile.m_TestData.X = newx;
            App.AppFile.m_TestData.Depth2 = newdata;
            App.GJLWaveDateManager.SetValue(App.AppFile, false);
            // SetValue clears the change flags as after a load; this edit still has to be saved.
            CAppFile.isFileChange = true;
         
            mainwindow.myMainView.curveStaff.UpdataWave = true;
        }
    }
}
