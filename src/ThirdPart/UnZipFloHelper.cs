using cylaTia.Global;
using System;
using System.IO;
using System.Text.RegularExpressions;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace cylaTia.ThirdPart
{
    /// <summary>
    /// Prepares the temporary flash folder and extracts entries from password-protected firmware
    /// packages into it.
    /// </summary>
    public class UnZipFloHelper
    {
        /// <summary>
        /// init exacute enviroment 
        /// </summary>
        public static bool initUnZip()
        {
            // getFlashTempPath returns null when no drive has enough free space for the install
            // size; that null stops setup.
            string flashTempPath = GlobalInfo.getFlashTempPath(GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE);
            if(flashTempPath == null)
            {
                Log.PrintErrorLog("UnZipFloHelper", "没有过多的存储空间用于刷机，小于："+GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE.ToString(), Model.ErrorLevel.MIDDLE_LEVEL);
                return false;
            }
            DirectoryInfo dirInfo = new DirectoryInfo(flashTempPath);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            else
            {
                //init clear temp
                DeleteFolder(flashTempPath);
            }

            dirInfo.Refresh();
            return true;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileFullPath">文件全部路径</param>
        public static void DeleteFile(string fileFullPath)
        {
            if (File.Exists(fileFullPath))
            {
                //去除文件的只读属性
                FileInfo fileInfo = new FileInfo(fileFullPath);
                // Read-only files make File.Delete throw, so the attribute is cleared first.
                if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    fileInfo.Attributes = FileAttributes.Normal;
                try
                {
                    File.Delete(fileFullPath);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Log.PrintErrorLog("UnZipFloHelper", "Delete temp file exception:" + ex.Message, Model.ErrorLevel.MIDDLE_LEVEL);
                }

            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="path">文件夹全部路径</param>
        public static void DeleteFolder(string path)
        {
            // Depth-first: a subfolder's contents are deleted before the subfolder, since
            // Directory.Delete without recursion fails on a non-empty folder.
            foreach (string d in Directory.GetFileSystemEntries(path))
            {
                if (File.Exists(d))
                {
                    DeleteFile(d);
                }
                else
                {
                    DirectoryInfo subdir = new DirectoryInfo(d);
                    if (subdir.GetFileSystemInfos().Length != 0)
                    {
                        DeleteFolder(subdir.FullName);  //递归删除子文件夹
                    }
                    try
                    {
                        // If something inside could not be deleted, this throws, and the error is
                        // logged and skipped.
                        Directory.Delete(d);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        Log.PrintErrorLog("UnZipFloHelper", "Delete temp Directory exception:" + ex.Message, Model.ErrorLevel.MIDDLE_LEVEL);
                    }
                }
            }
        }

        public void UnZipFileV2(String zipFilePath, String unZipFileDir, String needUnZipFile)
        {
            try
            {
                string flashTempPath = GlobalInfo.getFlashTempPath(GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE);
                if(flashTempPath == null)
                {
                    return;
                }
                // Files always go to the shared flash temp path; the unZipFileDir argument is used
                // only to delete an older copy.
                if (File.Exists(unZipFileDir + needUnZipFile))
                {
                    DeleteFile(unZipFileDir + needUnZipFile);
                }
                FastZip fz = new FastZip();
                fz.Password = GlobalInfo.GetRealOfpPwd();
                // FastZip's file filter is a regular expression matched against entry names, so
                // the literal name is escaped and anchored to match that entry alone.
                fz.ExtractZip(zipFilePath, flashTempPath, "^" + Regex.Escape(needUnZipFile) + "$");
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e;
            }
        }

        /// <summary>
        /// 判断该路径下能解压文件
        /// </summary>
        public static bool checkCanUnzipOnPath(string targetFilePath, long targetFileSpace)
        {
            long useFreeSpace = 0;
            // Expects a path with a drive letter; a path without ':' makes Substring throw, for
            // example a UNC path.
            string drive = targetFilePath.Substring(0, targetFilePath.IndexOf(':'));
            DriveInfo[] allDrive = DriveInfo.GetDrives();
            foreach (DriveInfo drivetmp in allDrive)
            {
                if (drivetmp.Name.Substring(0, drivetmp.Name.IndexOf(':')).Equals(drive, StringComparison.OrdinalIgnoreCase))
                {
                    useFreeSpace = drivetmp.IsReady ? drivetmp.TotalFreeSpace : 0;
                    break;
                }
            }
            // Returns false when no drive matches or it is not ready, since free space stays 0.
            return useFreeSpace > targetFileSpace;
        }


        /// <summary>
        /// 获取能解压该大小文件的盘符
        /// </summary>
        public static string GetCanUnZipDrive(long fileSize)
        {
            string unZipDrive = null;
            DriveInfo[] allDrive = DriveInfo.GetDrives();
            foreach (DriveInfo drivetmp in allDrive)
            {
                // Takes the first drive in GetDrives order that has enough room; drives that are
                // not ready (an empty optical drive) are skipped, as reading their free space throws.
                if (drivetmp.IsReady && drivetmp.TotalFreeSpace > fileSize)
                {
                    unZipDrive = drivetmp.Name;
                    break;
                }
            }
            return unZipDrive;
        }

        /// <summary>
        /// 指定路径，创建隐藏文件夹
        /// </summary>
        public static void CreateHiddenPath(string secondTargetTemp)
        {
            if (!File.Exists(secondTargetTemp))//不存在该路径
            {
                DirectoryInfo dirTemp = new DirectoryInfo(secondTargetTemp);
                if (!dirTemp.Exists)
                {
                    dirTemp.Create();
                    dirTemp.Refresh();
                    // Replaces all attributes with Hidden only, right after creation.
                    dirTemp.Attributes = FileAttributes.Hidden;
                }
            }
        }

    }
}
