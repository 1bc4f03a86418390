/*
 * Returns the folder the operating system sets aside for application data that every user of the
 * machine shares.
 */
using System;

namespace Library
{
    /// <summary>
    /// 文件路径帮助类
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 所有用户共用的程序数据目录
        /// </summary>
        public static string GetChineseCommon()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }
    }
}
