/*
 * Builds the paths the tool uses under its own run folder: log, cache, adb and the driver inf. It
 * also picks a drive for the flashing temp directory. getFlashTempPath asks UnZipFloHelper for a
 * drive with at least the requested free space, then creates a hidden temp folder there.
 * GetRealOfpPwd hands the package password constant to callers.
 */
using cylaTia.ThirdPart;
using System;
using System.IO;

namespace cylaTia.Global
{
    /// <summary>
    /// 全局路径和刷机参数
    /// </summary>
    public static class GlobalInfo
    {
        /// <summary>
        /// The folder the application runs from; the other paths here are built under it.
        /// </summary>
        private static readonly string FLASHTOOLS_PATH = AppDomain.CurrentDomain.BaseDirectory;
        private const string FLASH_TEMP_DIR_NAME = "cylaTiaFlashTemp";
        private const string OFP_PASSWORD = "cylaTia#ofp2018";

        public static readonly string FLASHTOOLS_LOG_PATH = Path.Combine(FLASHTOOLS_PATH, "log");
        public static readonly string FLASHTOOLS_CACHE_PATH = Path.Combine(FLASHTOOLS_PATH, "cache");
        /// <summary>
        /// 以分隔符结尾，后面直接拼接 fastboot.exe
        /// </summary>
        public static readonly string FLASHTOOLS_ANDROID_ADB_PATH = Path.Combine(FLASHTOOLS_PATH, "adb") + Path.DirectorySeparatorChar;
        public static readonly string FLASHTOOLS_DRIVER_INF_PATH = Path.Combine(FLASHTOOLS_PATH, "driver", "android_winusb.inf");
        /// <summary>
        /// 刷机临时目录所需的空间：5 GB
        /// </summary>
        public static long FLASHTOOLS_INSTALL_FILE_SIZE = 5L * 1024 * 1024 * 1024;

        /// <summary>
        /// 在空间足够的磁盘上创建刷机临时目录，没有这样的磁盘时返回 null
        /// </summary>
        public static string getFlashTempPath(long size)
        {
            string drive = UnZipFloHelper.GetCanUnZipDrive(size);
            if (drive == null)
            {
                // Null tells the caller that no drive has room; no folder is created in that case.
                return null;
            }
            // Ends with a separator so callers can append file names directly.
            string tempPath = Path.Combine(drive, FLASH_TEMP_DIR_NAME) + Path.DirectorySeparatorChar;
            UnZipFloHelper.CreateHiddenPath(tempPath);
            return tempPath;
        }

        public static string GetRealOfpPwd()
        {
            return OFP_PASSWORD;
        }
    }
}
