using System.Collections.Generic;

namespace Zalroza.CBInterface
{
    /// <summary>
    /// 内置浏览器对配套程序提供的服务
    /// </summary>
    public interface ICBLogic
    {
        /// <summary>
        /// 显示公司和账号，首次调用时换上 cookies，再让五个页签各自加载页面
        /// </summary>
        void DoNaviage(string companyName, string accountName, MNavigateItem info, MNavigateItem history, MNavigateItem bet, MNavigateItem msg, MNavigateItem web, IList<System.Net.Cookie> cookies);

        /// <summary>
        /// 结束内置浏览器
        /// </summary>
        void Exit();
    }
}
