using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Simple.ControlLibrary
{
    /// <summary>
    /// The program's message boxes, save dialog and busy window.
    /// </summary>
    public static class Dialogs
    {
        private static Window _BusyWindow;

        /// <summary>
        /// Shows Text with an OK button; an empty Title gives the product name. IsInformation picks
        /// the information icon, false the error icon (App shows unhandled exceptions with false).
        /// </summary>
        public static void MsgBox(string Text, string Title, bool IsInformation)
        {
            MessageBox.Show(Text, Title.Length == 0 ? AppBranding.ProductKey : Title, MessageBoxButton.OK,
                IsInformation ? MessageBoxImage.Information : MessageBoxImage.Error);
        }

        /// <summary>
        /// Asks a yes/no question; true when the answer is Yes.
        /// </summary>
        public static bool MsgBoxYesNo(string Text, string Title)
        {
            return MessageBox.Show(Text, Title.Length == 0 ? AppBranding.ProductKey : Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Asks where to save; returns the chosen path, or "" when cancelled. An empty Filter offers
        /// TIFF and PDF files.
        /// </summary>
        public static string SaveDialog(string InitialFolder, string FileName, string Filter)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                InitialDirectory = InitialFolder,
                FileName = FileName,
                Filter = Filter.Length > 0 ? Filter : "Image files (*.tif;*.pdf)|*.tif;*.tiff;*.pdf|TIFF files (*.tif)|*.tif;*.tiff|PDF files (*.pdf)|*.pdf",
                // A scan into an existing file is appended to it, so no replace prompt.
                OverwritePrompt = false
            };
            return dialog.ShowDialog() == true ? dialog.FileName : "";
        }

        /// <summary>
        /// Shows a small topmost window with Text until HideBusyWindow; it is drawn before this
        /// returns, so it shows while the caller keeps the thread busy.
        /// </summary>
        public static void ShowBusyWindow(string Text)
        {
            HideBusyWindow();
            _BusyWindow = new Window
            {
                Title = "Please wait",
                Content = new TextBlock { Text = Text, Margin = new Thickness(20) },
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ResizeMode = ResizeMode.NoResize,
                Topmost = true,
                ShowInTaskbar = false,
                ShowActivated = false
            };
            _BusyWindow.Show();
            _BusyWindow.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }

        /// <summary>
        /// Closes the busy window, if one is showing.
        /// </summary>
        public static void HideBusyWindow()
        {
            if (_BusyWindow != null)
            {
                _BusyWindow.Close();
                _BusyWindow = null;
            }
        }
    }
}
