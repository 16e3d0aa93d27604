/*
 * Code-behind for a dockable pane that lists the files of a shared BrowserData object and acts on
 * the selected entry. The list binds to bd.FolderFiles and rebinds whenever bd reports that
 * FolderFiles changed. Selection changes reach bd only while the mouse is over the pane. The
 * context-menu handlers and double-click build a path from the selected item: a full path is used
 * as is, and anything else is joined to bd.DisplayFolder. They then open the file, explore its
 * folder, show its properties or switch folders.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Application = System.Windows.Application;

using AvalonDock;
using Simple.FileFunctions;

namespace Simple.View {

    public partial class FileList : AvalonDock.DockableContent {
        /// <summary>
        /// Starts as the shared instance stored in application resources under "CurrentFileList";
        /// SetDataObject replaces it.
        /// </summary>
        Simple.ImageControls.FileModel.BrowserData bd = (Simple.ImageControls.FileModel.BrowserData)Application.Current.Resources["CurrentFileList"];
        /// <summary>
        /// True only between MouseEnter and MouseLeave of the pane; listFiles_SelectionChanged
        /// checks it.
        /// </summary>
        bool _Focused = false;

        public FileList() {
            InitializeComponent();
        }

        /// <summary>
        /// The list shows the files of bd.DisplayFolder as full paths, following them whenever the
        /// folder is shown or refreshed.
        /// </summary>
        public void SetDataObject(Simple.ImageControls.FileModel.BrowserData BrowserData) {
            bd = BrowserData;
            listFiles.ItemsSource = bd.FolderFiles;
            // A new FolderFiles collection would not reach the list through the earlier
            // ItemsSource assignment, so the handler assigns it again whenever bd raises
            // PropertyChanged for FolderFiles.
            bd.PropertyChanged += (sender, e) => {
                if (e.PropertyName == "FolderFiles") {
                    listFiles.ItemsSource = bd.FolderFiles;
                }
            };
        }

        private void listFiles_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Only selections made while the pointer is over the pane move the thumbnail focus, so
            // selection changes made while the pointer is elsewhere are not sent back to bd.
            if (_Focused == true) {
                bd.FocusFileThumb(listFiles.SelectedIndex);
            }
        }

        private void dockContentFiles_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            _Focused = true;
        }

        private void dockContentFiles_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            _Focused = false;
        }

        private void Open_Click(object sender, RoutedEventArgs e) {

            // A relative entry is joined to bd.DisplayFolder with a backslash, so folder C:\Pics
            // and item a.jpg give C:\Pics\a.jpg.
            if (Files.IsFullPath(this.listFiles.SelectedItem.ToString())) {
                bd.OpenImageInDefaultApp(this.listFiles.SelectedItem.ToString());
            } else {
                bd.OpenImageInDefaultApp(bd.DisplayFolder + "\\" + this.listFiles.SelectedItem.ToString());
            }
        }

        private void ExploreFolder_Click(object sender, RoutedEventArgs e) {
            if (Files.IsFullPath(this.listFiles.SelectedItem.ToString())) {
                // Process.Start with a folder path hands it to the shell, which opens that folder.
                System.Diagnostics.Process.Start(Files.GetFileFolder(this.listFiles.SelectedItem.ToString()));
            } else {
                System.Diagnostics.Process.Start(Files.GetFileFolder(bd.DisplayFolder + "\\" + this.listFiles.SelectedItem.ToString()));
            }
        }

        private void OpenFolder_Click(object sender, RoutedEventArgs e) {
            // Only a full path switches folders; for a relative entry the handler does nothing.
            if (Files.IsFullPath(this.listFiles.SelectedItem.ToString())) {
                bd.DisplayFolder = Files.GetFileFolder(this.listFiles.SelectedItem.ToString());
            }

        }

        private void FileProperties_Click(object sender, RoutedEventArgs e) {
            if (Files.IsFullPath(this.listFiles.SelectedItem.ToString())) {
                Files.ShowFileProperties(this.listFiles.SelectedItem.ToString());
            } else {
                Files.ShowFileProperties(bd.DisplayFolder + "\\" + this.listFiles.SelectedItem.ToString());
            }
        }

        private void OpenFolderNew_Click(object sender, RoutedEventArgs e) {
            // Passes the item text unchanged, without joining a relative entry to DisplayFolder.
            bd.OpenNewWindow(this.listFiles.SelectedItem.ToString());

        }

        private void listFiles_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Any exception is swallowed, such as the one Open_Click throws when no item is
            // selected.
            try {
                // The lowercased type text of the element that was hit shows where the click
                // landed; hits on scroll bar parts or rectangles are skipped so they do not open a
                // file.
                string strClicked = e.OriginalSource.ToString().ToLower();
                if (!strClicked.Contains("scroll")) {
                    if (!strClicked.Contains("rectangle")) {
                        Open_Click(sender, e);
                    }
                }
            } catch {
                //do nothing
            }

        }
    }

}
