/*
 * Shows five tabs of embedded Chromium browsers whose pages are chosen by an outside caller
 * through DoLoadPages. That call can arrive on any thread, so the work is posted to the UI thread
 * through the context captured in Init. On the UI thread it stores the five navigation items and
 * shows the company and account names. On the first call only, it replaces the global CEF cookie
 * store with the given cookies. It then loads each tab by GET or POST. Loading events update a
 * status label and per-tab overlays, the refresh button reloads the stored items, and Dispose
 * releases every browser before shutting CEF down.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using CefSharp;
using CefSharp.WinForms;
using System.Threading;
using System.Net;

namespace WinInnerCefBrowser
{
    /// <summary>
    /// 外置浏览器主窗体
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// Init must run after InitializeComponent because it clears labels that
        /// InitializeComponent creates.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Shared by DoLoadPages and wb_LoadingStateChanged. Post queues the delegate and returns
        /// at once, so neither caller waits for the UI work.
        /// </summary>
        private SynchronizationContext _CurrentSyncContext;
        /// <summary>
        /// Set by the first DoLoadPages call. Cookies are replaced only once per process.
        /// </summary>
        bool _IsFirst;

        #region ================【方法 - 功能】
        private void Init()
        {
            // Captures the UI thread's context. The form must be built on the UI thread, or posts
            // from remoting and CEF threads would not reach the controls.
            _CurrentSyncContext = SynchronizationContext.Current;

            // With the flag false, the first DoLoadPages call is the one that replaces the cookie
            // store.
            _IsFirst = false;

            // Stays empty until some subscribed browser raises LoadingStateChanged.
            lblState.Text = "";

            lblCompanyName.Text = "";
            lblAccount.Text = "";
        }

        /// <summary>
        /// These five items hold the last request's items so btnRefresh can reload them without a
        /// new call. They are written only inside the posted delegate, on the UI thread.
        /// </summary>
        private Zalroza.CBInterface.MNavigateItem _CurrentInfo;
        private Zalroza.CBInterface.MNavigateItem _CurrentHistory;
        private Zalroza.CBInterface.MNavigateItem _CurrentBet;
        private Zalroza.CBInterface.MNavigateItem _CurrentMsg;
        private Zalroza.CBInterface.MNavigateItem _CurrentWeb;

        /// <summary>
        /// Entry point for the remoting call and may run on any thread. All work, including storing
        /// the items, is posted to the UI thread.
        /// </summary>
        public void DoLoadPages(string companyName, string accountName, Zalroza.CBInterface.MNavigateItem info,
             Zalroza.CBInterface.MNavigateItem history, Zalroza.CBInterface.MNavigateItem bet, Zalroza.CBInterface.MNavigateItem msg, Zalroza.CBInterface.MNavigateItem web,
            IList<System.Net.Cookie> cookies)
        {
            // The arguments, including the cookie list, are captured and read later on the UI
            // thread. DoLoadPages therefore returns before any page or cookie work starts.
            _CurrentSyncContext.Post(delegate
            {
                _CurrentInfo = info;
                _CurrentHistory = history;
                _CurrentBet = bet;
                _CurrentMsg = msg;
                _CurrentWeb = web;

                lblCompanyName.Text = companyName;
                lblAccount.Text = accountName;

                // Only the first request clears the CEF cookie store and installs the given
                // cookies. Later requests keep the current cookies and ignore their cookies
                // argument.
                if (_IsFirst == false)
                {
                    // The flag is set before any cookie is written, so if a SetCookie call throws,
                    // later requests still skip this block.
                    _IsFirst = true;
                    // Clearing first keeps cookies from an earlier session out of the new one.
                    DeleteAllCookies();
                    // A null list leaves the store empty after the clear, and pages load without
                    // cookies.
                    if (cookies != null)
                    {
                        foreach (var item in cookies)
                        {
                            // Reverses the URL encoding done by
                            // MyCookieVisitor.CurrentCookiesByNet.
                            var manageCookie = new CefSharp.Cookie()
                            {
                                Value = WebUtility.UrlDecode(item.Value),
                                Name = WebUtility.UrlDecode(item.Name),
                                Domain = item.Domain,
                                Path = item.Path,
                                Secure = item.Secure,
                            };
                            Cef.GetGlobalCookieManager().SetCookie(CookieUrl(manageCookie), manageCookie);
                        }
                    }
                }

                // This runs on every request, not only the first.
                LoadCurrentPages();
            }, null);
        }

        private void LoadCurrentPages()
        {
            // Each tab loads on its own. A null item or an empty URL leaves that tab on its
            // current page.
            LoadPageByNavigateItem(_CurrentInfo, wbInfo);
            LoadPageByNavigateItem(_CurrentHistory, wbHistory);
            LoadPageByNavigateItem(_CurrentBet, wbBet);
            LoadPageByNavigateItem(_CurrentMsg, wbMsg);
            LoadPageByNavigateItem(_CurrentWeb, wbWeb);
        }

        /// <summary>
        /// The handler is attached only when a tab actually loads, so a tab that was never given a
        /// URL raises no status updates.
        /// </summary>
        private void LoadPageByGetMethod(string url, ChromiumWebBrowser webBrowser)//GET
        {
            // Removing the handler before adding it keeps exactly one subscription per browser,
            // however many loads are made.
            webBrowser.LoadingStateChanged -= wb_LoadingStateChanged;
            webBrowser.LoadingStateChanged += wb_LoadingStateChanged;

            webBrowser.Load(url);
        }

        private void LoadPageByPostMethod(string url, byte[] postDataBytes, string contentType, ChromiumWebBrowser webBrowser)//POST
        {
            webBrowser.LoadingStateChanged -= wb_LoadingStateChanged;
            webBrowser.LoadingStateChanged += wb_LoadingStateChanged;

            // The request is created from the main frame and loaded back into it, so the POST
            // replaces that tab's whole page.
            IFrame frame = webBrowser.GetMainFrame();
            IRequest request = frame.CreateRequest();
            request.Url = url;
            request.Method = "POST";
            // The whole form body goes into a single post element.
            IPostDataElement element = request.PostData.CreatePostDataElement();
            element.Bytes = postDataBytes;
            request.PostData.AddElement(element);
            // Content-Type is the only header set on the request.
            NameValueCollection headers = new NameValueCollection();
            headers.Add("Content-Type", contentType);
            request.Headers = headers;
            frame.LoadRequest(request);
        }

        /// <summary>
        /// EncodeParams must be the Base64 form body; for example, "YT0x" decodes to "a=1". A null
        /// or malformed value throws on the UI thread and reaches Application_ThreadException.
        /// </summary>
        private void LoadPageByNavigateItem(Zalroza.CBInterface.MNavigateItem item, ChromiumWebBrowser webBrowser)
        {
            // Returning here happens before any handler subscription, so the tab is left
            // untouched.
            if (item == null)
                return;

            if (string.IsNullOrEmpty(item.UrlDetail))
                return;

            // IsGet picks the method. Only the POST path reads EncodeParams.
            if (item.IsGet)
            {
                //GET
                LoadPageByGetMethod(item.UrlDetail, webBrowser);
            }
            else
            {
                //POST
                LoadPageByPostMethod(item.UrlDetail, Convert.FromBase64String(item.EncodeParams), "application/x-www-form-urlencoded", webBrowser);
            }
        }

        #endregion ================【方法 - 功能】

        #region ================【方法 - 事件】
        /// <summary>
        /// The visitor marks each visited cookie for deletion. The cookies it collected are also
        /// deleted by the URL of their domain and path, and by name.
        /// </summary>
        private void DeleteAllCookies()
        {
            // Disposing the visitor at the end of the using block comes after the loop has
            // finished reading CurrentCookies.
            using (MyCookieVisitor visitor = new MyCookieVisitor(true))
            {
                Cef.GetGlobalCookieManager().VisitAllCookies(visitor);
                // If nothing was collected, the method ends, and only the deletion marked by the
                // visitor applies.
                if (visitor.CurrentCookies == null || visitor.CurrentCookies.Count < 1)
                    return;

                foreach (CefSharp.Cookie item in visitor.CurrentCookies)
                {
                    // Each collected cookie is deleted by its own name at its CookieUrl, the same
                    // URL form that DoLoadPages uses when it sets cookies.
                    Cef.GetGlobalCookieManager().DeleteCookies(CookieUrl(item), item.Name);
                }
            }
        }

        /// <summary>
        /// The URL CEF's cookie calls take for a cookie: its domain without the leading dot and its
        /// path, over https for a secure cookie.
        /// </summary>
        private static string CookieUrl(CefSharp.Cookie cookie)
        {
            return (cookie.Secure ? "https://" : "http://") + cookie.Domain.TrimStart('.') + cookie.Path;
        }

        /// <summary>
        /// Raised on CEF threads, so UI updates are posted. The status text follows whichever
        /// browser fired last. Each overlay reads its own browser's IsLoading, so a tab's overlay
        /// hides only when that tab finishes.
        /// </summary>
        private void wb_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // The event args are captured and read on the UI thread when the delegate runs, not
            // when CEF raises the event.
            _CurrentSyncContext.Post(delegate
            {
                // One shared label serves all five tabs.
                if (e.IsLoading)
                    lblState.Text = "正在加载页面……";
                else
                    lblState.Text = "加载页面结束！";

                // Overlay panels are added to each tab before its browser, which puts them on top.
                // While an overlay is shown, it hides the page.
                panEmptyInfo.Visible = wbInfo.IsLoading;
                // Each label is a child of its overlay panel. It is set along with the panel so
                // both show and hide together.
                lblEmptyInfo.Visible = wbInfo.IsLoading;
                panEmptyHistory.Visible = wbHistory.IsLoading;
                lblEmptyHistory.Visible = wbHistory.IsLoading;
                panEmptyBet.Visible = wbBet.IsLoading;
                lblEmptyBet.Visible = wbBet.IsLoading;
                panEmptyMsg.Visible = wbMsg.IsLoading;
                lblEmptyMsg.Visible = wbMsg.IsLoading;
                panEmptyWeb.Visible = wbWeb.IsLoading;
                lblEmptyWeb.Visible = wbWeb.IsLoading;
            }, null);
        }
        #endregion ================【方法 - 事件】

        /// <summary>
        /// Clears the cookie store, then reloads the five tabs from the items of the last request.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Because _IsFirst is already true, no cookies are reinstalled here, so the reload
            // runs with an empty cookie store.
            DeleteAllCookies();
            LoadCurrentPages();
        }

        /// <summary>
        /// Closing is not cancelled, so the form goes on to close after being hidden.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hides the window so it disappears before FormClosed disposes the form and shuts CEF
            // down.
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Every browser is disposed before CEF is shut down, once, after the last of them.
            // Exceptions here are swallowed so base.Dispose still runs.
            try
            {
                // Each browser is checked separately, so one missing browser does not stop the
                // others from being disposed.
                if (wbInfo != null)
                {
                    wbInfo.Dispose();
                }
                if (wbHistory != null)
                {
                    wbHistory.Dispose();
                }
                if (wbBet != null)
                {
                    wbBet.Dispose();
                }
                if (wbMsg != null)
                {
                    wbMsg.Dispose();
                }
                if (wbWeb != null)
                {
                    wbWeb.Dispose();
                }
                // The IsInitialized check means Shutdown is attempted only while CEF is still
                // running.
                if (Cef.IsInitialized == true)
                    Cef.Shutdown();
            }
            catch (Exception)
            {

            }
            // This runs after the try block whether or not cleanup threw.
            base.Dispose(disposing);
        }

        #region ================【窗体设计器】
        private System.ComponentModel.IContainer components = null;
        private ChromiumWebBrowser wbInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.TabControl tbAll;
        private System.Windows.Forms.TabPage tbInfo;
        private System.Windows.Forms.TabPage tbHistory;
        private System.Windows.Forms.TabPage tbBet;
        private System.Windows.Forms.TabPage tbMsg;
        private System.Windows.Forms.TabPage tbWeb;
        private ChromiumWebBrowser wbHistory;
        private ChromiumWebBrowser wbBet;
        private ChromiumWebBrowser wbMsg;
        private ChromiumWebBrowser wbWeb;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Each overlay fills its tab over the browser. Visible is not set in InitializeComponent,
        /// so all five overlays start shown with their loading text.
        /// </summary>
        private System.Windows.Forms.Panel panEmptyInfo;
        private System.Windows.Forms.Panel panEmptyHistory;
        private System.Windows.Forms.Panel panEmptyBet;
        private System.Windows.Forms.Panel panEmptyMsg;
        private System.Windows.Forms.Panel panEmptyWeb;
        private System.Windows.Forms.Label lblEmptyInfo;
        private System.Windows.Forms.Label lblEmptyHistory;
        private System.Windows.Forms.Label lblEmptyBet;
        private System.Windows.Forms.Label lblEmptyMsg;
        private System.Windows.Forms.Label lblEmptyWeb;
        private ChromiumWebBrowser chromiumWebBrowser1;

        /// <summary>
        /// Builds the top strip with the refresh button, the name labels and the status label, then
        /// the tab control with five pages that each hold an overlay and a browser. panel1 is added
        /// to the form after tbAll, so it takes the top 36 pixels and tbAll fills the rest. The
        /// layout calls are suspended at the start and resumed at the end so that all these
        /// settings apply in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblState = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblAccount = new System.Windows.Forms.Label();
            this.tbAll = new System.Windows.Forms.TabControl();
            this.tbInfo = new System.Windows.Forms.TabPage();
            this.tbHistory = new System.Windows.Forms.TabPage();
            this.tbBet = new System.Windows.Forms.TabPage();
            this.tbMsg = new System.Windows.Forms.TabPage();
            this.tbWeb = new System.Windows.Forms.TabPage();
            this.wbInfo = new ChromiumWebBrowser();
            this.wbHistory = new ChromiumWebBrowser();
            this.wbBet = new ChromiumWebBrowser();
            this.wbMsg = new ChromiumWebBrowser();
            this.wbWeb = new ChromiumWebBrowser();
            this.panEmptyInfo = new System.Windows.Forms.Panel();
            this.panEmptyHistory = new System.Windows.Forms.Panel();
            this.panEmptyBet = new System.Windows.Forms.Panel();
            this.panEmptyMsg = new System.Windows.Forms.Panel();
            this.panEmptyWeb = new System.Windows.Forms.Panel();
            this.lblEmptyInfo = new System.Windows.Forms.Label();
            this.lblEmptyHistory = new System.Windows.Forms.Label();
            this.lblEmptyBet = new System.Windows.Forms.Label();
            this.lblEmptyMsg = new System.Windows.Forms.Label();
            this.lblEmptyWeb = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tbAll.SuspendLayout();
            this.tbInfo.SuspendLayout();
            this.tbHistory.SuspendLayout();
            this.tbBet.SuspendLayout();
            this.tbMsg.SuspendLayout();
            this.tbWeb.SuspendLayout();
            this.panEmptyInfo.SuspendLayout();
            this.panEmptyHistory.SuspendLayout();
            this.panEmptyBet.SuspendLayout();
            this.panEmptyMsg.SuspendLayout();
            this.panEmptyWeb.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblAccount);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lblCompanyName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblState);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1024, 36);
            this.panel1.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(8, 6);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "公司：";
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(145, 11);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(0, 12);
            this.lblCompanyName.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(320, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "账号：";
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new System.Drawing.Point(365, 11);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(0, 12);
            this.lblAccount.TabIndex = 4;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(560, 11);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(0, 12);
            this.lblState.TabIndex = 5;
            // 
            // tbAll
            // 
            this.tbAll.Controls.Add(this.tbInfo);
            this.tbAll.Controls.Add(this.tbHistory);
            this.tbAll.Controls.Add(this.tbBet);
            this.tbAll.Controls.Add(this.tbMsg);
            this.tbAll.Controls.Add(this.tbWeb);
            this.tbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbAll.Location = new System.Drawing.Point(0, 36);
            this.tbAll.Name = "tbAll";
            this.tbAll.SelectedIndex = 0;
            this.tbAll.Size = new System.Drawing.Size(1024, 664);
            this.tbAll.TabIndex = 1;
            // 
            // tbInfo
            // 
            this.tbInfo.Controls.Add(this.panEmptyInfo);
            this.tbInfo.Controls.Add(this.wbInfo);
            this.tbInfo.Location = new System.Drawing.Point(4, 22);
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.Size = new System.Drawing.Size(1016, 638);
            this.tbInfo.TabIndex = 0;
            this.tbInfo.Text = "信息";
            this.tbInfo.UseVisualStyleBackColor = true;
            // 
            // tbHistory
            // 
            this.tbHistory.Controls.Add(this.panEmptyHistory);
            this.tbHistory.Controls.Add(this.wbHistory);
            this.tbHistory.Location = new System.Drawing.Point(4, 22);
            this.tbHistory.Name = "tbHistory";
            this.tbHistory.Size = new System.Drawing.Size(1016, 638);
            this.tbHistory.TabIndex = 1;
            this.tbHistory.Text = "历史";
            this.tbHistory.UseVisualStyleBackColor = true;
            // 
            // tbBet
            // 
            this.tbBet.Controls.Add(this.panEmptyBet);
            this.tbBet.Controls.Add(this.wbBet);
            this.tbBet.Location = new System.Drawing.Point(4, 22);
            this.tbBet.Name = "tbBet";
            this.tbBet.Size = new System.Drawing.Size(1016, 638);
            this.tbBet.TabIndex = 2;
            this.tbBet.Text = "下注";
            this.tbBet.UseVisualStyleBackColor = true;
            // 
            // tbMsg
            // 
            this.tbMsg.Controls.Add(this.panEmptyMsg);
            this.tbMsg.Controls.Add(this.wbMsg);
            this.tbMsg.Location = new System.Drawing.Point(4, 22);
            this.tbMsg.Name = "tbMsg";
            this.tbMsg.Size = new System.Drawing.Size(1016, 638);
            this.tbMsg.TabIndex = 3;
            this.tbMsg.Text = "消息";
            this.tbMsg.UseVisualStyleBackColor = true;
            // 
            // tbWeb
            // 
            this.tbWeb.Controls.Add(this.panEmptyWeb);
            this.tbWeb.Controls.Add(this.wbWeb);
            this.tbWeb.Location = new System.Drawing.Point(4, 22);
            this.tbWeb.Name = "tbWeb";
            this.tbWeb.Size = new System.Drawing.Size(1016, 638);
            this.tbWeb.TabIndex = 4;
            this.tbWeb.Text = "网页";
            this.tbWeb.UseVisualStyleBackColor = true;
            // 
            // wbInfo
            // 
            this.wbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbInfo.Name = "wbInfo";
            this.wbInfo.TabIndex = 0;
            // 
            // wbHistory
            // 
            this.wbHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbHistory.Name = "wbHistory";
            this.wbHistory.TabIndex = 0;
            // 
            // wbBet
            // 
            this.wbBet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbBet.Name = "wbBet";
            this.wbBet.TabIndex = 0;
            // 
            // wbMsg
            // 
            this.wbMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbMsg.Name = "wbMsg";
            this.wbMsg.TabIndex = 0;
            // 
            // wbWeb
            // 
            this.wbWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbWeb.Name = "wbWeb";
            this.wbWeb.TabIndex = 0;
            // 
            // panEmptyInfo
            // 
            this.panEmptyInfo.Controls.Add(this.lblEmptyInfo);
            this.panEmptyInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panEmptyInfo.Name = "panEmptyInfo";
            this.panEmptyInfo.TabIndex = 1;
            // 
            // panEmptyHistory
            // 
            this.panEmptyHistory.Controls.Add(this.lblEmptyHistory);
            this.panEmptyHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panEmptyHistory.Name = "panEmptyHistory";
            this.panEmptyHistory.TabIndex = 1;
            // 
            // panEmptyBet
            // 
            this.panEmptyBet.Controls.Add(this.lblEmptyBet);
            this.panEmptyBet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panEmptyBet.Name = "panEmptyBet";
            this.panEmptyBet.TabIndex = 1;
            // 
            // panEmptyMsg
            // 
            this.panEmptyMsg.Controls.Add(this.lblEmptyMsg);
            this.panEmptyMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panEmptyMsg.Name = "panEmptyMsg";
            this.panEmptyMsg.TabIndex = 1;
            // 
            // panEmptyWeb
            // 
            this.panEmptyWeb.Controls.Add(this.lblEmptyWeb);
            this.panEmptyWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panEmptyWeb.Name = "panEmptyWeb";
            this.panEmptyWeb.TabIndex = 1;
            // 
            // lblEmptyInfo
            // 
            this.lblEmptyInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmptyInfo.Name = "lblEmptyInfo";
            this.lblEmptyInfo.TabIndex = 0;
            this.lblEmptyInfo.Text = "正在加载页面……";
            this.lblEmptyInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEmptyHistory
            // 
            this.lblEmptyHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmptyHistory.Name = "lblEmptyHistory";
            this.lblEmptyHistory.TabIndex = 0;
            this.lblEmptyHistory.Text = "正在加载页面……";
            this.lblEmptyHistory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEmptyBet
            // 
            this.lblEmptyBet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmptyBet.Name = "lblEmptyBet";
            this.lblEmptyBet.TabIndex = 0;
            this.lblEmptyBet.Text = "正在加载页面……";
            this.lblEmptyBet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEmptyMsg
            // 
            this.lblEmptyMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmptyMsg.Name = "lblEmptyMsg";
            this.lblEmptyMsg.TabIndex = 0;
            this.lblEmptyMsg.Text = "正在加载页面……";
            this.lblEmptyMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEmptyWeb
            // 
            this.lblEmptyWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEmptyWeb.Name = "lblEmptyWeb";
            this.lblEmptyWeb.TabIndex = 0;
            this.lblEmptyWeb.Text = "正在加载页面……";
            this.lblEmptyWeb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.tbAll);
            this.Controls.Add(this.panel1);
            this.Name = "FrmMain";
            this.Text = "外置浏览器";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panEmptyInfo.ResumeLayout(false);
            this.panEmptyHistory.ResumeLayout(false);
            this.panEmptyBet.ResumeLayout(false);
            this.panEmptyMsg.ResumeLayout(false);
            this.panEmptyWeb.ResumeLayout(false);
            this.tbInfo.ResumeLayout(false);
            this.tbHistory.ResumeLayout(false);
            this.tbBet.ResumeLayout(false);
            this.tbMsg.ResumeLayout(false);
            this.tbWeb.ResumeLayout(false);
            this.tbAll.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion ================【窗体设计器】
    }
}
