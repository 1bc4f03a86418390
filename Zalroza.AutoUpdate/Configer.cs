/*
 * Static settings for the updater: the log file and application paths are built from the current
 * directory, and the FTP server list comes from the .config setting or a fixed fallback. It also
 * holds the FTP credentials, the package naming parts and the retry and timing values. Every
 * member is read-only except UpdateServerAddress, which the updater sets to each server in turn
 * while it looks for one that answers.
 */
using System;
using System.Configuration;

namespace Zalroza.AutoUpdate
{
    public static class Configer
    {
        /// <summary>
        /// 日志文件保存路径
        /// </summary>
        public static string LogFile { get { return Environment.CurrentDirectory + @"\Log\AutoUpdate.log"; } }

        /// <summary>
        /// 互斥信号量名字
        /// </summary>
        public static string MutexName { get { return ""; } }
        /// <summary>
        /// 更新服务器地址
        /// </summary>
        public static string UpdateServerAddress { get; set; }
        /// <summary>
        /// 更新服务器地址列表，按顺序尝试；.config 的 UpdateServerAddresses（逗号分隔）优先
        /// </summary>
        public static string[] UpdateServerAddresses
        {
            get
            {
                // AppSettings gives null when the key is missing, which falls through to the fixed
                // list.
                var configured = ConfigurationManager.AppSettings["UpdateServerAddresses"];
                // Entries are not trimmed here, so "a, b" yields "a" and " b"; the caller trims
                // each one before use.
                if (!string.IsNullOrEmpty(configured)) { return configured.Split(','); }
                // Fallback servers, used when the setting is absent or empty and tried in this
                // order.
                return new string[] { "10.6.190.35", "10.6.190.37", "10.6.190.38","10.6.190.39" };
            }
        }
        /// <summary>
        /// FTP目录
        /// </summary>
        public static string FtpDirectory { get { return "/TT/"; } }
        /// <summary>
        /// FTP登录名
        /// </summary>
        public static string FtpUserName { get { return "FTP_USER_PLACEHOLDER"; } }
        /// <summary>
        /// FTP密码
        /// </summary>
        public static string FtpPassword { get { return "FTP_PASSWORD_PLACEHOLDER"; } }
        /// <summary>
        /// 更新程序包扩展名
        /// </summary>
        public static string PackageExtName { get { return ".zip"; } }
        /// <summary>
        /// 更新程序包名字
        /// </summary>
        public static string PackageName { get { return "TT"; } }

        /// <summary>
        /// 应用程序名字
        /// </summary>
        static string _AppFolder = "TT";
        /// <summary>
        /// Relative to the current directory, not the startup folder: with a current directory of
        /// C:\App this is C:\App\TT\TT.exe.
        /// </summary>
        public static string AppFile { get { return Environment.CurrentDirectory + @"\" + _AppFolder + @"\TT.exe"; } }
        /// <summary>
        /// 启动参数
        /// </summary>
        public static string StartParms { get { return ""; } }

        /// <summary>
        /// 最小版本号
        /// </summary>
        public static Version MinVersion { get { return new Version("1.0.0.0"); } }

        /// <summary>
        /// 下载重试次数
        /// </summary>
        public static int TryCount { get { return 5; } }

        /// <summary>
        /// 显示结果信息的延时
        /// </summary>
        public static int ShowInfoDelaySpan { get { return 3000; } }
    }
}
