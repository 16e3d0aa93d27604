using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Atalasoft.Imaging.WinControls;
using Simple.ControlLibrary;
using Simple.FileEditor.Client;
using Simple.FileFunctions;
using Simple.ThumbnailEditor;
using Simple.View;
using Xceed.Wpf.AvalonDock.Layout;

namespace Simple.ImageControls.FileModel
{
    /// <summary>
    /// The state the window and all its panes share: the shown folder and file, the page shown,
    /// the status, and the panes and thumbnail views they are shown in. Panes follow it through
    /// PropertyChanged.
    /// </summary>
    public partial class BrowserData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string Name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }

        public string AppName { get { return AppBranding.ProductKey; } }

        /// <summary>
        /// Page work (append, export, convert) goes through this client.
        /// </summary>
        public FileClient fc = new FileClient();
        public FolderThumbnailView ataThumbFolder;
        public ThumbnailView ataThumbPage;
        public RibbonMenu Menu;
        public WebViewer pageText;
        public SimpleTextBox pageTextBox;
        public ImageViewer Viewer;
        public LayoutAnchorable PaneImage, PaneText, PaneWeb, PanePage;

        private string _ExtensionFilter;
        /// <summary>
        /// The file types the folder thumbnails and the file list show, such as "tif,pdf,jpg".
        /// </summary>
        public string ExtensionFilter
        {
            get { return _ExtensionFilter; }
            set { _ExtensionFilter = value; ataThumbFolder.Filter = value; }
        }
        public string WebViewerFileTypes { get; set; }
        public object HostSettings { get; set; }
        public string HostSettingsTitle { get; set; }
        public bool UndoEnabled { get; set; }
        public bool PreLoadFolder { get; set; }
        public bool PreLoadPage { get; set; }
        public bool AutoBurnAnnotations { get; set; }
        public bool EnableAllFeatures { get; set; }
        public bool OCREnabled { get; set; }
        public bool FineReaderLicensed { get; set; }
        public bool TrialMode { get; set; }
        /// <summary>
        /// Dpi the image viewer renders PDF pages at.
        /// </summary>
        public int RenderResolution { get; set; } = 96;
        /// <summary>
        /// Dpi of scanned and converted pages.
        /// </summary>
        public int SaveResolution { get; set; } = 300;
        public bool OpOnPages { get; set; }
        public bool OpOnFiles { get; set; }
        /// <summary>
        /// While true, FileNumber and DisplayFile only store their value and show nothing.
        /// </summary>
        public bool DisableUpdate { get; set; }
        /// <summary>
        /// True once the shown file's pages were reordered or edited and not yet saved.
        /// </summary>
        public bool FileChanged { get; set; }

        /// <summary>
        /// Folders shown, oldest first, for Back and Forward; FolderHistoryIndex is the one shown now.
        /// </summary>
        public List<string> FolderHistory = new List<string>();
        public int FolderHistoryIndex = -1;
        /// <summary>
        /// Set by Back and Forward while they show a folder of FolderHistory, so it is not added again.
        /// </summary>
        public bool NavigatingHistory;

        private int _ThumbSizeFolder = 96;
        public int ThumbSizeFolder
        {
            get { return _ThumbSizeFolder; }
            set { _ThumbSizeFolder = value; ataThumbFolder.ThumbnailSize = new System.Drawing.Size(value, value); }
        }

        private int _ThumbSizePage = 96;
        public int ThumbSizePage
        {
            get { return _ThumbSizePage; }
            set { _ThumbSizePage = value; ataThumbPage.ThumbnailSize = new System.Drawing.Size(value, value); }
        }

        private string _StatusMessage = "";
        public string StatusMessage
        {
            get { return _StatusMessage; }
            set { _StatusMessage = value; OnPropertyChanged("StatusMessage"); }
        }

        private bool _ProcessingInBackground;
        public bool ProcessingInBackground
        {
            get { return _ProcessingInBackground; }
            set { _ProcessingInBackground = value; OnPropertyChanged("ProcessingInBackground"); }
        }

        private string _FindText = "";
        public string FindText
        {
            get { return _FindText; }
            set { _FindText = value; OnPropertyChanged("FindText"); }
        }

        /// <summary>
        /// The shown folder's files, in the folder thumbnails' order, for the file list.
        /// </summary>
        public string[] FolderFiles { get; private set; } = new string[0];

        private string _DisplayFolder;
        /// <summary>
        /// Shows the folder in the folder thumbnails and the file list, and remembers it for Back
        /// and Forward: a folder other than the current one drops the folders ahead of it.
        /// </summary>
        public string DisplayFolder
        {
            get { return _DisplayFolder; }
            set
            {
                _DisplayFolder = value;
                if (!NavigatingHistory && (FolderHistoryIndex < 0 || FolderHistory[FolderHistoryIndex] != value))
                {
                    FolderHistory.RemoveRange(FolderHistoryIndex + 1, FolderHistory.Count - FolderHistoryIndex - 1);
                    FolderHistory.Add(value);
                    FolderHistoryIndex = FolderHistory.Count - 1;
                }
                RefreshFolder();
                OnPropertyChanged("DisplayFolder");
            }
        }

        /// <summary>
        /// Re-reads the shown folder into the folder thumbnails and the file list.
        /// </summary>
        public void RefreshFolder()
        {
            ataThumbFolder.Path = DisplayFolder;
            FolderFiles = ataThumbFolder.Items.Select(t => t.FilePath).ToArray();
            OnPropertyChanged("FolderFiles");
        }

        private int _FileNumber;
        /// <summary>
        /// Index of the shown file among the folder thumbnails; setting it shows that file unless
        /// DisableUpdate is on.
        /// </summary>
        public int FileNumber
        {
            get { return _FileNumber; }
            set
            {
                _FileNumber = value;
                if (!DisableUpdate) FocusFileThumb(value);
                OnPropertyChanged("FileNumber");
            }
        }

        /// <summary>
        /// Selects and focuses the folder thumbnail at Index, alone, and shows its file.
        /// </summary>
        public void FocusFileThumb(int Index)
        {
            if (Index < 0 || Index >= ataThumbFolder.Items.Count) return;
            Thumbnail thumb = ataThumbFolder.Items[Index];
            thumb.Focused = true;
            for (int i = 0; i < ataThumbFolder.Items.Count; i++)
            {
                ataThumbFolder.Items[i].Selected = i == Index;
            }
            thumb.EnsureVisible();
            _FileNumber = Index;
            DisplayFile = thumb.FilePath;
        }

        private string _DisplayFile;
        /// <summary>
        /// Shows the file: its page thumbnails, page 0 in the image and text panes, the web pane
        /// for WebViewerFileTypes, and brings the pane that fits it forward. The same file again
        /// shows nothing new (RefreshFile re-reads it).
        /// </summary>
        public string DisplayFile
        {
            get { return _DisplayFile; }
            set
            {
                if (value == _DisplayFile) return;
                _DisplayFile = value;
                OnPropertyChanged("DisplayFile");
                if (DisableUpdate) return;
                _PageNumber = 0;
                // No page of the new file is chosen yet, so commands act on files until one is.
                OpOnPages = false;
                RefreshFile();
                bool web = FileTypes.IsInType(value, WebViewerFileTypes);
                if (web) pageText.Show(value);
                PanePage.IsVisible = true;
                if (web) PaneWeb.IsSelected = true;
                else if (pageTextBox.Text.Length > 0) PaneText.IsSelected = true;
                else PaneImage.IsSelected = true;
            }
        }

        /// <summary>
        /// Re-reads the shown file's pages into the page thumbnails, keeping PageNumber within them;
        /// the unsaved changes are gone with it.
        /// </summary>
        public void RefreshFile()
        {
            ataThumbPage.Items.Clear();
            if (File.Exists(DisplayFile)) ThumbnailEdit.PopulatePageThumbnails(ataThumbPage, DisplayFile);
            FileChanged = false;
            PageNumber = Math.Max(0, Math.Min(PageNumber, ataThumbPage.Items.Count - 1));
        }

        private int _PageNumber;
        /// <summary>
        /// The zero-based page shown: the image viewer follows it, and the text pane gets its text
        /// when the file is a PDF.
        /// </summary>
        public int PageNumber
        {
            get { return _PageNumber; }
            set
            {
                _PageNumber = value;
                pageTextBox.Text = FileTypes.GetFileType(DisplayFile) == FileTypes.DocFileTypes.PDF ? PdfText.GetPdfText(DisplayFile, value + 1) : "";
                OnPropertyChanged("PageNumber");
            }
        }

        /// <summary>
        /// Puts Text and the error's message in the status and, when Show, in a message box.
        /// </summary>
        public void HandleErr(Exception ex, bool Show, string Text = "")
        {
            StatusMessage = Text + ex.Message;
            if (Show) Dialogs.MsgBox(StatusMessage, AppName, false);
        }
    }
}
