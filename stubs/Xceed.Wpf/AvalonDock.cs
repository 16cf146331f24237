// Stand-in for Xceed AvalonDock (not served here): only the members ZALLALIA's views use.
// DockingManager lays out its LayoutRoot: the anchorable pane at its DockWidth beside the
// document pane, whose documents are tabs.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.AvalonDock
{
    [ContentProperty("Layout")]
    public class DockingManager : Control
    {
        private UIElement _view;

        public LayoutRoot Layout { get; set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (Layout != null && Layout.RootPanel != null)
            {
                _view = BuildPanel(Layout.RootPanel);
                AddLogicalChild(_view);
                AddVisualChild(_view);
            }
        }

        protected override int VisualChildrenCount { get { return _view == null ? 0 : 1; } }

        protected override Visual GetVisualChild(int index) { return _view; }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_view == null)
                return new Size();
            _view.Measure(constraint);
            return _view.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (_view != null)
                _view.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        private static UIElement BuildPanel(LayoutPanel panel)
        {
            Grid grid = new Grid();
            bool horizontal = panel.Orientation == Orientation.Horizontal;
            foreach (object child in panel.Children)
            {
                GridLength size = new GridLength(1, GridUnitType.Star);
                UIElement element = null;
                LayoutAnchorablePane anchorablePane = child as LayoutAnchorablePane;
                LayoutDocumentPane documentPane = child as LayoutDocumentPane;
                if (anchorablePane != null)
                {
                    size = anchorablePane.DockWidth;
                    DockPanel dock = new DockPanel { LastChildFill = true };
                    foreach (LayoutAnchorable anchorable in anchorablePane.Children)
                    {
                        dock.Children.Add(new ContentControl { Content = anchorable.Content });
                    }
                    element = dock;
                }
                else if (documentPane != null)
                {
                    TabControl tabs = new TabControl();
                    int number = 1;
                    foreach (LayoutDocument document in documentPane.Children)
                    {
                        tabs.Items.Add(new TabItem { Header = number++, Content = document.Content });
                    }
                    element = tabs;
                }
                else if (child is LayoutPanel)
                {
                    element = BuildPanel((LayoutPanel)child);
                }
                if (element == null)
                {
                    continue;
                }
                if (horizontal)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                    Grid.SetColumn(element, grid.ColumnDefinitions.Count - 1);
                }
                else
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = size });
                    Grid.SetRow(element, grid.RowDefinitions.Count - 1);
                }
                grid.Children.Add(element);
            }
            return grid;
        }
    }
}

namespace Xceed.Wpf.AvalonDock.Layout
{
    [ContentProperty("RootPanel")]
    public class LayoutRoot
    {
        public LayoutPanel RootPanel { get; set; }
    }

    [ContentProperty("Children")]
    public class LayoutPanel
    {
        private readonly Collection<object> _children = new Collection<object>();
        public Orientation Orientation { get; set; }
        public Collection<object> Children { get { return _children; } }
    }

    [ContentProperty("Children")]
    public class LayoutAnchorablePane
    {
        private readonly Collection<LayoutAnchorable> _children = new Collection<LayoutAnchorable>();
        public LayoutAnchorablePane()
        {
            DockWidth = new GridLength(1, GridUnitType.Star);
        }
        public GridLength DockWidth { get; set; }
        public Collection<LayoutAnchorable> Children { get { return _children; } }
    }

    [ContentProperty("Content")]
    public class LayoutAnchorable
    {
        public object Content { get; set; }
        public event EventHandler<CancelEventArgs> Closing;
        public event EventHandler<CancelEventArgs> Hiding;
    }

    [ContentProperty("Children")]
    public class LayoutDocumentPane
    {
        private readonly ObservableCollection<LayoutDocument> _children = new ObservableCollection<LayoutDocument>();
        public LayoutDocumentPane()
        {
            _children.CollectionChanged += (sender, e) =>
            {
                if (ChildrenCollectionChanged != null)
                {
                    ChildrenCollectionChanged(this, EventArgs.Empty);
                }
            };
        }
        public ObservableCollection<LayoutDocument> Children { get { return _children; } }
        public event EventHandler ChildrenCollectionChanged;
    }

    [ContentProperty("Content")]
    public class LayoutDocument
    {
        public object Content { get; set; }
    }
}
