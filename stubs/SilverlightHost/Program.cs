// Stand-in for the Silverlight browser plug-in: starts WordTransitionHelper.App with init params, runs its dispatcher,
// and plays the user: commands on standard input, one a line (click NAME, hover NAME, wait MS, show, uninstall, quit).
namespace SilverlightHost
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Threading;

    internal static class Program
    {
        /// <summary>dotnet run -- [--installed | --oob] [--source URI] [name=value …]</summary>
        private static int Main(string[] args)
        {
            Dispatcher dispatcher = Dispatcher.Current;
            SynchronizationContext.SetSynchronizationContext(dispatcher);
            Dictionary<string, string> initParams = new Dictionary<string, string>();
            // The XAP address defaults to a file beside the host and changes only with --source;
            // in Silverlight, Host.Source is read-only and the runtime takes it from the address
            // the XAP was loaded from.
            Uri source = new Uri(Path.Combine(AppContext.BaseDirectory, "WordTransitionHelper.xap"));
            bool installed = false, outOfBrowser = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--source")
                {
                    source = new Uri(args[++i]);
                }
                else
                {
                    installed |= args[i] == "--installed" || args[i] == "--oob";
                    outOfBrowser |= args[i] == "--oob";
                    string[] pair = args[i].Split('=', 2);
                    if (pair.Length == 2)
                    {
                        initParams[pair[0]] = pair[1];
                    }
                }
            }

            BlockingCollection<string> commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (string line; (line = Console.ReadLine()) != null;)
                {
                    commands.Add(line.Trim());
                }

                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            Application app = null;
            dispatcher.BeginInvoke(() =>
            {
                app = new WordTransitionHelper.App();
                app.Host.Source = source;
                // InstallState and IsRunningOutOfBrowser come here only from the --installed and
                // --oob flags. In Silverlight both are read-only and the runtime sets them from
                // how the application was really installed and started.
                app.InstallState = installed ? InstallState.Installed : InstallState.NotInstalled;
                app.IsRunningOutOfBrowser = outOfBrowser;
                app.OnStartup(outOfBrowser ? new Dictionary<string, string>() : initParams);
            });

            try
            {
                DateTime held = DateTime.MinValue;
                string command = null;
                while (command != "quit")
                {
                    while (dispatcher.RunOne())
                    {
                    }

                    if (DateTime.UtcNow < held)
                    {
                        Thread.Sleep(5);
                        continue;
                    }

                    if (!commands.TryTake(out command, 5))
                    {
                        command = commands.IsCompleted ? "quit" : null;
                        continue;
                    }

                    string[] words = command.Split(' ', 2);
                    if (words[0] == "wait")
                    {
                        held = DateTime.UtcNow.AddMilliseconds(int.Parse(words[1]));
                    }
                    else if (words[0] != "quit")
                    {
                        dispatcher.BeginInvoke(() => Run(app, words[0], words.Length > 1 ? words[1] : null));
                    }
                }

                while (dispatcher.RunOne())
                {
                }

                app.OnExit();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("stopped: " + e);
                return 1;
            }
        }

        private static void Run(Application app, string command, string name)
        {
            UIElement element = null;
            if (name != null)
            {
                element = app.RootVisual;
                foreach (string part in name.Split('/'))
                {
                    List<FrameworkElement> found = element?.Subtree().OfType<FrameworkElement>().Where(e => e.Name == part).ToList();
                    element = found?.LastOrDefault(e => e.Shown) ?? found?.LastOrDefault();
                }

                if (element == null)
                {
                    Console.WriteLine("not found: " + name);
                    return;
                }
            }

            switch (command)
            {
                case "click":
                    element.MouseClick();
                    break;
                case "hover":
                    UIElement.Hover(element);
                    break;
                case "show":
                    Show(app.RootVisual, "");
                    break;
                case "uninstall":
                    // Uninstall only sets NotInstalled on the running application; in Silverlight
                    // the runtime uninstalls when the user chooses to remove the application.
                    app.SetInstallState(InstallState.NotInstalled);
                    break;
                default:
                    Console.WriteLine("unknown command: " + command);
                    break;
            }
        }

        /// <summary>Prints each shown element a line: type, name, and its text or content, bold runs between asterisks.</summary>
        private static void Show(UIElement element, string indent)
        {
            if (element == null || !element.Shown)
            {
                return;
            }

            string line = indent + element.GetType().Name + " " + (element as FrameworkElement)?.Name;
            object content = (element as ContentControl)?.Content;
            if (element is TextBlock text)
            {
                line += " \"" + string.Concat(text.Inlines.OfType<Run>().Select(r => r.FontWeight.Equals(FontWeights.Bold) ? "*" + r.Text + "*" : r.Text)) + "\"";
            }
            else if (content != null && !(content is UIElement))
            {
                line += " \"" + content + "\"";
            }

            object toolTip = ToolTipService.GetToolTip(element);
            toolTip = (toolTip as ContentControl)?.Content ?? toolTip;
            if (toolTip != null)
            {
                line += " (tooltip \"" + ((toolTip as TextBlock)?.Text ?? toolTip) + "\")";
            }

            Console.WriteLine(line.TrimEnd());
            foreach (UIElement kid in element.Kids)
            {
                Show(kid, indent + "  ");
            }
        }
    }
}
