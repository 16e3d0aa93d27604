using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Threading;
using System.Windows.Threading;
using System.Globalization;
using Simple.ControlLibrary;
using Simple.FileFunctions;
using static Simple.ControlLibrary.Dialogs;

namespace Simple.View
{
    public class App : Application
    {
        public static string[] mArgs = null;

        private bool _contentLoaded;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0)
            { 
                mArgs = e.Args;
            }
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            AppBranding.ProductKey = "SimpleView";
            WindowBranding.ApplyToAllWindows();
            WpfHost.UseOpaqueDropDowns();
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            for (Exception ex = e.Exception; ex != null; ex = ex.InnerException)
            {
                MsgBox(ex.Message, "", false);
            }
            e.Handled = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification ="Required by WPF")]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            this.DispatcherUnhandledException += Application_DispatcherUnhandledException;
            this.Startup += Application_Startup;
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);

            System.Uri resourceLocater = new System.Uri("/SimpleView;component/app.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [SuppressMessage("Microsoft.Usage", "CA2206:DeclareEntryPointMethodsCorrectly", Justification = "Required by WPF")]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            var app = new Simple.View.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
