/*
 * Holds serializable data describing quick access toolbar buttons: each button carries its images,
 * label, tooltip, key tip and command binding, and the collection is a plain list of them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;

namespace Simple.View
{
    [Serializable]
    public class QuickAccessToolbarButtonCollection : List<QuickAccessToolbarButton>
    {
        public QuickAccessToolbarButtonCollection()
        {
        }
    }

    [Serializable]
    public class QuickAccessToolbarButton
    {
        public ImageSource LargeImageSource { get; set; }
        public ImageSource SmallImageSource { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// Typed as object, so any value can serve as the toolbar identifier.
        /// </summary>
        public object QuickAccessToolBarId { get; set; }
        public object ToolTip { get; set; }
        public string ToolTipDescription { get; set; }
        public string KeyTip { get; set; }
        public Binding CommandBinding { get; set; }

        public QuickAccessToolbarButton()
        {
        }
    }
}
