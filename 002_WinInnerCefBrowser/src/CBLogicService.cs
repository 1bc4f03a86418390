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
    public class CBLogicService : MarshalByRefObject, ICBLogic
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

        public void Exit()
        {
            Program.Exit();
        }
    }
}
