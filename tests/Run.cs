/*
 * Starts programs from the build output under Mono, and polls a condition until it holds or thirty
 * seconds pass.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Tests
{
    internal static class Run
    {
        /// <summary>
        /// Starts a program of the build output under Mono, from folder, as its users start it.
        /// </summary>
        public static Process Mono(string exe, string folder)
        {
            // The path is quoted so that a build folder with spaces stays one argument to mono.
            var info = new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\"")
            {
                WorkingDirectory = folder,
                UseShellExecute = false
            };
            // Lets Mono resolve the program's paths regardless of case and backslash separators.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        public static void Until(Func<bool> condition, string what)
        {
            var stopwatch = Stopwatch.StartNew();
            // Checks before the first sleep, so a condition that already holds returns at once;
            // otherwise it polls every 100 ms and throws with what as the message.
            while (!condition())
            {
                if (stopwatch.Elapsed > TimeSpan.FromSeconds(30)) { throw new TimeoutException(what); }
                Thread.Sleep(100);
            }
        }
    }
}
