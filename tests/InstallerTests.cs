using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// CUAInstaller run by the installutil stand-in, as stubs/msi.sh does for the README.
    /// </summary>
    public class InstallerTests : Machine
    {
        private static readonly string TaskFolder = Path.Combine(Windows, "System32", "Tasks", "GALDELIO", "GaldelioUpdateAgent");
        private static readonly string LogFolder = Path.Combine(Environment.GetEnvironmentVariable("SystemDrive"), "Users", "Default", "AppData", "Local", "Temp");

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with no old log and Log
        /// reads only this test's lines.
        /// </summary>
        public InstallerTests()
        {
            if (Directory.Exists(LogFolder))
            {
                Directory.Delete(LogFolder, true);
            }
        }

        private static string Log()
        {
            return File.ReadAllText(Path.Combine(LogFolder, "CUAInstallerLog_" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
        }

        private static void Msi(string command)
        {
            Tuple<int, string> run = Run("msi.sh", command);
            // The script's output becomes the failure message.
            Assert.True(run.Item1 == 0, run.Item2);
        }

        [Fact]
        public void InstallStartsTheServiceAndSchedulesAlleTec()
        {
            string shortcuts = Path.Combine(Environment.GetEnvironmentVariable("ProgramData"), "Microsoft", "Windows", "Start Menu", "Programs", "更新客户端");
            Directory.CreateDirectory(shortcuts);
            File.WriteAllText(Path.Combine(shortcuts, "更新客户端 - 配置.lnk"), "");
            File.WriteAllText(Path.Combine(shortcuts, "更新客户端 - 下载状态.lnk"), "");

            // Installing twice checks that a repeat install still ends with one task file and a
            // running service.
            Msi("install");
            Msi("install");

            Assert.Equal("Running", ServiceStatus("GaldelioUpdateAgent"));
            string file = Assert.Single(Directory.GetFiles(TaskFolder));
            Assert.Equal("GaldelioUpdateAgent Daily Runner", Path.GetFileName(file));
            string task = File.ReadAllText(file);
            Assert.Contains("Action=" + Target + "/AlleTec.exe\n", task);
            // Each trigger line reads like "Trigger=Id …, every N days from …T07:00:00, Enabled
            // …". Splitting on " from " and cutting at the comma leaves the start time, whose hour
            // here is 7. The six hours must run from 3 to 23, four hours apart.
            Assert.Equal(new[] { 3, 7, 11, 15, 19, 23 }, task.Split('\n').Where(line => line.StartsWith("Trigger=Id "))
                .Select(line => DateTime.Parse(line.Split(new[] { " from " }, StringSplitOptions.None)[1].Split(',')[0]).Hour));
            // Install deletes the two shortcuts made above, leaving the folder empty.
            Assert.Empty(Directory.GetFiles(shortcuts));

            string log = Log();
            foreach (string step in new[] { "trigger AfterInstall event", "GaldelioUpdateAgent.exe\"  -install &exit", "AlleTec.exe\"  &exit",
                "task scheduler create folder: GALDELIO\\GaldelioUpdateAgent", "subitem is GaldelioUpdateAgent", "cua runner task create end",
                "更新客户端\\更新客户端 - 配置.lnk", "更新客户端\\更新客户端 - 下载状态.lnk", "clean unused files" })
            {
                Assert.Contains(step, log);
            }
        }

        [Fact]
        public void InstallCopiesCuaIniIntoInfAndKeepsAnExistingCopy()
        {
            // Under Mono the Windows folder is "", so the copy goes to /INF.
            bool made = !Directory.Exists("/INF");
            Assert.False(File.Exists("/INF/cua.ini"));
            Directory.CreateDirectory("/INF");
            try
            {
                Msi("install");
                // The first install copies cua.ini from the install folder; the second install,
                // below, must keep an edited copy.
                Assert.Equal(File.ReadAllText(Path.Combine(Target, "cua.ini")), File.ReadAllText("/INF/cua.ini"));
                File.WriteAllText("/INF/cua.ini", "kept");
                Msi("install");
                Assert.Equal("kept", File.ReadAllText("/INF/cua.ini"));
            }
            finally
            {
                File.Delete("/INF/cua.ini");
                // /INF is removed only when this test created it.
                if (made)
                {
                    Directory.Delete("/INF");
                }
            }
        }

        [Fact]
        public void UninstallRemovesTheServiceAndTheTaskFolder()
        {
            Msi("install");
            Msi("uninstall");
            // ServiceStatus gives null here, as uninstall unregistered the service.
            Assert.Null(ServiceStatus("GaldelioUpdateAgent"));
            Assert.False(Directory.Exists(TaskFolder));
            Assert.Contains("delete cua runner task", Log());

            // A second uninstall still exits with 0 and logs that the task is missing.
            Msi("uninstall");
            Assert.Contains("Task GaldelioUpdateAgent Daily Runner does not exist", Log());
        }

        [Fact]
        public void InstallWithoutTargetdirFails()
        {
            Tuple<int, string> run = Run("mono", Path.Combine(Bin, "installutil.exe"), Path.Combine(Bin, "NorriFen.dll"));
            Assert.NotEqual(0, run.Item1);
            Assert.Contains("GetInstallDir", run.Item2);
        }
    }
}
