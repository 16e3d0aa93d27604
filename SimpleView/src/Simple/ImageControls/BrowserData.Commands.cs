using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Transform;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Pdf.TextExtract;
using Atalasoft.PdfDoc;
using Atalasoft.Twain;
using Simple.ControlLibrary;
using Simple.FileFunctions;
using Simple.ThumbnailEditor;
using Simple.View;

namespace Simple.ImageControls.FileModel
{
    /// <summary>
    /// The commands the window binds to its keys, the ribbon and the context menus, and the file
    /// and page work behind them. Page commands act on the selected pages, or the shown page, of
    /// the shown TIFF or PDF and write the file again.
    /// </summary>
    public partial class BrowserData
    {
        // _UndoCopy is _UndoFile as it was before its first change; _RedoCopy is the change an Undo took back.
        private string _UndoFile = "", _UndoCopy = "", _RedoCopy = "";
        private PdfDocumentSearch _Search;
        private string _SearchFile, _SearchText;
        private int _PaneIndex;

        public void CopyCommand(object sender, ExecutedRoutedEventArgs e) { Run(() => ToClipboard(false)); }

        public void CutCommand(object sender, ExecutedRoutedEventArgs e) { Run(() => ToClipboard(true)); }

        public void CopyCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = OpOnPages ? PageCommandEnabled() : ataThumbFolder.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Puts the selected files, or with OpOnPages the selected pages as one file named like the
        /// shown file, on the clipboard as a file drop. Move marks the files to be moved when pasted
        /// (Preferred DropEffect 2 = move, 5 = copy); cut pages leave the shown file at once.
        /// </summary>
        private void ToClipboard(bool Move)
        {
            string[] files = ThumbnailEdit.GetSelectedFiles(ataThumbFolder);
            if (OpOnPages)
            {
                files = new[] { Path.Combine(Files.GetFileFolder(Files.TempFileExt("tmp", AppName)), Path.GetFileName(DisplayFile)) };
                ExportSelectedPages(files[0], true, Move);
            }
            DataObject data = new DataObject(DataFormats.FileDrop, files);
            data.SetData("Preferred DropEffect", new MemoryStream(BitConverter.GetBytes(Move ? 2 : 5)));
            Clipboard.SetDataObject(data, true);
            StatusMessage = (OpOnPages ? "Pages" : files.Length + " file(s)") + (Move ? " cut" : " copied") + " to the clipboard";
        }

        /// <summary>
        /// With OpOnPages the clipboard's files go as pages into the shown file after the shown page;
        /// else they are copied, or moved after a Cut, into DisplayFolder.
        /// </summary>
        public void PasteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Run(() =>
            {
                string[] files = Clipboard.GetFileDropList().Cast<string>().ToArray();
                MemoryStream effect = Clipboard.GetData("Preferred DropEffect") as MemoryStream;
                bool move = effect != null && effect.ReadByte() == 2;
                if (OpOnPages && PageCommandEnabled())
                {
                    // One-based page number after the shown page; inserting the last file first keeps their order.
                    int before = ShownPosition() + 2;
                    BeginChange();
                    foreach (string file in Enumerable.Reverse(files))
                    {
                        Check(fc.InsertPages(file, DisplayFile, before));
                        if (move) File.Delete(file);
                    }
                    RefreshFile();
                }
                else
                {
                    DropFiles(files, move, "", DisplayFolder);
                }
                if (move) Clipboard.Clear();
            });
        }

        public void PasteCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Clipboard.ContainsFileDropList();
        }

        /// <summary>
        /// Prints the shown file's pages in the page thumbnails' order, each as large as fits the
        /// margins, on the printer chosen in the print dialog.
        /// </summary>
        public void PrintCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Run(() =>
            {
                int[] frames = ataThumbPage.Items.Select(t => t.Frame).ToArray();
                int next = 0;
                System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument { DocumentName = Path.GetFileName(DisplayFile) };
                doc.PrintPage += (s, pe) =>
                {
                    using (AtalaImage page = new AtalaImage(DisplayFile, frames[next]))
                    using (System.Drawing.Bitmap bmp = page.ToBitmap())
                    {
                        float scale = Math.Min(pe.MarginBounds.Width / (float)bmp.Width, pe.MarginBounds.Height / (float)bmp.Height);
                        pe.Graphics.DrawImage(bmp, pe.MarginBounds.X, pe.MarginBounds.Y, bmp.Width * scale, bmp.Height * scale);
                    }
                    pe.HasMorePages = ++next < frames.Length;
                };
                System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog { Document = doc, UseEXDialog = true };
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) doc.Print();
            });
        }

        public void ImageDisplayCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = File.Exists(DisplayFile);
        }

        /// <summary>
        /// Writes the page thumbnails' order as the shown file's page order (undoable).
        /// </summary>
        public void SaveCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Run(() =>
            {
                KeepUndo();
                SaveOrder();
                RefreshFile();
                StatusMessage = "Saved " + DisplayFile;
            });
        }

        public void SaveCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = FileChanged && PageCommandEnabled();
        }

        public void OpenCommand(object sender, ExecutedRoutedEventArgs e) { OpenImageInDefaultApp(DisplayFile); }

        /// <summary>
        /// With OpOnFiles, or files chosen last (no OpOnPages), deletes the selected files once the
        /// user agrees; else takes the selected pages out of the shown file (undoable).
        /// </summary>
        public void DeleteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Run(() =>
            {
                if (OpOnFiles || !OpOnPages)
                {
                    string[] files = ThumbnailEdit.GetSelectedFiles(ataThumbFolder);
                    if (Dialogs.MsgBoxYesNo("Delete " + files.Length + " file(s)?", "Delete Files"))
                    {
                        foreach (string file in files) File.Delete(file);
                        RefreshFolder();
                    }
                }
                else
                {
                    ChangePages(ataThumbPage.SelectedIndices.ToArray(), null);
                }
            });
        }

        public void DeleteCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = OpOnFiles || !OpOnPages ? ataThumbFolder.SelectedItems.Count > 0 : PageCommandEnabled() && ataThumbPage.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Opens the manual, SimpleView.pdf beside the program, in the default PDF viewer.
        /// </summary>
        public void HelpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenImageInDefaultApp(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppName + ".pdf"));
        }

        public void CommandAlwaysEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Puts back the copy kept before the shown file's first change (keeping the change for
        /// Redo) and drops the unsaved page order.
        /// </summary>
        public void UndoCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Run(() =>
            {
                if (_UndoFile == DisplayFile && _RedoCopy.Length == 0)
                {
                    _RedoCopy = Files.TempFileExt(FileTypes.GetFileExtension(DisplayFile), AppName);
                    File.Copy(DisplayFile, _RedoCopy);
                    File.Copy(_UndoCopy, DisplayFile, true);
                }
                RefreshFile();
            });
        }

        public void UndoCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = UndoEnabled && (FileChanged || (_UndoFile == DisplayFile && _RedoCopy.Length == 0));
        }

        public void RedoCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Run(() =>
            {
                File.Copy(_RedoCopy, DisplayFile, true);
                _RedoCopy = "";
                RefreshFile();
            });
        }

        public void RedoCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = UndoEnabled && _UndoFile == DisplayFile && _RedoCopy.Length > 0;
        }

        /// <summary>
        /// Finds the next FindText in the shown PDF, from the shown page on; a new file or text
        /// starts a new search. When nothing more is found the status says so and the next Find
        /// starts over.
        /// </summary>
        public void SearchCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Run(() =>
            {
                if (_Search == null || _SearchFile != DisplayFile || _SearchText != FindText)
                {
                    _Search = new PdfDocumentSearch(PageNumber);
                    _SearchFile = DisplayFile;
                    _SearchText = FindText;
                }
                using (AtalaFileStream stream = new AtalaFileStream(DisplayFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (_Search.FindNext(stream, FindText, false, false, ShowFound).Length == 0)
                    {
                        StatusMessage = "\"" + FindText + "\": nothing more found";
                        _Search = null;
                    }
                }
            });
        }

        /// <summary>
        /// Shows the page of a hit and selects the hit in the text pane.
        /// </summary>
        private void ShowFound(PdfTextPage Page, int PageNum, int CharIndex, int Length, AtalaFileStream Stream)
        {
            PageNumber = PageNum;
            PaneText.IsSelected = true;
            pageTextBox.Focus();
            pageTextBox.Select(CharIndex, Length);
            StatusMessage = "\"" + FindText + "\" found on page " + (PageNum + 1) + " (" + _Search.totalFindPages + " page(s) with hits so far)";
        }

        public void SearchCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !string.IsNullOrEmpty(FindText) && File.Exists(DisplayFile) && FileTypes.IsInType(DisplayFile, "pdf");
        }

        public void BackCommand(object sender, ExecutedRoutedEventArgs e) { ShowHistory(FolderHistoryIndex - 1); }

        public void BackCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = FolderHistoryIndex > 0;
        }

        public void ForwardCommand(object sender, ExecutedRoutedEventArgs e) { ShowHistory(FolderHistoryIndex + 1); }

        public void ForwardCommandEnabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = FolderHistoryIndex < FolderHistory.Count - 1;
        }

        /// <summary>
        /// Shows the visited folder at Index without adding it to the history again.
        /// </summary>
        private void ShowHistory(int Index)
        {
            FolderHistoryIndex = Index;
            NavigatingHistory = true;
            DisplayFolder = FolderHistory[Index];
            NavigatingHistory = false;
        }

        /// <summary>
        /// Stops background work and ends the program.
        /// </summary>
        public void Exit(object sender, ExecutedRoutedEventArgs e)
        {
            ProcessingInBackground = false;
            fc.CancelCurrentOp = true;
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Selects every thumbnail of the pane in use: pages with OpOnPages, else files.
        /// </summary>
        public void SelectAllCommand(object sender, ExecutedRoutedEventArgs e)
        {
            ThumbnailView view = OpOnPages ? ataThumbPage : ataThumbFolder;
            foreach (Thumbnail thumb in view.Items) thumb.Selected = true;
        }

        public ICommand RotateRightCommand => new RelayCommand(() => ProcessPages(new RotateCommand(90)), PageCommandEnabled);
        public ICommand RotateLeftCommand => new RelayCommand(() => ProcessPages(new RotateCommand(270)), PageCommandEnabled);
        public ICommand DeskewCommand => new RelayCommand(() => ProcessPages(new AutoDeskewCommand()), PageCommandEnabled);
        public ICommand DespeckleCommand => new RelayCommand(() => ProcessPages(new Atalasoft.Imaging.ImageProcessing.Document.DespeckleCommand()), PageCommandEnabled);
        public ICommand ScanNewCommand => new RelayCommand(() => ScanTWAIN(Dialogs.SaveDialog(DisplayFolder ?? "", "", "")));
        /// <summary>
        /// Replaces the shown page with a newly scanned page (undoable).
        /// </summary>
        public ICommand RescanCommand => new RelayCommand(() => Run(() => ChangePages(new[] { ShownPosition() }, page => new Acquisition().Acquire(SaveResolution))), PageCommandEnabled);
        public ICommand ZoomInCommand => new RelayCommand(() => Viewer.ZoomIn(), () => Viewer != null);
        public ICommand ZoomOutCommand => new RelayCommand(() => Viewer.ZoomOut(), () => Viewer != null);
        public ICommand SwitchWindows => new RelayCommand(NextPane);

        /// <summary>
        /// Moves the focus on, in turn, to the folder thumbnails, the page thumbnails and the image,
        /// text and web panes.
        /// </summary>
        private void NextPane()
        {
            _PaneIndex = (_PaneIndex + 1) % 5;
            if (_PaneIndex == 0) ataThumbFolder.Focus();
            else new[] { PanePage, PaneImage, PaneText, PaneWeb }[_PaneIndex - 1].IsActive = true;
        }

        /// <summary>
        /// Page commands need a shown TIFF or PDF.
        /// </summary>
        private bool PageCommandEnabled()
        {
            return File.Exists(DisplayFile) && FileTypes.IsMultiPage(DisplayFile);
        }

        private void ProcessPages(ImageCommand Command)
        {
            Run(() => ChangePages(SelectedPages(), page => Command.Apply(page)));
        }

        /// <summary>
        /// Positions among the page thumbnails of the selected pages, or of the shown page when none
        /// is selected.
        /// </summary>
        private int[] SelectedPages()
        {
            int[] pages = ataThumbPage.SelectedIndices.ToArray();
            return pages.Length > 0 ? pages : new[] { ShownPosition() };
        }

        private int ShownPosition()
        {
            return ataThumbPage.Items.ToList().FindIndex(t => t.Frame == PageNumber);
        }

        /// <summary>
        /// Before the shown file changes: keeps the undo copy and writes an unsaved page order, so
        /// page positions in the thumbnails are the file's pages.
        /// </summary>
        private void BeginChange()
        {
            KeepUndo();
            if (FileChanged) SaveOrder();
        }

        private void SaveOrder()
        {
            Exception ex = ThumbnailEdit.SaveImageOrder(DisplayFile, ataThumbPage);
            if (ex != null) throw ex;
        }

        /// <summary>
        /// With UndoEnabled, copies the shown file before its first change; any change ends Redo.
        /// </summary>
        private void KeepUndo()
        {
            if (UndoEnabled && _UndoFile != DisplayFile)
            {
                _UndoCopy = Files.TempFileExt(FileTypes.GetFileExtension(DisplayFile), AppName);
                File.Copy(DisplayFile, _UndoCopy);
                _UndoFile = DisplayFile;
            }
            _RedoCopy = "";
        }

        /// <summary>
        /// Writes the shown file again with each of Pages (positions among the page thumbnails)
        /// replaced by what Change makes of its image, or removed when Change is null (undoable).
        /// In a PDF the new image becomes a page of its own (PdfEncoder).
        /// </summary>
        private void ChangePages(int[] Pages, Func<AtalaImage, AtalaImage> Change)
        {
            BeginChange();
            string temp = Files.TempFileExt(FileTypes.GetFileExtension(DisplayFile), AppName);
            using (FileStream fs = new FileStream(DisplayFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (FileTypes.GetFileType(DisplayFile) == FileTypes.DocFileTypes.TIFF)
                {
                    TiffDocument doc = new TiffDocument(fs);
                    foreach (int page in Pages.OrderByDescending(p => p))
                    {
                        AtalaImage image = Change?.Invoke(doc.Pages[page].Image);
                        doc.Pages.RemoveAt(page);
                        if (image != null) doc.Pages.Insert(page, new TiffPage(image, TiffCompression.Default));
                    }
                    doc.Save(temp);
                }
                else
                {
                    // The one-page documents stay open until the file is saved, as their pages are read then.
                    List<PdfDocument> opened = new List<PdfDocument> { new PdfDocument(fs) };
                    foreach (int page in Pages.OrderByDescending(p => p))
                    {
                        opened[0].Pages.RemoveAt(page);
                        if (Change == null) continue;
                        MemoryStream pdf = new MemoryStream();
                        new PdfEncoder().Save(pdf, Change(new AtalaImage(DisplayFile, page)), null);
                        pdf.Position = 0;
                        opened.Add(new PdfDocument(pdf));
                        opened[0].Pages.Insert(page, opened.Last().Pages[0]);
                    }
                    opened[0].Save(temp);
                    opened.ForEach(d => d.Dispose());
                }
            }
            Files.Move(temp, DisplayFile, true, true);
            RefreshFile();
        }

        /// <summary>
        /// Appends each file to hoverFile when it is set (deleting it when moving), else copies or
        /// moves it into folder under a free name; then shows the folder again.
        /// </summary>
        public void DropFiles(string[] files, bool move, string hoverFile, string folder)
        {
            Run(() =>
            {
                foreach (string file in files)
                {
                    if (hoverFile.Length > 0)
                    {
                        Check(fc.AppendFiles(file, hoverFile));
                        if (move) File.Delete(file);
                    }
                    else
                    {
                        string dest = Files.UniqueFile(Path.Combine(folder, Path.GetFileName(file)), 4, "-", false);
                        if (move) File.Move(file, dest);
                        else File.Copy(file, dest);
                    }
                }
                RefreshFolder();
            });
        }

        /// <summary>
        /// Writes the selected pages (or the shown page) of the shown file into destFile, replacing
        /// it when overwrite or appending to it otherwise; removePages takes them out of the shown
        /// file (undoable).
        /// </summary>
        public void ExportSelectedPages(string destFile, bool overwrite, bool removePages)
        {
            int[] pages = SelectedPages();
            string temp = Files.TempFileExt(FileTypes.GetFileExtension(DisplayFile), AppName);
            // FileClient counts pages from one, frames count from zero.
            Check(fc.SavePagesAs(DisplayFile, temp, pages.Select(p => ataThumbPage.Items[p].Frame + 1).ToArray()));
            if (overwrite || !File.Exists(destFile)) Files.Move(temp, destFile, true, true);
            else Check(fc.AppendFiles(temp, destFile));
            if (removePages) ChangePages(pages, null);
        }

        public void OpenImageInDefaultApp(string file)
        {
            Run(() => Process.Start(file));
        }

        /// <summary>
        /// Starts another SimpleView on folder (on its folder when it is a file).
        /// </summary>
        public void OpenNewWindow(string folder)
        {
            string target = Directory.Exists(folder) ? folder : Files.GetFileFolder(folder);
            Run(() => Process.Start(System.Reflection.Assembly.GetEntryAssembly().Location, "\"" + (target.EndsWith("\\") ? target + "\\" : target) + "\""));
        }

        /// <summary>
        /// Scans one page (the scanner stand-in, at SaveResolution) into FileName, as TIFF or PDF by
        /// its extension and appended when the file exists, then shows that page. An empty
        /// FileName (a cancelled save dialog) does nothing.
        /// </summary>
        public void ScanTWAIN(string FileName)
        {
            if (FileName.Length == 0) return;
            Run(() =>
            {
                bool append = File.Exists(FileName);
                string target = append ? Files.TempFileExt(FileTypes.GetFileExtension(FileName), AppName) : FileName;
                ImageEncoder encoder = FileTypes.IsInType(FileName, "pdf") ? (ImageEncoder)new PdfEncoder() : new TiffEncoder(TiffCompression.Group4FaxEncoding);
                new Acquisition().Acquire(SaveResolution).Save(target, encoder, null);
                if (append) Check(fc.AppendFiles(target, FileName));
                RefreshFolder();
                if (FileName == DisplayFile) RefreshFile();
                else DisplayFile = FileName;
                PageNumber = ataThumbPage.Items.Count - 1;
            });
        }

        /// <summary>
        /// Asks whether to save the shown file's unsaved changes and saves on yes (on no they are
        /// given up). True while the close must wait for background work.
        /// </summary>
        public bool SavePrompt()
        {
            if (FileChanged && Dialogs.MsgBoxYesNo("Save the changes to " + Path.GetFileName(DisplayFile) + "?", AppName))
                SaveCommand(null, null);
            FileChanged = false;
            return ProcessingInBackground;
        }

        /// <summary>
        /// Runs action once, ms milliseconds from now, on the UI thread.
        /// </summary>
        public void DelayedRun(Action action, int ms)
        {
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(ms) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                action();
            };
            timer.Start();
        }

        /// <summary>
        /// Runs Action; an error goes to the status and a message box.
        /// </summary>
        private void Run(Action Action)
        {
            try
            {
                Action();
            }
            catch (Exception ex)
            {
                HandleErr(ex, true);
            }
        }

        public void Check(bool Done)
        {
            if (!Done) throw new IOException(fc.StatusMessage);
        }
    }
}
