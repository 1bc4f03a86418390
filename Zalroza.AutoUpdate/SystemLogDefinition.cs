/*
 * Named log entries used by the updater, each pairing a LogLevel with a fixed message that
 * Log.Insert writes, sometimes followed by extra values such as a file name or stack trace.
 * Progress milestones use LogLevel.None, recoverable failures LogLevel.Error, and unexpected
 * failures LogLevel.Fatal.
 */
using Library.Log;

namespace Zalroza.AutoUpdate
{
    static class SystemLogDefinition
    {
        public static LogDefinition AppRunning = new LogDefinition(LogLevel.None, "启动应用程序");
        public static LogDefinition AppEnd = new LogDefinition(LogLevel.None, "结束应用程序");
        /// <summary>
        /// Logged by Program's ThreadException handler with the exception's stack trace and
        /// message.
        /// </summary>
        public static LogDefinition AppError = new LogDefinition(LogLevel.Fatal, "未知错误");

        public static LogDefinition UpdateStart = new LogDefinition(LogLevel.None, "开始自动更新");
        public static LogDefinition UpdateEnd = new LogDefinition(LogLevel.None, "完成自动更新");

        public static LogDefinition ReadAppVersion = new LogDefinition(LogLevel.None, "获取本地版本");
        /// <summary>
        /// Logged when ApplicationVersion.Status reports NotFound; the update still goes on.
        /// </summary>
        public static LogDefinition ReadAppVersionError = new LogDefinition(LogLevel.Error, "获取本地版本错误");

        public static LogDefinition ReadUpdateVersion = new LogDefinition(LogLevel.None, "获取最新版本");
        public static LogDefinition ReadUpdateVersionError = new LogDefinition(LogLevel.Error, "获取最新版本错误");

        public static LogDefinition DownLoadStart = new LogDefinition(LogLevel.None, "开始下载");
        public static LogDefinition DownLoadError = new LogDefinition(LogLevel.Error, "下载错误");
        public static LogDefinition DownLoadEnd = new LogDefinition(LogLevel.None, "完成下载");

        public static LogDefinition UnZipStart = new LogDefinition(LogLevel.None, "开始解压");
        public static LogDefinition UnZipError = new LogDefinition(LogLevel.Error, "解压错误");
        public static LogDefinition UnZipEnd = new LogDefinition(LogLevel.None, "完成解压");

        public static LogDefinition StartError = new LogDefinition(LogLevel.Fatal, "启动错误");
    }
}
