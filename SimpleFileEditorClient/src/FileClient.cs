using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.PdfDoc;

using Simple.FileFunctions;

namespace Simple.FileEditor.Client
{
    /// <summary>
    /// The page work behind iFileClient, for TIFF and PDF and the single-page image types FileBase
    /// accepts. Each member runs FileBase's checks first and, like them, reports a failure through
    /// StatusMessage and LastException and returns false instead of throwing.
    /// Page numbers are one-based everywhere (PageNumber, InPageNumber, OutPageNumber,
    /// InsertBeforePage), as their names and PdfText.GetPdfText's pageNumber say: page 1 is the
    /// first page, and InsertBeforePage one past the last page appends. Frames (FileFramePair.Frame)
    /// stay zero-based.
    /// Every file is written to a temp file first and then moved over the destination, so a
    /// failure leaves the destination as it was.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Simple.FileEditor.Client.FileClient")]
    [Guid("82CD7249-DE14-439B-A1A1-86D7A47D417E")]
    public class FileClient : FileBase, iFileClient
    {
        private const string AppName = "SimpleFileEditor";

        public override void New()
        {
            StatusMessage = string.Empty;
            LastException = null;
            FileBeingProcessed = string.Empty;
            ProgressMax = 100;
            CurrentProgress = 0;
            CancelCurrentOp = false;
        }

        /// <summary>
        /// Pages of a TIFF or PDF, 1 for a single-page image; 0 (with the error stored) when the file
        /// is missing or not an image.
        /// </summary>
        public override int GetPageCount(string SourceFile)
        {
            try
            {
                if (!File.Exists(SourceFile))
                    throw new FileNotFoundException("File not found " + SourceFile, SourceFile);
                if (!FileTypes.IsInType(SourceFile, "jpg,jpe,gif,png,bmp,tif,ico,pdf"))
                    throw new Exception("Source file not a valid image " + SourceFile);
                return PageCount(SourceFile);
            }
            catch (Exception ex)
            {
                HandleErr(ex);
                return 0;
            }
        }

        public override bool AppendFiles(string SourceFile, string DestFile)
        {
            return base.AppendFiles(SourceFile, DestFile) && Try(() =>
            {
                List<FileFramePair> pages = File.Exists(DestFile) ? AllPages(DestFile) : new List<FileFramePair>();
                pages.AddRange(AllPages(SourceFile));
                WritePages(pages, DestFile);
            });
        }

        /// <summary>
        /// All sources' pages go into DestFile, one source at a time: Overwrite replaces DestFile,
        /// otherwise the pages are appended to it. A source is removed once its pages are written.
        /// </summary>
        public override bool ExportSelectedFiles(string[] SourceFiles, string DestFile, bool Overwrite, bool RemoveOriginals)
        {
            return base.ExportSelectedFiles(SourceFiles, DestFile, Overwrite, RemoveOriginals) && Export(SourceFiles, DestFile, Overwrite, RemoveOriginals);
        }

        public bool ExportFile(string SourceFile, string DestFile, bool Overwrite, bool RemoveOriginals)
        {
            return ExportSelectedFiles(Strings.StringArray(SourceFile), DestFile, Overwrite, RemoveOriginals);
        }

        /// <summary>
        /// DestFile becomes the sources' pages in order (it is replaced when it exists).
        /// </summary>
        public override bool MergeFile(string[] SourceFiles, string DestFile, bool RemoveSource = true)
        {
            return base.MergeFile(SourceFiles, DestFile, RemoveSource) && Export(SourceFiles, DestFile, true, RemoveSource);
        }

        /// <summary>
        /// Each source becomes a file of type FileType (an extension such as "pdf" or "tif") beside
        /// it, with the same name, compressed with the current settings.
        /// </summary>
        public override bool ConvertFiles(string[] SourceFiles, string FileType)
        {
            return base.ConvertFiles(SourceFiles, FileType) && Try(() =>
            {
                for (int i = 0; i < SourceFiles.Length; i++)
                {
                    StopIfCancelled();
                    FileBeingProcessed = SourceFiles[i];
                    WritePages(AllPages(SourceFiles[i]), Path.ChangeExtension(SourceFiles[i], FileType), true);
                    CurrentProgress = i + 1;
                }
            });
        }

        /// <summary>
        /// All pages of SourceFile written to DestFile, compressed with the current settings.
        /// </summary>
        public override bool ConvertTiffFile(string SourceFile, string DestFile)
        {
            return base.ConvertTiffFile(SourceFile, DestFile) && Try(() => WritePages(AllPages(SourceFile), DestFile, true));
        }

        /// <summary>
        /// Files of FileSize pages each, named DestFile's name + Separator + number from 1 padded to
        /// PageNumberLength digits + DestFile's extension; returns the names made (cancelling stops
        /// after the current file).
        /// </summary>
        public override string[] SplitFile(string SourceFile, string DestFile, string Separator = "_", int PageNumberLength = 4, int FileSize = 1)
        {
            string[] check = base.SplitFile(SourceFile, DestFile, Separator, PageNumberLength, FileSize);
            if (check[0] != null)
                return check;
            List<string> made = new List<string>();
            bool ok = Try(() =>
            {
                List<FileFramePair> pages = AllPages(SourceFile);
                string stem = Path.Combine(Files.GetFileFolder(Path.GetFullPath(DestFile)), Path.GetFileNameWithoutExtension(DestFile));
                ProgressMax = (pages.Count + FileSize - 1) / FileSize;
                for (int n = 0; n * FileSize < pages.Count && !CancelCurrentOp; n++)
                {
                    string name = stem + Separator + (n + 1).ToString().PadLeft(PageNumberLength, '0') + Path.GetExtension(DestFile);
                    WritePages(pages.GetRange(n * FileSize, Math.Min(FileSize, pages.Count - n * FileSize)), name);
                    made.Add(name);
                    CurrentProgress = n + 1;
                }
            });
            return ok ? made.ToArray() : Strings.StringArray(StatusMessage);
        }

        /// <summary>
        /// SourceFile's pages go before DestFile's page InsertBeforePage (one past the last page
        /// appends).
        /// </summary>
        public override bool InsertPages(string SourceFile, string DestFile, int InsertBeforePage)
        {
            return base.InsertPages(SourceFile, DestFile, InsertBeforePage) && Try(() =>
            {
                List<FileFramePair> pages = File.Exists(DestFile) ? AllPages(DestFile) : new List<FileFramePair>();
                pages.InsertRange(InsertBeforePage - 1, AllPages(SourceFile));
                WritePages(pages, DestFile);
            });
        }

        /// <summary>
        /// Page OutPageNumber of the PDF DestFile becomes page InPageNumber of SourceFile; a source
        /// that is no PDF is converted.
        /// </summary>
        public override bool ReplacePDFPage(string SourceFile, string DestFile, int InPageNumber, int OutPageNumber)
        {
            return base.ReplacePDFPage(SourceFile, DestFile, InPageNumber, OutPageNumber) && Try(() =>
            {
                if (!FileTypes.IsInType(DestFile, "pdf"))
                    throw new Exception("Not a PDF file " + DestFile);
                List<FileFramePair> pages = AllPages(DestFile);
                pages[OutPageNumber - 1] = AllPages(SourceFile)[InPageNumber - 1];
                WritePages(pages, DestFile);
            });
        }

        /// <summary>
        /// Page PageNumber of a TIFF as its own TIFF. NewDPIX above 0 sets the page's resolution
        /// (NewDPIY 0 means the same as X); ConvertPages compresses the page with the current
        /// settings instead of keeping its own compression.
        /// </summary>
        public override bool SaveTiffPage(string SourceFile, string DestFile, int PageNumber, int NewDPIX = 0, int NewDPIY = 0, bool ConvertPages = false)
        {
            Dpi dpi = NewDPIX > 0 ? new Dpi(NewDPIX, NewDPIY > 0 ? NewDPIY : NewDPIX) : null;
            return base.SaveTiffPage(SourceFile, DestFile, PageNumber, NewDPIX, NewDPIY, ConvertPages)
                && Try(() => WritePages(AllPages(SourceFile).GetRange(PageNumber - 1, 1), DestFile, ConvertPages, dpi));
        }

        public override bool SavePDFPage(string SourceFile, string DestFile, int PageNumber)
        {
            return base.SavePDFPage(SourceFile, DestFile, PageNumber) && Try(() => WritePages(AllPages(SourceFile).GetRange(PageNumber - 1, 1), DestFile));
        }

        /// <summary>
        /// One page saved as the type of DestFile's extension (an image type, tif or pdf).
        /// </summary>
        public override bool SaveImageAs(string SourceFile, string DestFile, int PageNumber)
        {
            return base.SaveImageAs(SourceFile, DestFile, PageNumber) && Try(() => WritePages(AllPages(SourceFile).GetRange(PageNumber - 1, 1), DestFile));
        }

        /// <summary>
        /// The pages PageNumbers of SourceFile, in that order, saved as DestFile.
        /// </summary>
        public override bool SavePagesAs(string SourceFile, string DestFile, int[] PageNumbers)
        {
            return base.SavePagesAs(SourceFile, DestFile, PageNumbers)
                && Try(() => WritePages(PageNumbers.Select(n => new FileFramePair(SourceFile, n - 1)).ToList(), DestFile));
        }

        // Runs Work and reports a failure the way FileBase does: stored, not thrown.
        private bool Try(Action Work)
        {
            try
            {
                Work();
                return true;
            }
            catch (Exception ex)
            {
                HandleErr(ex);
                return false;
            }
        }

        // A cancel ends the operation as a failure whose message is "Cancelled".
        private void StopIfCancelled()
        {
            if (CancelCurrentOp)
                throw new OperationCanceledException("Cancelled");
        }

        // The shared loop of ExportSelectedFiles and MergeFile, with progress and cancel per file.
        private bool Export(string[] SourceFiles, string DestFile, bool Overwrite, bool RemoveOriginals)
        {
            return Try(() =>
            {
                for (int i = 0; i < SourceFiles.Length; i++)
                {
                    StopIfCancelled();
                    FileBeingProcessed = SourceFiles[i];
                    List<FileFramePair> pages = (i > 0 || !Overwrite) && File.Exists(DestFile) ? AllPages(DestFile) : new List<FileFramePair>();
                    pages.AddRange(AllPages(SourceFiles[i]));
                    WritePages(pages, DestFile);
                    if (RemoveOriginals && Path.GetFullPath(SourceFiles[i]) != Path.GetFullPath(DestFile))
                        File.Delete(SourceFiles[i]);
                    CurrentProgress = i + 1;
                }
            });
        }

        private int PageCount(string FileName)
        {
            if (!FileTypes.IsMultiPage(FileName))
                return 1;
            using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                ImageDecoder decoder = FileTypes.GetFileType(FileName) == FileTypes.DocFileTypes.PDF ? (ImageDecoder)new PdfDecoder() : new TiffDecoder();
                return decoder.GetImageInfo(fs).FrameCount;
            }
        }

        private List<FileFramePair> AllPages(string FileName)
        {
            return Enumerable.Range(0, PageCount(FileName)).Select(i => new FileFramePair(FileName, i)).ToList();
        }

        // A page decoded; PDF pages at PDFResolution.
        private AtalaImage ReadPage(FileFramePair Page)
        {
            switch (FileTypes.GetFileType(Page.FileName))
            {
                case FileTypes.DocFileTypes.PDF:
                    using (FileStream fs = new FileStream(Page.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        return new AdvancedPdfDecoder { Resolution = PDFResolution }.Read(fs, Page.Frame, null);
                case FileTypes.DocFileTypes.ICO:
                    using (Icon icon = new Icon(Page.FileName))
                    using (Bitmap bmp = icon.ToBitmap())
                        return AtalaImage.FromBitmap(bmp);
                default:
                    return new AtalaImage(Page.FileName, Page.Frame);
            }
        }

        // BWCompression for 1bpp pages, ColorCompression for the rest.
        private TiffCompression CompressionFor(AtalaImage Image)
        {
            switch (Image.PixelFormat == PixelFormat.Pixel1bppIndexed ? BWCompression : ColorCompression)
            {
                case CompressionType.Group4: return TiffCompression.Group4FaxEncoding;
                case CompressionType.LZW: return TiffCompression.Lzw;
                case CompressionType.JPEG: return TiffCompression.JpegCompression;
                default: return TiffCompression.NoCompression;
            }
        }

        private ImageEncoder EncoderFor(string FileName)
        {
            switch (FileTypes.GetFileType(FileName))
            {
                case FileTypes.DocFileTypes.JPEG: return new JpegEncoder(JpegQuality);
                case FileTypes.DocFileTypes.PNG: return new PngEncoder();
                case FileTypes.DocFileTypes.GIF: return new GifEncoder();
                case FileTypes.DocFileTypes.BMP: return new BmpEncoder();
                default: throw new Exception("Cannot save images as " + FileName);
            }
        }

        /// <summary>
        /// Writes Pages into DestFile by its type, through a temp file moved over it. TIFF pages
        /// copied into a TIFF keep their compression unless Recompress; other pages get the current
        /// settings. PDF pages are copied into a PDF; images become PDF pages. NewDpi, when set, is
        /// the resolution of the pages written as images.
        /// </summary>
        private void WritePages(List<FileFramePair> Pages, string DestFile, bool Recompress = false, Dpi NewDpi = null)
        {
            string temp = Files.TempFileExt(FileTypes.GetFileExtension(DestFile), AppName);
            Dictionary<string, TiffDocument> tiffs = new Dictionary<string, TiffDocument>();
            Dictionary<string, PdfDocument> pdfs = new Dictionary<string, PdfDocument>();
            try
            {
                try
                {
                    switch (FileTypes.GetFileType(DestFile))
                    {
                        case FileTypes.DocFileTypes.TIFF:
                            TiffDocument tiff = new TiffDocument { JpegQuality = JpegQuality };
                            foreach (FileFramePair p in Pages)
                            {
                                TiffPage page = null;
                                if (FileTypes.GetFileType(p.FileName) == FileTypes.DocFileTypes.TIFF)
                                {
                                    if (!tiffs.ContainsKey(p.FileName))
                                        tiffs[p.FileName] = new TiffDocument(p.FileName);
                                    page = tiffs[p.FileName].Pages[p.Frame];
                                }
                                AtalaImage img = page == null ? ReadPage(p) : page.Image;
                                if (NewDpi != null)
                                    img.Resolution = NewDpi;
                                tiff.Pages.Add(page == null || Recompress ? new TiffPage(img, CompressionFor(img)) : page);
                            }
                            tiff.Save(temp);
                            break;
                        case FileTypes.DocFileTypes.PDF:
                            PdfDocument pdf = new PdfDocument();
                            foreach (FileFramePair p in Pages)
                            {
                                if (FileTypes.GetFileType(p.FileName) == FileTypes.DocFileTypes.PDF)
                                {
                                    if (!pdfs.ContainsKey(p.FileName))
                                        pdfs[p.FileName] = new PdfDocument(p.FileName);
                                    pdf.Pages.Add(pdfs[p.FileName].Pages[p.Frame]);
                                }
                                else
                                {
                                    MemoryStream ms = new MemoryStream();
                                    new PdfEncoder().Save(ms, ReadPage(p), null);
                                    pdf.Pages.Add(new PdfDocument(ms).Pages[0]);
                                }
                            }
                            pdf.Save(temp);
                            break;
                        default:
                            if (Pages.Count != 1)
                                throw new Exception("Cannot save " + Pages.Count + " pages in single page file " + DestFile);
                            AtalaImage single = ReadPage(Pages[0]);
                            if (NewDpi != null)
                                single.Resolution = NewDpi;
                            single.Save(temp, EncoderFor(DestFile), null);
                            break;
                    }
                }
                finally
                {
                    // Releases the sources, which may be DestFile itself, before the move.
                    foreach (TiffDocument t in tiffs.Values)
                        t.Pages[0].Stream.Close();
                    foreach (PdfDocument d in pdfs.Values)
                    {
                        d.Pages[0].Stream.Close();
                        d.Dispose();
                    }
                }
                Files.Move(temp, DestFile, true, true);
            }
            finally
            {
                if (File.Exists(temp))
                    File.Delete(temp);
            }
        }
    }
}
