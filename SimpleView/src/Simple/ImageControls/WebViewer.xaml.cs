using System;
using System.Windows.Controls;

namespace Simple.ImageControls
{
    /// <summary>
    /// The web pane: BrowserData shows in it the files whose type is in its WebViewerFileTypes.
    /// </summary>
    public partial class WebViewer : UserControl
    {
        public WebViewer()
        {
            InitializeComponent();
        }

        public void Show(string FileName)
        {
            Browser.Navigate(new Uri(FileName));
        }
    }
}
