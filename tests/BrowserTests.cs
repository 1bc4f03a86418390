/*
 * Runs the browser inside the test process by calling Program.Main on a thread of its own. Its
 * window is checked through the controls of Program.MainForm, and its behaviour through the
 * ICBLogic proxy it serves over remoting. One Started fixture is shared by every test in the
 * class, so all of them act on the same form and the same global cookie store. Each read of a
 * control goes through the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using Library;
using WinInnerCefBrowser;
using Xunit;
using Zalroza.CBInterface;

namespace Tests
{
    /// <summary>
    /// The browser started in this process by its own Program.Main, reached over remoting.
    /// </summary>
    public class BrowserTests : IClassFixture<BrowserTests.Started>
    {
        /// <summary>
        /// xUnit builds this once for the class, and all the tests share the browser it starts.
        /// </summary>
        public class Started
        {
            public Started()
            {
                // Main runs on a background thread so that it does not keep the test run alive.
                var thread = new Thread(Program.Main) { IsBackground = true };
                // The thread uses an STA apartment, as Windows Forms requires.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // The browser counts as ready only when the form has a window handle, which Invoke
                // needs, and the remoting service answers.
                Run.Until(() => Program.MainForm != null && Program.MainForm.IsHandleCreated
                    && RemotingHelper.GetRemotingObject<ICBLogic>(Configer.AppName) != null, "the browser did not start");
            }
        }

        /// <summary>
        /// These are read after the fixture has run, so both are set. Each test instance gets the
        /// shared form and a fresh proxy.
        /// </summary>
        private readonly FrmMain _Form = Program.MainForm;
        private readonly ICBLogic _Logic = RemotingHelper.GetRemotingObject<ICBLogic>(Configer.AppName);

        [Fact]
        public void B1_StartShowsTheFiveTabsEachWithItsOverlay()
        {
            // Tab captions are read on the UI thread and compared in order.
            var tabs = OnUi(() => ((TabControl)Find("tbAll")).TabPages.Cast<TabPage>().Select(page => page.Text).ToArray());

            Assert.Equal(new[] { "信息", "历史", "下注", "消息", "网页" }, tabs);
            foreach (var overlay in new[] { "lblEmptyInfo", "lblEmptyHistory", "lblEmptyBet", "lblEmptyMsg", "lblEmptyWeb" })
            {
                // Each tab's overlay label shows the loading text.
                Assert.Equal("正在加载页面……", TextOf(overlay));
            }
            // The info panel is expected visible here; B4 expects it hidden after a DoNaviage.
            Assert.True(OnUi(() => Find("panEmptyInfo").Visible));
        }

        [Fact]
        public void B3_LoadCreatesTheMissingSettingsFileAndReadsItBack()
        {
            // Removing the file sends the first Load down the path that creates it. The second
            // Load then has to read that file back without throwing.
            File.Delete(Configer.ConfigFile);

            Configer.Load();
            Assert.True(File.Exists(Configer.ConfigFile));
            Configer.Load();
        }

        [Fact]
        public void B4_DoNaviageLoadsEachTabAndInstallsTheCookiesOfTheFirstCallOnly()
        {
            // The five items cover GET, POST, null, an empty URL and GET again. The cookies are
            // one whose name and value contain + signs and a secure one on a dotted domain.
            _Logic.DoNaviage("公司A", "账号B",
                new MNavigateItem { UrlDetail = "http://example.test/info", IsGet = true },
                new MNavigateItem { UrlDetail = "http://example.test/history", IsGet = false, EncodeParams = "YT0x" },
                null,
                new MNavigateItem { UrlDetail = "", IsGet = true },
                new MNavigateItem { UrlDetail = "http://example.test/web", IsGet = true },
                new List<System.Net.Cookie> { new System.Net.Cookie("a+b", "c+d", "/", "example.test"), new System.Net.Cookie("s", "1", "/", ".example.test") { Secure = true } });

            Assert.Equal("公司A", TextOf("lblCompanyName"));
            Assert.Equal("账号B", TextOf("lblAccount"));
            Assert.Equal("GET http://example.test/info", TextOf("wbInfo"));
            // The POST shows the form Content-Type header, a blank line, then the body decoded
            // from EncodeParams.
            Assert.Equal("POST http://example.test/history\r\nContent-Type: application/x-www-form-urlencoded\r\n\r\na=1", TextOf("wbHistory"));
            // Both a null item and an item with an empty URL leave their tab without any load.
            Assert.Equal("", TextOf("wbBet"));
            Assert.Equal("", TextOf("wbMsg"));
            Assert.Equal("GET http://example.test/web", TextOf("wbWeb"));
            Assert.Equal("加载页面结束！", TextOf("lblState"));
            Assert.False(OnUi(() => Find("panEmptyInfo").Visible));

            var visitor = VisitCookies();
            // In the browser store the + signs read as spaces, while the .NET view keeps them, and
            // the secure cookie is stored as well.
            Assert.Equal(new[] { "a b=c d", "s=1" }, visitor.CurrentCookies.Select(cookie => cookie.Name + "=" + cookie.Value));
            Assert.Equal(new[] { "a+b=c+d", "s=1" }, visitor.CurrentCookiesByNet.Select(cookie => cookie.Name + "=" + cookie.Value));

            // A second call navigates again, but its new cookie list is ignored, so the store
            // still holds only the two cookies from the first call.
            _Logic.DoNaviage("公司C", "账号D", new MNavigateItem { UrlDetail = "http://example.test/info2", IsGet = true }, null, null, null, null,
                new List<System.Net.Cookie> { new System.Net.Cookie("other", "1", "/", "example.test") });

            Assert.Equal("GET http://example.test/info2", TextOf("wbInfo"));
            Assert.Equal(new[] { "a b", "s" }, VisitCookies().CurrentCookies.Select(cookie => cookie.Name));
        }

        [Fact]
        public void B6_RefreshClearsTheCookiesAndReloadsTheTabs()
        {
            _Logic.DoNaviage("公司", "账号", new MNavigateItem { UrlDetail = "http://example.test/refresh", IsGet = true }, null, null, null, null, null);
            // A cookie is set straight into the global store so the refresh has something to
            // clear.
            Cef.GetGlobalCookieManager().SetCookie("http://example.test/", new CefSharp.Cookie { Name = "session", Value = "1", Domain = "example.test", Path = "/" });
            // Blanking the info tab first shows that the refresh really loads the page again.
            OnUi(() => Find("wbInfo").Text = "");

            // PerformClick runs the button's handler on the UI thread. The lambda returns 0 only
            // to fit OnUi's Func.
            OnUi(() => { ((Button)Find("btnRefresh")).PerformClick(); return 0; });

            // The refresh emptied the whole store and reloaded the item last given through
            // DoNaviage.
            Assert.Empty(VisitCookies().CurrentCookies);
            Assert.Equal("GET http://example.test/refresh", TextOf("wbInfo"));
        }

        /// <summary>
        /// Runs on the UI thread, after the work DoNaviage posted there.
        /// </summary>
        private T OnUi<T>(Func<T> read)
        {
            // Invoke returns the delegate's result as object, hence the cast.
            return (T)_Form.Invoke(read);
        }

        private Control Find(string name)
        {
            // Searches every nested control by name, and Single fails the test unless exactly one
            // matches.
            return _Form.Controls.Find(name, true).Single();
        }

        private string TextOf(string name)
        {
            return OnUi(() => Find(name).Text);
        }

        private static MyCookieVisitor VisitCookies()
        {
            // VisitAllCookies calls the visitor in a synchronous loop, so the visitor has seen
            // every cookie by the time this returns.
            var visitor = new MyCookieVisitor(false);
            Cef.GetGlobalCookieManager().VisitAllCookies(visitor);
            return visitor;
        }
    }
}
