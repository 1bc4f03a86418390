/*
 * Runs a single instance of the browser window, detected by a named mutex or a reachable IPC
 * service. A second launch asks the running copy to come forward and quits. The first launch sets
 * up logging and settings, runs FrmMain and publishes the service once the form loads. Closing the
 * form or an unhandled UI-thread exception disposes the form and kills the process.
 */
using Library.Log;
using Zalroza.CBInterface;
using System;
using System.Windows.Forms;

namespace WinInnerCefBrowser
{
    /// <summary>
    /// Winform主程序控制类
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Held in a static field for the life of the process, so the mutex stays owned and its
        /// name stays claimed.
        /// </summary>
        private static System.Threading.Mutex _RunMutex = null;

        private static bool IsRuning()
        {
            bool result = true;
            // Asks for initial ownership; result is true only when this call created the mutex,
            // and false when the name already exists.
            _RunMutex = new System.Threading.Mutex(true, Configer.MutexName, out result);
            // Under Mono a named mutex is seen by its own process only, so a running copy is also
            // recognised by the service it publishes under Configer.AppName.
            return !result || Library.RemotingHelper.GetRemotingObject<IInnerBrowser>(Configer.AppName) != null;
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            if (ex != null)
            {
                Library.Log.Log4NetManager.AppLog.Fatal(ex.Message, ex);
                // The error text serves as both the caption and the first line of the message,
                // followed by the exception message.
                MessageBox.Show(SystemLogDefinition.AppError.LogText + "\r\n" + ex.Message, SystemLogDefinition.AppError.LogText, MessageBoxButtons.OK);
                MainForm.Dispose();
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                Application.Exit();
            }
        }

        private static void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Exit();
            System.Diagnostics.Process.GetCurrentProcess().Kill();
            Application.Exit();
        }

        private static FrmMain _MainForm = null;
        public static FrmMain MainForm
        {
            get { return _MainForm; }
            private set { _MainForm = value; }
        }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        internal static void Main()
        {
            if (IsRuning())
            {
                // The service is looked up again; if it can't be reached, the launch simply ends.
                IInnerBrowser browser = Library.RemotingHelper.GetRemotingObject<IInnerBrowser>(Configer.AppName);
                if (browser != null)
                    browser.BringForm();

                // Returns before Init, so a second launch touches neither the log nor the settings
                // file.
                return;
            }

            Init();

            MainForm = new FrmMain();
            MainForm.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            // The service starts once the window exists, so the companion's calls can reach it.
            MainForm.Load += delegate { CBServerStartor.Start(); };
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            Application.Run(MainForm);
        }

        private static void Init()
        {
            // Logging is configured before the settings load, so anything logged while loading
            // reaches the log file.
            Library.Log.Log4NetManager.Configure(Configer.LogFile);
            Configer.Load();
        }

        public static void Exit()
        {
            // MainForm is null until the form is created, so an earlier call does nothing;
            // CBLogicService.Exit runs this on the UI thread through BeginInvoke.
            if (MainForm != null)
                MainForm.Dispose();
        }
    }

    /// <summary>
    /// 主窗口日志
    /// </summary>
    internal static class SystemLogDefinition
    {
        public static LogDefinition AppError = new LogDefinition(LogLevel.Fatal, "未知错误");
        public static LogDefinition AppRun = new LogDefinition(LogLevel.None, "完成启动应用程序");
        public static LogDefinition AppEnd = new LogDefinition(LogLevel.None, "结束应用程序");
        public static LogDefinition AppRunning = new LogDefinition(LogLevel.None, "启动应用程序");
        public static LogDefinition BuildConfiger = new LogDefinition(LogLevel.None, "配置文件不存在自动创建");
        public static LogDefinition LoadConfigerError = new LogDefinition(LogLevel.Fatal, "载入配置文件错误");
        public static LogDefinition SaveConfigerError = new LogDefinition(LogLevel.Fatal, "保存配置文件错误");
    }
}
