using System.Windows;

namespace Simple.ControlLibrary
{
    /// <summary>
    /// Gives every window of the program the product's name and icon.
    /// </summary>
    public static class WindowBranding
    {
        /// <summary>
        /// From now on each window, when it loads, gets its title prefixed with the product name
        /// (unless it already starts with it) and, without an icon of its own, the main window's icon.
        /// </summary>
        public static void ApplyToAllWindows()
        {
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(Window_Loaded));
        }

        private static void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window window = (Window)sender;
            if (!window.Title.StartsWith(AppBranding.ProductKey))
            {
                window.Title = window.Title.Length == 0 ? AppBranding.ProductKey : AppBranding.ProductKey + " - " + window.Title;
            }
            Window main = Application.Current.MainWindow;
            if (window.Icon == null && main != null && main != window)
            {
                window.Icon = main.Icon;
            }
        }
    }
}
