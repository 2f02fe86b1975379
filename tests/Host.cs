namespace WordTransitionHelper.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Runs the program as a user does: the host, one process per start, commands on its standard input.
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// Up to the guide: the loading screen, then its Start button.
        /// </summary>
        internal const string Started = "wait 3500\nclick buttonRun\nwait 1500\n";

        /// <summary>
        /// A user store of its own, for a run or runs that share it.
        /// </summary>
        internal static string NewStore()
        {
            // Each call makes a new, empty directory, so nothing installed by one test is seen by
            // another unless the store is passed on. It is not removed afterwards.
            return Directory.CreateTempSubdirectory().FullName;
        }

        /// <summary>
        /// Starts the host with the arguments (offline: in a network namespace of its own), types the input and returns what it printed.
        /// </summary>
        internal static string Run(string store, string input, bool offline, params string[] args)
        {
            // For offline runs, `unshare -n` starts dotnet in a new network namespace, so the host
            // has no network. Otherwise dotnet runs directly.
            ProcessStartInfo start = new ProcessStartInfo(offline ? "unshare" : "dotnet");
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            // Points the user data directory at the store, so runs that share a store see the same
            // installed copy.
            start.Environment["XDG_DATA_HOME"] = store;
            if (offline)
            {
                start.ArgumentList.Add("-n");
                start.ArgumentList.Add("dotnet");
            }

            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "SilverlightHost.dll"));
            Array.ForEach(args, start.ArgumentList.Add);
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                // Closing standard input ends the command list. Without it the host could keep
                // waiting for input and ReadToEnd would never return.
                process.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full output pipe cannot block
                // both processes.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// One online run with a store of its own.
        /// </summary>
        internal static string Run(string input, params string[] args)
        {
            return Run(NewStore(), input, false, args);
        }
    }
}
