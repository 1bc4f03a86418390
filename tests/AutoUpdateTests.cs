/*
 * Runs AutoUpdate.exe as its own process from a scratch app folder, in some tests against a local
 * FTP server started from ftpserver.py. Each run is judged by its log file and by the marker file
 * that a freshly compiled TT.exe writes when started. Each test builds its server tree under
 * _Root/ftp, writes a config naming the server's port, waits for the updater to exit and reads
 * Log/AutoUpdate.log. Log checks match each definition's text as a whole tab-delimited field, in
 * the order listed, and Dispose stops the server and removes everything under _Root.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Library.Log;
using Microsoft.CSharp;
using Xunit;
using Zalroza.AutoUpdate;

namespace Tests
{
    /// <summary>
    /// AutoUpdate.exe run from a folder of its own against stubs/ftpserver.py on a free loopback port.
    /// </summary>
    public class AutoUpdateTests : IDisposable
    {
        /// <summary>
        /// This gives a fresh folder for each test instance, so runs do not see each other's files,
        /// and everything a test creates lives below it.
        /// </summary>
        private readonly string _Root = Path.Combine(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This stays null unless StartServer ran, which lets Dispose skip the kill in the test
        /// without a server.
        /// </summary>
        private Process _Server;

        [Fact]
        public void UpdateDownloadsUnzipsAndStartsTheApp()
        {
            var port = FreePort();
            var package = Directory.CreateDirectory(Path.Combine(_Root, "ftp", "TT")).FullName;
            File.WriteAllText(Path.Combine(package, "TT.txt"), "1.2.0.0");
            // TT.exe is built outside both the server tree and the app folder. It reaches the app
            // folder only through the package, and the app folder starts without a TT folder,
            // which is why ReadAppVersionError is expected.
            var app = Path.Combine(_Root, "build", "TT.exe");
            BuildApp(app);
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(package, "TT1.2.0.0.zip"))))
            {
                AddEntry(zip, "TT/TT.exe", File.ReadAllBytes(app));
                AddEntry(zip, "TT/readme.txt", Encoding.UTF8.GetBytes("1.2.0.0"));
                // This entry climbs out of the target folder. Unpacked relative to the app folder
                // (_Root/app), it would land at _Root/outside.txt, so the test checks that the
                // file is absent and that its name is logged with UnZipError.
                AddEntry(zip, "../outside.txt", Encoding.UTF8.GetBytes("outside"));
            }
            StartServer(port);

            var folder = PrepareFolder(port);
            var log = RunAutoUpdate(folder);

            // The package stays in the app folder, and the readme shows that the TT/ entries were
            // extracted relative to that folder.
            Assert.True(File.Exists(Path.Combine(folder, "TT1.2.0.0.zip")));
            Assert.Equal("1.2.0.0", File.ReadAllText(Path.Combine(folder, "TT", "readme.txt")));
            Assert.False(File.Exists(Path.Combine(_Root, "outside.txt")));
            Assert.Contains(Entry(SystemLogDefinition.UnZipError) + "../outside.txt", log);
            // The escaping entry does not end the update: UnZipError falls between DownLoadEnd and
            // UpdateEnd, and AppEnd follows.
            AssertInOrder(log, SystemLogDefinition.AppRunning, SystemLogDefinition.UpdateStart, SystemLogDefinition.ReadAppVersionError,
                SystemLogDefinition.DownLoadStart, SystemLogDefinition.DownLoadEnd, SystemLogDefinition.UnZipError, SystemLogDefinition.UpdateEnd,
                SystemLogDefinition.AppEnd);
            // The compiled TT.exe writes TT-started.txt to its working directory, so waiting for
            // the file in the app folder checks that the app was started with that folder as its
            // working directory.
            Run.Until(() => File.Exists(Path.Combine(folder, "TT-started.txt")), "TT.exe was not started");
        }

        [Fact]
        public void WithoutServerTheWindowClosesAndTheAppStillStarts()
        {
            // Nothing is started on this free port, so no FTP server answers at the configured
            // address.
            var folder = PrepareFolder(FreePort());
            // The app is built straight into the TT subfolder of the app folder, so a local copy
            // exists to start even though no update can be fetched.
            BuildApp(Path.Combine(folder, "TT", "TT.exe"));

            var log = RunAutoUpdate(folder);

            // With the server unreachable, the local version is read, reading the remote one
            // fails, and the run ends without any download.
            AssertInOrder(log, SystemLogDefinition.AppRunning, SystemLogDefinition.ReadAppVersion, SystemLogDefinition.ReadUpdateVersionError,
                SystemLogDefinition.AppEnd);
            Assert.DoesNotContain(Entry(SystemLogDefinition.DownLoadStart), log);
            Run.Until(() => File.Exists(Path.Combine(folder, "TT-started.txt")), "TT.exe was not started");
        }

        [Fact]
        public void PackageThatCannotBeDownloadedIsNotUnzipped()
        {
            var port = FreePort();
            var package = Directory.CreateDirectory(Path.Combine(_Root, "ftp", "TT")).FullName;
            // Only the version file is served. The package it implies is absent, so the download
            // has to fail.
            File.WriteAllText(Path.Combine(package, "TT.txt"), "1.2.0.0");
            StartServer(port);
            var folder = PrepareFolder(port);
            // A local TT.exe exists here, so a failed download still leaves an app to start.
            BuildApp(Path.Combine(folder, "TT", "TT.exe"));

            var log = RunAutoUpdate(folder);

            // A failed download skips unpacking and UpdateEnd but still reaches AppEnd.
            AssertInOrder(log, SystemLogDefinition.DownLoadStart, SystemLogDefinition.DownLoadError, SystemLogDefinition.AppEnd);
            Assert.DoesNotContain(Entry(SystemLogDefinition.DownLoadEnd), log);
            Assert.DoesNotContain(Entry(SystemLogDefinition.UnZipError), log);
            Assert.DoesNotContain(Entry(SystemLogDefinition.UpdateEnd), log);
            Run.Until(() => File.Exists(Path.Combine(folder, "TT-started.txt")), "TT.exe was not started");
        }

        /// <summary>
        /// Runs after each test. The server is killed before _Root is deleted because it serves
        /// files from _Root/ftp.
        /// </summary>
        public void Dispose()
        {
            if (_Server != null) { _Server.Kill(); }
            Directory.Delete(_Root, true);
        }

        private void StartServer(int port)
        {
            // The arguments are the script, the folder it serves, the port, and the FTP user name
            // and password taken from Configer.
            _Server = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("\"{0}\" \"{1}\" {2} {3} {4}",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ftpserver.py"), Path.Combine(_Root, "ftp"), port, Configer.FtpUserName, Configer.FtpPassword)) { UseShellExecute = false });
            // A started process is not yet a listening server, so this waits until the port
            // accepts TCP connections before the updater can run against it.
            Run.Until(() => Accepts(port), "the FTP server did not start");
        }

        /// <summary>
        /// The folder the user runs AutoUpdate from: its build output, and a .config that names the
        /// update server on this machine.
        /// </summary>
        private string PrepareFolder(int port)
        {
            var folder = Directory.CreateDirectory(Path.Combine(_Root, "app")).FullName;
            // Copies every DLL from the test output so that AutoUpdate.exe, run from this folder,
            // finds the assemblies beside it.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpdate.exe"), Path.Combine(folder, "AutoUpdate.exe"));
            File.WriteAllText(Path.Combine(folder, "AutoUpdate.exe.config"),
                "<configuration><appSettings><add key=\"UpdateServerAddresses\" value=\"127.0.0.1:" + port + "\" /></appSettings></configuration>");
            return folder;
        }

        private static string RunAutoUpdate(string folder)
        {
            using (var process = Run.Mono(Path.Combine(folder, "AutoUpdate.exe"), folder))
            {
                // The updater must close on its own within a minute; otherwise the test fails
                // rather than hangs.
                Assert.True(process.WaitForExit(60000), "the updater window did not close");
            }
            // The log is read only after the process has exited, so every entry the run wrote is
            // present.
            return File.ReadAllText(Path.Combine(folder, "Log", "AutoUpdate.log"));
        }

        /// <summary>
        /// The app AutoUpdate starts: it records in its working folder that it ran.
        /// </summary>
        private static void BuildApp(string exe)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            // Compiles a one-class program whose Main writes its command-line arguments, joined by
            // spaces, into TT-started.txt in its working directory.
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe },
                "class TT { static void Main(string[] args) { System.IO.File.WriteAllText(\"TT-started.txt\", string.Join(\" \", args)); } }");
            // A compile error fails the test here, rather than later as a marker that never
            // appears.
            Assert.Empty(result.Errors);
        }

        private static void AddEntry(ZipOutputStream zip, string name, byte[] content)
        {
            zip.PutNextEntry(new ZipEntry(name));
            zip.Write(content, 0, content.Length);
        }

        private static string Entry(LogDefinition definition)
        {
            // Log.Insert puts the text between tab separators, so wrapping the text in tabs
            // matches the whole field. For text X the search string is \tX\t, which cannot match
            // inside a longer text such as XY.
            return "\t" + definition.LogText + "\t";
        }

        private static void AssertInOrder(string log, params LogDefinition[] definitions)
        {
            // Each search starts where the previous match began, so the definitions must appear in
            // the order given, while other entries may lie between them.
            var position = 0;
            foreach (var definition in definitions)
            {
                var found = log.IndexOf(Entry(definition), position, StringComparison.Ordinal);
                Assert.True(found >= 0, definition.LogText + " is not logged in its place:\n" + log);
                position = found;
            }
        }

        private static int FreePort()
        {
            // Binding port 0 lets the system pick an unused loopback port. The listener stops at
            // once so that the server, or nobody, can take the port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Accepts(int port)
        {
            try
            {
                // A completed connect means something listens on the port. A refusal surfaces as
                // SocketException and reads as not yet.
                using (new TcpClient("127.0.0.1", port)) { return true; }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
