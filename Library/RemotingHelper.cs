/*
 * Hands out proxies to objects served over .NET Remoting IPC. The IPC client channel is registered
 * once per process, with the flag checked under a lock so concurrent first calls register it only
 * once.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace Library
{
    /// <summary>
    /// .NET Remoting 访问帮助类：对象以名字 name 发布在同名 IPC 端口上
    /// </summary>
    public static class RemotingHelper
    {
        private static readonly object _Lock = new object();
        private static bool _IsChannelRegistered;

        /// <summary>
        /// 取得发布在 name 下的远程对象，取不到时返回 null
        /// </summary>
        public static T GetRemotingObject<T>(string name) where T : class
        {
            lock (_Lock)
            {
                if (!_IsChannelRegistered)
                {
                    ChannelServices.RegisterChannel(new IpcClientChannel(), false);
                    _IsChannelRegistered = true;
                }
            }

            try
            {
                var result = (T)Activator.GetObject(typeof(T), "ipc://" + name + "/" + name);
                // 调用一次远程对象，确认有程序在这个名字下提供服务
                result.ToString();
                return result;
            }
            catch (RemotingException)
            {
                return null;
            }
        }
    }
}
