using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Ralvanex.Tools.Rest.Tests
{
    /// <summary>
    /// A DaysSchedule set up as MainForm sets one up in an elevated window.
    /// </summary>
    public class DaysScheduleTests : IDisposable
    {
        private readonly Form _form = new Form();
        private readonly DaysSchedule _control = new DaysSchedule();
        private readonly ScheduleInfo _info = new ScheduleInfo();
        private int _changes;

        public DaysScheduleTests()
        {
            _form.Show();
            _control.IsEditable = true;
            _control.Action = Schedule.Actions.Sleep;
            _control.OnDataChanged += () => _changes++;
            _form.Controls.Add(_control);
            _control.ScheduleInfo = _info;
            _changes = 0;
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)_control.Controls.Find(name, true)[0];
        }

        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        [Fact]
        public void NewAddsEntriesAtTheNextFreeMinuteOnAllDays()
        {
            DateTime now = DateTime.Now;
            DateTime minute = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);

            Click("button_New");
            Click("button_New");

            List<Schedule> list = _control.ScheduleList;
            Assert.Equal(2, list.Count);
            Assert.InRange(list[0].DateTime, minute, DateTime.Now);
            Assert.Equal(list[0].DateTime.AddMinutes(1), list[1].DateTime);
            Assert.All(list, s => Assert.Equal(Schedule.DaysOfWeek.All, s.ExecDays));
            Assert.All(list, s => Assert.Equal(Schedule.Actions.Sleep, s.Action));
            Assert.Equal(list, _info.Items);
            Assert.Equal(2, _changes);
        }

        [Fact]
        public void EditsWriteIntoTheSelectedEntryAndKeepOneDay()
        {
            Click("button_New");
            Schedule entry = _control.ScheduleList[0];

            foreach (string day in new[] { "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" })
            {
                Find<CheckBox>("checkBox_" + day).Checked = false;
            }
            Assert.Equal(Schedule.DaysOfWeek.Mon, entry.ExecDays);

            Find<CheckBox>("checkBox_Mon").Checked = false;
            Assert.True(Find<CheckBox>("checkBox_Mon").Checked);
            Assert.Equal(Schedule.DaysOfWeek.Mon, entry.ExecDays);

            Find<DateTimePicker>("dateTimePicker1").Value = DateTime.Today + new TimeSpan(6, 15, 0);
            Assert.Equal(new TimeSpan(6, 15, 0), entry.DateTime.TimeOfDay);
            Assert.True(_changes > 1);
        }

        [Fact]
        public void DeleteRemovesTheSelectedEntryAndKeepsThePosition()
        {
            Click("button_New");
            Click("button_New");
            Click("button_New");
            ComboBox list = Find<ComboBox>("comboBox_ScheduleList");
            list.SelectedIndex = 1;
            Schedule selected = _control.ScheduleList[1];

            Click("button_Delete");

            Assert.Equal(2, _info.Items.Count);
            Assert.DoesNotContain(selected, _info.Items);
            Assert.Equal(1, list.SelectedIndex);
        }

        [Fact]
        public void NewFollowsIsEditableOnceTheSchedulesAreSetAgain()
        {
            _control.IsEditable = false;
            _control.ScheduleInfo = _info;
            Assert.False(Find<Button>("button_New").Enabled);

            _control.IsEditable = true;
            _control.ScheduleInfo = _info;
            Assert.True(Find<Button>("button_New").Enabled);
        }

        [Fact]
        public void AnEntryClashesOnlyAtTheSameTimeOnASharedDay()
        {
            Schedule sleep = new Schedule(DateTime.Today.AddHours(7), Schedule.DaysOfWeek.Mon | Schedule.DaysOfWeek.Wed);
            Schedule wakeUp = new Schedule(DateTime.Today.AddHours(7), Schedule.DaysOfWeek.Wed | Schedule.DaysOfWeek.Fri);
            wakeUp.Action = Schedule.Actions.WakeUp;
            _info.Items.Add(sleep);
            _info.Items.Add(wakeUp);

            Assert.False(_control.IsPossibleToRegistSchedule(sleep, false));
            wakeUp.ExecDays = Schedule.DaysOfWeek.Fri;
            Assert.True(_control.IsPossibleToRegistSchedule(sleep, false));
            wakeUp.ExecDays = Schedule.DaysOfWeek.Mon;
            wakeUp.DateTime = wakeUp.DateTime.AddSeconds(1);
            Assert.True(_control.IsPossibleToRegistSchedule(sleep, false));
        }

        public void Dispose()
        {
            _form.Dispose();
        }
    }
}
