using System;
using Xunit;

namespace Ralvanex.Tools.Rest.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void DisplayNameUsesLocalDayNames()
        {
            Schedule schedule = new Schedule(DateTime.Today + new TimeSpan(7, 30, 0),
                Schedule.DaysOfWeek.Wed | Schedule.DaysOfWeek.Mon);
            Assert.Equal("07:30:00 月,水", schedule.DisplayName);
        }
    }
}
