/*
 * Models a recurring power-management schedule as a time of day, a weekday bit set and an action.
 * ScheduleInfo holds a list of these and answers conflict, time and action lookups over it. Those
 * lookups use only the hour, minute and second of Schedule.DateTime and ignore the date.
 * CompareTo, by contrast, compares the whole DateTime. Static helpers turn the weekday bits into
 * joined day names, either enum names or localized resource strings, and map actions to localized
 * labels.
 */
using System;
using System.Collections.Generic;

namespace Ralvanex.Tools.Rest
{
    /// <summary>
    /// スリープスケジュール一覧
    /// </summary>
    public class ScheduleInfo
    {
        /// <summary>
        /// スケジュール一覧
        /// </summary>
        public List<Schedule> Items { get; set; } = new List<Schedule>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScheduleInfo()
        {
        }
        /// <summary>
        /// 指定したスケジュールとかぶった時にtrueを返す
        /// </summary>
        /// <param name="schedule">対象のスケジュール</param>
        /// <param name="action">かぶったスケジュールのアクション</param>
        /// <returns>true:かぶっている </returns>
        public bool HasSchedule(Schedule schedule, out Schedule.Actions action)
        {
            // action is reset first so callers see None whenever no conflict is found.
            action = Schedule.Actions.None;
            // Only the time of day is compared; the date and milliseconds are dropped, so two
            // schedules at 07:30:00 on different dates still collide.
            TimeSpan ts = new TimeSpan(schedule.DateTime.Hour, schedule.DateTime.Minute, schedule.DateTime.Second);
            foreach (Schedule s in Items)
            {
                TimeSpan bt = new TimeSpan(s.DateTime.Hour, s.DateTime.Minute, s.DateTime.Second);
                // 時刻が同じ　かつ　　自分自身ではない　かつ　曜日が重複
                if (ts.CompareTo(bt) == 0 && schedule != s && ((schedule.ExecDays & s.ExecDays) > 0))
                {
                    // Only the first conflicting entry in list order is reported.
                    action = s.Action;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定した時刻の一致するスケジュールを返す
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public Schedule GetSchedule(TimeSpan time)
        {
            // Returns the first entry whose time of day equals time exactly, ignoring weekdays and
            // action. A time carrying milliseconds or a day component never matches, because bt
            // has neither.
            foreach (Schedule s in Items)
            {
                TimeSpan bt = new TimeSpan(s.DateTime.Hour, s.DateTime.Minute, s.DateTime.Second);
                if (time.CompareTo(bt) == 0)
                {
                    return s;
                }
            }

            // Also returned when Items is empty.
            return null;
        }

        /// <summary>
        /// Builds a new list of the entries with the given action, in Items order. The result is
        /// empty, never null, when none match, and changing it does not change Items.
        /// </summary>
        public List<Schedule> GetSchedules(Schedule.Actions action)
        {
            List<Schedule> schedules = new List<Schedule>();
            foreach (Schedule s in Items)
            {
                if (s.Action == action)
                {
                    schedules.Add(s);
                }
            }
            return schedules;
        }
    }

    /// <summary>
    /// スリープスケジュール
    /// </summary>
    public class Schedule : IComparable<Schedule>
    {
        /// <summary>
        /// スケジュール種別
        /// </summary>
        public enum ScheduleTypes
        {
            Date,
            DaysOfWeek,
            Month,
            Unknowen,
        }

        /// <summary>
        /// 実行する曜日
        /// </summary>
        public enum DaysOfWeek
        {
            /// <summary>
            /// One bit per day, with Monday lowest. Days are combined with | and tested with &amp;,
            /// and All (0x7F) is the OR of all seven bits. Zero (no days) is possible and produces
            /// empty day strings.
            /// </summary>
            Mon = 0x01,
            Tue = 0x02,
            Wed = 0x04,
            Thu = 0x08,
            Fri = 0x10,
            Sat = 0x20,
            Sun = 0x40,
            All = 0x7F,
        }

        /// <summary>
        /// 実行するアクション
        /// </summary>
        public enum Actions
        {
            /// <summary>
            /// Sleep is value 0, so a Schedule whose Action is never set holds Sleep.
            /// </summary>
            Sleep,
            Hibernate,
            WakeUp,
            Shutdown,
            Reboot,
            Extend,
            None,
        }

        /// <summary>
        /// 指定したActionに対応するLocalな文字列を返す
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static string GetActionLocalName(Actions action)
        {
            // Any value without its own case, including None and out-of-range casts, falls through
            // to the None resource.
            string text = string.Empty;
            switch (action)
            {
                case Schedule.Actions.Sleep:
                    text = Properties.Resources.Sleep;
                    break;
                case Schedule.Actions.Hibernate:
                    text = Properties.Resources.Hibernate;
                    break;
                case Schedule.Actions.WakeUp:
                    text = Properties.Resources.WakeUp;
                    break;
                case Schedule.Actions.Shutdown:
                    text = Properties.Resources.Shutdown;
                    break;
                case Schedule.Actions.Reboot:
                    text = Properties.Resources.Reboot;
                    break;
                case Schedule.Actions.Extend:
                    text = Properties.Resources.Extend;
                    break;
                case Schedule.Actions.None:
                default:
                    text = Properties.Resources.None;
                    break;
            }

            return text;
        }



        /// <summary>
        /// 実行する曜日
        /// </summary>
        private DaysOfWeek _execDays;

        /// <summary>
        /// 実行する時刻
        /// </summary>
        private DateTime _dateTime;

       ///<summary>
       /// 実行するアクション
       /// </summary>
        private Actions _action;

        /// <summary>
        /// 現在未使用（日付指定用）
        /// </summary>
        private ScheduleTypes _scheduleTye = ScheduleTypes.Unknowen;

        public DaysOfWeek ExecDays
        {
            set
            {
                _execDays = value;
            }
            get
            {
                return _execDays;
            }
        }

        public DateTime DateTime
        {
            set
            {
                _dateTime = value;
            }
            get
            {
                return _dateTime;
            }
        }

        public Actions Action
        {
            set
            {
                _action = value;
            }
            get
            {
                return _action;
            }
        }

        public ScheduleTypes ScheduleType
        {
            set
            {
                _scheduleTye = value;
            }
            get
            {
                return _scheduleTye;
            }
        }
        #region ToStringできなくなるから名前変える
        public string DisplayName
        {
            get
            {
                // Example: 07:30:00 with Mon|Fri gives "07:30:00 " followed by the localized Mon
                // and Fri names joined by ",". With no days set, the result ends in a trailing
                // space.
                string sDate = DateTime.ToString("HH:mm:ss");
                string sDays = GetExecDaysLocalString(ExecDays, ",");
                string result = string.Format("{0} {1}", sDate, sDays);
                return result;
            }
        }
        #endregion

        /// <summary>
        /// Leaves ExecDays at 0 and Action at Sleep, the enum defaults. Such an instance overlaps
        /// no weekday in HasSchedule until ExecDays is set.
        /// </summary>
        public Schedule()
        {
            _scheduleTye = ScheduleTypes.Unknowen;
        }
        /// <summary>
        /// Action is not a parameter here and stays Sleep.
        /// </summary>
        public Schedule(DateTime dateTime, DaysOfWeek execDays)
        {
            _scheduleTye = ScheduleTypes.DaysOfWeek;
            _dateTime = dateTime;
            _execDays = execDays;
        }

        /// <summary>
        /// Overwrites all four values on the target, which must not be null. All four are value
        /// types, so the two objects share nothing afterwards.
        /// </summary>
        public void CopyTo(Schedule schedue)
        {
            schedue.ScheduleType = _scheduleTye;
            schedue.DateTime = _dateTime;
            schedue.ExecDays = _execDays;
            schedue.Action = _action;
        }

        /// <summary>
        /// Appends each set day's enum name plus the separator in Monday-to-Sunday order, then cuts
        /// off the final separator. Mon|Sun with ", " gives "Mon, Sun", and zero days gives an
        /// empty string. Bits outside 0x7F are ignored.
        /// </summary>
        public static string GetExecDaysString(DaysOfWeek execDays, string sepalator)
        {
            string result = string.Empty;

            if ((execDays & DaysOfWeek.Mon) == DaysOfWeek.Mon)
            {
                result += Enum.GetName(typeof(DaysOfWeek), DaysOfWeek.Mon) + sepalator;
            }
            if ((execDays & DaysOfWeek.Tue) == DaysOfWeek.Tue)
            {
                result += Enum.GetName(typeof(DaysOfWeek), DaysOfWeek.Tue) + sepalator;
            }
            if ((execDays & DaysOfWeek.Wed) == DaysOfWeek.Wed)
            {
                result += Enum.GetName(typeof(DaysOfWeek), DaysOfWeek.Wed) + sepalator;
            }
            if ((execDays & DaysOfWeek.Thu) == DaysOfWeek.Thu)
            {
                result += Enum.GetName(typeof(DaysOfWeek), DaysOfWeek.Thu) + sepalator;
            }
            if ((execDays & DaysOfWeek.Fri) == DaysOfWeek.Fri)
            {
                result += Enum.GetName(typeof(DaysOfWeek), DaysOfWeek.Fri) + sepalator;
            }
            if ((execDays & DaysOfWeek.Sat) == DaysOfWeek.Sat)
            {
                result += Enum.GetName(typeof(DaysOfWeek), DaysOfWeek.Sat) + sepalator;
            }
            if ((execDays & DaysOfWeek.Sun) == DaysOfWeek.Sun)
            {
                result += Enum.GetName(typeof(DaysOfWeek), DaysOfWeek.Sun) + sepalator;
            }

            if (result.Length > 0)
            {
                result = result.Substring(0, result.Length - sepalator.Length);
            }

            return result;
        }

        /// <summary>
        /// Same walk as GetExecDaysString but with localized resource names; again only the final
        /// separator is trimmed.
        /// </summary>
        public static string GetExecDaysLocalString(DaysOfWeek execDays, string sepalator)
        {
            string result = string.Empty;

            if ((execDays & DaysOfWeek.Mon) == DaysOfWeek.Mon)
            {
                result += Properties.Resources.Mon + sepalator;
            }
            if ((execDays & DaysOfWeek.Tue) == DaysOfWeek.Tue)
            {
                result += Properties.Resources.Tue + sepalator;
            }
            if ((execDays & DaysOfWeek.Wed) == DaysOfWeek.Wed)
            {
                result += Properties.Resources.Wed + sepalator;
            }
            if ((execDays & DaysOfWeek.Thu) == DaysOfWeek.Thu)
            {
                result += Properties.Resources.Thu + sepalator;
            }
            if ((execDays & DaysOfWeek.Fri) == DaysOfWeek.Fri)
            {
                result += Properties.Resources.Fri + sepalator;
            }
            if ((execDays & DaysOfWeek.Sat) == DaysOfWeek.Sat)
            {
                result += Properties.Resources.Sat + sepalator;
            }
            if ((execDays & DaysOfWeek.Sun) == DaysOfWeek.Sun)
            {
                result += Properties.Resources.Sun + sepalator;
            }

            if (result.Length > 0)
            {
                result = result.Substring(0, result.Length - sepalator.Length);
            }

            return result;
        }

        public int CompareTo(Schedule other)
        {
            // A null other returns -1, so this instance sorts before null. The comparison uses the
            // full DateTime with its date, so schedules created on different days order by date
            // first.
            if (other == null)
                return -1;

            // 時刻だけ異なり、曜日が異なることもあるので、曜日は判定に使用しない
            return _dateTime.CompareTo(other.DateTime);
        }
    }
}
