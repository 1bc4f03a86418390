/*
 * Supplies the program's fixed names and paths and loads its settings file; every member is
 * static. AppName serves as the IPC port and published object name, the log subfolder and the
 * settings folder.
 */
using System;
using System.Windows.Forms;
using Library;
using Zalroza.CBInterface;

namespace WinInnerCefBrowser
{
    /// <summary>
    /// 系统配置文件访问类
    /// </summary>
    [Serializable]
    public class Configer
    {
        private Configer() { }
        private static Configer _Default = new Configer();
        public static Configer Default
        {
            get { return _Default; }
        }

        public static void Load()
        {
            SystemConfig config = null;
            // The settings are read from ConfigFile and written straight back through the same
            // helper, which the using block then disposes.
            using (Library.XmlConfigHelper<SystemConfig> helper = new Library.XmlConfigHelper<SystemConfig>(ConfigFile))
            {
                config = helper.LoadConfig();
                helper.SaveConfig(config);
            }
        }

        private static string _AppFolder= "InnerCefBrowser";
        public static string LogFile
        {
            get
            {
                return string.Concat(@"D:\SolneRix\Logs\", AppName, @"\", System.Windows.Forms.Application.ProductName, ".txt");
            }
        }

        public static string ConfigFile
        {
            get
            {
                return string.Concat(FileHelper.GetChineseCommon(), @"\SAE1.0(缅甸)\", _AppFolder, @"\settingsX.Ini");
            }
        }

        public static string AppName
        {
            get
            {
                return _AppFolder;
            }
        }

        public static string MutexName
        {
            get
            {
                // The two parts join to the constant CNCNBACKCollectorV100_MY01, which Program
                // uses as its single-instance mutex name.
                return string.Concat("CNCNBACKCollectorV100_MY", "01");//缅甸
            }
        }
    }
}
