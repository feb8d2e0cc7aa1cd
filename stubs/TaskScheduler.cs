// Stand-in for the Windows Task Scheduler, which the TaskScheduler package's
// Microsoft.Win32.TaskScheduler drives and which does not exist off Windows; compiled into NorriFen
// there. Only the members that CUAInstaller calls are here. A task folder is a folder below
// %windir%\System32\Tasks, and a registered task is a file in it that holds its action, its
// principal and settings, and its triggers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskRunLevel
    {
        Highest = 1,
    }

    public enum TaskCompatibility
    {
        V2_2 = 4,
    }

    public class TaskService
    {
        public static readonly TaskService Instance = new TaskService();

        public TaskFolder RootFolder
        {
            get { return new TaskFolder(Path.Combine(Environment.GetEnvironmentVariable("windir"), "System32", "Tasks")); }
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>
        /// As the package's GetFolder does, gives null for a folder that does not exist.
        /// </summary>
        public TaskFolder GetFolder(string folderName)
        {
            string folder = RootFolder.Combine(folderName);
            return Directory.Exists(folder) ? new TaskFolder(folder) : null;
        }
    }

    public class TaskFolder
    {
        private readonly string path;

        internal TaskFolder(string path)
        {
            this.path = path;
        }

        public string Name
        {
            get { return Path.GetFileName(path); }
        }

        public IEnumerable<TaskFolder> SubFolders
        {
            get { return Directory.Exists(path) ? Directory.GetDirectories(path).Select(folder => new TaskFolder(folder)) : new TaskFolder[0]; }
        }

        public IEnumerable<Task> Tasks
        {
            get { return Directory.Exists(path) ? Directory.GetFiles(path).Select(file => new Task(Path.GetFileName(file))) : new Task[0]; }
        }

        internal string Combine(string name)
        {
            return Path.Combine(new[] { path }.Concat(name.Split('\\')).ToArray());
        }

        public TaskFolder CreateFolder(string subFolderName, string sddlForm, bool exceptionOnExists)
        {
            string folder = Combine(subFolderName);
            if (exceptionOnExists && Directory.Exists(folder))
            {
                throw new IOException("The task folder already exists: " + subFolderName);
            }
            Directory.CreateDirectory(folder);
            return new TaskFolder(folder);
        }

        /// <summary>
        /// Writes the task's file, replacing the one of a task registered under the same name.
        /// </summary>
        public Task RegisterTaskDefinition(string name, TaskDefinition definition)
        {
            List<string> lines = new List<string>();
            lines.AddRange(definition.Actions.Select(action => string.Format("Action={0} {1}", action.Path, action.Arguments).TrimEnd()));
            lines.Add(string.Format("Principal=GroupId {0}, RunLevel {1}", definition.Principal.GroupId, definition.Principal.RunLevel));
            TaskSettings settings = definition.Settings;
            lines.Add(string.Format("Settings=DisallowStartIfOnBatteries {0}, StopIfGoingOnBatteries {1}, Compatibility {2}, ExecutionTimeLimit {3}",
                settings.DisallowStartIfOnBatteries, settings.StopIfGoingOnBatteries, settings.Compatibility, settings.ExecutionTimeLimit));
            lines.AddRange(definition.Triggers.Select(trigger => string.Format("Trigger=Id {0}, every {1} days from {2:yyyy-MM-ddTHH:mm:ss}, Enabled {3}",
                trigger.Id, trigger.DaysInterval, trigger.StartBoundary, trigger.Enabled)));
            File.WriteAllLines(Combine(name), lines);
            return new Task(name);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists)
        {
            string file = Combine(name);
            if (exceptionOnNotExists && !File.Exists(file))
            {
                throw new FileNotFoundException("The task does not exist: " + name);
            }
            File.Delete(file);
        }

        public void DeleteFolder(string subFolderName, bool exceptionOnNotExists)
        {
            string folder = Combine(subFolderName);
            if (exceptionOnNotExists || Directory.Exists(folder))
            {
                Directory.Delete(folder);
            }
        }
    }

    public class Task
    {
        internal Task(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class TaskDefinition
    {
        public readonly TaskPrincipal Principal = new TaskPrincipal();
        public readonly TaskSettings Settings = new TaskSettings();
        public readonly List<ExecAction> Actions = new List<ExecAction>();
        public readonly List<DailyTrigger> Triggers = new List<DailyTrigger>();
    }

    public class TaskPrincipal
    {
        public string GroupId { get; set; }
        public TaskRunLevel RunLevel { get; set; }
    }

    public class TaskSettings
    {
        public bool DisallowStartIfOnBatteries { get; set; }
        public bool StopIfGoingOnBatteries { get; set; }
        public TaskCompatibility Compatibility { get; set; }
        public TimeSpan ExecutionTimeLimit { get; set; }
    }

    public class ExecAction
    {
        /// <summary>
        /// This stub drops the working directory, while the package's ExecAction keeps it in its
        /// WorkingDirectory property.
        /// </summary>
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
        }

        public string Path { get; private set; }
        public string Arguments { get; private set; }
    }

    public class DailyTrigger
    {
        public DailyTrigger(short daysInterval)
        {
            DaysInterval = daysInterval;
        }

        public short DaysInterval { get; set; }
        public DateTime StartBoundary { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Enabled starts false in this stub, whereas a trigger made by the package starts enabled,
        /// so a caller that never sets it gets a disabled trigger only here.
        /// </summary>
        public bool Enabled { get; set; }
    }
}
