/*
 * Translates between the in-app Schedule list and Windows Task Scheduler jobs through the
 * Microsoft.Win32.TaskScheduler wrapper. SetSchedules registers one weekly-triggered task per
 * schedule in a dedicated folder. Each task name combines a fixed prefix, the action name and a
 * new GUID. GetRestTasks and GetAllRestTasks find tasks by that prefix, GetSchedule rebuilds
 * Schedule objects from each name and first trigger, and DeleteRestTasks removes what GetRestTasks
 * finds. Errors are mostly swallowed: writers and deleters return false on any error, and readers
 * return whatever they collected.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;

using Ralvanex.Tools.Rest.Properties;

using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;

using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.DirectoryServices;

namespace Ralvanex.Tools.Rest
{
    /// <summary>
    /// Every member is static. LastErrorMessage is the only shared state, and SetSchedules
    /// overwrites it on each failure.
    /// </summary>
    class TaskSchedule
    {
        /// <summary>
        /// タスク共通名称 後方に実行時間等を付加する
        /// </summary>
        public const string TaskNamePrefix = "Ralvanex_Rest_";
        /// <summary>
        /// SetSchedules looks this name up case-insensitively, while GetRestTasks uses the
        /// SubFolders indexer.
        /// </summary>
        public const string TaskFolderName = "Ralvanex";

        /// <summary>
        /// 最後に発生したエラーメッセージ
        /// </summary>
        public static string LastErrorMessage = string.Empty;

        /// <summary>
        /// スケジュールリストをタスクスケジューラに送る
        /// </summary>
        /// <param name="scheduleInfo"></param>
        /// <returns></returns>
        public static bool SetSchedules(ScheduleInfo scheduleInfo, bool isAdmin)
        {
            // Any failure, of the service as a whole or of a single schedule, makes the method
            // return false. Schedules that did register stay registered.
            int errCount = 0;
            try
            {
                using (TaskService ts = new TaskService())
                {
                    // The task actions launch this assembly's own file, so the registered tasks
                    // point at wherever the executable lives when this runs.
                    Assembly assm = System.Reflection.Assembly.GetExecutingAssembly();
                    string execFilePath = assm.Location;

                    // Ralvanex Folder
                    TaskFolder targetFolder = null;
                    try
                    {
                        // Subフォルダに目的のフォルダが存在するかどうか
                        foreach (TaskFolder subFolder in ts.RootFolder.SubFolders)
                        {
                            // Case-insensitive match. The loop does not break, so the last
                            // matching folder wins.
                            if (string.Compare(subFolder.Name, TaskFolderName, true) == 0)
                            {
                                targetFolder = subFolder;
                            }
                        }
                        // なかったら目的のフォルダを作成する
                        if (targetFolder == null)
                        {
                            targetFolder = ts.RootFolder.CreateFolder(TaskFolderName);
                        }
                    }
                    catch // フォルダ作成時のエラーはタスクフォルダの直下に登録する
                    {
                        // Any error while listing or creating falls back to the root folder.
                        // GetRestTasks scans the root by prefix too, so tasks registered there are
                        // still found.
                        targetFolder = ts.RootFolder;
                    }

                    foreach (Schedule jschedule in scheduleInfo.Items)
                    {
                        try
                        {
                            // Each schedule gets its own definition. A failure inside this try
                            // skips only that schedule, records its message and moves on.
                            TaskDefinition td = ts.NewTask();

                            // 起床用のタスクオプション
                            if (jschedule.Action == Schedule.Actions.WakeUp)
                            {
                                td.RegistrationInfo.Description = Resources.Msg_TaskDescriptionWakeUp;
                                // WakeToRun lets the task wake the machine, and only WakeUp tasks
                                // set it.
                                td.Settings.WakeToRun = true;
                                // 開始条件
                                td.Principal.LogonType = TaskLogonType.InteractiveToken;
                            }
                            else // 休止用のタスクオプション
                            {
                                td.RegistrationInfo.Description = Resources.Msg_TaskDescriptionSleep;
                                td.Settings.WakeToRun = false;
                                // Admin callers get S4U, which runs without the user logged on and
                                // without a stored password; if that setter throws, ServiceAccount
                                // is used instead. Non-admin callers, and every WakeUp task, run
                                // with InteractiveToken, which requires the user to be logged on.
                                if (isAdmin)
                                {
                                    // 開始条件
                                    try
                                    {
                                        // authentication: account name only
                                        // （認証:アカウント名のみ）  
                                        td.Principal.LogonType = TaskLogonType.S4U;
                                    }
                                    catch // S4Uはかなり新しいタスクスケジューラが必要なのですかさずエラー回避
                                    {
                                        // サービスアカウントで実行する
                                        td.Principal.LogonType = TaskLogonType.ServiceAccount;
                                    }
                                }
                                else
                                {
                                    // 開始条件
                                    td.Principal.LogonType = TaskLogonType.InteractiveToken;
                                }
                            }
                            // Both battery flags are cleared, so the task is neither stopped nor
                            // blocked on battery power.
                            td.Settings.StopIfGoingOnBatteries = false;
                            td.Settings.DisallowStartIfOnBatteries = false;

                            // 制約条件
                            WeeklyTrigger trigger = new WeeklyTrigger(DaysOfTheWeek.Sunday, 1);
                            // This replaces the Sunday passed to the constructor with the mapped
                            // days. The 1 is the interval in weeks, so the trigger fires every
                            // week on those days.
                            trigger.DaysOfWeek = GetDaysOfTheWeekFromSchedule(jschedule);
                            // 繰り返し期間（1分間のみ）
                            trigger.Repetition.Duration = TimeSpan.FromMinutes(1);
                            // 繰返し間隔（なし）
                            trigger.Repetition.Interval = TimeSpan.FromMinutes(0);
                            // 開始日時
                            trigger.StartBoundary = DateTime.Today + TimeSpan.FromHours(jschedule.DateTime.Hour) + TimeSpan.FromMinutes(jschedule.DateTime.Minute) + TimeSpan.FromSeconds(jschedule.DateTime.Second);

                            // The start boundary set above is today's date plus the schedule's
                            // time of day, so 23:30:00 becomes today at 23:30:00 and the date held
                            // in Schedule.DateTime is discarded.
                            td.Triggers.Add(trigger);

                            // 実行するアクション
                            if (jschedule.Action == Schedule.Actions.WakeUp)
                            {
                                // Every action other than WakeUp, including Hibernate, Shutdown
                                // and Reboot, gets the "/sleep" argument; only WakeUp gets
                                // "/quit".
                                td.Actions.Add(new ExecAction(execFilePath, "/quit", null));
                            }
                            else
                            {
                                td.Actions.Add(new ExecAction(execFilePath, "/sleep", null));
                            }

                            // タスク名をつける
                            Guid guid = Guid.NewGuid();
                            {
                                // タスク名 ＜指定した定型文＞ ＋ ＜アクション名＞ ＋ ＜GUIDを文字列化したもの＞
                                string taskName = string.Format("{0}{1}_{2}", TaskNamePrefix, Enum.GetName(typeof(Schedule.Actions), jschedule.Action), guid.ToString());

                                // Example name: "Ralvanex_Rest_WakeUp_" followed by the GUID. The
                                // GUID string uses hyphens, not underscores, so splitting on '_'
                                // leaves the action name at index 2. A fresh GUID means existing
                                // jobs are never replaced: calling this twice without
                                // DeleteRestTasks registers every schedule twice.
                                targetFolder.RegisterTaskDefinition(taskName, td);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the latest message is kept; earlier ones are overwritten.
                            LastErrorMessage = ex.Message;
                            errCount++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the TaskService itself fails. No schedule after that point is
                // registered.
                LastErrorMessage = ex.Message;
                errCount++;
            }
            if (errCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 現在のタスクスケジューラに登録されているパワーセーブツールのタスクを返す
        /// </summary>
        /// <returns></returns>
        public static List<Task> GetAllRestTasks()
        {
            // Searches the root and every folder beneath it. Any exception is swallowed, and the
            // list holds whatever was found before it.
            List<Task> tasks = new List<Task>();
            try
            {
                using (TaskService ts = new TaskService())
                {
                    TaskFolder folder = ts.RootFolder;

                    tasks.AddRange(GetRestTasks(folder, true));
                }
            }
            catch (Exception ex)
            {
            }
            return tasks;
        }

        /// <summary>
        /// 現在のタスクスケジューラに登録されているパワーセーブツールのタスクを返す
        /// </summary>
        /// <returns></returns>
        public static List<Task> GetRestTasks()
        {
            // Scans the root and only the named subfolder, neither recursively. Any exception
            // here, for example from the subfolder lookup, is swallowed, and the root's tasks
            // already added are still returned.
            List<Task> tasks = new List<Task>();
            try
            {
                using (TaskService ts = new TaskService())
                {
                    TaskFolder folder = ts.RootFolder;

                    tasks.AddRange(GetRestTasks(folder, false));

                    TaskFolder subFolder = folder.SubFolders[TaskFolderName];
                    tasks.AddRange(GetRestTasks(subFolder, false));
                }
            }
            catch (Exception ex)
            {
            }
            return tasks;
        }

        public static List<Schedule> ReadScheduleFromTaskScheduler()
        {
            // Uses GetRestTasks, so tasks in other subfolders are not read.
            List<Task> tasks = GetRestTasks();
            List<Schedule> scheduleList = GetSchedule(tasks);
            return scheduleList;
        }

        /// <summary>
        /// TaskからScheduleを取得する
        /// </summary>
        /// <param name="tasks"></param>
        /// <returns></returns>
        public static List<Schedule> GetSchedule(List<Task> tasks)
        {
            // Returns one Schedule per readable task. A task whose parsing fails is left out
            // silently.
            List<Schedule> scheduleList = new List<Schedule>();
            try
            {
                using (TaskService ts = new TaskService())
                {
                    char[] chars = { '_' };
                    foreach (Task task in tasks)
                    {
                        try
                        {
                            Schedule schedule = new Schedule();

                            // Index 2 of the '_'-split name is compared to "WakeUp"
                            // case-insensitively. Every other action name becomes Sleep, so a
                            // Hibernate or Shutdown schedule reads back as Sleep. A name with
                            // fewer than three parts throws into the per-task catch and is
                            // skipped.
                            string[] strs = task.Name.Split(chars);
                            if (string.Compare(strs[2], Enum.GetName(typeof(Schedule.Actions), Schedule.Actions.WakeUp), true) == 0)
                            {
                                schedule.Action = Schedule.Actions.WakeUp;
                            }
                            else
                            {
                                schedule.Action = Schedule.Actions.Sleep;
                            }

                            // Only the first trigger is read. A non-weekly trigger causes the task
                            // to be skipped, and an empty trigger collection throws into the
                            // per-task catch.
                            WeeklyTrigger wt = task.Definition.Triggers[0] as WeeklyTrigger;
                            if (wt == null)
                                continue;

                            DateTime d = wt.StartBoundary;
                            // Puts the boundary's time of day on today's date, the reverse of how
                            // SetSchedules built it: a boundary at 23:30:00 on any date reads back
                            // as today at 23:30:00.
                            schedule.DateTime = DateTime.Today + TimeSpan.FromHours(d.Hour) + TimeSpan.FromMinutes(d.Minute) + TimeSpan.FromSeconds(d.Second);
                            // ScheduleType stays Unknowen because the parameterless constructor
                            // was used.
                            schedule.ExecDays = GetScheduleDaysOfWeek(wt.DaysOfWeek);

                            scheduleList.Add(schedule);
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return scheduleList;
        }

        /// <summary>
        /// Rest用のタスクのみを返す
        /// </summary>
        /// <param name="taskFolder"></param>
        /// <returns></returns>
        public static List<Task> GetRestTasks(TaskFolder taskFolder, bool recursive)
        {
            // Keeps tasks whose name begins with TaskNamePrefix, matched case-sensitively.
            // Failures on a single task or subfolder are skipped one by one. With recursive set, a
            // folder's own tasks come first, then each subfolder's, depth-first.
            List<Task> tasks = new List<Task>();
            try
            {
                foreach (Task t in taskFolder.Tasks)
                {
                    try
                    {
                        if (t.Name.StartsWith(TaskNamePrefix))
                        {
                            tasks.Add(t);
                        }
                    }
                    catch { }
                }
                if (recursive)
                {
                    foreach (TaskFolder tf in taskFolder.SubFolders)
                    {
                        try
                        {
                            tasks.AddRange(GetRestTasks(tf, true));
                        }
                        catch { }
                    }
                }
            }
            catch { }
            return tasks;
        }


        private static DaysOfTheWeek GetDaysOfTheWeekFromSchedule(Schedule schdule)
        {
            // Each day flag is copied by name rather than cast, so the result does not depend on
            // the two enums sharing bit values. Mon|Fri becomes Monday|Friday, and zero stays
            // zero.
            DaysOfTheWeek daysOfTheWeek = 0;

            if ((schdule.ExecDays & Schedule.DaysOfWeek.Mon) == Schedule.DaysOfWeek.Mon)
            {
                daysOfTheWeek |= DaysOfTheWeek.Monday;
            }
            if ((schdule.ExecDays & Schedule.DaysOfWeek.Tue) == Schedule.DaysOfWeek.Tue)
            {
                daysOfTheWeek |= DaysOfTheWeek.Tuesday;
            }
            if ((schdule.ExecDays & Schedule.DaysOfWeek.Wed) == Schedule.DaysOfWeek.Wed)
            {
                daysOfTheWeek |= DaysOfTheWeek.Wednesday;
            }
            if ((schdule.ExecDays & Schedule.DaysOfWeek.Thu) == Schedule.DaysOfWeek.Thu)
            {
                daysOfTheWeek |= DaysOfTheWeek.Thursday;
            }
            if ((schdule.ExecDays & Schedule.DaysOfWeek.Fri) == Schedule.DaysOfWeek.Fri)
            {
                daysOfTheWeek |= DaysOfTheWeek.Friday;
            }
            if ((schdule.ExecDays & Schedule.DaysOfWeek.Sat) == Schedule.DaysOfWeek.Sat)
            {
                daysOfTheWeek |= DaysOfTheWeek.Saturday;
            }
            if ((schdule.ExecDays & Schedule.DaysOfWeek.Sun) == Schedule.DaysOfWeek.Sun)
            {
                daysOfTheWeek |= DaysOfTheWeek.Sunday;
            }
            return daysOfTheWeek;
        }

        public static Schedule.DaysOfWeek GetScheduleDaysOfWeek(DaysOfTheWeek tsDays)
        {
            // Reverse mapping used when reading tasks back; any other bits in tsDays are dropped.
            Schedule.DaysOfWeek daysOfWeek = 0;

            if ((tsDays & DaysOfTheWeek.Monday) == DaysOfTheWeek.Monday)
            {
                daysOfWeek |= Schedule.DaysOfWeek.Mon;
            }
            if ((tsDays & DaysOfTheWeek.Tuesday) == DaysOfTheWeek.Tuesday)
            {
                daysOfWeek |= Schedule.DaysOfWeek.Tue;
            }
            if ((tsDays & DaysOfTheWeek.Wednesday) == DaysOfTheWeek.Wednesday)
            {
                daysOfWeek |= Schedule.DaysOfWeek.Wed;
            }
            if ((tsDays & DaysOfTheWeek.Thursday) == DaysOfTheWeek.Thursday)
            {
                daysOfWeek |= Schedule.DaysOfWeek.Thu;
            }
            if ((tsDays & DaysOfTheWeek.Friday) == DaysOfTheWeek.Friday)
            {
                daysOfWeek |= Schedule.DaysOfWeek.Fri;
            }
            if ((tsDays & DaysOfTheWeek.Saturday) == DaysOfTheWeek.Saturday)
            {
                daysOfWeek |= Schedule.DaysOfWeek.Sat;
            }
            if ((tsDays & DaysOfTheWeek.Sunday) == DaysOfTheWeek.Sunday)
            {
                daysOfWeek |= Schedule.DaysOfWeek.Sun;
            }
            return daysOfWeek;
        }

        /// <summary>
        /// Rest用のタスクを削除する
        /// </summary>
        /// <returns></returns>
        public static bool DeleteRestTasks()
        {
            // Clears only what GetRestTasks finds: the root and the named subfolder.
            List<Task> tasks = GetRestTasks();
            return DeleteTasks(tasks);
        }

        /// <summary>
        /// 指定したタスクを削除する
        /// </summary>
        /// <param name="tasks"></param>
        /// <returns></returns>
        public static bool DeleteTasks(List<Task> tasks)
        {
            int errCount = 0;
            try
            {
                using (TaskService ts = new TaskService())
                {

                    // Maps each task name to its folder path. A second task with the same name
                    // makes Add throw; that is counted as an error and only the first entry is
                    // deleted.
                    Dictionary<string, string> taskInfos = new Dictionary<string, string>();
                    foreach (Task task in tasks)
                    {
                        try
                        {
                            string taskName = task.Name;
                            // "\Ralvanex\Ralvanex_Rest_Sleep_…" gives "\Ralvanex". When no folder
                            // part comes back, the root "\" is used.
                            string folderPath = Path.GetDirectoryName(task.Path);
                            if (string.IsNullOrEmpty(folderPath))
                            {
                                folderPath = "\\";
                            }

                            taskInfos.Add(taskName, folderPath);

                        }
                        catch
                        {
                            errCount++;
                        }
                    }
                    foreach (string taskName in taskInfos.Keys)
                    {
                        string folderPath;
                        // TryGetValue always succeeds here, since the keys come from the same
                        // dictionary.
                        if (taskInfos.TryGetValue(taskName, out folderPath))
                        {
                            try
                            {
                                // Each task is deleted through the folder it was found in. A
                                // failure counts an error, and the remaining tasks are still
                                // attempted.
                                TaskFolder tf = ts.GetFolder(folderPath);
                                tf.DeleteTask(taskName);
                            }
                            catch
                            {
                                errCount++;
                            }
                        }
                    }

                }
            }
            catch
            {
                errCount++;
            }
            if (errCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// このExeのGuidを文字列にして返す
        /// </summary>
        /// <returns></returns>
        public static string GetSelfGuid()
        {
            // Requires the executing assembly to carry a GuidAttribute. That attribute's Value
            // string is returned as written.
            Assembly assembly = Assembly.GetExecutingAssembly();
            System.Runtime.InteropServices.GuidAttribute guid = (System.Runtime.InteropServices.GuidAttribute)System.Runtime.InteropServices.GuidAttribute.GetCustomAttribute(assembly, typeof(System.Runtime.InteropServices.GuidAttribute));
            return guid.Value;
        }

        public static bool IsAdmins()
        {
            try
            {
                WindowsPrincipal principal = Thread.CurrentPrincipal as WindowsPrincipal;
                string name = principal.Identity.Name;
                // With RemoveEmptyEntries, a name without a backslash leaves one element, so
                // strs[1] throws and the method returns false.
                string[] strs = name.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

                // （Trustedなユーザ）が管理者権限のグループに属しているかを調べる 
                string path = string.Format("WinNT://{0}/{1},user", Environment.MachineName, strs[1]);
                DirectoryEntry directoryEntry = new DirectoryEntry(path);

                // Invoke("Groups") yields the user's group objects, and each is wrapped in a
                // DirectoryEntry to read its name.
                object groups = directoryEntry.Invoke("Groups");
                foreach (object group in (IEnumerable)groups)
                {
                    DirectoryEntry groupEntry = new DirectoryEntry(group);
                    string groupName = groupEntry.Name;
                    // 管理者権限は"Administrators"
                    if (string.Compare(groupName, "Administrators", true) == 0)
                        return true;
                }
            }
            catch { }

            // Any exception on the way, including a principal that is not a WindowsPrincipal, also
            // yields false. Only a group named "Administrators", compared case-insensitively,
            // gives true.
            return false;
        }
    }
}
