namespace Simple.ControlLibrary
{
    /// <summary>
    /// The product's name, set once at start (App.Application_Startup); window titles, dialogs and
    /// BrowserData.AppName read it.
    /// </summary>
    public static class AppBranding
    {
        public static string ProductKey { get; set; } = "";
    }
}
