using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using UglyToad.PdfPig.Content;

namespace Simple.FileEditor.Client
{
    /// <summary>
    /// A PdfDecoder that also draws each page's text: the page is decoded at Resolution (the image
    /// carries it as its Dpi) and every letter PdfPig finds is drawn at its place and size.
    /// </summary>
    public class AdvancedPdfDecoder : PdfDecoder
    {
        public override AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress)
        {
            long pos = Stream.Position;
            AtalaImage blank = base.Read(Stream, FrameIndex, Progress);
            MemoryStream ms = new MemoryStream();
            Stream.Position = 0;
            Stream.CopyTo(ms);
            Stream.Position = pos;
            double scale = Resolution / 72.0;
            Dictionary<int, Font> fonts = new Dictionary<int, Font>();
            using (UglyToad.PdfPig.PdfDocument doc = UglyToad.PdfPig.PdfDocument.Open(ms.ToArray()))
            using (Bitmap bmp = blank.ToBitmap())
            {
                Page page = doc.GetPage(FrameIndex + 1);
                using (Graphics g = Graphics.FromImage(bmp))
                    foreach (Letter l in page.Letters)
                    {
                        int size = (int)System.Math.Round(l.PointSize * scale);
                        if (size < 1 || string.IsNullOrWhiteSpace(l.Value))
                            continue;
                        if (!fonts.ContainsKey(size))
                            fonts[size] = new Font(FontFamily.GenericSerif, size, GraphicsUnit.Pixel);
                        g.DrawString(l.Value, fonts[size], Brushes.Black, (float)(l.StartBaseLine.X * scale), (float)((page.Height - l.StartBaseLine.Y) * scale - size));
                    }
                foreach (Font f in fonts.Values)
                    f.Dispose();
                using (Bitmap rgb = bmp.Clone(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    AtalaImage img = AtalaImage.FromBitmap(rgb);
                    img.Resolution = new Dpi(Resolution, Resolution);
                    blank.Dispose();
                    return img;
                }
            }
        }
    }
}
