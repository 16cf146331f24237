using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using ZALLALIA;

namespace ZALLALIA
{
    /// <summary>
    /// ParameterBar.xaml 的交互逻辑
    /// </summary>
    public partial class ParameterBar : UserControlBase
    {
        public delegate bool SwitchFileHandler(string strItemPro);

        private static readonly String FOLDER_ICON = "Images\\Folder.png";
        private static readonly String FILE_DOCUMETN = "Images\\fileD.png";
        private static readonly String FILE_OPENDOCUMENT = "Images\\fileDC.png";
        public ParameterBar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// filepath[i] holds the file names of folder filedocumentpath[i], so both lists must be
        /// aligned and filepath must be at least as long. A child's Name is the folder plus "\\"
        /// plus the file; folder "A" with file "b" gives "A\\b". That full name is what gets
        /// opened.
        /// </summary>
        public void InitialTreeNode(List<string> filedocumentpath, List<string[]> filepath)
        {
            List<FileTreeNode> fileTreeNode = new List<FileTreeNode>();

            for (int i = 0; i < filedocumentpath.Count; i++)
            {
                FileTreeNode aFileTreeNode = new FileTreeNode()
                {
                    DispayName = filedocumentpath[i],
                    Name = filedocumentpath[i],
                    Icon = FOLDER_ICON,
                };
                for (int j = 0; j < filepath[i].Length; j++)
                {
                    FileTreeNode bFileTreeNode = new FileTreeNode()
                    {
                        DispayName = filepath[i][j],
                        Name = filedocumentpath[i] + "\\" + filepath[i][j],
                        Icon = FILE_DOCUMETN,
                    };
                    aFileTreeNode.Children.Add(bFileTreeNode);
                }
                fileTreeNode.Add(aFileTreeNode);
            }
            // Icons are set and folders expanded only after the new list is attached.
            FileTree.ItemsSource = null;
            FileTree.ItemsSource = fileTreeNode;
            UpdateFileIcon();
            ExpandOpenNode();
        }
        /// <summary>
        /// Shows the placeholder first. Loaded can fire more than once, so the startup-argument
        /// flag is cleared before opening; a later Loaded then rebuilds the tree instead of
        /// reopening.
        /// </summary>
        private void UserControl_Load(object sender, RoutedEventArgs e)
        {
            SetDefault();
            if(App.IsArgsOpenFile == true)
            {
                App.IsArgsOpenFile = false;
                MainWindow mainWindow = (MainWindow)(System.Windows.Application.Current.MainWindow);

                mainWindow.OpenFileByClickDocument();
            }
            else
                InitialTreeNode(App.FileProject.FileDocumentPath, App.FileProject.FilePath);
        }
        /// <summary>
        /// The placeholder is named "default" and has no display name. The selection handler
        /// ignores it by that name.
        /// </summary>
        private void SetDefault()
        {
            List<FileTreeNode> fileTreeNode = new List<FileTreeNode>();
            FileTreeNode aFileTreeNode = new FileTreeNode()
            {
                Name = "default",
                Icon = FOLDER_ICON,
            };
            fileTreeNode.Add(aFileTreeNode);
            FileTree.ItemsSource = null;
            FileTree.ItemsSource = fileTreeNode;
        }
        /// <summary>
        /// Expands only the open folder and collapses the others.
        /// </summary>
        private void ExpandOpenNode()
        {
            for (int i = 0; i < FileTree.Items.Count; i++)
            {
                // ContainerFromIndex returns null for items whose containers are not generated
                // yet; those are skipped.
                TreeViewItem tviNode = (TreeViewItem)FileTree.ItemContainerGenerator.ContainerFromIndex(i);

                if (tviNode != null)
                {
                    if (tviNode.HasItems)
                    {
                        // FileOpenDocumentIndex is 1-based, and 0 means no open folder. A value of
                        // 2 expands the second folder.
                        if(i+1 == App.FileProject.FileOpenDocumentIndex)
                        {
                            tviNode.IsExpanded = true;
                        }
                        else
                        {
                            tviNode.IsExpanded = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// FileOpenIndex is also 1-based within its folder. With FileOpenDocumentIndex 2 and
        /// FileOpenIndex 3, the third file of the second folder gets the open icon. At 0 the icons
        /// stay as InitialTreeNode set them.
        /// </summary>
        private void UpdateFileIcon()
        {
            if (App.FileProject.FileOpenDocumentIndex == 0)
                return;

            int index = 0;
            foreach (FileTreeNode dFileTree in FileTree.ItemsSource)
            {
                if (index == App.FileProject.FileOpenDocumentIndex - 1)
                {
                    if(dFileTree != null)
                    {
                        for (int i = 0; i < dFileTree.Children.Count; i++)
                        {
                            if (i == App.FileProject.FileOpenIndex -1)
                            {
                                dFileTree.Children[i].Icon = FILE_OPENDOCUMENT;
                            }
                            else
                            {
                                dFileTree.Children[i].Icon = FILE_DOCUMETN;
                            }
                        }
                    }
                    
                }
                else
                {
                    for (int i = 0; i < dFileTree.Children.Count; i++)
                    {
                        dFileTree.Children[i].Icon = FILE_DOCUMETN;
                    }
                }
                index = index + 1;
            }
        }
        /// <summary>
        /// Nodes without children are treated as files. Opening is deferred until the selection
        /// change completes, and it is skipped when the node is already the open file.
        /// </summary>
        void TreeView_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            FileTreeNode fileTreeNode = e.NewValue as FileTreeNode;
            if (fileTreeNode != null)
            {
                if (fileTreeNode.Name == "default")
                    return;

                if (fileTreeNode.Children.Count == 0)
                {
                    if (string.Compare(App.FileProject.OpenFile, fileTreeNode.Name) != 0)
                    {
                        this.FileTree.Dispatcher.BeginInvoke(new SwitchFileHandler(this.SwitchItemPro), fileTreeNode.Name);
                    }
                }
            }
        }

        #region 按钮操作
        /// <summary>
        /// Reports the start, then reports completion only when OpenFile succeeds. On failure it
        /// returns false with the start message still shown.
        /// </summary>
        public bool SwitchItemPro(string strItemPro)
        {
            MainWindow mainWindow = (MainWindow)(System.Windows.Application.Current.MainWindow);

            mainWindow.UpdateStatusInfo("正在打开工程件", 0);

            if (mainWindow.OpenFile(strItemPro) == true)
            {
                mainWindow.UpdateStatusInfo("打开工程文件完毕", 0);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion


        /// <summary>
        /// A new menu is attached on every right-click. It is visible only on nodes with children,
        /// so files never show it. The event is left unhandled so it keeps routing.
        /// </summary>
        void TreeView_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TreeViewItem tvi = (TreeViewItem)VisualUpwardSeach<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
            if (tvi != null)
            {
                tvi.ContextMenu = GetItemRightContextMenu();
                tvi.Focus();
                e.Handled = false;
            }
            else
            {
                return;
            }

            if (tvi.HasItems == true)
            {
                tvi.ContextMenu.Visibility = Visibility.Visible;
            }
            else
            {
                tvi.ContextMenu.Visibility = Visibility.Hidden;
            }

        }
        /// <summary>
        /// Matches the exact type only, not subclasses. Returns null when no ancestor matches.
        /// </summary>
        private DependencyObject VisualUpwardSeach<T>(DependencyObject source)
        {
            while (source != null && source.GetType() != typeof(T))
                source = VisualTreeHelper.GetParent(source);

            return source;
        }
        /// <summary>
        /// 按钮右键菜单
        /// </summary>
        /// <returns></returns>
        private ContextMenu GetItemRightContextMenu()
        {
            ContextMenu cmenu = new ContextMenu();

            MenuItem okChoose = new MenuItem();
            okChoose.Header = "删除";
            okChoose.Click += new RoutedEventHandler(this.OK_Click);
            cmenu.Items.Add(okChoose);

            MenuItem cancelChoose = new MenuItem();
            cancelChoose.Header = "取消";
            cancelChoose.Click += new RoutedEventHandler(this.CanCel_Click);
            cmenu.Items.Add(cancelChoose);

            return cmenu;
        }
        #region//菜单右键操作
        /// <summary>
        /// OK按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OK_Click(object sender, RoutedEventArgs e)
        {


            // Recovers the target node from the menu's PlacementTarget, which MouseRightButtonDown
            // set to the clicked item.
            FileTreeNode fileTreeNode = (((e.OriginalSource as MenuItem).Parent as ContextMenu).PlacementTarget as TreeViewItem).Header as FileTreeNode;

            // Offers to save pending changes before any removal.
            if ((CAppFile.isFileChange == true) || (CAppFile.IsProjectMessageChange == true))
            {
                if (MessageBoxResult.Yes == System.Windows.MessageBox.Show("是否保存文件信息", "工程文件已修改是否保存", MessageBoxButton.YesNo, MessageBoxImage.Asterisk))
                {
                    MainWindow mainWindow = (MainWindow)(System.Windows.Application.Current.MainWindow);
                    mainWindow.saveFile();
                }
            }

            // The folder's display name must be present in FileDocumentPath. The found position is
            // made 1-based to compare with FileOpenDocumentIndex.
            int rootIndex = 0;
            for (; rootIndex < App.FileProject.FileDocumentPath.Count; rootIndex++)
            {
                if (fileTreeNode.DispayName == App.FileProject.FileDocumentPath[rootIndex])
                    break;
            }
            rootIndex += 1;

            // Removing an earlier folder shifts the open index down; open 3 with 1 removed becomes
            // 2. Removing the open folder closes the file, clears the data, resets both indexes to
            // 0 and asks the curve to redraw.
            if (rootIndex < App.FileProject.FileOpenDocumentIndex)
            {
                App.FileProject.FileOpenDocumentIndex -= 1;
            }
            else if (rootIndex == App.FileProject.FileOpenDocumentIndex)
            {
                App.FileProject.FileOpenDocumentIndex = 0;
                App.FileProject.FileOpenIndex = 0;

                App.AppFile.CloseFile();
                MainWindow mainWindow = (MainWindow)(System.Windows.Application.Current.MainWindow);
                App.GJLWaveDateManager.ClearValue();
                mainWindow.myMainView.curveStaff.UpdataWave = true;
            }

            // Both lists lose the same position to stay aligned.
            App.FileProject.FileDocumentPath.RemoveAt(rootIndex - 1);
            App.FileProject.FilePath.RemoveAt(rootIndex - 1);

            InitialTreeNode(App.FileProject.FileDocumentPath, App.FileProject.FilePath);
            
            return;

        }
        /// <summary>
        /// Cancel按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanCel_Click(object sender, RoutedEventArgs e)
        {
            
        }
        #endregion
    
    }
}
