using System;

namespace WinInnerCefBrowser
{
    /// <summary>
    /// 系统配置，保存在 Configer.ConfigFile
    /// </summary>
    [Serializable]
    public class SystemConfig
    {
    }
}
