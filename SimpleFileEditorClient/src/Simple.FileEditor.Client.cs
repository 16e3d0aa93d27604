/*
 * Declares a COM-exposed contract for document editing calls that append, export, convert, split,
 * merge, insert and save pages, count pages and set output quality and resolution. Twelve of its
 * members return a bool, SplitFile returns a string array, GetPageCount returns an int, and the
 * other three return nothing.
 */
using System.Runtime.InteropServices;


using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.Imaging.ImageProcessing.Transform;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Utils;
using Atalasoft.Imaging.ImageProcessing;

using Simple.FileFunctions;

namespace Simple.FileEditor.Client
{
    /// <summary>
    /// Being IDispatch-only, the interface is reached by late binding and identified by this fixed
    /// GUID, so changing the GUID or member signatures breaks COM callers built against it.
    /// </summary>
    [ComVisibleAttribute(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [GuidAttribute("0A1E4555-0559-4936-9C42-BE9951874854")]
    public interface iFileClient
    {
        #region " Editor functions "
        void New();

        bool AppendFiles(string SourceFile, string DestFile);
        bool ExportSelectedFiles(string[] SourceFiles, string DestFile, bool Overwrite, bool RemoveOriginals);
        bool ExportFile(string SourceFile, string DestFile, bool Overwrite, bool RemoveOriginals);

        bool ConvertFiles(string[] SourceFiles, string FileType);
        bool ConvertTiffFile(string SourceFile, string DestFile);
        /// <summary>
        /// Callers that omit the trailing arguments get these defaults, so changing them alters the
        /// behaviour of existing calls.
        /// </summary>
        string[] SplitFile(string SourceFile, string DestFile, string Separator = "_", int PageNumberLength = 4, int FileSize = 1);
        bool MergeFile(string[] SourceFiles, string DestFile, bool RemoveSource = true);

        bool InsertPages(string SourceFile, string DestFile, int InsertBeforePage);
        bool ReplacePDFPage(string SourceFile, string DestFile, int InPageNumber, int OutPageNumber);
        bool SaveTiffPage(string SourceFile, string DestFile, int PageNumber, int NewDPIX = 0, int NewDPIY = 0, bool ConvertPages = false);
        bool SavePDFPage(string SourceFile, string DestFile, int PageNumber);
        bool SaveImageAs(string SourceFile, string DestFile, int PageNumber);
        int GetPageCount(string SourceFile);
        void SetJpegQuality(int NewValue, int BWCompType, int ColorCompType);
        void SetPDFResolution(int NewValue);

        bool IsNativePDFPage(string fileName, int PageNum);
        #endregion
    }
}
