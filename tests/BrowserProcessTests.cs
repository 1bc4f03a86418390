/*
 * Launches WinInnerCefBrowser.exe as separate processes in a scratch working folder and drives
 * them through the ICBLogic service they publish over remoting under Configer.AppName. The tests
 * check exits, exit codes and the log file. Each launched process is remembered so that Dispose
 * can kill those still running before it deletes the folder, and the UI test clicks and types
 * through xdotool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Library;
using WinInnerCefBrowser;
using Xunit;
using Zalroza.CBInterface;

namespace Tests
{
    /// <summary>
    /// WinInnerCefBrowser.exe in processes of its own, driven over remoting as the companion does.
    /// </summary>
    public class BrowserProcessTests : IDisposable
    {
        /// <summary>
        /// This is the working folder for every process launched by one test instance.
        /// </summary>
        private readonly string _Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly List<Process> _Started = new List<Process>();

        [Fact]
        public void B2_SecondLaunchAsksTheRunningCopyAndExits()
        {
            var first = StartBrowser();
            // Waiting for the service ensures the first copy is serving before the second one
            // starts.
            WaitForService();

            var second = StartBrowser();

            // The second launch has to end by itself with code 0 while the first copy keeps
            // running.
            Assert.True(second.WaitForExit(30000), "the second launch did not exit");
            Assert.Equal(0, second.ExitCode);
            Assert.False(first.HasExited);
        }

        [Fact]
        public void B7_ExitFromTheCompanionEndsTheProgram()
        {
            var browser = StartBrowser();

            // Exit is called through the proxy the running copy serves, after which the process
            // has to end with code 0.
            WaitForService().Exit();

            Assert.True(browser.WaitForExit(30000), "the program did not end");
            Assert.Equal(0, browser.ExitCode);
        }

        [Fact]
        public void B8_UnhandledUiExceptionIsLoggedAndEndsTheProgram()
        {
            // Under Mono the log's D:\ path is a folder beside the exe.
            var logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "D:", "SolneRix", "Logs", Configer.AppName, "WinInnerCefBrowser.txt");
            // Deleting the log first keeps entries from earlier runs from satisfying the FATAL
            // check.
            File.Delete(logFile);
            var browser = StartBrowser();
            // IsGet false makes this item a POST, and %%% cannot be decoded as Base64.
            var malformed = new MNavigateItem { UrlDetail = "http://example.test/bad", IsGet = false, EncodeParams = "%%%" };
            WaitForService().DoNaviage("公司", "账号", malformed, null, null, null, null, null);

            // 刷新 reloads the malformed item in its click handler, which is where Mono hands
            // exceptions to Application.ThreadException.
            Xdotool("search --sync --onlyvisible --maxdepth 1 --name . mousemove --window %1 45 17 click 1");
            // The log is read with shared access because the program may still hold it open; the
            // wait lasts until a FATAL entry appears.
            Run.Until(() => File.Exists(logFile) && ReadShared(logFile).Contains("FATAL"), "no Fatal entry in " + logFile);
            // Return dismisses the message box, after which the program has to end.
            Xdotool("key Return");

            Assert.True(browser.WaitForExit(30000), "the program did not end after the message box");
        }

        [Fact]
        public void RemotingHelperGivesNullForANameNobodyServes()
        {
            Assert.Null(RemotingHelper.GetRemotingObject<ICBLogic>("NobodyServesThis"));
        }

        public void Dispose()
        {
            foreach (var process in _Started)
            {
                // Kills any copy a test left running and waits for it to end, so that the folder
                // can be deleted.
                if (!process.HasExited) { process.Kill(); process.WaitForExit(); }
            }
            Directory.Delete(_Folder, true);
        }

        private Process StartBrowser()
        {
            var process = Run.Mono("WinInnerCefBrowser.exe", _Folder);
            _Started.Add(process);
            return process;
        }

        private static ICBLogic WaitForService()
        {
            ICBLogic logic = null;
            // Polls because GetRemotingObject gives null until something serves the name.
            Run.Until(() => (logic = RemotingHelper.GetRemotingObject<ICBLogic>(Configer.AppName)) != null, "the browser's service is not up");
            return logic;
        }

        private static void Xdotool(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                // A failing xdotool command fails the test.
                Assert.Equal(0, process.ExitCode);
            }
        }

        private static string ReadShared(string file)
        {
            // FileShare.ReadWrite lets this open a file that another process still has open for
            // writing.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
