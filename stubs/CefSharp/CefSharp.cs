// Stand-in for CefSharp (Chromium, a renderer that is not served here and could not run under
// Mono): only the members WinInnerCefBrowser calls. Nothing is fetched or rendered; a browser
// shows as its text the method, URL and body it was last asked to load, and the cookie store
// lives in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

namespace CefSharp
{
    public static class Cef
    {
        private static readonly CookieManager _GlobalCookieManager = new CookieManager();

        /// <summary>
        /// True from the first browser created until Shutdown.
        /// </summary>
        public static bool IsInitialized { get; internal set; }

        public static void Shutdown()
        {
            IsInitialized = false;
        }

        public static CookieManager GetGlobalCookieManager()
        {
            return _GlobalCookieManager;
        }
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
        public bool Secure { get; set; }
    }

    public interface ICookieVisitor : IDisposable
    {
        /// <summary>
        /// Called once for each cookie; setting deleteCookie removes it, returning false stops the visit.
        /// </summary>
        bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie);
    }

    /// <summary>
    /// The cookie store, kept in memory. A cookie is known by its domain, path and name.
    /// </summary>
    public class CookieManager
    {
        private readonly List<Cookie> _Cookies = new List<Cookie>();

        /// <summary>
        /// Adds the cookie, replacing one with the same domain, path and name. As in CEF, url must be
        /// an absolute URL whose host lies in the cookie's domain, over https for a secure cookie;
        /// else nothing is set.
        /// </summary>
        public void SetCookie(string url, Cookie cookie)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !InDomain(uri, cookie.Domain)
                || (cookie.Secure && uri.Scheme != Uri.UriSchemeHttps)) { return; }
            lock (_Cookies)
            {
                _Cookies.RemoveAll(c => c.Domain == cookie.Domain && c.Path == cookie.Path && c.Name == cookie.Name);
                _Cookies.Add(cookie);
            }
        }

        /// <summary>
        /// Deletes the cookies with the given name whose domain holds the host of url; an empty url or
        /// name matches all, a url that is not absolute none.
        /// </summary>
        public void DeleteCookies(string url, string name)
        {
            Uri uri = null;
            if (!string.IsNullOrEmpty(url) && !Uri.TryCreate(url, UriKind.Absolute, out uri)) { return; }
            lock (_Cookies)
            {
                _Cookies.RemoveAll(c => (uri == null || InDomain(uri, c.Domain)) && (string.IsNullOrEmpty(name) || c.Name == name));
            }
        }

        private static bool InDomain(Uri uri, string domain)
        {
            var host = (domain ?? "").TrimStart('.');
            return uri.Host == host || uri.Host.EndsWith("." + host);
        }

        public void VisitAllCookies(ICookieVisitor visitor)
        {
            List<Cookie> cookies;
            lock (_Cookies)
            {
                cookies = new List<Cookie>(_Cookies);
            }
            for (int i = 0; i < cookies.Count; i++)
            {
                bool deleteCookie = false;
                bool goOn = visitor.Visit(cookies[i], i, cookies.Count, ref deleteCookie);
                if (deleteCookie)
                {
                    lock (_Cookies) { _Cookies.Remove(cookies[i]); }
                }
                if (!goOn) { break; }
            }
        }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; private set; }
    }

    public interface IPostDataElement
    {
        byte[] Bytes { get; set; }
    }

    public class PostData
    {
        public PostData()
        {
            Elements = new List<IPostDataElement>();
        }

        public IList<IPostDataElement> Elements { get; private set; }

        public IPostDataElement CreatePostDataElement()
        {
            return new PostDataElement();
        }

        public void AddElement(IPostDataElement element)
        {
            Elements.Add(element);
        }

        private class PostDataElement : IPostDataElement
        {
            public byte[] Bytes { get; set; }
        }
    }

    public interface IRequest
    {
        string Url { get; set; }
        string Method { get; set; }
        PostData PostData { get; }
        NameValueCollection Headers { get; set; }
    }

    public interface IFrame
    {
        IRequest CreateRequest();
        void LoadRequest(IRequest request);
    }
}

namespace CefSharp.WinForms
{
    /// <summary>
    /// A label standing where the browser would be. Loading shows the request as text and
    /// raises LoadingStateChanged with IsLoading true, then false.
    /// </summary>
    public class ChromiumWebBrowser : System.Windows.Forms.Label, IFrame
    {
        public ChromiumWebBrowser()
        {
            Cef.IsInitialized = true;
        }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public bool IsLoading { get; private set; }

        public void Load(string url)
        {
            Navigate("GET " + url);
        }

        public IFrame GetMainFrame()
        {
            return this;
        }

        public IRequest CreateRequest()
        {
            return new Request();
        }

        public void LoadRequest(IRequest request)
        {
            var text = new StringBuilder(request.Method + " " + request.Url);
            if (request.Headers != null)
            {
                foreach (string key in request.Headers)
                {
                    text.Append("\r\n" + key + ": " + request.Headers[key]);
                }
            }
            text.Append("\r\n");
            foreach (var element in request.PostData.Elements)
            {
                text.Append("\r\n" + Encoding.UTF8.GetString(element.Bytes));
            }
            Navigate(text.ToString());
        }

        private void Navigate(string text)
        {
            SetLoading(true);
            Text = text;
            SetLoading(false);
        }

        private void SetLoading(bool isLoading)
        {
            IsLoading = isLoading;
            var handler = LoadingStateChanged;
            if (handler != null) { handler(this, new LoadingStateChangedEventArgs(isLoading)); }
        }

        private class Request : IRequest
        {
            public Request()
            {
                Method = "GET";
                PostData = new PostData();
            }

            public string Url { get; set; }
            public string Method { get; set; }
            public PostData PostData { get; private set; }
            public NameValueCollection Headers { get; set; }
        }
    }
}
