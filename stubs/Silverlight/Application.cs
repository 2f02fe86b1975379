// Stand-in for the Silverlight 4 runtime: the application, its host and XAP, the browser page and isolated settings.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Windows.Interop;
    using System.Windows.Resources;

    public enum InstallState { NotInstalled, Installing, Installed, InstallFailed }

    public delegate void CheckAndDownloadUpdateCompletedEventHandler(object sender, CheckAndDownloadUpdateCompletedEventArgs e);

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    /// <summary>No update is ever found.</summary>
    public class CheckAndDownloadUpdateCompletedEventArgs : EventArgs
    {
    }

    public class Deployment : DependencyObject
    {
        public static Deployment Current { get; } = new Deployment();
    }

    public static class MessageBox
    {
        /// <summary>
        /// This prints the text and returns nothing instead of showing a dialog. Silverlight's
        /// MessageBox.Show returns a MessageBoxResult.
        /// </summary>
        public static void Show(string messageBoxText)
        {
            Console.WriteLine("message: " + messageBoxText);
        }
    }

    public class Application
    {
        /// <summary>The XAP's content: the application's output folder.</summary>
        internal static readonly string XapFolder = AppContext.BaseDirectory;

        private UIElement rootVisual;

        public Application()
        {
            Current = this;
        }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public event EventHandler InstallStateChanged;

        public event CheckAndDownloadUpdateCompletedEventHandler CheckAndDownloadUpdateCompleted;

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public SilverlightHost Host { get; } = new SilverlightHost();

        public InstallState InstallState { get; internal set; }

        public bool IsRunningOutOfBrowser { get; internal set; }

        public UIElement RootVisual
        {
            get
            {
                return this.rootVisual;
            }

            set
            {
                this.rootVisual = value;
                value.Join();
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>A file of the XAP, null when missing.</summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(XapFolder, uriResource.OriginalString.TrimStart('/'));
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path), null) : null;
        }

        /// <summary>An entry of a ZIP, null when missing; the ZIP stream's position is left where it was.</summary>
        public static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
        {
            Stream zip = zipPackageStreamResourceInfo.Stream;
            long position = zip.Position;
            try
            {
                using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Read, true))
                {
                    ZipArchiveEntry entry = archive.GetEntry(uriResource.OriginalString.TrimStart('/'));
                    if (entry == null)
                    {
                        return null;
                    }

                    MemoryStream copy = new MemoryStream();
                    using (Stream stream = entry.Open())
                    {
                        stream.CopyTo(copy);
                    }

                    copy.Position = 0;
                    return new StreamResourceInfo(copy, null);
                }
            }
            finally
            {
                zip.Position = position;
            }
        }

        /// <summary>Installs the application out of browser; throws when it is installed already.</summary>
        public void Install()
        {
            if (this.InstallState == InstallState.Installed)
            {
                throw new InvalidOperationException();
            }

            // No consent prompt appears here, and the state goes to Installed at once; Silverlight
            // asks the user first.
            this.SetInstallState(InstallState.Installed);
        }

        public void CheckAndDownloadUpdateAsync()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => this.CheckAndDownloadUpdateCompleted?.Invoke(this, new CheckAndDownloadUpdateCompletedEventArgs()));
        }

        internal void SetInstallState(InstallState state)
        {
            this.InstallState = state;
            this.InstallStateChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnStartup(IDictionary<string, string> initParams)
        {
            this.Startup?.Invoke(this, new StartupEventArgs { InitParams = initParams });
        }

        internal void OnExit()
        {
            this.Exit?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises UnhandledException; true when the application handled it.</summary>
        internal bool OnUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            this.UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        /// <summary>The XAP's address.</summary>
        public Uri Source { get; internal set; }
    }
}

namespace System.Windows.Resources
{
    using System.IO;

    public class StreamResourceInfo
    {
        /// <summary>
        /// The content type is dropped and there is no ContentType property, unlike Silverlight's
        /// StreamResourceInfo.
        /// </summary>
        public StreamResourceInfo(Stream stream, string contentType)
        {
            this.Stream = stream;
        }

        public Stream Stream { get; }
    }
}

namespace System.Windows.Browser
{
    /// <summary>The browser page: what the application asks of it is printed.</summary>
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        public object Invoke(string name, params object[] args)
        {
            // This prints the call and returns null instead of calling script in the page, as
            // Silverlight's HtmlWindow.Invoke does.
            Console.WriteLine("page: " + name + "(" + string.Join(", ", args) + ")");
            return null;
        }

        public object Eval(string code)
        {
            Console.WriteLine("page: " + code);
            return null;
        }
    }
}

namespace System.IO.IsolatedStorage
{
    using System.Collections.Generic;

    /// <summary>A dictionary kept in a file of the application's user store.</summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__LocalSettings";

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                {
                    return;
                }

                using (StreamReader reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                {
                    foreach (string line in reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] pair = line.Split('\t', 2);
                        this.values[pair[0]] = pair[1];
                    }
                }
            }
        }

        public static IsolatedStorageSettings ApplicationSettings { get; } = new IsolatedStorageSettings();

        public object this[string key]
        {
            get
            {
                return this.values[key];
            }

            set
            {
                this.values[key] = value;
                // Setting a value, like Add, writes the file at once. Silverlight keeps changes in
                // memory until Save is called or the application exits.
                this.Save();
            }
        }

        public bool Contains(string key)
        {
            return this.values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            this.values.Add(key, value);
            this.Save();
        }

        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamWriter writer = new StreamWriter(store.CreateFile(FileName)))
            {
                foreach (KeyValuePair<string, object> pair in this.values)
                {
                    // Values are written as text, so after a restart each value reads back as a
                    // string. Silverlight serializes values and returns them with their own types.
                    writer.Write(pair.Key + "\t" + pair.Value + "\n");
                }
            }
        }
    }
}
