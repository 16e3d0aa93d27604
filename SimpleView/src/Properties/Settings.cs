using System;
using System.Configuration;

namespace Simple.View.Properties
{
    /// <summary>
    /// The program's user settings (the SDK build runs no settings generator, so this class is kept by
    /// hand). Saved per user by Save(); Upgrade() pulls them forward from a previous version.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Folder browser lists folders without testing access to each.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SkipAccessCheck
        {
            get { return (bool)this["SkipAccessCheck"]; }
            set { this["SkipAccessCheck"] = value; }
        }

        /// <summary>
        /// File types the folder views list: extensions without dots, comma-separated.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("tif,pdf,jpg,jpe,gif,png,bmp,txt,htm,html,xml")]
        public string ShowFileTypes
        {
            get { return (string)this["ShowFileTypes"]; }
            set { this["ShowFileTypes"] = value; }
        }

        /// <summary>
        /// File types shown in the web pane.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("txt,htm,html,xml")]
        public string ShowInWebViewer
        {
            get { return (string)this["ShowInWebViewer"]; }
            set { this["ShowInWebViewer"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool EnableUndo
        {
            get { return (bool)this["EnableUndo"]; }
            set { this["EnableUndo"] = value; }
        }

        /// <summary>
        /// Load all folder thumbnails at once rather than as they scroll into view.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PreLoadFolder
        {
            get { return (bool)this["PreLoadFolder"]; }
            set { this["PreLoadFolder"] = value; }
        }

        /// <summary>
        /// Load all page thumbnails at once.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool PreLoadPage
        {
            get { return (bool)this["PreLoadPage"]; }
            set { this["PreLoadPage"] = value; }
        }

        /// <summary>
        /// True until the settings of a previous install have been pulled forward.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get { return (bool)this["UpgradeRequired"]; }
            set { this["UpgradeRequired"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Top
        {
            get { return (int)this["Top"]; }
            set { this["Top"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Left
        {
            get { return (int)this["Left"]; }
            set { this["Left"] = value; }
        }

        /// <summary>
        /// Window height; 0 means none saved yet, the window sizes itself to the screen.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Height
        {
            get { return (int)this["Height"]; }
            set { this["Height"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Width
        {
            get { return (int)this["Width"]; }
            set { this["Width"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Maximized
        {
            get { return (bool)this["Maximized"]; }
            set { this["Maximized"] = value; }
        }

        /// <summary>
        /// Folder thumbnail size in pixels.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("120")]
        public int ThumbSizeFolder
        {
            get { return (int)this["ThumbSizeFolder"]; }
            set { this["ThumbSizeFolder"] = value; }
        }

        /// <summary>
        /// Page thumbnail size in pixels.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public int ThumbSizePage
        {
            get { return (int)this["ThumbSizePage"]; }
            set { this["ThumbSizePage"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool RibbonMinimized
        {
            get { return (bool)this["RibbonMinimized"]; }
            set { this["RibbonMinimized"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoBurnAnnotations
        {
            get { return (bool)this["AutoBurnAnnotations"]; }
            set { this["AutoBurnAnnotations"] = value; }
        }

        /// <summary>
        /// Resolution (dpi) pages are rendered at.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("150")]
        public int RenderResolution
        {
            get { return (int)this["RenderResolution"]; }
            set { this["RenderResolution"] = value; }
        }

        /// <summary>
        /// Resolution (dpi) rendered pages are saved at.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("200")]
        public int SaveResolution
        {
            get { return (int)this["SaveResolution"]; }
            set { this["SaveResolution"] = value; }
        }

        /// <summary>
        /// The folder shown at start; empty means the user's documents folder.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string InitialFolder
        {
            get
            {
                string folder = (string)this["InitialFolder"];
                return folder.Length == 0 ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : folder;
            }
            set { this["InitialFolder"] = value; }
        }

        /// <summary>
        /// A file named on the command line also opens its folder.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool OpenFolder
        {
            get { return (bool)this["OpenFolder"]; }
            set { this["OpenFolder"] = value; }
        }

        /// <summary>
        /// Files that cannot be decoded get their shell icon as thumbnail.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool GetFileIcons
        {
            get { return (bool)this["GetFileIcons"]; }
            set { this["GetFileIcons"] = value; }
        }
    }
}
