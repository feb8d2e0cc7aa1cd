/*
 * Gives each test the same starting folders and helpers to inspect them. The constructor deletes
 * the Services, INF, SoftwareDistribution and System32 folders under windir and the files in the
 * agent's install folder. Tests share these folders, so the assembly attribute turns off parallel
 * runs. RegisterService and ServiceStatus write and read the one-file-per-service status that
 * stubs/ServiceController.cs keeps.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The root folder that stubs/winroot.sh made for the run, cleared of what an earlier test left
    /// there, and the programs that the build put beside the tests.
    /// </summary>
    public abstract class Machine
    {
        protected static readonly string Windows = Environment.GetEnvironmentVariable("windir");
        protected static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        protected static readonly string Target = Path.Combine(Environment.GetEnvironmentVariable("PROGRAMFILES"), "GaldelioUpdateAgent");
        protected static readonly string AlleTec = Path.Combine(Bin, "AlleTec.exe");

        /// <summary>
        /// Target must already exist, or GetFiles throws; only its top-level files are removed, and
        /// subfolders stay.
        /// </summary>
        protected Machine()
        {
            foreach (string folder in new[] { "Services", "INF", "SoftwareDistribution", "System32" })
            {
                if (Directory.Exists(Path.Combine(Windows, folder)))
                {
                    Directory.Delete(Path.Combine(Windows, folder), true);
                }
            }
            // Only INF comes back, empty; Services appears once a service is registered or
            // installed.
            Directory.CreateDirectory(Path.Combine(Windows, "INF"));
            foreach (string file in Directory.GetFiles(Target))
            {
                File.Delete(file);
            }
        }

        protected static void RegisterService(string name, string status)
        {
            // Services may be absent after the constructor, so it is created first.
            Directory.CreateDirectory(Path.Combine(Windows, "Services"));
            File.WriteAllText(Path.Combine(Windows, "Services", name), status);
        }

        protected static string ServiceStatus(string name)
        {
            string file = Path.Combine(Windows, "Services", name);
            // Null means the service is not installed; otherwise the text comes back as written,
            // such as Stopped.
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>
        /// Runs a program the way the README does and returns its exit code and what it printed.
        /// </summary>
        protected static Tuple<int, string> Run(string program, params string[] arguments)
        {
            // Each argument is quoted, so "/u" and "a b" become "/u" "a b".
            ProcessStartInfo start = new ProcessStartInfo(program, string.Join(" ", arguments.Select(argument => "\"" + argument + "\"")));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                // Standard error is read after standard output ends and placed after it.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return Tuple.Create(process.ExitCode, output);
            }
        }
    }
}
