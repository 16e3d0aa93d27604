using System;
using System.IO;

namespace Simple.FileFunctions
{
    public static class Folders
    {
        /// <summary>
        /// Creates the folder and any missing parents; an existing folder is left as it is.
        /// </summary>
        public static void CreateAnyFolder(string Folder)
        {
            if (!string.IsNullOrEmpty(Folder))
                Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// The application's folder under the user's application data, created when missing.
        /// </summary>
        public static string GetWritableAppDataPath(string AppName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName);
            CreateAnyFolder(folder);
            return folder;
        }
    }
}
