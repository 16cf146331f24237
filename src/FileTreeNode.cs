/*
 * Holds a tree node's path, display name, children and icon. Only Icon raises PropertyChanged.
 * Children starts as an empty list, so it is not null unless it is reassigned.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZALLALIA
{
    /// <summary>
    /// 文件树节点: a folder with its test files as children, or a file. Name is the full path.
    /// </summary>
    public class FileTreeNode : INotifyPropertyChanged
    {
        private string icon;

        public FileTreeNode()
        {
            Children = new List<FileTreeNode>();
        }

        public string Name { get; set; }
        public string DispayName { get; set; }
        public List<FileTreeNode> Children { get; set; }

        public string Icon
        {
            get { return icon; }
            set
            {
                // The event is raised only on a real change, so setting the same icon again does
                // nothing.
                if (icon != value)
                {
                    icon = value;
                    OnPropertyChanged("Icon");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
