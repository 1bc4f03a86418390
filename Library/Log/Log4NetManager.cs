/*
 * Sends log4net output for this assembly's logger repository to one appending file. Configure
 * activates a pattern layout and a FileAppender, then attaches the appender to that repository.
 * AppLog fetches the logger named AppLog from the same repository, so its entries reach the file
 * once Configure has run.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Library.Log
{
    /// <summary>
    /// log4net 日志入口
    /// </summary>
    public static class Log4NetManager
    {
        /// <summary>
        /// 应用程序日志
        /// </summary>
        public static ILog AppLog
        {
            get { return LogManager.GetLogger(typeof(Log4NetManager).Assembly, "AppLog"); }
        }

        /// <summary>
        /// 把日志写入 logFile，程序启动时调用一次
        /// </summary>
        public static void Configure(string logFile)
        {
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
            layout.ActivateOptions();
            var appender = new FileAppender { File = logFile, AppendToFile = true, Layout = layout };
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log4NetManager).Assembly), appender);
        }
    }
}
