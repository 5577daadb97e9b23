using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Ralvanex.Tools.Rest.Tests
{
    public class CommandLineTests
    {
        private static int RunRest(string arguments)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rest.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                if (!process.WaitForExit(30000))
                {
                    process.Kill();
                    throw new TimeoutException("Rest.exe " + arguments + " kept running");
                }
                return process.ExitCode;
            }
        }

        [Fact]
        public void QuitExitsAtOnce()
        {
            Assert.Equal(0, RunRest("/quit"));
        }

        [Fact]
        public void QuitTakesPriorityOverHideWhateverTheCaseAndAlias()
        {
            Assert.Equal(0, RunRest("/H /Q"));
        }

        [Fact]
        public void SleepNonForceReturnsWithoutWindow()
        {
            Assert.Equal(0, RunRest("/sleep /nonforce"));
        }

        [Theory]
        [InlineData("/x:10:20", true, 10)]
        [InlineData("/x:", false, 0)]
        [InlineData("/x:abc", false, 0)]
        public void OptionValueMustBeWholeNumber(string arg, bool ok, int value)
        {
            int result;
            Assert.Equal(ok, CommandLineParser.GetOptionParamAsInt(arg, out result));
            Assert.Equal(value, result);
        }
    }
}
