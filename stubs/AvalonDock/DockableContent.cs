// Stand-in for the AvalonDock docking library (not served by any registry): the older AvalonDock
// DockableContent that FileList.xaml and Thumbnails.xaml derive from.
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>
    /// A pane's content with the title its tab shows.
    /// </summary>
    public class DockableContent : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(DockableContent), new PropertyMetadata(""));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
