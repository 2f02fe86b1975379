/*
 * Starts the Silverlight application and finds the resource ZIP that ConfigManager loads. The ZIP
 * can come from a resource named by the "ResourceZIP" init parameter inside the application
 * package. When running out of browser with no network, it comes from a copy in isolated storage.
 * Otherwise it is loaded from a URI, which is remembered in isolated storage settings under
 * "ResourceURI" for later launches. Install state changes save or remove that local copy, and
 * unhandled exceptions are marked handled and re-thrown as a JavaScript error in the host page.
 */
namespace WordTransitionHelper
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using TransitionCommon;
    using System.IO.IsolatedStorage;
    using System.Windows.Resources;
    using System.Windows.Browser;
    using System.Net.NetworkInformation;

    public partial class App : Application
    {
        public const string oobFolder = "OfficeTransition";
        /// <summary>
        /// Name of the isolated-storage file holding the local copy of the resource ZIP: written on
        /// install, read when offline out of browser, deleted on uninstall or failed install.
        /// </summary>
        public const string oobFile = "ProjectResources.zip";

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();

            // Starts an update check; the completion handler below takes no action, so the result
            // is not used.
            Application.Current.CheckAndDownloadUpdateCompleted += new CheckAndDownloadUpdateCompletedEventHandler(Current_CheckAndDownloadUpdateCompleted);
            Application.Current.CheckAndDownloadUpdateAsync();

            // Install state changes keep the offline copy of the resource ZIP in step with whether
            // the app is installed.
            InstallStateChanged += new EventHandler(App_InstallStateChanged);
        }

        void App_InstallStateChanged(object sender, EventArgs e)
        {
            // Installed saves the copy; InstallFailed and NotInstalled delete it; any other state
            // leaves storage unchanged.
            switch (Application.Current.InstallState)
            {
                case InstallState.Installed:
                    addLocFile();
                    break;
                case InstallState.InstallFailed:
                case InstallState.NotInstalled:
                    removeLocFile();
                    break;
            }
        }

        private void addLocFile()
        {
            using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Copies ConfigManager.ResourceZIP.Stream from its current position in 10000-byte
                // blocks, stopping after the first read that returns fewer bytes than a full
                // block; a 25000-byte stream is read as 10000, 10000 and 5000 bytes.
                int blockSize = 10000;

                int byteRead = 0;

                byte[] desktopFile = new byte[blockSize];

                // FileMode.Create replaces any copy saved by an earlier install.
                using (IsolatedStorageFileStream outputFileStream = new IsolatedStorageFileStream(oobFile, FileMode.Create, iso))
                {
                    do
                    {
                        byteRead = ConfigManager.ResourceZIP.Stream.Read(desktopFile, 0, blockSize);
                        outputFileStream.Write(desktopFile, 0, byteRead);
                    }
                    while (byteRead == blockSize);
                    outputFileStream.Close();
                }
            }
        }
        private void addUri(string uri)
        {
            // Add throws if "ResourceURI" is already stored, which is why Application_Startup
            // checks Contains before adding.
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            settings.Add("ResourceURI", uri);
        }

        private Stream LoadFile()
        {
            using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The returned stream stays open and belongs to the caller; opening fails if no
                // copy was ever saved.
                IsolatedStorageFileStream inputFileStream = new IsolatedStorageFileStream(oobFile, FileMode.Open, FileAccess.Read, iso);
                return inputFileStream;
            }
        }

        private void removeLocFile()
        {
            using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                iso.DeleteFile(oobFile);
            }
        }

        private void Current_CheckAndDownloadUpdateCompleted(object sender, CheckAndDownloadUpdateCompletedEventArgs e)
        {
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {

            // isInit becomes true only when the ZIP named by the init parameter is found inside
            // the application package.
            bool isInit = false;
            if (e.InitParams.ContainsKey("ResourceZIP"))
            {
                // GetResourceStream returns null when the relative path is not in the package, so
                // startup falls through to the offline or URI branches.
                StreamResourceInfo info = Application.GetResourceStream(new Uri(e.InitParams["ResourceZIP"], UriKind.Relative));
                if (info != null)
                {
                    ConfigManager.ReadCompleted(info.Stream);
                    isInit = true;
                }
            }
            if (isInit == false)
            {
                // Out of browser with no network, the ZIP saved at install time is the only source
                // available.
                if (Application.Current.IsRunningOutOfBrowser && !NetworkInterface.GetIsNetworkAvailable())
                {
                    Stream file = LoadFile();
                    ConfigManager.ReadCompleted(file);
                }
                else
                {
                    if (e.InitParams.ContainsKey("ResourceZIP"))
                    {
                        // Stores the init parameter so a later launch without it can reload the
                        // ZIP from the same URI.
                        IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
                        if (settings.Contains("ResourceURI"))
                            settings["ResourceURI"] = e.InitParams["ResourceZIP"];
                        else
                            settings.Add("ResourceURI", e.InitParams["ResourceZIP"]);

                        string uri = settings["ResourceURI"].ToString();
                        ConfigManager.LoadZIPResource(uri);
                    }
                    else
                    {
                        IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
                        // With no init parameter this depends on a URI saved by an earlier launch;
                        // reading a key that was never stored throws.
                        string uri = settings["ResourceURI"].ToString();
                        ConfigManager.LoadZIPResource(uri);
                    }
                }
            }

            // The loading presenter becomes the root visual in every branch, whether or not the
            // ZIP has finished loading.
            this.RootVisual = new LoadingPresenter();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism.
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // The report is queued on the dispatcher so it runs after the current event
                // handling finishes.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal \n, so the message
                // fits inside the double-quoted JavaScript string built below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                // Any failure while building or evaluating the script is ignored by the empty
                // catch.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
