using System;
using System.Collections.Generic;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace Ralvanex.Tools.Rest.Tests
{
    public class TaskScheduleTests : TempStore
    {
        [Fact]
        public void SchedulesAreReadBackAndGoneAfterDelete()
        {
            ScheduleInfo info = new ScheduleInfo();
            info.Items.Add(NewSchedule(Schedule.Actions.Sleep, new TimeSpan(23, 30, 0),
                Schedule.DaysOfWeek.Mon | Schedule.DaysOfWeek.Wed));
            info.Items.Add(NewSchedule(Schedule.Actions.WakeUp, new TimeSpan(6, 15, 30), Schedule.DaysOfWeek.Sat));

            Assert.True(TaskSchedule.SetSchedules(info, false));
            List<Schedule> read = TaskSchedule.ReadScheduleFromTaskScheduler();
            read.Sort();

            Assert.Equal(2, read.Count);
            Assert.Equal(Schedule.Actions.WakeUp, read[0].Action);
            Assert.Equal(DateTime.Today + new TimeSpan(6, 15, 30), read[0].DateTime);
            Assert.Equal(Schedule.DaysOfWeek.Sat, read[0].ExecDays);
            Assert.Equal(Schedule.Actions.Sleep, read[1].Action);
            Assert.Equal(DateTime.Today + new TimeSpan(23, 30, 0), read[1].DateTime);
            Assert.Equal(Schedule.DaysOfWeek.Mon | Schedule.DaysOfWeek.Wed, read[1].ExecDays);

            Assert.True(TaskSchedule.DeleteRestTasks());
            Assert.Empty(TaskSchedule.ReadScheduleFromTaskScheduler());
            Assert.Empty(JobFiles);
        }

        [Fact]
        public void JobsThatDoNotFitAreSkippedAndMissingOnesFailToDelete()
        {
            List<Task> tasks;
            using (TaskService ts = new TaskService())
            {
                TaskFolder folder = ts.RootFolder.CreateFolder(TaskSchedule.TaskFolderName);
                TaskDefinition weekly = ts.NewTask();
                weekly.Triggers.Add(new WeeklyTrigger(DaysOfTheWeek.Monday, 1));
                folder.RegisterTaskDefinition("Other_Job", weekly);
                folder.RegisterTaskDefinition(TaskSchedule.TaskNamePrefix + "Sleep_untriggered", ts.NewTask());
                folder.RegisterTaskDefinition(TaskSchedule.TaskNamePrefix + "WakeUp_weekly", weekly);
                tasks = folder.Tasks;
            }

            List<Schedule> read = TaskSchedule.ReadScheduleFromTaskScheduler();
            Assert.Single(read);
            Assert.Equal(Schedule.Actions.WakeUp, read[0].Action);
            Assert.Equal(Schedule.DaysOfWeek.Mon, read[0].ExecDays);
            Assert.Single(TaskSchedule.GetSchedule(tasks));

            Assert.True(TaskSchedule.DeleteTasks(tasks));
            Assert.False(TaskSchedule.DeleteTasks(tasks));
        }
    }
}
