using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Simple.ImageControls.FileModel;

namespace Simple.ImageControls
{
    /// <summary>
    /// A tree of folders with the drives at its root; a folder's subfolders are read when it is
    /// first expanded. Choosing a folder shows it (bd.DisplayFolder), and the tree follows a
    /// DisplayFolder set elsewhere by expanding down to it and selecting it.
    /// </summary>
    public partial class FolderBrowser : UserControl
    {
        /// <summary>
        /// The one child of a folder not yet read, so the folder shows it can be expanded.
        /// </summary>
        private const string NotRead = "...";
        private BrowserData bd;
        private bool _SkipAccessCheck;
        private bool _Following;

        public FolderBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Without SkipAccessCheck, folders whose subfolders cannot be read are left out.
        /// </summary>
        public void SetDataObject(BrowserData bd, bool SkipAccessCheck)
        {
            this.bd = bd;
            _SkipAccessCheck = SkipAccessCheck;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                treeFolders.Items.Add(NewItem(drive.RootDirectory.FullName, drive.Name));
            }
            bd.PropertyChanged += bd_PropertyChanged;
        }

        private TreeViewItem NewItem(string Folder, string Name)
        {
            TreeViewItem item = new TreeViewItem { Header = Name, Tag = Folder };
            item.Items.Add(NotRead);
            return item;
        }

        private void LoadSubFolders(TreeViewItem Item)
        {
            if (Item.Items.Count != 1 || !NotRead.Equals(Item.Items[0])) return;
            Item.Items.Clear();
            foreach (string folder in SubFolders((string)Item.Tag))
            {
                Item.Items.Add(NewItem(folder, Path.GetFileName(folder)));
            }
        }

        /// <summary>
        /// A folder that cannot be read, or a drive that is not ready, has no subfolders to show.
        /// </summary>
        private string[] SubFolders(string Folder)
        {
            try
            {
                return Directory.GetDirectories(Folder).Where(f => _SkipAccessCheck || CanRead(f)).ToArray();
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        private static bool CanRead(string Folder)
        {
            try
            {
                Directory.GetDirectories(Folder);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private void treeFolders_Expanded(object sender, RoutedEventArgs e)
        {
            LoadSubFolders((TreeViewItem)e.OriginalSource);
        }

        private void treeFolders_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = treeFolders.SelectedItem as TreeViewItem;
            if (!_Following && item != null)
            {
                bd.DisplayFolder = (string)item.Tag;
            }
        }

        private void bd_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DisplayFolder") ShowFolder(bd.DisplayFolder);
        }

        /// <summary>
        /// Expands the tree from the drive down to Folder and selects the deepest folder found on
        /// the way, without showing it again.
        /// </summary>
        private void ShowFolder(string Folder)
        {
            string target = WithSeparator(Folder);
            ItemsControl parent = treeFolders;
            TreeViewItem found = null;
            while (true)
            {
                TreeViewItem next = parent.Items.OfType<TreeViewItem>()
                    .FirstOrDefault(i => target.StartsWith(WithSeparator((string)i.Tag), StringComparison.OrdinalIgnoreCase));
                if (next == null) break;
                found = next;
                if (string.Equals(WithSeparator((string)next.Tag), target, StringComparison.OrdinalIgnoreCase)) break;
                LoadSubFolders(next);
                next.IsExpanded = true;
                parent = next;
            }
            if (found != null && !found.IsSelected)
            {
                _Following = true;
                found.IsSelected = true;
                found.BringIntoView();
                _Following = false;
            }
        }

        private static string WithSeparator(string Folder)
        {
            return (Folder ?? "").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }
    }
}
