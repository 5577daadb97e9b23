/*
 * Entry point that reads command-line flags before creating any window. Quit ends at once; Sleep
 * suspends the machine without showing any UI, and the suspend is forced unless NonForce is also
 * present. Otherwise MainForm runs, placed and given control indices from the arguments only when
 * both parsers succeed.
 */
using System;
using System.Windows.Forms;

namespace Ralvanex.Tools.Rest
{
    /// <summary>
    /// アプリケーションのメイン エントリ ポイント
    /// </summary>
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Makes the thread principal reflect the current Windows account, so role checks use
            // Windows groups.
            AppDomain.CurrentDomain.SetPrincipalPolicy(
                System.Security.Principal.PrincipalPolicy.WindowsPrincipal);

            CommandLineParser.Command command = CommandLineParser.GetCommands();

            if ((command & CommandLineParser.Command.Quit) == CommandLineParser.Command.Quit)
            {
                return;
            }

            if ((command & CommandLineParser.Command.Sleep) == CommandLineParser.Command.Sleep)
            {
                bool force =
                    !((command & CommandLineParser.Command.NonForce) == CommandLineParser.Command.NonForce);
                Suspend.Sleep(force);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm mainForm = null;
            int left;
            int top;
            int sleepIndex;
            int wakeupIndex;
            // Both must parse; if either fails, the default constructor is used.
            if (CommandLineParser.GetLocationFromArgs(out left, out top) && 
                CommandLineParser.GetControlIndexFromArgs(out sleepIndex, out wakeupIndex))
            {
                mainForm = new MainForm(left, top, sleepIndex, wakeupIndex);
            }
            if(mainForm == null)
            {
                mainForm = new MainForm();
            }

            Application.Run(mainForm);

        }
    }
}
