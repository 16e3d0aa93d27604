/*
 * Builds the main ribbon window. The constructor hands one BrowserData object to the child
 * controls, binds application commands and shortcut keys to it, and sizes the window from saved
 * settings. The first Activated event then restores the docking layout, applies the remaining
 * saved settings and opens the folder or file named on the command line. Layouts are written and
 * read as XML through the AvalonDock serializer. BindPanes must run after each restore so that the
 * pane references in bd point at the newly deserialized anchorables. Closing writes the layout and
 * window bounds back only when the license check succeeded.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Xaml;
using System.Windows.Controls.Ribbon;
using Simple.ImageControls;
using Simple.ImageControls.FileModel;
using Simple.ImageControls.ViewModel;
using Simple.FileFunctions;
using Simple.ControlLibrary;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;

namespace Simple.View
{
    public partial class MainWindow : RibbonWindow
    {
        /// <summary>
        /// Taken from ViewModel after InitializeComponent; each child control and every command
        /// binding below receives this same object reference.
        /// </summary>
        private BrowserData bd;
        /// <summary>
        /// Per-user layout file under LocalApplicationData: written on close and by the Save Layout
        /// menu, and tried first when restoring.
        /// </summary>
        private string _WindowLayout;
        /// <summary>
        /// Machine-wide fallback layout under CommonApplicationData; it is rewritten from the
        /// current dock layout whenever it lacks one of the required pane ids.
        /// </summary>
        private string _WindowLayoutDefault;
        private DirectoryInfo _AppDataFolder;
        /// <summary>
        /// Application base directory, used to look for Logo.jpg and for the icon file named after
        /// AppName.
        /// </summary>
        private string _appPath;
        /// <summary>
        /// Set on the first activation so that layout restore and startup navigation run once, not
        /// on every later return of focus.
        /// </summary>
        bool _LayoutRestored;
        /// <summary>
        /// True only when the license check passed; the Closing handler skips all saving while it
        /// is false, including after a constructor failure.
        /// </summary>
        bool _Activated;

        public MainWindow()
        {
            _WindowLayout = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Simple_Software\SimpleView\WindowLayout.xml";
            _WindowLayoutDefault = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Simple Software\SimpleView\DefaultLayout.xml";
            _AppDataFolder = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));
            _appPath = System.AppDomain.CurrentDomain.BaseDirectory;
            
            // Everything below runs in one try block, so any exception is reported and the window
            // closes itself.
            try
            {
                SplashScreen splashScreen = null;
                // The built-in splash image is shown only when there is no Logo.jpg beside the
                // executable.
                if (!File.Exists(Path.Combine(_appPath, "Logo.jpg")))
                {
                    splashScreen = new SplashScreen("SimpleViewSplash.jpg");
                    splashScreen.Show(false);
                }
                InitializeComponent();
                // ViewModel exists only once InitializeComponent has created the XAML elements, so
                // this line must come after it.
                bd = ViewModel.bd;
                Menu.MenuVisibility = Visibility.Visible;
                Menu.LayoutVisibility = Visibility.Collapsed;
                Menu.OpenLayout += new System.EventHandler<RoutedEventArgs>(menuOpen_Click);
                Menu.SaveLayout += new System.EventHandler<RoutedEventArgs>(menuSave_Click);
                Menu.DefaultLayout += new System.EventHandler<RoutedEventArgs>(menuDefault_Click);
                Menu.ShowActivation += new System.EventHandler<RoutedEventArgs>(menuActivate_Click);
                // All controls get the same reference, so they all act on one shared object rather
                // than separate copies.
                Menu.SetDataObject(bd);
                ctlFile.SetDataObject(bd);
                ctlFolder.SetDataObject(bd, Properties.Settings.Default.SkipAccessCheck);
                ctlImage.SetDataObject(bd);
                ctlThumbFolder.SetDataObject(bd);
                ctlThumbPage.SetDataObject(bd);
                spProcess.SetDataObject(bd);
                bd.ExtensionFilter = Properties.Settings.Default.ShowFileTypes;
                bd.WebViewerFileTypes = Properties.Settings.Default.ShowInWebViewer;
                bd.HostSettings = Properties.Settings.Default;
                bd.HostSettingsTitle = bd.AppName + " Settings";
                bd.UndoEnabled = Properties.Settings.Default.EnableUndo;
                bd.PreLoadFolder = Properties.Settings.Default.PreLoadFolder;
                bd.PreLoadPage = Properties.Settings.Default.PreLoadPage;
                // These are the initial pane references from the XAML; BindPanes then replaces
                // each one that has a matching ContentId in the dock layout.
                bd.pageText = textPage;
                bd.pageTextBox = ctlText;
                bd.PaneImage = dcImage;
                bd.PaneText = textPagePane;
                bd.PaneWeb = webPagePane;
                bd.PanePage = dcPage;
                BindPanes();
                if (splashScreen != null)
                {
                    splashScreen.Close(System.TimeSpan.Zero);
                }
                // ShowRegister(false) decides the licensed state. On success the license flags are
                // copied into bd; otherwise features stay disabled and the title gets the Freeware
                // suffix.
                if (License.ShowRegister(false))
                {
                    _Activated = true;
                    bd.EnableAllFeatures = true;
                    bd.OCREnabled = License.OCREnabled;
                    bd.FineReaderLicensed = License.ProLicensed;
                    bd.TrialMode = License.TrialMode;
                }
                else
                {
                    _Activated = false;
                    bd.EnableAllFeatures = false;
                }
                Title = bd.AppName;
                if (!_Activated)
                {
                    Title += " - Freeware";
                }
                // The icon is optional and is looked up as AppName plus ".ico" in the application
                // folder.
                if (File.Exists(_appPath + @"\" + bd.AppName + ".ico"))
                {
                    Uri iconUri = new Uri(_appPath + @"\" + bd.AppName + ".ico");
                    this.Icon = BitmapFrame.Create(iconUri);
                }
                // Upgrade pulls user settings forward from the previous application version.
                // Clearing the flag and saving makes this happen only once.
                if (Properties.Settings.Default.UpgradeRequired)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpgradeRequired = false;
                    Properties.Settings.Default.Save();
                    
                }
                // A stored Height of 0 means no bounds were ever saved, so the window fills the
                // primary screen less a margin. On a 1920x1080 screen it is placed at (5,5), 1910
                // wide and 1040 high.
                if (Properties.Settings.Default.Height == 0)
                {
                    Top = 5; Left = 5;
                    Width = SystemParameters.PrimaryScreenWidth - 10;
                    Height = SystemParameters.PrimaryScreenHeight - 40;
                }
                else
                {
                    Top = Properties.Settings.Default.Top;
                    Left = Properties.Settings.Default.Left;
                    Height = Properties.Settings.Default.Height;
                    Width = Properties.Settings.Default.Width;
                }
                // Copy is registered at class level for Window and Thumbnails, so it is handled in
                // any such element. The other commands are added only to this window's
                // CommandBindings.
                CommandBinding copyCommand = new CommandBinding(ApplicationCommands.Copy, bd.CopyCommand, bd.CopyCommandEnabled);
                CommandManager.RegisterClassCommandBinding(typeof(Window), copyCommand);
                CommandManager.RegisterClassCommandBinding(typeof(Thumbnails), copyCommand);
                CommandBinding cutCommand = new CommandBinding(ApplicationCommands.Cut, bd.CutCommand, bd.CopyCommandEnabled);
                CommandBindings.Add(cutCommand);
                CommandBinding pasteCommand = new CommandBinding(ApplicationCommands.Paste, bd.PasteCommand, bd.PasteCommandEnabled);
                CommandBindings.Add(pasteCommand);
                CommandBinding printCommand = new CommandBinding(ApplicationCommands.Print, bd.PrintCommand, bd.ImageDisplayCommandEnabled);
                this.CommandBindings.Add(printCommand);
                CommandBinding saveCommand = new CommandBinding(ApplicationCommands.Save, bd.SaveCommand, bd.SaveCommandEnabled);
                CommandBindings.Add(saveCommand);
                CommandBinding openCommand = new CommandBinding(ApplicationCommands.Open, bd.OpenCommand, bd.ImageDisplayCommandEnabled);
                CommandBindings.Add(openCommand);
                CommandBinding deleteCommand = new CommandBinding(ApplicationCommands.Delete, bd.DeleteCommand, bd.DeleteCommandEnabled);
                CommandBindings.Add(deleteCommand);
                CommandBinding helpCommand = new CommandBinding(ApplicationCommands.Help, bd.HelpCommand, bd.CommandAlwaysEnabled);
                CommandBindings.Add(helpCommand);
                CommandBinding undoCommand = new CommandBinding(ApplicationCommands.Undo, bd.UndoCommand, bd.UndoCommandEnabled);
                CommandBindings.Add(undoCommand);
                CommandBinding redoCommand = new CommandBinding(ApplicationCommands.Redo, bd.RedoCommand, bd.RedoCommandEnabled);
                CommandBindings.Add(redoCommand);
                CommandBinding findCommand = new CommandBinding(ApplicationCommands.Find, bd.SearchCommand, bd.SearchCommandEnabled);
                CommandBindings.Add(findCommand);
                CommandBinding browseBack = new CommandBinding(NavigationCommands.BrowseBack, bd.BackCommand, bd.BackCommandEnabled);
                CommandBindings.Add(browseBack);
                CommandBinding browseForward = new CommandBinding(NavigationCommands.BrowseForward, bd.ForwardCommand, bd.ForwardCommandEnabled);
                CommandBindings.Add(browseForward);
                CommandBinding exitCommand = new CommandBinding(ApplicationCommands.Close, bd.Exit, bd.CommandAlwaysEnabled);
                CommandBindings.Add(exitCommand);
                CommandBinding selectAllCommand = new CommandBinding(ApplicationCommands.SelectAll, bd.SelectAllCommand, bd.CommandAlwaysEnabled);
                CommandBindings.Add(selectAllCommand);
                // Ctrl shortcuts for the image operations; Tab with no modifier is bound to
                // SwitchWindows.
                this.InputBindings.Add(new KeyBinding(bd.RotateRightCommand, new KeyGesture(Key.R, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.RotateLeftCommand, new KeyGesture(Key.L, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.DeskewCommand, new KeyGesture(Key.K, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.DespeckleCommand, new KeyGesture(Key.P, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.ScanNewCommand, new KeyGesture(Key.N, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.RescanCommand, new KeyGesture(Key.E, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.ZoomInCommand, new KeyGesture(Key.Add, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.ZoomOutCommand, new KeyGesture(Key.Subtract, ModifierKeys.Control)));
                this.InputBindings.Add(new KeyBinding(bd.SwitchWindows, new KeyGesture(Key.Tab)));
            } 
            catch(System.Exception ex)
            {
                // Because bd is assigned after InitializeComponent, a failure before that point
                // leaves bd null here, so the error is shown directly.
                if (bd == null) Dialogs.MsgBox(ex.Message, "", false);
                else bd.HandleErr(ex, true);
                // Clearing the flag makes the Closing handler skip saving the layout and settings
                // for this aborted window.
                _Activated = false;
                Close();
            }
        }
        /// <summary>
        /// Creates the target folder if needed and serializes the current dock layout to XMLFile.
        /// Any exception is ignored, so callers get no result either way.
        /// </summary>
        public void SaveLayout(string XMLFile)
        {
            try
            {
                Folders.CreateAnyFolder(Files.GetFileFolder(XMLFile));
                var serializer = new Xceed.Wpf.AvalonDock.Layout.Serialization.XmlLayoutSerializer(dockManager);
                using (var stream = new StreamWriter(XMLFile))
                    serializer.Serialize(stream);
            }
            catch { }
        }
        /// <summary>
        /// Searches the whole layout tree for the first anchorable whose ContentId matches. It
        /// returns null if none matches, for example after loading a layout that lacks that pane.
        /// </summary>
        private LayoutAnchorable FindPane(string contentId)
        {
            return dockManager.Layout.Descendents().OfType<LayoutAnchorable>().FirstOrDefault(a => a.ContentId == contentId);
        }
        /// <summary>
        /// Deserialization replaces the anchorable objects, so the references in bd must be
        /// refreshed. The XAML fields serve as fallbacks when a pane is not found.
        /// </summary>
        private void BindPanes()
        {
            bd.PaneImage = FindPane("ctlImage") ?? dcImage;
            bd.PaneText = FindPane("ctlText") ?? textPagePane;
            bd.PaneWeb = FindPane("textPage") ?? webPagePane;
            bd.PanePage = FindPane("ctlThumbPage") ?? dcPage;
        }
        /// <summary>
        /// A plain text search rather than an XML parse: the file counts as current only if it
        /// exists, can be read and has a ContentId attribute for each of the seven ids. A file
        /// without ContentId="textPage", for example, returns false.
        /// </summary>
        private bool IsCurrentLayout(string XMLFile)
        {
            try
            {
                if (!File.Exists(XMLFile)) return false;
                string xml = File.ReadAllText(XMLFile);
                string[] requiredIds = new string[] { "ctlFolder", "ctlFile", "ctlThumbFolder", "ctlThumbPage", "ctlImage", "ctlText", "textPage" };
                foreach (string id in requiredIds)
                {
                    if (!xml.Contains("ContentId=\"" + id + "\"")) return false;
                }
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// An empty name means the per-user file, falling back to the default file when the
        /// per-user file does not exist. A file that fails IsCurrentLayout gives way to the
        /// default. If the default also fails, the in-memory layout is saved as the new default and
        /// nothing is loaded.
        /// </summary>
        public void RestoreLayout(string XMLFile)
        { 
            try
            {
                if (string.IsNullOrEmpty(XMLFile))
                {
                    XMLFile = _WindowLayout;
                    if (!File.Exists(XMLFile))
                    {
                        XMLFile = _WindowLayoutDefault;
                    }
                }
                // If the chosen file does not exist, nothing is loaded and the layout from the
                // XAML stays in place.
                if (File.Exists(XMLFile))
                {
                    if (!IsCurrentLayout(XMLFile))
                    {
                        XMLFile = _WindowLayoutDefault;
                        if (!IsCurrentLayout(XMLFile)) { SaveLayout(_WindowLayoutDefault); return; }
                    }
                    var serializer = new Xceed.Wpf.AvalonDock.Layout.Serialization.XmlLayoutSerializer(dockManager);
                    using (var stream = new StreamReader(XMLFile))
                    {
                        serializer.Deserialize(stream);
                    }
                    // Must follow Deserialize, because the previous pane objects are no longer
                    // part of the layout.
                    BindPanes();
                }
            } catch { }
        }
        /// <summary>
        /// Activated fires each time the window regains focus, so the startup work is guarded by
        /// _LayoutRestored.
        /// </summary>
        private void RibbonWindow_Activated(object sender, System.EventArgs e)
        {
            Dialogs.HideBusyWindow();
            if (!_LayoutRestored)
            {
                string[] args = System.Environment.GetCommandLineArgs();
                // At this point the layout is still the one from the XAML, so a missing or
                // outdated default is replaced by that layout before the restore.
                if (!IsCurrentLayout(_WindowLayoutDefault)) SaveLayout(_WindowLayoutDefault);
                RestoreLayout("");
                _LayoutRestored = true;
                bd.ThumbSizeFolder = Properties.Settings.Default.ThumbSizeFolder;
                bd.ThumbSizePage = Properties.Settings.Default.ThumbSizePage;
                bd.Menu.MenuRibbon.IsMinimized = Properties.Settings.Default.RibbonMinimized;
                bd.Menu.SelectEditTab();
                bd.AutoBurnAnnotations = Properties.Settings.Default.AutoBurnAnnotations;
                bd.RenderResolution = Properties.Settings.Default.RenderResolution;
                bd.SaveResolution = Properties.Settings.Default.SaveResolution;
                textPage.Visibility = Visibility.Visible;
                textPagePane.IsVisible = true;
                if (Properties.Settings.Default.Maximized) this.WindowState = WindowState.Maximized;
                // args[0] is the executable, so args[1] is the first user argument. A full path
                // that is not a directory is reduced to its folder. An empty or missing result
                // falls back to InitialFolder.
                if(args.Length > 1)
                {
                    string folder = args[1];
                    if (!Directory.Exists(folder) && Files.IsFullPath(folder))
                    {
                        folder = Files.GetFileFolder(folder);
                    }
                    if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    {
                        folder = Properties.Settings.Default.InitialFolder;
                    }
                    if (Directory.Exists(folder))
                    {
                        // A full-path argument that names an existing file is displayed, and its
                        // folder is opened too when OpenFolder is set. A relative argument opens
                        // the resolved folder.
                        if (Files.IsFullPath(args[1]))
                        {
                            if (File.Exists(args[1]))
                            {
                                bd.DisplayFile = args[1];
                                if (Properties.Settings.Default.OpenFolder) bd.DisplayFolder = folder;
                            }
                        } 
                        else
                        {
                            bd.DisplayFolder = folder;
                        }
                    }
                }
                else
                {
                    bd.DisplayFolder = Properties.Settings.Default.InitialFolder;
                }
                // Refreshes the folder and page thumbnail lists only if they are still empty after
                // the navigation above, so a list that is already filled is not reloaded.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(
                () =>
                    {
                        if (bd.ataThumbFolder.Items.Count == 0)
                        {
                            bd.RefreshFolder();
                        }
                        if (bd.ataThumbPage.Items.Count == 0)
                        {
                            bd.RefreshFile();
                        }
                    }
                )
                );
            }
        }

        /// <summary>
        /// Saving happens only when the license check passed. While background processing runs, the
        /// user can cancel the close. Confirming clears ProcessingInBackground before the layout
        /// and bounds are stored.
        /// </summary>
        private void RibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_Activated)
            {
                if(bd.ProcessingInBackground && 
                    !Dialogs.MsgBoxYesNo("File processing is in progress and will be canceled--data could be lost! Continue?", "Processing in Progress"))
                {
                    e.Cancel = true;
                    return;
                }
                if(bd.ProcessingInBackground)
                {
                    bd.ProcessingInBackground = false;
                }
                SaveLayout(_WindowLayout);
                Properties.Settings.Default.InitialFolder = bd.DisplayFolder;
                // RestoreBounds gives the normal-state rectangle even while maximized, so the
                // stored size is the size to return to. The maximized state is stored separately.
                Properties.Settings.Default.Top = (int)RestoreBounds.Top;
                Properties.Settings.Default.Left = (int)RestoreBounds.Left;
                Properties.Settings.Default.Height = (int)RestoreBounds.Height;
                Properties.Settings.Default.Width = (int)RestoreBounds.Width;
                if(WindowState == WindowState.Maximized)
                {
                    Properties.Settings.Default.Maximized = true;
                }
                else
                {
                    Properties.Settings.Default.Maximized = false;
                }
                Properties.Settings.Default.InitialFolder = bd.DisplayFolder;
                Properties.Settings.Default.ThumbSizeFolder = bd.ThumbSizeFolder;
                Properties.Settings.Default.ThumbSizePage = bd.ThumbSizePage;
                Properties.Settings.Default.RibbonMinimized = bd.Menu.MenuRibbon.IsMinimized;
                Properties.Settings.Default.Save();
                // When SavePrompt returns true, this close is canceled and Close is called again
                // after 1000 ms through DelayedRun. That call runs this handler again, which saves
                // the settings once more.
                if (bd.SavePrompt())
                {
                    e.Cancel = true;
                    bd.DelayedRun(Close, 1000);
                }
                else
                {
                    // With nothing left to prompt for, Exit is invoked directly with null sender
                    // and arguments.
                    bd.Exit(null, null);
                }
            }
        }
        private void menuActivate_Click(object sender, RoutedEventArgs e)
        {
            License.ShowRegister(true);
        }

        private void menuDefault_Click(object sender, RoutedEventArgs e)
        {
            // Loads the machine-wide default layout, which goes through the same ContentId check
            // as any other restore.
            RestoreLayout(_WindowLayoutDefault);
        }

        private void menuOpen_Click(object sender, RoutedEventArgs e)
        {
            // An empty name restores the per-user layout, or the default layout when no per-user
            // file has been saved.
            RestoreLayout("");
        }

        private void menuSave_Click(object sender, RoutedEventArgs e)
        {
            SaveLayout(_WindowLayout);
        }
    }
}
