/*
 * Edits the schedules of one action taken from a ScheduleInfo: the combo box picks a schedule, and
 * the time picker and the seven weekday check boxes show and edit it. Setting ScheduleInfo filters
 * its schedules by _action, then sorts them and binds them to the combo box. Selecting a schedule
 * loads it into the controls through SetSchedule, which sets IsChanging so the change handlers do
 * not write back. A change the user makes is written into the shared Schedule object by
 * SetContorlValueToObject, and OnDataChanged is raised. Action must be set before ScheduleInfo,
 * because the filter reads _action at assignment time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Ralvanex.Tools.Rest
{
    public partial class DaysSchedule : UserControl
    {
        /// <summary>
        /// Both events pass no arguments; subscribers read Schedule, ScheduleList or the combo
        /// index themselves after the event.
        /// </summary>
        public delegate void DataChangedEventHandler();
        public delegate void EditButtonClickedEventHandler();
        public event DataChangedEventHandler OnDataChanged;
        public event EditButtonClickedEventHandler OnEditButtonClicked;

        /// <summary>
        /// Action whose schedules are listed; it is the filter in SetScheduleInfo and the Action
        /// given to schedules created by button_New_Click.
        /// </summary>
        private Schedule.Actions _action = Schedule.Actions.None;
        /// <summary>
        /// Schedule being shown. When the list is non-empty it is the list element itself, so
        /// control edits change that element in place.
        /// </summary>
        private Schedule _schedule;
        private List<Schedule> _scheduleList;
        private ScheduleInfo _scheduleInfo;
        /// <summary>
        /// True while code sets control values, so the CheckedChanged and ValueChanged handlers
        /// neither write back nor raise OnDataChanged.
        /// </summary>
        private bool _isChanging;
        private object _lockObject = new object();
        private bool _isEditable = true;

        /// <summary>
        /// The getter has side effects: it copies the control values into _schedule, creates a new
        /// Schedule if none exists, and reassigns the combo's selected index.
        /// </summary>
        public Schedule Schedule
        {
            get
            {
                this.SetContorlValueToObject();
                return this._schedule;
            }
            private set
            {
                this.SetSchedule(value);
            }
        }
        public List<Schedule> ScheduleList
        {
            get { return this._scheduleList; }
            // Assigning routes through SetScheduleList, which rebinds the combo box and loads the
            // first schedule.
            private set
            {
                this.SetScheduleList(value);
            }
        }
        public ScheduleInfo ScheduleInfo
        {
            get { return this._scheduleInfo; }
            // Every assignment queries the schedules again; New and Delete reassign the same
            // instance to rebuild the list after changing its Items.
            set{
                this.SetScheduleInfo(value);
            }
        }
        public Schedule.Actions Action
        {
            get { return this._action; }
            set { this._action = value; }
        }
        /// <summary>
        /// Reads and writes go through _lockObject.
        /// </summary>
        private bool IsChanging
        {
            get
            {
                lock (this._lockObject)
                {
                    return this._isChanging;
                }
            }
            set
            {
                lock (this._lockObject)
                {
                    this._isChanging = value;
                }
            }
        }
        public bool IsEditable
        {
            get { return this._isEditable; }
            // False disables everything but the edit button, which is visible only in that mode.
            // True only records the flag and hides the button; the controls are enabled again by
            // the next SetScheduleList.
            set
            {
                this._isEditable = value;
                if (!this._isEditable)
                {
                    DisableControlsExceptEditButton();
                }
                this.button_edit.Visible = !this.IsEditable;
            }
        }

        public int GetCurrentScheduleListIndex()
        {
            return this.comboBox_ScheduleList.SelectedIndex;
        }

        /// <summary>
        /// With an empty list the only item is the placeholder, so 0 is the one valid index.
        /// </summary>
        public void SetCurrentScheduleListIndex(int index)
        {
            this.comboBox_ScheduleList.SelectedIndex = index;
        }

        public DaysSchedule()
        {
            InitializeComponent();

            // Starts with all seven days checked, matching the All value SetContorlValueToObject
            // stores when no day is checked.
            SetCheckedAllDayCheckBox();
        }

        private void SetScheduleInfo(ScheduleInfo value)
        {
            this._scheduleInfo = value;
            // GetSchedules(this._action) filters by the action current at this moment.
            this.ScheduleList =
                this._scheduleInfo.GetSchedules(this._action);
        }

        public void SetScheduleList(List<Schedule> scheduleList)
        {
            this._scheduleList = scheduleList;
            // Enabled here for both branches; CorrectControlsEnabled locks it again when
            // IsEditable is false.
            this.button_New.Enabled = true;
            // List.Sort uses the default comparer of Schedule; the first element after sorting is
            // loaded and selected.
            if (this._scheduleList != null && this._scheduleList.Count > 0)
            {
                this._scheduleList.Sort();
                this.EnableContorlsExceptNewButton(true);
                this.comboBox_ScheduleList.DataSource = this._scheduleList;
                this.comboBox_ScheduleList.DisplayMember = "DisplayName";
                this.Schedule = this._scheduleList[0];
                this.comboBox_ScheduleList.SelectedIndex = 0;
            }
            else
            {
                // The combo box must be unbound before Items.Add, because the items of a
                // data-bound combo box cannot be modified. Clearing keeps a single placeholder.
                this.comboBox_ScheduleList.DataSource = null;
                this.comboBox_ScheduleList.Items.Clear();
                // The placeholder text comes from the resources, not from the designer's literal
                // item.
                this.comboBox_ScheduleList.Items.Add(
                    string.Format("- {0} -", Properties.Resources.Msg_Unsetting));
                this.comboBox_ScheduleList.SelectedIndex = 0;
                // DateTime.Today is midnight, so an empty list shows 00:00 with no day checked.
                this.dateTimePicker1.Value = DateTime.Today;
                this.ClearAllDayCheckBox();
                this.EnableContorlsExceptNewButton(false);
            }
        }

        /// <summary>
        /// button_New is left as the caller set it. CorrectControlsEnabled then forces the edit
        /// controls off in read-only mode but does not touch the combo box, which keeps the state
        /// set here.
        /// </summary>
        private void EnableContorlsExceptNewButton(bool enabled)
        {
            this.comboBox_ScheduleList.Enabled = enabled;
            this.dateTimePicker1.Enabled = enabled;
            this.flowLayoutPanel1.Enabled = enabled;
            this.button_Delete.Enabled = enabled;

            this.CorrectControlsEnabled();
        }

        /// <summary>
        /// Unlike CorrectControlsEnabled, this also disables the combo box.
        /// </summary>
        private void DisableControlsExceptEditButton()
        {
            this.comboBox_ScheduleList.Enabled = false;
            this.button_New.Enabled = false;
            this.dateTimePicker1.Enabled = false;
            this.flowLayoutPanel1.Enabled = false;
            this.button_Delete.Enabled = false;
        }

        private void CorrectControlsEnabled()
        {
            if (!this._isEditable)
            {
                this.button_New.Enabled = false;
                this.dateTimePicker1.Enabled = false;
                this.flowLayoutPanel1.Enabled = false;
                this.button_Delete.Enabled = false;
            }
        }

        /// <summary>
        /// The schedule must not be null, since its DateTime and ExecDays are read. The previous
        /// IsChanging value is restored rather than cleared, so an outer caller that already set it
        /// keeps its guard.
        /// </summary>
        public void SetSchedule(Schedule schedule)
        {
            this._schedule = schedule;

            bool isChangingOld = this.IsChanging;
            this.IsChanging = true;

            this.dateTimePicker1.Value = schedule.DateTime;
            // Boxes are cleared first and then only matching flags are checked; for example,
            // ExecDays Mon|Wed leaves exactly Monday and Wednesday checked.
            this.ClearAllDayCheckBox();
            if ((schedule.ExecDays & Schedule.DaysOfWeek.Mon) == Schedule.DaysOfWeek.Mon)
            {
                checkBox_Mon.Checked = true;
            }
            if ((schedule.ExecDays & Schedule.DaysOfWeek.Tue) == Schedule.DaysOfWeek.Tue)
            {
                checkBox_Tue.Checked = true;
            }
            if ((schedule.ExecDays & Schedule.DaysOfWeek.Wed) == Schedule.DaysOfWeek.Wed)
            {
                checkBox_Wed.Checked = true;
            }
            if ((schedule.ExecDays & Schedule.DaysOfWeek.Thu) == Schedule.DaysOfWeek.Thu)
            {
                checkBox_Thu.Checked = true;
            }
            if ((schedule.ExecDays & Schedule.DaysOfWeek.Fri) == Schedule.DaysOfWeek.Fri)
            {
                checkBox_Fri.Checked = true;
            }
            if ((schedule.ExecDays & Schedule.DaysOfWeek.Sat) == Schedule.DaysOfWeek.Sat)
            {
                checkBox_Sat.Checked = true;
            }
            if ((schedule.ExecDays & Schedule.DaysOfWeek.Sun) == Schedule.DaysOfWeek.Sun)
            {
                checkBox_Sun.Checked = true;
            }

            this.IsChanging = isChangingOld;
        }

        private void ClearAllDayCheckBox()
        {
            bool isChangingOld = this.IsChanging;
            this.IsChanging = true;

            // Only FlowLayoutPanels among the direct children are searched, because the day check
            // boxes live inside flowLayoutPanel1.
            foreach (Control control in this.Controls)
            {
                if (control is FlowLayoutPanel)
                {
                    foreach (Control c in control.Controls)
                    {
                        CheckBox checkbox = c as CheckBox;
                        if (checkbox != null)
                        {
                            checkbox.Checked = false;
                        }
                    }
                }
            }

            this.IsChanging = isChangingOld;
        }

        private void SetCheckedAllDayCheckBox()
        {
            bool isChangingOld = this.IsChanging;
            this.IsChanging = true;

            foreach (Control control in this.Controls)
            {
                if (control is FlowLayoutPanel)
                {
                    foreach (Control c in control.Controls)
                    {
                        CheckBox checkbox = c as CheckBox;
                        if (checkbox != null)
                        {
                            checkbox.Checked = true;
                        }
                    }
                }
            }

            this.IsChanging = isChangingOld;
        }

        /// <summary>
        /// Binding on the list is suspended while the bound object changes, and the combo index
        /// saved at entry is applied again after binding resumes.
        /// </summary>
        private void SetContorlValueToObject()
        {
            int selectedIndex = this.comboBox_ScheduleList.SelectedIndex;
            System.Windows.Forms.BindingManagerBase bindingManager =
                this.comboBox_ScheduleList.BindingContext[this._scheduleList];
            bindingManager.SuspendBinding();

            if (this._schedule == null)
            {
                this._schedule = new Schedule();
            }

            this._schedule.DateTime = this.dateTimePicker1.Value;

            Schedule.DaysOfWeek flags = 0;
            if (this.checkBox_Mon.Checked)
            {
                flags |= Schedule.DaysOfWeek.Mon;
            }
            if (this.checkBox_Tue.Checked)
            {
                flags |= Schedule.DaysOfWeek.Tue;
            }
            if (this.checkBox_Wed.Checked)
            {
                flags |= Schedule.DaysOfWeek.Wed;
            }
            if (this.checkBox_Thu.Checked)
            {
                flags |= Schedule.DaysOfWeek.Thu;
            }
            if (this.checkBox_Fri.Checked)
            {
                flags |= Schedule.DaysOfWeek.Fri;
            }
            if (this.checkBox_Sat.Checked)
            {
                flags |= Schedule.DaysOfWeek.Sat;
            }
            if (this.checkBox_Sun.Checked)
            {
                flags |= Schedule.DaysOfWeek.Sun;
            }
            // No checked day is stored as All, so an empty choice means every day; Tue and Fri
            // checked gives Tue|Fri.
            if (flags > 0)
            {
                this._schedule.ExecDays = flags;
            }
            else
            {
                this._schedule.ExecDays = Schedule.DaysOfWeek.All;
            }

            bindingManager.ResumeBinding();
            this.comboBox_ScheduleList.SelectedIndex = selectedIndex;
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.IsChanging)
            {
                return;
            }

            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                // Unchecking the last checked box checks it again, so at least one day stays
                // checked.
                if (!checkBox.Checked)
                {
                    int cnt = 0;
                    foreach (Control control in this.Controls)
                    {
                        if (control is FlowLayoutPanel)
                        {
                            foreach (Control c in control.Controls)
                            {
                                CheckBox cb = c as CheckBox;
                                if (cb != null)
                                {
                                    if (cb.Checked)
                                    {
                                        cnt++;
                                    }
                                }
                            }
                        }
                    }
                    if (cnt < 1)
                    {
                        // This re-enters the handler with IsChanging false, so the inner call also
                        // saves and raises OnDataChanged before the outer call does.
                        checkBox.Checked = true;
                    }
                }
            }
            this.SetContorlValueToObject();
            if (this.OnDataChanged != null)
            {
                this.OnDataChanged();
            }
        }

        /// <summary>
        /// The list is not re-sorted here; re-sorting waits until the picker loses focus.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (this.IsChanging)
            {
                return;
            }

            this.SetContorlValueToObject();
            if (this.OnDataChanged != null)
            {
                this.OnDataChanged();
            }
        }

        /// <summary>
        /// The list is re-sorted by the edited time and the same object is selected again, so the
        /// selection follows the schedule to its new position.
        /// </summary>
        private void dateTimePicker1_Leave(object sender, EventArgs e)
        {
            System.Windows.Forms.BindingManagerBase bindingManager =
                this.comboBox_ScheduleList.BindingContext[this._scheduleList];
            bindingManager.SuspendBinding();
            this._scheduleList.Sort();
            bindingManager.ResumeBinding();
            this.comboBox_ScheduleList.SelectedItem = this._schedule;
        }

        /// <summary>
        /// HasSchedule reports the action of the clashing entry through the out parameter, and the
        /// message names it. Returns false on a clash whether or not the message is shown.
        /// </summary>
        public bool IsPossibleToRegistSchedule(Schedule schedule, bool showMessage)
        {
            Schedule.Actions actions;
            if (this._scheduleInfo.HasSchedule(schedule, out actions))
            {
                if (showMessage)
                {
                    string message = string.Format("{0}({1}) {2}", Properties.Resources.Msg_RegisteredTime,
                        Schedule.GetActionLocalName(actions), Properties.Resources.Msg_SpecifyOtherTime);
                    string title = Application.ProductName;
                    MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return false;
            }
            return true;
        }

        private void comboBox_ScheduleList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // The placeholder item is a string, so it yields null and is ignored.
                Schedule schedule = comboBox.SelectedItem as Schedule;
                if (schedule != null)
                {
                    this.Schedule = schedule;
                }
            }
        }

        private void button_New_Click(object sender, EventArgs e)
        {
            // A new schedule cannot be added while the current one clashes with a registered time.
            if (!IsPossibleToRegistSchedule(this._schedule, true))
            {
                return;
            }
            Schedule schedule = new Schedule();
            DateTime now = DateTime.Now;
            // Starts at the current minute with seconds dropped and moves one minute forward until
            // no clash: at 08:30:45 with 08:30 and 08:31 taken, it ends at 08:32.
            schedule.DateTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            schedule.ExecDays = Schedule.DaysOfWeek.All;
            schedule.Action = this._action;
            Schedule.Actions actions;
            while (this._scheduleInfo.HasSchedule(schedule, out actions))
            {
                schedule.DateTime += TimeSpan.FromMinutes(1);
            }
            this._scheduleInfo.Items.Add(schedule);
            // Reassigning rebuilds and re-sorts the list, and only then is the new object
            // selected.
            this.ScheduleInfo = this._scheduleInfo;
            this.comboBox_ScheduleList.SelectedItem = schedule;
            if (this.OnDataChanged != null)
            {
                this.OnDataChanged();
            }
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            ComboBox comboBox = this.comboBox_ScheduleList;
            int selectedIndex = comboBox.SelectedIndex;
            // The current schedule is removed from the shared ScheduleInfo, not only from this
            // control's list.
            this._scheduleInfo.Items.Remove(this._schedule);
            this.ScheduleInfo = this._scheduleInfo;
            if (selectedIndex >= 0)
            {
                // The same position is kept, limited to the last item: deleting index 2 of 3
                // selects index 1. When the list becomes empty, only the placeholder remains, at
                // index 0.
                comboBox.SelectedIndex = (selectedIndex >= comboBox.Items.Count) ?
                     comboBox.Items.Count - 1 : selectedIndex;
            }
            if (this.OnDataChanged != null)
            {
                this.OnDataChanged();
            }
        }

        private void button_edit_Click(object sender, EventArgs e)
        {
            if (this.OnEditButtonClicked != null)
            {
                this.OnEditButtonClicked();
            }
        }

        private void DaysSchedule_Load(object sender, EventArgs e)
        {
            // GetShieldIcon may return null, in which case the button has no image.
            System.Drawing.Icon icon = Common.GetShieldIcon(true);
            this.button_edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_edit.Image = (icon != null) ? icon.ToBitmap() : null;
        }

        private void comboBox_ScheduleList_Enter(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }
            // Entering the combo box while the current schedule clashes shows the message and
            // sends focus back to the time picker.
            if (!this.IsPossibleToRegistSchedule(this._schedule, true))
            {
                this.dateTimePicker1.Focus();
            }
        }
    }
}
