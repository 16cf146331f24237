/*
 * Tells a binding whether a TreeViewItem is the last item of its parent ItemsControl by returning
 * a boolean; it converts one way only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit;

namespace ZALLALIA
{
    class TreeViewLineConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Requires a TreeViewItem inside an ItemsControl: any other type fails the cast, and
            // an item with no parent gives a null ic.
            TreeViewItem item = (TreeViewItem)value;
            ItemsControl ic = ItemsControl.ItemsControlFromItemContainer(item);
            // With 3 items, the item at index 2 returns true and the others return false.
            return ic.ItemContainerGenerator.IndexFromContainer(item) == ic.Items.Count - 1;

        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {


            // Binding back to the source is not supported and always throws.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

    }
}
