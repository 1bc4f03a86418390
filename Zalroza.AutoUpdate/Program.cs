/*
 * Entry point of the updater: it first checks a named mutex so that only one instance runs, then
 * sets up logging, creates MainForm and hooks the exception and close handlers. Application.Run
 * shows the form and blocks until the update work closes it. Afterwards the configured application
 * is started if its file exists, whatever the update's outcome.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Library;
using Library.Log;
using DevExpress;
using DevExpress.XtraEditors;

namespace Zalroza.AutoUpdate
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the mutex stays referenced, and owned, for the life of the
        /// process.
        /// </summary>
        private static Mutex _RunMutex;
        #region 入口方法
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static bool IsRuning()
        {
            // An empty MutexName turns the single-instance check off, so every launch proceeds.
            if (Configer.MutexName == "") { return false; }

            try
            {
                // 同一目录下只允许一个程序运行
                _RunMutex = new Mutex(true, Configer.MutexName);
                // The mutex is requested with initial ownership; when this process created it, the
                // zero-timeout WaitOne succeeds at once, and when another process holds it,
                // WaitOne returns false.
                if (_RunMutex.WaitOne(TimeSpan.Zero, false))
                {
                    // 保持Mutex不被回收
                    GC.KeepAlive(_RunMutex);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch(Exception)
            {
                // Any failure opening or waiting on the mutex lets this instance run.
                return false;
            }
        }
        public static MainForm MainForm { get; private set; }
        /// <summary>
        /// 未处理错误处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Only exceptions on the UI thread arrive here; they are logged and the application
            // keeps running.
            Log.Insert(SystemLogDefinition.AppError, e.Exception.StackTrace, e.Exception.Message);
        }
        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Log.Insert(SystemLogDefinition.AppEnd);
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void Main()
        {
            if (IsRuning())
            {
                //!如果程序已经启动过一次，第二次启动直接结束
                return;
            }

            //!程序主框架初始化
            Init();

            //!执行更新
            Application.Run(MainForm);

            //!启动应用程序
            if (File.Exists(Configer.AppFile))
            {
                // Runs after the form has closed, whether the update succeeded, failed or was
                // skipped; only the file's existence is checked.
                if (!string.IsNullOrEmpty(Configer.StartParms))
                {
                    System.Diagnostics.Process.Start(Configer.AppFile, Configer.StartParms);
                }
                else
                {
                    System.Diagnostics.Process.Start(Configer.AppFile);
                }
            }

        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static void Init()
        {
            //!日志写入配置的日志文件
            Log.LogFile = Configer.LogFile;
            //!记录应用程序启动日志
            Log.Insert(SystemLogDefinition.AppRunning, Configer.AppFile, Configer.StartParms);
            //!创建并显示主窗体
            MainForm = new MainForm();
            //!注册应用程序未处理异常
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            // Writes the AppEnd log entry when the form closes, before Main goes on to start the
            // application.
            MainForm.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
        }

        #endregion
    }
}
