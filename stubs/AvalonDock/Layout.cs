// Stand-in for the AvalonDock docking library (not served by any registry): the layout model
// (Xceed.Wpf.AvalonDock.Layout) that MainWindow.xaml declares and MainWindow.xaml.cs walks.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>
    /// A node of the layout tree.
    /// </summary>
    public interface ILayoutElement
    {
        IEnumerable<ILayoutElement> Children { get; }
    }

    public static class LayoutExtensions
    {
        /// <summary>
        /// Every element below Element, depth first.
        /// </summary>
        public static IEnumerable<ILayoutElement> Descendents(this ILayoutElement Element)
        {
            foreach (ILayoutElement child in Element.Children)
            {
                yield return child;
                foreach (ILayoutElement descendent in child.Descendents())
                {
                    yield return descendent;
                }
            }
        }
    }

    /// <summary>
    /// The top of the layout: one root panel.
    /// </summary>
    [ContentProperty("RootPanel")]
    public class LayoutRoot : ILayoutElement
    {
        public LayoutPanel RootPanel { get; set; }

        public IEnumerable<ILayoutElement> Children => new ILayoutElement[] { RootPanel };
    }

    /// <summary>
    /// Panels and panes side by side (Horizontal) or stacked (Vertical).
    /// </summary>
    [ContentProperty("Children")]
    public class LayoutPanel : ILayoutElement
    {
        public Orientation Orientation { get; set; }

        public List<ILayoutElement> Children { get; } = new List<ILayoutElement>();

        IEnumerable<ILayoutElement> ILayoutElement.Children => Children;
    }

    /// <summary>
    /// A pane showing its visible anchorables as tabs.
    /// </summary>
    [ContentProperty("Children")]
    public class LayoutAnchorablePane : ILayoutElement
    {
        public List<LayoutAnchorable> Children { get; } = new List<LayoutAnchorable>();

        IEnumerable<ILayoutElement> ILayoutElement.Children => Children;
    }

    /// <summary>
    /// One piece of content, known to saved layouts by its ContentId. Selecting or activating it
    /// brings its tab forward.
    /// </summary>
    [ContentProperty("Content")]
    public abstract class LayoutContent : ILayoutElement
    {
        private bool _IsSelected;
        private bool _IsActive;

        /// <summary>
        /// The tab that shows this content, set by the DockingManager; null while hidden.
        /// </summary>
        internal TabItem Tab;
        internal DockingManager Manager;

        public string ContentId { get; set; }
        public string Title { get; set; }
        public object Content { get; set; }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                if (value && Tab != null) Tab.IsSelected = true;
            }
        }

        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                _IsActive = value;
                if (value && Tab != null)
                {
                    Tab.IsSelected = true;
                    if (Content is UIElement element && !element.Focus())
                        element.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
            }
        }

        public IEnumerable<ILayoutElement> Children => Enumerable.Empty<ILayoutElement>();

        /// <summary>
        /// Records whether the tab is the one in front, after the user picks a tab.
        /// </summary>
        internal void TabSelectionChanged()
        {
            _IsSelected = Tab != null && Tab.IsSelected;
        }
    }

    /// <summary>
    /// Content that can be hidden and shown again; hiding it removes its tab.
    /// </summary>
    public class LayoutAnchorable : LayoutContent
    {
        private bool _IsVisible = true;

        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                if (_IsVisible == value) return;
                _IsVisible = value;
                Manager?.ShowLayout();
            }
        }
    }
}
