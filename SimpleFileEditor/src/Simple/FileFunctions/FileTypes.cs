/*
 * Classifies files by their name's extension alone, never their contents. GetFileExtension builds
 * one lowercase, dotless, normalized key, and GetFileType, IsInType and IsMultiPage all compare
 * against it.
 */
using System;
using System.IO;
using System.Linq;

namespace Simple.FileFunctions
{
    /// <summary>
    /// File types are told by extension alone; "tiff" counts as "tif" and "jpeg" as "jpg".
    /// </summary>
    public static class FileTypes
    {
        public enum DocFileTypes
        {
            Unknown,
            TIFF,
            PDF,
            JPEG,
            GIF,
            BMP,
            PNG,
            ICO,
            TEXT
        }

        public static string GetFileExtension(string FileName)
        {
            // A null name, or one without an extension, gives "", which maps to Unknown and makes
            // IsInType false; "Scan.TIFF" gives "tiff", then "tif".
            string ext = Path.GetExtension(FileName ?? string.Empty).TrimStart('.').ToLowerInvariant();
            return NormalizeExtension(ext);
        }

        private static string NormalizeExtension(string Ext)
        {
            if (Ext == "tiff")
                return "tif";
            if (Ext == "jpeg")
                return "jpg";
            return Ext;
        }

        public static DocFileTypes GetFileType(string FileName)
        {
            switch (GetFileExtension(FileName))
            {
                case "tif": return DocFileTypes.TIFF;
                case "pdf": return DocFileTypes.PDF;
                // "jpe" is matched only here, since NormalizeExtension leaves it as it is, so
                // IsInType accepts such files only when "jpe" is listed.
                case "jpg":
                case "jpe": return DocFileTypes.JPEG;
                case "gif": return DocFileTypes.GIF;
                case "bmp": return DocFileTypes.BMP;
                case "png": return DocFileTypes.PNG;
                case "ico": return DocFileTypes.ICO;
                case "txt": return DocFileTypes.TEXT;
                default: return DocFileTypes.Unknown;
            }
        }

        /// <summary>
        /// TypeList is a comma separated list of extensions without dots, such as "jpg,gif,tif".
        /// </summary>
        public static bool IsInType(string FileName, string TypeList)
        {
            string ext = GetFileExtension(FileName);
            if (ext.Length == 0 || string.IsNullOrEmpty(TypeList))
                return false;
            // List entries are trimmed, stripped of dots and normalized like the file's key, so "
            // .JPEG" matches "a.jpg"; empty entries never match.
            return TypeList.Split(',').Any(t => NormalizeExtension(t.Trim().TrimStart('.').ToLowerInvariant()) == ext);
        }

        public static bool IsMultiPage(string FileName)
        {
            return IsMultiPage(GetFileType(FileName));
        }

        public static bool IsMultiPage(DocFileTypes FileType)
        {
            // TIFF and PDF are the only types counted as multi-page.
            return FileType == DocFileTypes.TIFF || FileType == DocFileTypes.PDF;
        }
    }
}
