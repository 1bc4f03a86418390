/*
 * Collects the cookies CefSharp passes to Visit and can convert them to System.Net cookies. Visit
 * adds each cookie to one list and, depending on the constructor flag, asks CEF to delete it, so
 * CurrentCookies fills up as the visit proceeds.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Library;
using CefSharp;
using CefSharp.WinForms;
using Zalroza.CBInterface;

namespace WinInnerCefBrowser
{
    /// <summary>
    /// Cef访问Cookie的方法
    /// </summary>
    public class MyCookieVisitor : ICookieVisitor//访问cookie
    {
        private IList<Cookie>
         _CurrentCookies;
        public IList<Cookie> CurrentCookies
        {
            get { return _CurrentCookies; }
        }

        public IList<System.Net.Cookie> CurrentCookiesByNet
        {
            get
            {
                // A new list is built on every read, carrying over only name, value, domain, path
                // and Secure. Name and value are URL-encoded, so a value "a b" becomes "a+b".
                var result = new List<System.Net.Cookie>();
                foreach (Cookie item in CurrentCookies)
                {
                    var manageCookie = new System.Net.Cookie()
                    {
                        Value = System.Net.WebUtility.UrlEncode(item.Value),
                        Name = System.Net.WebUtility.UrlEncode(item.Name),
                        Domain = item.Domain,
                        Path = item.Path,
                        Secure = item.Secure,
                    };
                    result.Add(manageCookie);
                }
                return result;
            }
        }

        public MyCookieVisitor(bool isDeleteCookie)
        {
            this.IsDeleteCookie = isDeleteCookie;
            _CurrentCookies = new List<Cookie>();
        }

        #region ICookieVisitor Members

        public bool IsDeleteCookie { get; private set; }//删除cookie
        public bool IsFinishVisited { get; private set; }//结束访问

        public void Dispose()
        {
        }

        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            _CurrentCookies.Add(cookie);
            // Returning true keeps the visit going to the next cookie, while deleteCookie tells
            // CEF whether to remove this one.
            deleteCookie = IsDeleteCookie;
            return true;
        }

        #endregion ICookieVisitor Members
    }
}
