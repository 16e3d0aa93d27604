/*
 * Shows the shared BrowserData's status: SetDataObject makes it the DataContext, and StatusMessage
 * raises PropertyChanged on each change.
 */
using System.Windows.Controls;
using Simple.ImageControls.FileModel;

namespace Simple.ImageControls
{
    /// <summary>
    /// The status bar: bd.StatusMessage.
    /// </summary>
    public partial class StatusPanel : UserControl
    {
        public StatusPanel()
        {
            InitializeComponent();
        }

        public void SetDataObject(BrowserData bd)
        {
            DataContext = bd;
        }
    }
}
