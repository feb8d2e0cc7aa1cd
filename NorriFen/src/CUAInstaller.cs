/*
 * Runs as a custom installer class that the constructor wires to the install and uninstall events
 * of the Installer base. After install it copies the config file into the Windows INF folder, runs
 * the agent executable with -install, starts the runner executable, registers a scheduled task
 * that runs the runner six times a day, and deletes two Start Menu shortcuts. Before uninstall it
 * kills three processes by name, runs the agent with -remove and -resetwsusaddr, then deletes the
 * task and its folder. Agent and runner launches go through RunBatchFile, install paths come from
 * GetInstallDir, and progress is appended to a daily log file through CUAInstallerLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32.TaskScheduler;

namespace NorriFen
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling such as InstallUtil or a setup project's custom
    /// actions find this class and run it.
    /// </summary>
    [RunInstaller(true)]
    public class CUAInstaller : Installer
    {
        /// <summary>
        /// Win32 MOVEFILE_* values for MoveFileEx; each is a separate bit, so several are combined
        /// with the | operator.
        /// </summary>
        public enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 0x00000001,
            MOVEFILE_COPY_ALLOWED = 0x00000002,
            MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
            MOVEFILE_WRITE_THROUGH = 0x00000008,
            MOVEFILE_CREATE_HARDLINK = 0x00000010,
            MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0x00000020
        }

        /// <summary>
        /// The Win32 BOOL result comes back as an int, nonzero on success; SetLastError lets
        /// Marshal.GetLastWin32Error read the failure code afterwards.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern int MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        /// <summary>
        /// The same name registers the task in createTask and finds and deletes it in
        /// CuaRunnerTaskDelete, so both must see this exact value.
        /// </summary>
        private string runner_task_name = "GaldelioUpdateAgent Daily Runner";

        /// <summary>
        /// The base Installer raises these events during Install and Uninstall, when
        /// Context.Parameters (read by GetInstallDir) is filled.
        /// </summary>
        public CUAInstaller()
        {
            BeforeInstall += CUAInstaller_BeforeInstall;
            AfterInstall += CUAInstaller_AfterInstall;
            BeforeUninstall += CUAInstaller_BeforeUninstall;
        }

        void CUAInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
        }

        /// <summary>
        /// KillProcess and RunBatchFile catch their own exceptions, so a failed kill or command
        /// does not stop later steps; GetInstallDir and the Task Scheduler calls are not wrapped,
        /// so an exception there ends the handler early.
        /// </summary>
        void CUAInstaller_BeforeUninstall(object sender, InstallEventArgs e)
        {
            CUAInstallerLog LOG = new CUAInstallerLog();
            LOG.WriteLog("trigger BeforeUninstall event");
            KillProcess(@"CMOS-UA_Configuration");
            KillProcess(@"CMOS-UA_ConfigurationTool");
            KillProcess(@"CMOS-UA_Monitor");
            ServiceUninstall();
            ResetWsusAddr();
            CuaRunnerTaskDelete();
        }

        /// <summary>
        /// The config is copied before the agent is registered and the runner started, and the task
        /// must be created after the install directory is known; shortcut cleanup runs last.
        /// </summary>
        void CUAInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            CUAInstallerLog LOG = new CUAInstallerLog();
            LOG.WriteLog("trigger AfterInstall event");
            CopyConfigFile();
            ServiceInstall();
            StartService();
            CuaRunnerTaskCreate();
            RemoveUnusedItems();
        }

        /// <summary>
        /// A shortcut that is missing is skipped without logging. If ProgramData is unset, the null
        /// concatenates as empty and the paths start with a bare backslash.
        /// </summary>
        private void RemoveUnusedItems()
        {
            CUAInstallerLog LOG = new CUAInstallerLog();
            LOG.WriteLog("clean unused files");
            string program_data = Environment.GetEnvironmentVariable("ProgramData");
            string file_cfg = program_data + @"\Microsoft\Windows\Start Menu\Programs\更新客户端\更新客户端 - 配置.lnk";
            string file_monitor = program_data + @"\Microsoft\Windows\Start Menu\Programs\更新客户端\更新客户端 - 下载状态.lnk";

            if (File.Exists(file_cfg))
            {
                LOG.WriteLog("exist: " + file_cfg);
                File.Delete(file_cfg);
            }

            if (File.Exists(file_monitor))
            {
                LOG.WriteLog("exist: " + file_monitor);
                File.Delete(file_monitor);
            }
        }

        /// <summary>
        /// The leading space in param and the "{0}" format give a double space before -install on
        /// the command line, which cmd ignores.
        /// </summary>
        private void ServiceInstall()
        {
            string location = GetInstallDir();
            CUAInstallerLog LOG = new CUAInstallerLog();
            LOG.WriteLog("current location is {0}", location);
            string path = location + "GaldelioUpdateAgent.exe";
            string param = " -install";
            this.RunBatchFile(path, "{0}", param);
        }

        private void ServiceUninstall()
        {
            string location = GetInstallDir();
            CUAInstallerLog LOG = new CUAInstallerLog();
            LOG.WriteLog("current location is {0}", location);
            string path = location + "GaldelioUpdateAgent.exe";
            string param = " -remove";
            this.RunBatchFile(path, "{0}", param);
        }

        private void ResetWsusAddr()
        {
            string location = GetInstallDir();
            CUAInstallerLog LOG = new CUAInstallerLog();
            LOG.WriteLog("current location is {0}", location);
            string path = location + "GaldelioUpdateAgent.exe";
            string param = " -resetwsusaddr";
            this.RunBatchFile(path, "{0}", param);
        }

        /// <summary>
        /// GetProcessesByName takes the name without ".exe" and returns every instance; none found
        /// means nothing is killed. An exception on one Kill skips the rest of that name's
        /// instances, and Kill does not wait for the process to exit.
        /// </summary>
        private void KillProcess(string proc)
        {
            CUAInstallerLog LOG = new CUAInstallerLog();
            LOG.WriteLog("Kill process: {0}", proc);

            try
            {
                Process[] pc = Process.GetProcessesByName(proc);
                foreach (Process item in pc)
                {
                    item.Kill();
                }
            }
            catch (Exception ex)
            {
                LOG.WriteLog("exception message: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The empty format makes RunBatchFile skip its argument formatting, so only the quoted
        /// path and "&amp;exit" reach cmd.
        /// </summary>
        private void StartService()
        {
            string path = GetInstallDir() + "AlleTec.exe";
            this.RunBatchFile(path, "");
        }

        /// <summary>
        /// A missing source file is skipped silently. With overwrite false, an existing INF copy
        /// makes CopyTo throw IOException, which is logged, so the older file stays; other
        /// exception types leave the method.
        /// </summary>
        private void CopyConfigFile()
        {
            string location = GetInstallDir();
            CUAInstallerLog LOG = new CUAInstallerLog();

            FileInfo file = new FileInfo(location + "cua.ini");
            if (file.Exists)
            {
                try
                {
                    file.CopyTo(WindowsInfFolder + @"\cua.ini", false);
                }
                catch (IOException ie)
                {
                    LOG.WriteLog(ie.Message);
                }
            }
        }

        private string WindowsInfFolder
        {
            get
            {
                // Yields a path such as C:\Windows\INF with no trailing separator, so callers add
                // the backslash themselves.
                return Environment.GetFolderPath(Environment.SpecialFolder.Windows) + @"\INF";
            }
        }

        /// <summary>
        /// cmd starts with no arguments and takes its command line from redirected standard input.
        /// The empty catch swallows a failure to start cmd or write to it, with nothing logged
        /// beyond the first line.
        /// </summary>
        public void RunBatchFile(string path, string format, params object[] args)
        {
            try
            {
                Process pro = new Process();
                CUAInstallerLog LOG = new CUAInstallerLog();
                LOG.WriteLog("inside RunBatchFile");

                pro.StartInfo.FileName = @"cmd.exe";
                pro.StartInfo.UseShellExecute = false;
                pro.StartInfo.RedirectStandardInput = true;
                pro.StartInfo.RedirectStandardOutput = true;
                pro.StartInfo.RedirectStandardError = true;
                pro.StartInfo.CreateNoWindow = true;

                pro.Start();

                string arguments = "";

                // With an empty format, args are ignored, even if passed.
                if (!"".Equals(format))
                {
                    arguments = string.Format(format, args);
                }

                // cmd reads this line from redirected input, and the trailing "&exit" ends the
                // shell so WaitForExit returns. Without it cmd waits for more input and the
                // installer hangs. Install gives "C:\Agent\GaldelioUpdateAgent.exe"  -install &exit.
                arguments = string.Format("\"{0}\" {1} {2}", path, arguments, "&exit");
                pro.StandardInput.WriteLine(arguments);
                pro.StandardInput.AutoFlush = true;
                // Waits with no timeout until cmd ends.
                pro.WaitForExit();
                pro.Close();

                // The command line is logged only after cmd has exited, so a command that never
                // returns leaves just the "inside" line in the log.
                LOG.WriteLog("excution command line is: {0}", arguments);

            }
            catch
            {
            }
        }

        private void createTaskFolderIfNeed(CUAInstallerLog log)
        {
            bool need_create = true;

            // Looks only under a top-level GALDELIO folder. The inner break stops the subfolder
            // scan, and the outer break ends the search at the first GALDELIO.
            foreach (TaskFolder folder in TaskService.Instance.RootFolder.SubFolders)
            {
                if (string.Equals(folder.Name, "GALDELIO"))
                {
                    foreach (TaskFolder sub_folder in folder.SubFolders)
                    {
                        log.WriteLog("subitem is {0}\n", sub_folder.Name);
                        if (string.Equals(sub_folder.Name, "GaldelioUpdateAgent"))
                        {
                            need_create = false;
                            break;
                        }
                    }
                    break;
                }
            }

            // Name matching above is ordinal and case-sensitive. The third argument makes
            // CreateFolder throw if the folder already exists, so a reinstall gets past this step
            // only if the scan found the existing subfolder.
            if (need_create)
            {
                log.WriteLog("task scheduler create folder: GALDELIO\\GaldelioUpdateAgent\n");
                TaskService.Instance.RootFolder.CreateFolder("GALDELIO\\GaldelioUpdateAgent", null, true);
            }
        }

        /// <summary>
        /// time is an hour from 0 to 23; any other value makes the DateTime constructor throw. The
        /// start is today at that hour, and the Id is the hour text, so hour 15 gives Id "15" and
        /// the six triggers get distinct ids.
        /// </summary>
        private void createTaskDailyTrigger(TaskDefinition td, int time)
        {
            DailyTrigger dt = new DailyTrigger(1);
            DateTime start_time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, time, 0, 0);
            dt.StartBoundary = start_time;
            dt.DaysInterval = 1;
            dt.Id = string.Format("{0}", time);
            dt.Enabled = true;
            td.Triggers.Add(dt);
        }

        /// <summary>
        /// The task runs under the SYSTEM group at the highest run level, ignores battery state,
        /// and is stopped by Task Scheduler after two minutes.
        /// </summary>
        private void createTask(CUAInstallerLog log)
        {
            TaskDefinition td = TaskService.Instance.NewTask();
            td.Principal.GroupId = "SYSTEM";
            td.Principal.RunLevel = TaskRunLevel.Highest;
            td.Settings.DisallowStartIfOnBatteries = false;
            td.Settings.StopIfGoingOnBatteries = false;
            td.Settings.Compatibility = TaskCompatibility.V2_2;
            td.Settings.ExecutionTimeLimit = TimeSpan.FromMinutes(2);

            string cua_runner_path = GetInstallDir() + "AlleTec.exe";
            log.WriteLog("cua runner task execution file location: {0}", cua_runner_path);
            ExecAction ea = new ExecAction(cua_runner_path, null, null);
            td.Actions.Add(ea);

            // The hours are four apart, including the wrap from 23 to 3 the next day, so the
            // runner starts six times a day at even gaps.
            int[] hours = { 3, 7, 11, 15, 19, 23 };
            foreach (int h in hours)
            {
                createTaskDailyTrigger(td, h);
            }

            // GetFolder relies on createTaskFolderIfNeed having run first; the default creation
            // mode replaces an existing task of the same name.
            TaskService.Instance.GetFolder("GALDELIO\\GaldelioUpdateAgent").RegisterTaskDefinition(runner_task_name, td);
        }

        /// <summary>
        /// The folder step must come before createTask, which registers into that folder.
        /// </summary>
        private void CuaRunnerTaskCreate()
        {
            CUAInstallerLog log = new CUAInstallerLog();
            log.WriteLog("cua runner task create start");
            createTaskFolderIfNeed(log);
            createTask(log);
            log.WriteLog("cua runner task create end");
        }

        private void CuaRunnerTaskDelete()
        {
            CUAInstallerLog log = new CUAInstallerLog();
            bool existed = false;
            // Checks that the folder and the task exist first, so an uninstall without them only logs.
            TaskFolder runner_folder = TaskService.Instance.GetFolder("GALDELIO\\GaldelioUpdateAgent");
            foreach (Task task in runner_folder != null ? runner_folder.Tasks : Enumerable.Empty<Task>())
            {
                if (task.Name == runner_task_name)
                {
                    existed = true;
                }
            }

            if (existed)
            {
                log.WriteLog("delete cua runner task");
                // The task is deleted before its folder. Only the GaldelioUpdateAgent subfolder is
                // removed, and the GALDELIO parent stays.
                TaskService.Instance.GetFolder("GALDELIO\\GaldelioUpdateAgent").DeleteTask(runner_task_name, true);
                TaskService.Instance.RootFolder.DeleteFolder("GALDELIO\\GaldelioUpdateAgent", true);
            }
            else
            {
                log.WriteLog("Task {0} does not exist", runner_task_name);
            }
        }

        private string GetInstallDir()
        {
            // Drops the last character of targetdir, and callers append file names straight after,
            // so what remains must end in a separator. For example "C:\Agent\\" becomes
            // "C:\Agent\" and then "C:\Agent\GaldelioUpdateAgent.exe". A missing targetdir parameter
            // throws here.
            string path = Context.Parameters["targetdir"];
            path = path.Substring(0, path.Length - 1);
            return path;
        }
    }

    /// <summary>
    /// Keeps no state: every call rebuilds the path, opens the file, writes one line and closes it,
    /// so callers create a fresh instance per method. The file sits in the Default profile's Temp
    /// folder on the system drive, with one file per day named from the yyyyMMdd form of the local
    /// date.
    /// </summary>
    class CUAInstallerLog
    {
        /// <summary>
        /// 写入字符串到默认日志文件
        /// </summary>
        /// <param name="strLog">写入的字符串内容</param>
        public void WriteLog(string strLog)
        {
            //获取保存普通日志文件的目录，需要是绝对路径
            string strPath = Environment.ExpandEnvironmentVariables(@"%SystemDrive%") + @"\Users\Default\AppData\Local\Temp";
            //创建要写入的文件，文件名包括当前日期
            DateTime dt = DateTime.Now;
            string strLogFileName = "CUAInstallerLog_" + dt.ToString("yyyyMMdd") + ".log";
            strLogFileName = strPath + @"\" + strLogFileName;

            //目录是否存在
            if (Directory.Exists(strPath) == false)
            {
                Directory.CreateDirectory(strPath);
            }

            FileStream fs;

            //文件是否存在
            if (File.Exists(strLogFileName))
            {
                //获取现有文件添加写操作
                fs = new FileStream(strLogFileName, FileMode.Append, FileAccess.Write);
            }
            else
            {
                //不存在则创建
                fs = new FileStream(strLogFileName, FileMode.Create, FileAccess.Write);
            }

            //写入日志
            StreamWriter sw = new StreamWriter(fs);

            // The line is written as given, with no timestamp or level.
            sw.WriteLine(strLog);

            //关闭Stream对象
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Calls with format arguments bind here, and the format is parsed by string.Format, so a
        /// literal brace must be doubled; single-string calls bind to the overload above and are
        /// written verbatim.
        /// </summary>
        public void WriteLog(string format, params object[] arg)
        {
            //获取保存普通日志文件的目录，需要是绝对路径
            string strPath = Environment.ExpandEnvironmentVariables(@"%SystemDrive%") + @"\Users\Default\AppData\Local\Temp";
            //创建要写入的文件，文件名包括当前日期
            DateTime dt = DateTime.Now;
            string strLogFileName = "CUAInstallerLog_" + dt.ToString("yyyyMMdd") + ".log";
            strLogFileName = strPath + @"\" + strLogFileName;

            //目录是否存在
            if (Directory.Exists(strPath) == false)
            {
                Directory.CreateDirectory(strPath);
            }

            FileStream fs;

            //文件是否存在
            if (File.Exists(strLogFileName))
            {
                //获取现有文件添加写操作
                fs = new FileStream(strLogFileName, FileMode.Append, FileAccess.Write);
            }
            else
            {
                //不存在则创建
                fs = new FileStream(strLogFileName, FileMode.Create, FileAccess.Write);
            }

            //写入日志
            StreamWriter sw = new StreamWriter(fs);

            // The writer's FormatProvider is the current culture, so numbers and dates in arg are
            // formatted for the machine's locale.
            sw.WriteLine(string.Format(sw.FormatProvider, format, arg));

            //关闭Stream对象
            sw.Close();
            fs.Close();
        }
    }
}
