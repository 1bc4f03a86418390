using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Library;
using Zalroza.CBInterface;
using CefSharp.WinForms;
using CefSharp;
using System.Net;

namespace WinInnerCefBrowser
{
    /// <summary>
    /// CB后台数据访问服务类
    /// </summary>
    public class CBLogicService : MarshalByRefObject, ICBLogic, IInnerBrowser
    {
        private static CBLogicService _Default = new CBLogicService();
        public CBLogicService()
        { }

        public static CBLogicService Default
        {
            get { return _Default; }
        }

        /// <summary>
        /// Returning null gives this remoted object an infinite lease, so the companion program's
        /// proxy does not expire while the process lives.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Called on a remoting thread. DoLoadPages posts the work to the UI thread and returns
        /// before any page loads.
        /// </summary>
        public void DoNaviage(string companyName, string accountName, MNavigateItem info, MNavigateItem history, MNavigateItem bet, MNavigateItem msg, MNavigateItem web, IList<System.Net.Cookie> cookies)
        {
            Program.MainForm.DoLoadPages(companyName, accountName, info, history, bet, msg, web, cookies);
        }

        /// <summary>
        /// Called on a remoting thread; the form is disposed on the UI thread, which ends the
        /// message loop and so the program.
        /// </summary>
        public void Exit()
        {
            Program.MainForm.BeginInvoke(new MethodInvoker(Program.Exit));
        }

        /// <summary>
        /// Called on a remoting thread by a second launch; the window is restored and activated
        /// on the UI thread.
        /// </summary>
        public void BringForm()
        {
            FrmMain form = Program.MainForm;
            form.Invoke(new MethodInvoker(delegate
            {
                if (form.WindowState == FormWindowState.Minimized)
                    form.WindowState = FormWindowState.Normal;
                form.Activate();
            }));
        }
    }
}
