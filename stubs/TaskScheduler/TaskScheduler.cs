// Stand-in for the Windows Task Scheduler (the TaskScheduler package's Microsoft.Win32.TaskScheduler),
// which Rest builds against off Windows. It does the work of the scheduler's store, not of running
// jobs: a folder is a directory under the store's root and a registered job a file in it holding its
// description, settings, logon type, triggers and actions, read again each time the folder is listed.
// The root comes from TASKSCHEDULER_STUB_ROOT, else a folder under the user's local application data.
// It holds only the members that Rest calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Microsoft.Win32.TaskScheduler
{
    [Flags]
    public enum DaysOfTheWeek
    {
        Sunday = 0x01,
        Monday = 0x02,
        Tuesday = 0x04,
        Wednesday = 0x08,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40,
    }

    public enum TaskLogonType
    {
        InteractiveToken,
        S4U,
        ServiceAccount,
    }

    public class TaskService : IDisposable
    {
        private readonly string _root;

        public TaskService()
        {
            _root = Environment.GetEnvironmentVariable("TASKSCHEDULER_STUB_ROOT");
            if (string.IsNullOrEmpty(_root))
            {
                _root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskSchedulerStandIn");
            }
            Directory.CreateDirectory(_root);
        }

        public TaskFolder RootFolder
        {
            get { return new TaskFolder(_root, "\\"); }
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>
        /// Takes a folder path such as "\Ralvanex"; "\" and "/" are alike.
        /// </summary>
        public TaskFolder GetFolder(string folderName)
        {
            TaskFolder folder = RootFolder;
            foreach (string name in folderName.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = folder.SubFolders[name];
            }
            return folder;
        }

        public void Dispose()
        {
        }
    }

    public class TaskFolderCollection : List<TaskFolder>
    {
        public TaskFolder this[string name]
        {
            get
            {
                TaskFolder folder = Find(f => string.Compare(f.Name, name, true) == 0);
                if (folder == null)
                {
                    throw new DirectoryNotFoundException(name);
                }
                return folder;
            }
        }
    }

    public class TaskFolder
    {
        private readonly string _directory;
        private readonly string _path;

        internal TaskFolder(string directory, string path)
        {
            _directory = directory;
            _path = path;
        }

        public string Name
        {
            get { return _path == "\\" ? _path : Path.GetFileName(_directory); }
        }

        public TaskFolderCollection SubFolders
        {
            get
            {
                TaskFolderCollection folders = new TaskFolderCollection();
                foreach (string directory in Directory.GetDirectories(_directory))
                {
                    folders.Add(new TaskFolder(directory, ChildPath(Path.GetFileName(directory))));
                }
                return folders;
            }
        }

        public List<Task> Tasks
        {
            get
            {
                List<Task> tasks = new List<Task>();
                foreach (string file in Directory.GetFiles(_directory))
                {
                    tasks.Add(new Task(file, ChildPath(Path.GetFileName(file))));
                }
                return tasks;
            }
        }

        public TaskFolder CreateFolder(string subFolderName)
        {
            string directory = Path.Combine(_directory, subFolderName);
            Directory.CreateDirectory(directory);
            return new TaskFolder(directory, ChildPath(subFolderName));
        }

        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            string file = Path.Combine(_directory, path);
            definition.Save(file);
            return new Task(file, ChildPath(path));
        }

        public void DeleteTask(string name)
        {
            string file = Path.Combine(_directory, name);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("The task does not exist.", name);
            }
            File.Delete(file);
        }

        private string ChildPath(string name)
        {
            return _path.TrimEnd('\\') + "\\" + name;
        }
    }

    public class Task
    {
        private readonly string _file;

        internal Task(string file, string path)
        {
            _file = file;
            Path = path;
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(_file); }
        }

        public string Path { get; private set; }

        /// <summary>
        /// Read from the job's file each time, so a damaged job fails alone.
        /// </summary>
        public TaskDefinition Definition
        {
            get { return TaskDefinition.Load(_file); }
        }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public TaskSettings Settings { get; } = new TaskSettings();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public List<Trigger> Triggers { get; } = new List<Trigger>();
        public List<ExecAction> Actions { get; } = new List<ExecAction>();

        internal void Save(string file)
        {
            List<string> lines = new List<string>();
            lines.Add("Description=" + RegistrationInfo.Description);
            lines.Add("WakeToRun=" + Settings.WakeToRun);
            lines.Add("StopIfGoingOnBatteries=" + Settings.StopIfGoingOnBatteries);
            lines.Add("DisallowStartIfOnBatteries=" + Settings.DisallowStartIfOnBatteries);
            lines.Add("LogonType=" + Principal.LogonType);
            foreach (WeeklyTrigger t in Triggers)
            {
                lines.Add(string.Join("\t", "Trigger=Weekly", (int)t.DaysOfWeek, t.WeeksInterval,
                    t.StartBoundary.ToString("s", CultureInfo.InvariantCulture), t.Repetition.Duration, t.Repetition.Interval));
            }
            foreach (ExecAction a in Actions)
            {
                lines.Add(string.Join("\t", "Action=" + a.Path, a.Arguments, a.WorkingDirectory));
            }
            File.WriteAllLines(file, lines);
        }

        internal static TaskDefinition Load(string file)
        {
            TaskDefinition td = new TaskDefinition();
            foreach (string line in File.ReadAllLines(file))
            {
                int separator = line.IndexOf('=');
                string value = line.Substring(separator + 1);
                string[] fields = value.Split('\t');
                switch (line.Substring(0, separator))
                {
                    case "Description":
                        td.RegistrationInfo.Description = value;
                        break;
                    case "WakeToRun":
                        td.Settings.WakeToRun = bool.Parse(value);
                        break;
                    case "StopIfGoingOnBatteries":
                        td.Settings.StopIfGoingOnBatteries = bool.Parse(value);
                        break;
                    case "DisallowStartIfOnBatteries":
                        td.Settings.DisallowStartIfOnBatteries = bool.Parse(value);
                        break;
                    case "LogonType":
                        td.Principal.LogonType = (TaskLogonType)Enum.Parse(typeof(TaskLogonType), value);
                        break;
                    case "Trigger":
                        WeeklyTrigger trigger = new WeeklyTrigger((DaysOfTheWeek)int.Parse(fields[1]), short.Parse(fields[2]));
                        trigger.StartBoundary = DateTime.ParseExact(fields[3], "s", CultureInfo.InvariantCulture);
                        trigger.Repetition.Duration = TimeSpan.Parse(fields[4], CultureInfo.InvariantCulture);
                        trigger.Repetition.Interval = TimeSpan.Parse(fields[5], CultureInfo.InvariantCulture);
                        td.Triggers.Add(trigger);
                        break;
                    case "Action":
                        td.Actions.Add(new ExecAction(fields[0], fields[1], fields[2]));
                        break;
                }
            }
            return td;
        }
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskSettings
    {
        public bool WakeToRun { get; set; }
        public bool StopIfGoingOnBatteries { get; set; }
        public bool DisallowStartIfOnBatteries { get; set; }
    }

    public class TaskPrincipal
    {
        public TaskLogonType LogonType { get; set; }
    }

    public class RepetitionPattern
    {
        public TimeSpan Duration { get; set; }
        public TimeSpan Interval { get; set; }
    }

    public abstract class Trigger
    {
        public RepetitionPattern Repetition { get; } = new RepetitionPattern();
        public DateTime StartBoundary { get; set; }
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger(DaysOfTheWeek daysOfWeek, short weeksInterval)
        {
            DaysOfWeek = daysOfWeek;
            WeeksInterval = weeksInterval;
        }

        public DaysOfTheWeek DaysOfWeek { get; set; }
        internal short WeeksInterval { get; private set; }
    }

    public class ExecAction
    {
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        internal string Path { get; private set; }
        internal string Arguments { get; private set; }
        internal string WorkingDirectory { get; private set; }
    }
}
