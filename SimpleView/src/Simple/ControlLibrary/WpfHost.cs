using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Simple.ControlLibrary
{
    /// <summary>
    /// Settings for WPF controls shown over Windows Forms controls (the thumbnail views in a
    /// WindowsFormsHost).
    /// </summary>
    public static class WpfHost
    {
        /// <summary>
        /// Transparent (layered) popup windows draw black or not at all over a hosted Windows Forms
        /// window, so every drop-down, menu and context menu popup is made opaque: popups in control
        /// templates when they load, a context menu's own popup when it opens (it keeps that popup
        /// for later openings).
        /// </summary>
        public static void UseOpaqueDropDowns()
        {
            EventManager.RegisterClassHandler(typeof(Popup), FrameworkElement.LoadedEvent,
                new RoutedEventHandler((sender, e) => ((Popup)sender).AllowsTransparency = false));
            EventManager.RegisterClassHandler(typeof(ContextMenu), ContextMenu.OpenedEvent,
                new RoutedEventHandler((sender, e) =>
                {
                    if (((ContextMenu)sender).Parent is Popup popup) popup.AllowsTransparency = false;
                }));
        }
    }
}
