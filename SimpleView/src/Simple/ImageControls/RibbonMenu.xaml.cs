using System;
using System.Windows;
using System.Windows.Controls;
using Simple.ImageControls.FileModel;

namespace Simple.ImageControls
{
    /// <summary>
    /// The window's ribbon: an application menu whose layout and licence items raise events for the
    /// window, and an Edit tab whose buttons run the window's commands and BrowserData's ICommands.
    /// </summary>
    public partial class RibbonMenu : UserControl
    {
        public event EventHandler<RoutedEventArgs> OpenLayout;
        public event EventHandler<RoutedEventArgs> SaveLayout;
        public event EventHandler<RoutedEventArgs> DefaultLayout;
        public event EventHandler<RoutedEventArgs> ShowActivation;

        public RibbonMenu()
        {
            InitializeComponent();
        }

        public Visibility MenuVisibility
        {
            get { return MenuRibbon.Visibility; }
            set { MenuRibbon.Visibility = value; }
        }

        /// <summary>
        /// Shows or hides the Open Layout and Save Layout items.
        /// </summary>
        public Visibility LayoutVisibility
        {
            get { return menuOpenLayout.Visibility; }
            set { menuOpenLayout.Visibility = value; menuSaveLayout.Visibility = value; }
        }

        /// <summary>
        /// The Edit tab's bindings and the Find box read bd; bd.Menu is this ribbon.
        /// </summary>
        public void SetDataObject(BrowserData bd)
        {
            DataContext = bd;
            bd.Menu = this;
        }

        public void SelectEditTab()
        {
            EditTab.IsSelected = true;
        }

        private void menuOpenLayout_Click(object sender, RoutedEventArgs e)
        {
            OpenLayout?.Invoke(this, e);
        }

        private void menuSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            SaveLayout?.Invoke(this, e);
        }

        private void menuDefaultLayout_Click(object sender, RoutedEventArgs e)
        {
            DefaultLayout?.Invoke(this, e);
        }

        private void menuActivate_Click(object sender, RoutedEventArgs e)
        {
            ShowActivation?.Invoke(this, e);
        }
    }
}
