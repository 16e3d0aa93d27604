/*
 * Static helpers around Atalasoft thumbnail views, for page views and folder views.
 * PopulatePageThumbnails checks a file with the decoder for its type and reads its page count. It
 * then adds one thumbnail per page, tagged with a FileFramePair of path and page index;
 * GetSelectedPages and SaveImageOrder read those tags back later. SaveImageOrder copies the source
 * pages in the current thumbnail order into a new TIFF or PDF document, writes it to a temporary
 * file and moves that over the original. The folder helpers turn the selection of a
 * FolderThumbnailView into paths or first-page pairs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;

using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.Imaging.WinControls;
using Simple.FileFunctions;
using Simple.FileEditor;


namespace Simple.ThumbnailEditor {
    public static class ThumbnailEdit {
        #region file thumbs page
        /// <summary>
        /// For TIFF, PDF, JPEG, GIF, BMP and PNG it returns the matching decoder's IsValidFormat
        /// result. Any other type gives true, and a check that throws gives false.
        /// </summary>
        private static bool IsValidFile(FileStream afs, FileTypes.DocFileTypes fType) {
            bool bReturn;

            try {
                switch (fType) {
                    case FileTypes.DocFileTypes.TIFF:
                        TiffDecoder t = new TiffDecoder();
                        bReturn = t.IsValidFormat(afs);
                        break;
                    case FileTypes.DocFileTypes.PDF:
                        PdfDecoder p = new PdfDecoder();
                        bReturn = p.IsValidFormat(afs);
                        break;
                    case FileTypes.DocFileTypes.JPEG:
                        JpegDecoder j = new JpegDecoder();
                        bReturn = j.IsValidFormat(afs);
                        break;
                    case FileTypes.DocFileTypes.GIF:
                        GifDecoder g = new GifDecoder();
                        bReturn = g.IsValidFormat(afs);
                        break;
                    case FileTypes.DocFileTypes.BMP:
                        BmpDecoder bmp = new BmpDecoder();
                        bReturn = bmp.IsValidFormat(afs);
                        break;
                    case FileTypes.DocFileTypes.PNG:
                        PngDecoder png = new PngDecoder();
                        bReturn = png.IsValidFormat(afs);
                        break;
                    default:
                        bReturn = true;
                        break;
                }
            } catch {
                bReturn = false;
            }
            return bReturn;
        }


        /// <summary>
        /// Returns the frame count reported by the TIFF or PDF decoder and 1 for every other type;
        /// a five-page TIFF gives 5 and a JPEG gives 1. The stream position is saved first and
        /// restored before returning, so the caller's position is kept.
        /// </summary>
        public static int GetPageCount(FileStream fs, FileTypes.DocFileTypes doctype) {
            int intReturn = 1;
            long lngPosition = fs.Position;
            ImageInfo ii = null;
            if (doctype == FileTypes.DocFileTypes.TIFF) {
                TiffDecoder t = new TiffDecoder();
                ii = t.GetImageInfo(fs);
            } else if (doctype == FileTypes.DocFileTypes.PDF) {
                PdfDecoder p = new PdfDecoder();
                ii = p.GetImageInfo(fs);
            }
            if (ii != null) {
                intReturn = ii.FrameCount;
            }
            fs.Position = lngPosition;
            return intReturn;
        }

        /// <summary>
        /// A PageCount above zero is used as given, while zero or less reads the count from the
        /// file. A file that fails IsValidFile adds no thumbnails.
        /// </summary>
        public static void PopulatePageThumbnails(ThumbnailView thumbView, string FilePath, int PageCount = 0) {
            using (FileStream afs = new FileStream(FilePath, FileMode.Open, FileAccess.Read)) {
                if (afs != null) {
                    FileTypes.DocFileTypes doctype = FileTypes.GetFileType(FilePath);
                    if (IsValidFile(afs, doctype)) {
                        // Rewinds to the start whatever position the validity check left behind,
                        // so the page count is read from the start.
                        afs.Seek(0, SeekOrigin.Begin);
                        if (PageCount <= 0) {
                            PageCount = GetPageCount(afs, doctype);
                        }

                        // Page i gets the caption "Page i+1", so index 0 shows "Page 1". The Tag
                        // is set on Items[i], so each tag lands on its own page's thumbnail when
                        // the view starts empty.
                        for (int i = 0; i < PageCount; i++) {
                            thumbView.Items.Add(FilePath, i, "Page " + (i + 1));
                            thumbView.Items[i].Tag = new FileFramePair(FilePath, i);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null on success and the caught exception otherwise, so callers test the result
        /// instead of catching. Pages are taken by the Frame in each thumbnail's Tag, in the view's
        /// current order, so a moved thumbnail moves its page and a removed one drops it.
        /// </summary>
        public static Exception SaveImageOrder(string fileName, ThumbnailView ataThumbPage) {
            Exception exReturn;
            try {
                FileTypes.DocFileTypes doctype = FileTypes.GetFileType(fileName);
                // The new document goes to a temporary file with the same extension and replaces
                // fileName only in the Files.Move at the end, after the source stream has been
                // closed.
                string strTempFile = Files.TempFileExt(FileTypes.GetFileExtension(fileName),"Example Apps");
                if (doctype == FileTypes.DocFileTypes.TIFF) {
                    // Opening the image document
                    // that need to be modified.
                    TiffDocument imageToModify = new TiffDocument(fileName);
                    //Need a new image document to place the new image sequence
                    TiffDocument modifiedImage = new TiffDocument();
                    try {
                        foreach (Thumbnail athumb in ataThumbPage.Items) {
                            FileFramePair fp = (FileFramePair)athumb.Tag;
                            modifiedImage.Pages.Add(imageToModify.Pages[fp.Frame]);
                        }
                        //Save the new Tiff image
                        using (FileStream fs = new FileStream(strTempFile, FileMode.Create)) {
                            modifiedImage.Save(fs);
                        }

                    } finally {
                        //Closing the source file to be safe and clean engine's allocated memory
                        imageToModify.Pages[0].Stream.Close();
                    }
                } else if (doctype == FileTypes.DocFileTypes.PDF || doctype == FileTypes.DocFileTypes.TEXT) {
                    // TEXT files take the PDF path as well, so they are opened as a PdfDocument.
                    Atalasoft.PdfDoc.PdfDocument pDoc = new Atalasoft.PdfDoc.PdfDocument(fileName);
                    Atalasoft.PdfDoc.PdfDocument npDoc = new Atalasoft.PdfDoc.PdfDocument();
                    try {
                        foreach (Thumbnail th in ataThumbPage.Items) {
                            FileFramePair fp = (FileFramePair)th.Tag;
                            npDoc.Pages.Add(pDoc.Pages[fp.Frame]);
                        }
                        npDoc.Save(strTempFile);
                    } finally {
                        //need to close the stream so we can overwrite the file
                        pDoc.Pages[0].Stream.Close();
                    }
                }
                Files.Move(strTempFile, fileName, true, true);
                exReturn = null;
            } catch (Exception ex) {
                exReturn = ex;
            }

            return exReturn;
        }
        #endregion

        #region filethumbs folder

        /// <summary>
        /// Returns one path per selected item, in selection order; if reading an item throws, the
        /// rest of the array stays null.
        /// </summary>
        public static string[] GetSelectedFiles(FolderThumbnailView ataThumbFolder) {
            string[] strArray = new string[ataThumbFolder.SelectedItems.Count];
            try {
                for (int i = 0; i < strArray.Length; i++)
                    strArray[i] = ataThumbFolder.SelectedItems[i].FilePath;
            } catch { }
            return strArray;
        }
        /// <summary>
        /// Pairs each selected file with frame 0, its first page; as in GetSelectedFiles, a failure
        /// leaves the remaining entries null.
        /// </summary>
        public static FileFramePair[] GetSelectedFileFrames(FolderThumbnailView ataThumbFolder) {
            FileFramePair[] ffpArray = new FileFramePair[ataThumbFolder.SelectedItems.Count];
            try {
                for (int i = 0; i < ffpArray.Length; i++)
                    ffpArray[i] = new FileFramePair(ataThumbFolder.SelectedItems[i].FilePath, 0);
            } catch { }
            return ffpArray;
        }

        #endregion
        #region page thumbs

        /// <summary>
        /// Reads back the FileFramePair tags set by PopulatePageThumbnails; there is no try here,
        /// so a tag of another type makes the cast throw.
        /// </summary>
        public static FileFramePair[] GetSelectedPages(ThumbnailView ataThumbPage) {
            FileFramePair[] ffpArray = new FileFramePair[ataThumbPage.SelectedItems.Count];

            for (int i = 0; i < ataThumbPage.SelectedItems.Count; i++)
                ffpArray[i] = (FileFramePair)ataThumbPage.SelectedItems[i].Tag;

            return ffpArray;
        }
        #endregion
        /// <summary>
        /// Adds one to a value whose decimal text ends in 99, so 299 becomes 300 and 599 becomes
        /// 600, while 300 comes back unchanged.
        /// </summary>
        public static int ConvertRes(int res) {
            if (res.ToString().EndsWith("99"))
                return res + 1;
            return res;
        }

    }
}
