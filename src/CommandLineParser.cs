/*
 * Reads this process's command-line arguments and turns them into option values. GetCommands maps
 * fixed switches to combinable Command flags. GetLocationFromArgs and GetControlIndexFromArgs look
 * for "name:value" options and pass each match to GetOptionParamAsInt, which parses the integer
 * after the colon. Every method reads Environment.GetCommandLineArgs on its own, so they can be
 * called in any order and share no state.
 */
using System;

namespace Ralvanex.Tools.Rest
{
    /// <summary>
    /// Command line prarser
    /// </summary>
    public class CommandLineParser
    {
        /// <summary>
        /// The values are distinct powers of two so several switches can be combined into one
        /// Command; zero means no known switch was given.
        /// </summary>
        public enum Command
        {
            Sleep = 1,

            NonForce = 2,

            Hide = 4,

            Quit = 8
        };


        public static Command GetCommands()
        {
            // Each recognized switch ORs its bit in, so repeats and order don't matter, e.g. "/s
            // /H" gives Sleep|Hide = 5.
            Command result = 0;

            string[] args = Environment.GetCommandLineArgs();

            // The first element is the program path, so a length of 1 means there are no switches;
            // unknown arguments match no case and are ignored.
            if (args.Length > 1)
            {
                foreach(string arg in args)
                {
                    switch (arg.ToLower())
                    {
                        case "/sleep":
                        case "/s":
                            result |= Command.Sleep;
                            break;
                        case "/quit":
                        case "/q":
                            result |= Command.Quit;
                            break;
                        case "/nonforce":
                        case "/nf":
                            result |= Command.NonForce;
                            break;
                        case "/hide":
                        case "/h":
                            result |= Command.Hide;
                            break;
                    }
                }
            }

            return result;
        }

        public static bool GetLocationFromArgs(out int x, out int y)
        {
            x = 0;
            y = 0;
            // Becomes true after any /x: or /y: value parses; a bad value stops the scan and
            // returns false. If only one option is given, the other stays 0 and the result is
            // still true, and for a repeated option the later value wins.
            bool result = false;

            string[] args = Environment.GetCommandLineArgs();

            if (args.Length > 1)
            {
                foreach (string arg in args)
                {
                    if (arg.StartsWith("/x:", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (GetOptionParamAsInt(arg, out x))
                            result = true;
                        else
                        {
                            result = false;
                            break; // false !
                        }
                    }
                    else if (arg.StartsWith("/y:", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (GetOptionParamAsInt(arg, out y))
                            result = true;
                        else
                        {
                            result = false;
                            break; // false !
                        }
                    }
                }
            }

            return result;
        }

        public static bool GetControlIndexFromArgs(out int sleepIndex, out int wakeupIndex)
        {
            // Same rules as the location parser: "/si:2 /wi:x" returns false with sleepIndex 2 and
            // wakeupIndex 0.
            bool result = false;
            sleepIndex = 0;
            wakeupIndex = 0;

            string[] args = Environment.GetCommandLineArgs();

            if (args.Length > 1)
            {
                foreach (string arg in args)
                {
                    if (arg.StartsWith("/si:", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (GetOptionParamAsInt(arg, out sleepIndex))
                            result = true;
                        else
                        {
                            result = false;
                            break; // false !
                        }
                    }
                    else if (arg.StartsWith("/wi:", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (GetOptionParamAsInt(arg, out wakeupIndex))
                            result = true;
                        else
                        {
                            result = false;
                            break; // false !
                        }
                    }
                }
            }

            return result;
        }



        public static bool GetOptionParamAsInt(string arg, out int result)
        {
            result = 0;

            char[] sps = {':'};
            // Empty pieces are dropped, so "/x:40" gives 40, "/x:" has one piece and fails,
            // "/x::40" still gives 40, and text after a second colon is ignored.
            string[] prms = arg.Split(sps, StringSplitOptions.RemoveEmptyEntries);
            if (prms.Length < 2)
                return false;

            // On failure TryParse sets result to 0.
            return int.TryParse(prms[1], out result);
        }
    }
}
