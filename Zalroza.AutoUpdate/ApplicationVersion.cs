/*
 * Reports whether the file at Configer.AppFile exists, giving None when it does and NotFound when
 * it does not. The check runs afresh on each read.
 */
using System.IO;

namespace Zalroza.AutoUpdate
{
    /// <summary>
    /// 本地应用程序状态
    /// </summary>
    public static class ApplicationVersion
    {
        public static FileStatus Status
        {
            get { return File.Exists(Configer.AppFile) ? FileStatus.None : FileStatus.NotFound; }
        }
    }

    /// <summary>
    /// 文件状态
    /// </summary>
    public enum FileStatus
    {
        None,
        NotFound
    }
}
