using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Simple.FileFunctions;
using Simple.ImageControls.FileModel;

namespace Simple.ImageControls
{
    /// <summary>
    /// Shows page bd.PageNumber of bd.DisplayFile as an image, zoomed by ZoomIn and ZoomOut.
    /// </summary>
    public partial class ImageViewer : UserControl
    {
        private BrowserData bd;

        public ImageViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The viewer follows PageNumber, which BrowserData sets each time it shows a file.
        /// </summary>
        public void SetDataObject(BrowserData bd)
        {
            this.bd = bd;
            bd.Viewer = this;
            bd.PropertyChanged += bd_PropertyChanged;
        }

        private void bd_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PageNumber") Reload();
        }

        /// <summary>
        /// Decodes the shown page again, as after the page was edited. PDF pages are rendered at
        /// bd.RenderResolution; a file no decoder reads (text, web pages) shows no image.
        /// </summary>
        public void Reload()
        {
            PageImage.Source = null;
            if (!File.Exists(bd.DisplayFile)) return;
            try
            {
                using (FileStream fs = File.OpenRead(bd.DisplayFile))
                {
                    ImageDecoder decoder = FileTypes.GetFileType(bd.DisplayFile) == FileTypes.DocFileTypes.PDF
                        ? new PdfDecoder { Resolution = bd.RenderResolution }
                        : RegisteredDecoders.GetDecoder(fs);
                    if (decoder == null) return;
                    using (AtalaImage page = decoder.Read(fs, bd.PageNumber, null))
                    using (Bitmap bitmap = page.ToBitmap())
                    using (MemoryStream png = new MemoryStream())
                    {
                        bitmap.Save(png, ImageFormat.Png);
                        png.Position = 0;
                        PageImage.Source = BitmapFrame.Create(png, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    }
                }
            }
            catch (Exception ex)
            {
                bd.HandleErr(ex, false, "Cannot show page " + (bd.PageNumber + 1) + ": ");
            }
        }

        public void ZoomIn()
        {
            Zoom.ScaleX *= 1.25;
            Zoom.ScaleY = Zoom.ScaleX;
        }

        public void ZoomOut()
        {
            Zoom.ScaleX /= 1.25;
            Zoom.ScaleY = Zoom.ScaleX;
        }
    }
}
