using System;
using System.Reflection;

namespace Simple.FileFunctions
{
    public static class ApplicationInfo
    {
        /// <summary>
        /// The version of the program that is running (the entry assembly, else this library).
        /// </summary>
        public static Version Version
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version; }
        }
    }
}
