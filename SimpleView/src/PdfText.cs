/*
 * Reads all extracted text of one page of a PDF file from a one-based page number, returning an
 * empty string if the text cannot be read.
 */
using Atalasoft.Pdf;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Pdf.TextExtract;

namespace Simple.View
{
    public static class PdfText
    {
        public static string GetPdfText(string fileName, int pageNumber)
        {
            string pageText = string.Empty;

            try
            {
                using (PdfTextDocument doc = new PdfTextDocument(fileName))
                {
                    // Converts the caller's one-based page number to the zero-based index GetPage
                    // takes.
                    PdfTextPage currentPage = doc.GetPage(pageNumber - 1);
                    pageText= currentPage.GetText(0, currentPage.CharCount);
                }
            }
            catch
            {
                //Could not read text, just continue on
            }
            return pageText;
        }
    }
}
