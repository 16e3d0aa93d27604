using Simple.ImageControls.FileModel;

namespace Simple.ImageControls.ViewModel
{
    /// <summary>
    /// Holds the one BrowserData the window, its panes and app.xaml's "CurrentFileList" share.
    /// </summary>
    public static class ViewModel
    {
        public static BrowserData bd = new BrowserData();
    }
}
