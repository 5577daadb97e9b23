using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Ralvanex.Tools.Rest.Tests
{
    public class MainFormTests : TempStore
    {
        private readonly MainForm _form = new MainForm();

        public MainFormTests()
        {
            ScheduleInfo info = new ScheduleInfo();
            info.Items.Add(NewSchedule(Schedule.Actions.Sleep, new TimeSpan(23, 30, 0), Schedule.DaysOfWeek.Mon));
            info.Items.Add(NewSchedule(Schedule.Actions.WakeUp, new TimeSpan(6, 15, 0), Schedule.DaysOfWeek.Sat));
            TaskSchedule.SetSchedules(info, false);
            _form.Show();
        }

        private T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ShowsTheRegisteredSchedulesAndOkRegistersThemAgain()
        {
            Assert.Equal("23:30:00 月", Find<ComboBox>(Find<GroupBox>(_form, "groupBox_SleepTime"), "comboBox_ScheduleList").Text);
            Assert.Equal("06:15:00 土", Find<ComboBox>(Find<GroupBox>(_form, "groupBox_WakeUpTime"), "comboBox_ScheduleList").Text);
            string[] before = JobFiles;

            Find<Button>(_form, "button_OK").PerformClick();

            Assert.True(_form.IsDisposed);
            Assert.Equal(2, JobFiles.Length);
            Assert.Empty(JobFiles.Intersect(before));
            Assert.Equal(2, TaskSchedule.ReadScheduleFromTaskScheduler().Count);
            string[] power = File.ReadAllLines(PowerFile);
            Assert.Contains(power, line => line.Contains("bd3b718a-0680-4d9d-8ab2-e1d2b4ac806d AC 1"));
            Assert.Contains(power, line => line.Contains("bd3b718a-0680-4d9d-8ab2-e1d2b4ac806d DC 1"));
        }

        [Fact]
        public void CancelClosesWithoutRegistering()
        {
            string[] before = JobFiles;

            Find<Button>(_form, "button_Cancel").PerformClick();

            Assert.True(_form.IsDisposed);
            Assert.Equal(before, JobFiles);
            Assert.False(File.Exists(PowerFile));
        }

        [Fact]
        public void ReopensAtThePositionAndEntriesGivenOnTheCommandLine()
        {
            _form.Close();
            ScheduleInfo info = new ScheduleInfo();
            info.Items.Add(NewSchedule(Schedule.Actions.Sleep, new TimeSpan(22, 0, 0), Schedule.DaysOfWeek.Mon));
            info.Items.Add(NewSchedule(Schedule.Actions.Sleep, new TimeSpan(23, 0, 0), Schedule.DaysOfWeek.Tue));
            TaskSchedule.SetSchedules(info, false);

            using (MainForm form = new MainForm(100, 50, 1, 0))
            {
                form.Show();
                Assert.Equal(100, form.Left);
                Assert.Equal(50, form.Top);
                Assert.Equal("23:00:00 火", Find<ComboBox>(Find<GroupBox>(form, "groupBox_SleepTime"), "comboBox_ScheduleList").Text);
            }
        }
    }
}
