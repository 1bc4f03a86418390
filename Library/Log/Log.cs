/*
 * Appends one UTF-8 line per Insert to the file at LogFile, with tab-separated fields: a timestamp
 * to the millisecond, the definition's level and text, then the arguments. Null arguments leave
 * that last field empty. A lock serializes writers within this process, and LogFile must be set
 * before the first Insert.
 */
using System;
using System.IO;
using System.Text;

namespace Library.Log
{
    /// <summary>
    /// 文本日志：每条一行，写入 LogFile
    /// </summary>
    public static class Log
    {
        private static readonly object _Lock = new object();

        /// <summary>
        /// 日志文件路径，程序启动时设置一次
        /// </summary>
        public static string LogFile { get; set; }

        /// <summary>
        /// 写入一条日志：时间、级别、说明和参数
        /// </summary>
        public static void Insert(LogDefinition definition, params string[] args)
        {
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}{4}", DateTime.Now, definition.Level, definition.LogText,
                string.Join("\t", args ?? new string[0]), Environment.NewLine);
            lock (_Lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, line, Encoding.UTF8);
            }
        }
    }
}
