// Stand-in for the AvalonDock docking library (not served by any registry): the DockingManager
// control that shows the layout declared in MainWindow.xaml.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    /// <summary>
    /// Shows its Layout: a panel's children side by side or stacked with splitters between, each
    /// anchorable pane as a tab control of its visible anchorables.
    /// </summary>
    [ContentProperty("Layout")]
    public class DockingManager : ContentControl
    {
        private LayoutRoot _Layout;

        public LayoutRoot Layout
        {
            get { return _Layout; }
            set
            {
                _Layout = value;
                ShowLayout();
            }
        }

        /// <summary>
        /// Rebuilds the panes from the layout; called when it is set, loaded or an anchorable is
        /// shown or hidden.
        /// </summary>
        internal void ShowLayout()
        {
            foreach (LayoutContent content in Layout.Descendents().OfType<LayoutContent>())
            {
                // Old tabs let go of their content so the new tabs can take it.
                if (content.Tab != null) content.Tab.Content = null;
                content.Tab = null;
                content.Manager = this;
            }
            Content = Build(Layout.RootPanel);
        }

        private UIElement Build(ILayoutElement Element)
        {
            return Element is LayoutPanel panel ? BuildPanel(panel) : BuildPane((LayoutAnchorablePane)Element);
        }

        private UIElement BuildPanel(LayoutPanel Panel)
        {
            Grid grid = new Grid();
            bool horizontal = Panel.Orientation == Orientation.Horizontal;
            foreach (ILayoutElement child in Panel.Children)
            {
                UIElement element = Build(child);
                if (element == null) continue;
                if (grid.Children.Count > 0)
                {
                    GridSplitter splitter = new GridSplitter { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
                    if (horizontal) splitter.Width = 5; else splitter.Height = 5;
                    AddCell(grid, splitter, horizontal, GridLength.Auto);
                }
                AddCell(grid, element, horizontal, new GridLength(1, GridUnitType.Star));
            }
            return grid.Children.Count > 0 ? grid : null;
        }

        private static void AddCell(Grid Grid, UIElement Element, bool Horizontal, GridLength Size)
        {
            if (Horizontal)
            {
                Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = Size });
                Grid.SetColumn(Element, Grid.ColumnDefinitions.Count - 1);
            }
            else
            {
                Grid.RowDefinitions.Add(new RowDefinition { Height = Size });
                Grid.SetRow(Element, Grid.RowDefinitions.Count - 1);
            }
            Grid.Children.Add(Element);
        }

        private UIElement BuildPane(LayoutAnchorablePane Pane)
        {
            TabControl tabs = new TabControl { TabStripPlacement = Dock.Bottom };
            foreach (LayoutAnchorable anchorable in Pane.Children.Where(a => a.IsVisible))
            {
                anchorable.Tab = new TabItem { Header = anchorable.Title, Content = anchorable.Content };
                tabs.Items.Add(anchorable.Tab);
                if (anchorable.IsSelected) anchorable.Tab.IsSelected = true;
            }
            // Read back only after every tab exists, so building does not clear a later tab's IsSelected.
            void ReadSelection()
            {
                foreach (LayoutAnchorable anchorable in Pane.Children) anchorable.TabSelectionChanged();
            }
            ReadSelection();
            // Selection changes of lists inside the tabs bubble up here too; only the tabs' own count.
            tabs.SelectionChanged += (sender, e) => { if (e.OriginalSource == tabs) ReadSelection(); };
            return tabs.Items.Count > 0 ? tabs : null;
        }
    }
}
