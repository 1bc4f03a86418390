namespace Zalroza.CBInterface
{
    /// <summary>
    /// 正在运行的内置浏览器
    /// </summary>
    public interface IInnerBrowser
    {
        /// <summary>
        /// 把主窗体带到前台
        /// </summary>
        void BringForm();
    }
}
