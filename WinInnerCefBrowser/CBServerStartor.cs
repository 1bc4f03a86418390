using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace WinInnerCefBrowser
{
    /// <summary>
    /// CB后台服务启动类
    /// </summary>
    public static class CBServerStartor
    {
        /// <summary>
        /// 在 IPC 端口 Configer.AppName 上以同名发布 CBLogicService.Default，
        /// 配套程序用 RemotingHelper.GetRemotingObject 取得
        /// </summary>
        public static void Start()
        {
            ChannelServices.RegisterChannel(new IpcChannel(Configer.AppName), false);
            RemotingServices.Marshal(CBLogicService.Default, Configer.AppName);
        }
    }
}
