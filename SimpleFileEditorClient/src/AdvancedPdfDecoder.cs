using Atalasoft.Imaging.Codec.Pdf;

namespace Simple.FileEditor.Client
{
    /// <summary>
    /// The PdfDecoder the window registers and FileClient renders with: pages are decoded at
    /// Resolution and carry it as their Dpi. Rendering is the imaging SDK's stand-in, so a page
    /// is white.
    /// </summary>
    public class AdvancedPdfDecoder : PdfDecoder
    {
    }
}
