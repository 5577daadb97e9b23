using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvanex.Tools.Rest.Tests
{
    /// <summary>
    /// Points the Task Scheduler and powrprof stand-ins at a fresh folder of the test's own.
    /// </summary>
    public abstract class TempStore : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "rest-tests-" + Guid.NewGuid());

        protected TempStore()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("TASKSCHEDULER_STUB_ROOT", Path.Combine(Folder, "tasks"));
            Environment.SetEnvironmentVariable("POWRPROF_STUB_FILE", PowerFile);
        }

        protected string PowerFile
        {
            get { return Path.Combine(Folder, "power.txt"); }
        }

        protected string[] JobFiles
        {
            get { return Directory.GetFiles(Path.Combine(Folder, "tasks"), "*", SearchOption.AllDirectories); }
        }

        protected static Schedule NewSchedule(Schedule.Actions action, TimeSpan time, Schedule.DaysOfWeek days)
        {
            Schedule schedule = new Schedule(DateTime.Today + time, days);
            schedule.Action = action;
            return schedule;
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
