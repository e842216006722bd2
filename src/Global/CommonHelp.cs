/*
 * Small static helpers that open a folder in Explorer and count whole seconds elapsed since a
 * given time.
 */
using System;
using System.Diagnostics;

namespace cylaTia.Global
{
    public class CommonHelp
    {
        /// <summary>
        /// 用资源管理器打开文件夹
        /// </summary>
        public static void OpenDirWithExplorer(string dir)
        {
            // The quotes keep a path with spaces as one argument.
            Process.Start("explorer.exe", "\"" + dir + "\"");
        }

        /// <summary>
        /// 从 start 到现在经过的整秒数
        /// </summary>
        public static int GetNowTimeSpanSec(DateTime start)
        {
            // The cast truncates, so 2.9 s gives 2.
            return (int)(DateTime.Now - start).TotalSeconds;
        }
    }
}
