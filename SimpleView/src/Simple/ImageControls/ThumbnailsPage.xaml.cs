using System;
using System.Windows.Controls;
using Atalasoft.Imaging.WinControls;
using Simple.ImageControls.FileModel;

namespace Simple.ImageControls
{
    /// <summary>
    /// The shown file's pages as thumbnails (bd.ataThumbPage). Choosing one shows that page;
    /// dragging thumbnails within the view reorders the pages (Save writes the new order), and
    /// dragging them out carries a ThumbnailDragDropOperation to the folder thumbnails.
    /// </summary>
    public partial class ThumbnailsPage : UserControl
    {
        private BrowserData bd;

        public ThumbnailsPage()
        {
            InitializeComponent();
        }

        public void SetDataObject(BrowserData bd)
        {
            this.bd = bd;
            bd.ataThumbPage = PageThumbnails;
            PageThumbnails.ThumbnailSize = new System.Drawing.Size(bd.ThumbSizePage, bd.ThumbSizePage);
        }

        /// <summary>
        /// The page shown is the chosen thumbnail's page of the file on disk, which stays the same
        /// after a reorder until it is saved.
        /// </summary>
        private void PageThumbnails_SelectedIndexChanged(object sender, EventArgs e)
        {
            Thumbnail thumb = PageThumbnails.FocusedItem;
            if (thumb != null && thumb.Selected)
            {
                bd.OpOnPages = true;
                bd.OpOnFiles = false;
                bd.PageNumber = thumb.Frame;
            }
        }

        /// <summary>
        /// The view has moved the thumbnails dropped on it from itself; the file now differs from
        /// its thumbnails' order.
        /// </summary>
        private void PageThumbnails_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            ThumbnailDragDropOperation op = e.Data.GetData(typeof(ThumbnailDragDropOperation)) as ThumbnailDragDropOperation;
            if (op != null && op.Source == PageThumbnails)
            {
                bd.FileChanged = true;
            }
        }
    }
}
