using System;

namespace Zalroza.CBInterface
{
    /// <summary>
    /// 一个页签要加载的页面，按值经 Remoting 传递
    /// </summary>
    [Serializable]
    public class MNavigateItem
    {
        /// <summary>
        /// 页面地址
        /// </summary>
        public string UrlDetail { get; set; }

        /// <summary>
        /// true 用 GET 加载，false 用 POST 加载
        /// </summary>
        public bool IsGet { get; set; }

        /// <summary>
        /// POST 的表单内容，Base64 编码
        /// </summary>
        public string EncodeParams { get; set; }
    }
}
