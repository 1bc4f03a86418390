namespace Library.Log
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogLevel
    {
        None,
        Error,
        Fatal
    }
}
