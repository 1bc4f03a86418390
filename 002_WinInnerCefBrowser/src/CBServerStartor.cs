namespace WinInnerCefBrowser
{
    /// <summary>
    /// CB后台服务启动类
    /// </summary>
    public static class CBServerStartor
    {
        /// <summary>
        /// Has no body, so calling it has no effect.
        /// </summary>
        public static void Start()
        {
        }
    }
}
