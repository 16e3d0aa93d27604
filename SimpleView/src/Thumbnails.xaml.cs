/*
 * A dockable panel that handles the events of a Windows Forms thumbnail control and forwards each
 * of them to the shared BrowserData object held in bd. A selection change pushes the focused file
 * and its index into bd. Dragging selected thumbnails out starts a file drop. A drop onto the
 * control stores either file paths or a thumbnail drag operation and opens a context menu, whose
 * Copy and Move items call ExecuteDragDrop. hoverFile, set during DragOver, decides whether that
 * later call appends to a multipage file under the cursor or copies into the displayed folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Runtime;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Transform;
using Atalasoft.Imaging.Codec.Pdf;
using AvalonDock;
using Simple.FileFunctions;
using Simple.ThumbnailEditor;

using Dialogs = Simple.ControlLibrary.Dialogs;

namespace Simple.View
{
    /// <summary>
    /// Interaction logic for Thumbnails.xaml
    /// </summary>
    public partial class Thumbnails : DockableContent
    {
        /// <summary>
        /// Paths from the last file drop, kept until the user picks Copy or Move from the context
        /// menu; null when the drop carried no FileDrop data.
        /// </summary>
        string[] fileList;
        /// <summary>
        /// Thumbnail drag payload from a drop; ExecuteDragDrop uses it only when fileList is null.
        /// </summary>
        private ThumbnailDragDropOperation thumbList;
        /// <summary>
        /// Taken from the application resources when the panel is created; SetDataObject can
        /// replace it later.
        /// </summary>
        Simple.ImageControls.FileModel.BrowserData bd = (Simple.ImageControls.FileModel.BrowserData)System.Windows.Application.Current.Resources["CurrentFileList"];
        /// <summary>
        /// True after a right-button press or once a drag has started; while true, MouseMove starts
        /// no drag.
        /// </summary>
        private bool _IsDrag;
        /// <summary>
        /// Press location that MouseMove measures the drag distance from.
        /// </summary>
        private System.Drawing.Point _StartPos;

        /// <summary>
        /// A multipage file under the cursor that a drop would append to; empty means the drop
        /// copies into bd.DisplayFolder.
        /// </summary>
        string hoverFile = string.Empty;

        public Thumbnails()
        {
            try
            {
                InitializeComponent();
                // Registers this control with the shared state, as SetDataObject also does.
                bd.ataThumbFolder = CurrentThumbnails;
                CurrentThumbnails.ErrorImage = new Bitmap(System.Windows.Application.GetResourceStream(
                new Uri("Images/DefaultFileIcon.png", UriKind.Relative)).Stream);
                Simple.FileEditor.Client.AdvancedPdfDecoder pdfDecoder = new Simple.FileEditor.Client.AdvancedPdfDecoder();
                // The decoder is added to the process-wide RegisteredDecoders list, so any later
                // decode can use it, including the probe in BeforeThumbnailLoad; each new panel
                // adds one more instance.
                pdfDecoder.Resolution = 300;
                RegisteredDecoders.Decoders.Add(pdfDecoder);
            }
            catch (Exception ex)
            {
                // Startup failures go to bd.HandleErr instead of leaving the panel half built.
                bd.HandleErr(ex, true, "");
            }
        }

        /// <summary>
        /// The folder thumbnails are the shared state's ataThumbFolder.
        /// </summary>
        public void SetDataObject(Simple.ImageControls.FileModel.BrowserData BrowserData)
        {
            bd = BrowserData;
            // Without this the new shared state would not reference the thumbnail control.
            bd.ataThumbFolder = CurrentThumbnails;
        }

        private void CurrentThumbnails_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Selection changes are ignored while bd reports background processing.
                if (!bd.ProcessingInBackground)
                {
                    if (CurrentThumbnails.FocusedItem != null && CurrentThumbnails.SelectedItems.Count > 0)
                    {
                        // FileNumber is updated only when the first selected item is the focused
                        // one, and DisableUpdate is true only for that one assignment.
                        if (CurrentThumbnails.SelectedItems[0] == CurrentThumbnails.FocusedItem)
                        {
                            bd.DisableUpdate = true;
                            bd.FileNumber = CurrentThumbnails.SelectedIndices[0];
                            bd.DisableUpdate = false;
                        }
                        bd.DisplayFile = CurrentThumbnails.FocusedItem.FilePath;
                    }
                    // With three items selected the status reads "3 files selected" and OpOnPages
                    // is cleared; otherwise only a message of that form is cleared, so other
                    // status text stays.
                    if (CurrentThumbnails.SelectedItems.Count > 1)
                    {
                        bd.OpOnPages = false;
                        bd.StatusMessage = CurrentThumbnails.SelectedItems.Count.ToString() + " files selected";
                    }
                    else if (bd.StatusMessage.Contains("files selected"))
                    {
                        bd.StatusMessage = "";
                    }
                }
            }
            catch { }
        }

        private void CurrentThumbnails_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this._StartPos = e.Location;
            // A right click opens the menu in its non-drop layout and sets _IsDrag, so the next
            // move does not start a drag.
            if (e.Button == MouseButtons.Right)
            {
                ShowFileCopyContext(false);
                this._IsDrag = true;
            }
            else
            {
                this._IsDrag = false;
            }
        }

        private void CurrentThumbnails_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !this._IsDrag)
            {
                // The threshold is three times the system minimum: with a minimum of 4 pixels, the
                // cursor must move more than 12 pixels on either axis. Points where X plus Y is
                // not positive, such as the origin, never start a drag.
                if (e.Location.X + e.Location.Y > 0 &&
                (System.Math.Abs(e.Location.X - this._StartPos.X) > System.Windows.SystemParameters.MinimumHorizontalDragDistance * 3 ||
                System.Math.Abs(e.Location.Y - this._StartPos.Y) > System.Windows.SystemParameters.MinimumVerticalDragDistance * 3))
                {
                    this.StartDrag(e);
                }
            }
        }

        private void StartDrag(System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (ThumbnailEdit.GetSelectedFiles(this.CurrentThumbnails).Count() > 0)
                {
                    this._IsDrag = true;
                    // The selected file paths are offered as a standard FileDrop, with Move as the
                    // only allowed effect.
                    System.Windows.DataObject data = new System.Windows.DataObject(System.Windows.DataFormats.FileDrop, ThumbnailEdit.GetSelectedFiles(this.CurrentThumbnails));
                    this.CurrentThumbnails.DoDragDrop(data, System.Windows.Forms.DragDropEffects.Move);
                }
            }
            catch { }
        }

        private void CurrentThumbnails_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // File lists, strings and thumbnail drag operations all show the Move cursor, and
                // anything else is refused.
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop)
                    || e.Data.GetDataPresent(typeof(string))
                    || e.Data.GetDataPresent(typeof(ThumbnailDragDropOperation)))
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.Move;
                }
                else
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
            }
            catch { }
        }

        private void CurrentThumbnails_DragLeave(object sender, EventArgs e)
        {
            hoverFile = "";
            // Clears the "Copy to" or "Append to" preview text that DragOver wrote.
            bd.StatusMessage = "";
        }

        private void CurrentThumbnails_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Drag coordinates arrive in screen space and must be made client-relative before
                // hit testing.
                System.Drawing.Point p = CurrentThumbnails.PointToClient(new System.Drawing.Point(e.X, e.Y));
                Thumbnail t = CurrentThumbnails.GetItemAt(p.X, p.Y);
                if (t != null)
                {
                    // Only a multipage file other than the one on display can be appended to;
                    // hovering over the file on display falls back to copying into the folder.
                    if (t.FilePath != bd.DisplayFile && FileTypes.IsMultiPage(FileTypes.GetFileType(t.FilePath)))
                    {
                        hoverFile = t.FilePath;
                    }
                    else
                    {
                        hoverFile = "";
                    }
                }
                else
                {
                    hoverFile = "";
                }

                // Shows what a drop would do before the user releases the button.
                if (hoverFile.Length == 0)
                {
                    bd.StatusMessage = "Copy to: " + bd.DisplayFolder;
                }
                else
                {
                    bd.StatusMessage = "Append to: " + hoverFile;
                }
            }
            catch { }
        }

        private void CurrentThumbnails_ThumbnailDoubleClicked(object sender, ThumbnailEventArgs e)
        {
            bd.OpenImageInDefaultApp(e.Thumbnail.FilePath);            
        }

        private void FileCopy_Click(object sender, RoutedEventArgs e)
        {
            // Both menu items pass Append as true, so ExportSelectedPages always gets false as its
            // second argument; only Move differs.
            ExecuteDragDrop(false, true);
        }

        private void FileMove_Click(object sender, RoutedEventArgs e)
        {
            ExecuteDragDrop(true, true);
        }

        /// <summary>
        /// Dropped files go directly to bd.DropFiles. For a thumbnail operation, the selected pages
        /// are exported to a temporary file with the extension of the displayed file, then either
        /// appended to hoverFile or moved beside the displayed file under a name from
        /// Files.UniqueFile.
        /// </summary>
        private void ExecuteDragDrop(bool Move, bool Append)
        {
            try
            {
                if (fileList != null)
                {
                    bd.DropFiles(fileList, Move, hoverFile, bd.DisplayFolder);
                }
                else if (thumbList != null)
                {
                    string tempFile = Files.TempFileExt(FileTypes.GetFileExtension(bd.DisplayFile), "Northwind Imaging");
                    if (hoverFile.Length > 0)
                    {
                        // DragOver's check is repeated here because the displayed file may have
                        // changed while the menu was open.
                        if (hoverFile != bd.DisplayFile && FileTypes.IsMultiPage(FileTypes.GetFileType(hoverFile)))
                        {
                            bd.ExportSelectedPages(tempFile, !Append, Move);
                            bd.Check(bd.fc.AppendFiles(tempFile, hoverFile));
                        }
                    }
                    else
                    {
                        bd.ExportSelectedPages(tempFile, !Append, Move);
                        File.Move(tempFile, Files.UniqueFile(bd.DisplayFile, 4, "-", false));
                    }
                    // Reloads the folder so the new or extended file shows up as a thumbnail.
                    bd.RefreshFolder();
                }
            }
            catch (Exception ex)
            {
                bd.HandleErr(ex, true);
            }
        }

        private void CurrentThumbnails_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(ThumbnailDragDropOperation)))
                {
                    // GetData returns null when no FileDrop is present, which leads to the
                    // thumbnail operation check.
                    fileList = ((string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop));
                    if (fileList == null)
                    {
                        thumbList = ((ThumbnailDragDropOperation)e.Data.GetData(typeof(ThumbnailDragDropOperation)));
                    }
                    if (fileList != null || thumbList != null)
                    {
                        // Nothing is done yet; the Copy or Move menu item performs the drop.
                        ShowFileCopyContext(true);
                    }
                }
            }
            catch { }
        }

        private void ShowFileCopyContext(bool DragDrop)
        {
            // FileCopy's visibility shows which layout the menu is in. When the requested layout
            // differs, every item's visibility is flipped. For example, a drop while FileCopy is
            // collapsed makes FileCopy visible and hides the items shown after a right click.
            if ((DragDrop && FileCopy.Visibility == System.Windows.Visibility.Collapsed) || (!DragDrop && FileCopy.Visibility == System.Windows.Visibility.Visible))
            {
                foreach (System.Windows.Controls.MenuItem m in FileCopyContext.Items)
                {
                    if (m.Visibility == System.Windows.Visibility.Collapsed)
                    {
                        m.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        m.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            // The menu opens whether or not the items were flipped.
            FileCopyContext.IsOpen = true;
        }

        private void FileOpen_Click(object sender, RoutedEventArgs e)
        {
            bd.OpenCommand(null, null);
        }

        private void ClipboardCopy_Click(object sender, RoutedEventArgs e)
        {
            bd.CopyCommand(null, null);
        }

        private void ClipboardCut_Click(object sender, RoutedEventArgs e)
        {
            bd.CutCommand(null, null);
        }

        private void ClipboardPaste_Click(object sender, RoutedEventArgs e)
        {
            bd.PasteCommand(null, null);
        }

        private void ClipboardDelete_Click(object sender, RoutedEventArgs e)
        {
            // Marks the operation as acting on files before the shared delete command runs.
            bd.OpOnFiles = true;
            bd.DeleteCommand(null, null);
        }

        private void FileNew_Click(object sender, RoutedEventArgs e)
        {
            // The path from the save dialog is passed to the TWAIN scan.
            bd.ScanTWAIN(Dialogs.SaveDialog(string.Empty, string.Empty, string.Empty));
        }

        private void FolderProperties_Click(object sender, RoutedEventArgs e)
        {
            Files.ShowFileProperties(bd.DisplayFile);
        }


        private void CurrentThumbnails_BeforeThumbnailLoad(object sender, ThumbnailLoadEventArgs e)
        {
            // With the setting off, every thumbnail is decoded normally.
            if (Simple.View.Properties.Settings.Default.GetFileIcons)
            {
                try
                {
                    // Probes the file: first a decoder is looked up for the stream, then a full
                    // image is loaded and disposed; any exception means the file gets an icon
                    // instead.
                    using (Stream imageStream = File.OpenRead(e.FileName))
                    {
                        RegisteredDecoders.GetDecoder(imageStream);
                    }
                    AtalaImage testImage = new AtalaImage(e.FileName);
                    testImage.Dispose();
                }
                catch (Exception)
                {
                    // Setting e.Image gives the control the file's associated shell icon in place
                    // of a decoded thumbnail; files that pass the probe leave e.Image untouched.
                    using (System.Drawing.Icon fileIcon = System.Drawing.Icon.ExtractAssociatedIcon(e.FileName))
                    using (System.Drawing.Bitmap iconBitmap = fileIcon.ToBitmap())
                        e.Image = AtalaImage.FromBitmap(iconBitmap);
                }
            }
        }
        
    }
}
