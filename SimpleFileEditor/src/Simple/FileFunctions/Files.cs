using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Simple.FileFunctions
{
    public static class Files
    {
        public static string GetFileFolder(string FilePath)
        {
            return Path.GetDirectoryName(FilePath);
        }

        /// <summary>
        /// A full file path: one that starts at a drive or share root, as "C:\a.tif", "\\server\a.tif"
        /// or "/a.tif", and names no existing folder. A bare name or a folder is not one.
        /// </summary>
        public static bool IsFullPath(string FilePath)
        {
            return !string.IsNullOrEmpty(FilePath) && !Directory.Exists(FilePath)
                && (FilePath.StartsWith(@"\\") || FilePath.StartsWith("/") || (FilePath.Length > 2 && FilePath[1] == ':' && (FilePath[2] == '\\' || FilePath[2] == '/')));
        }

        /// <summary>
        /// A new, not yet existing file name with the given extension in the application's own
        /// temp folder.
        /// </summary>
        public static string TempFileExt(string Extension, string AppName)
        {
            string folder = Path.Combine(Path.GetTempPath(), AppName);
            Folders.CreateAnyFolder(folder);
            return Path.Combine(folder, Guid.NewGuid().ToString("N") + "." + Extension.TrimStart('.'));
        }

        /// <summary>
        /// The first free name of the form name + Separator + number (NumberLength digits) + ext,
        /// so "a.tif" gives "a-0001.tif". Unless AlwaysNumber, a free FileName is returned as it is.
        /// </summary>
        public static string UniqueFile(string FileName, int NumberLength, string Separator, bool AlwaysNumber)
        {
            if (!AlwaysNumber && !File.Exists(FileName))
                return FileName;
            string stem = Path.Combine(GetFileFolder(FileName) ?? string.Empty, Path.GetFileNameWithoutExtension(FileName));
            string ext = Path.GetExtension(FileName);
            string candidate;
            int number = 1;
            do
            {
                candidate = stem + Separator + number.ToString().PadLeft(NumberLength, '0') + ext;
                number++;
            } while (File.Exists(candidate));
            return candidate;
        }

        /// <summary>
        /// Moves Source to Dest, replacing Dest when Overwrite; CreateFolder makes Dest's folder first.
        /// A missing Source throws and leaves Dest as it was.
        /// </summary>
        public static void Move(string Source, string Dest, bool Overwrite, bool CreateFolder)
        {
            if (CreateFolder)
                Folders.CreateAnyFolder(GetFileFolder(Dest));
            if (Overwrite && File.Exists(Source) && File.Exists(Dest))
                File.Delete(Dest);
            File.Move(Source, Dest);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHELLEXECUTEINFO
        {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

        /// <summary>
        /// Opens the Windows shell's properties dialog of the file.
        /// </summary>
        public static void ShowFileProperties(string FileName)
        {
            SHELLEXECUTEINFO info = new SHELLEXECUTEINFO();
            info.cbSize = Marshal.SizeOf(info);
            info.lpVerb = "properties";
            info.lpFile = FileName;
            info.nShow = 5;
            info.fMask = 0x0000000C; //SEE_MASK_INVOKEIDLIST
            ShellExecuteEx(ref info);
        }
    }
}
