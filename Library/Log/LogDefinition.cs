/*
 * Pairs a level with its message text. Both are fixed at construction, and Log.Insert reads them.
 */
namespace Library.Log
{
    /// <summary>
    /// 日志定义：级别和说明文字
    /// </summary>
    public class LogDefinition
    {
        public LogDefinition(LogLevel level, string logText)
        {
            this.Level = level;
            this.LogText = logText;
        }

        public LogLevel Level { get; private set; }

        public string LogText { get; private set; }
    }
}
