/*
 * Writes log entries to files under one directory: debug entries to client.log, error entries to
 * error.log, and flashing entries to a flash log named for the current local day. It also reads
 * client.log back as base64 lines parsed into LogModel objects. initLog must run before anything
 * else, since every write path and the default read and clear paths are built from LogSavePath.
 * With SHOW_CLIENT_LOG off, debug and error entries go to the console instead of a file. Failed
 * writes are caught and printed to the console, while reading and clearing let exceptions reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using cylaTia.Model;

namespace cylaTia.Global
{
    public class Log
    {
        /// <summary>
        /// Gates both the creation of client.log in initLog and whether PrintDebugLog and
        /// PrintErrorLog write to files; SHOW_ERROR_LOG only gates creating error.log.
        /// </summary>
        private static bool SHOW_CLIENT_LOG = true;
        private static bool SHOW_ERROR_LOG = true;

        public static string LogSavePath;
        public const string LogFileName = "client.log";
        public const string ErrorLogFileName = "error.log";
        public const string LogTypeError = "Error";
        public const string LogTypeDebug = "Debug";
        public const string LogTypeFlash = "Flash";
        public string CurrentFlashFileName;
        public const string FlashLogFileName = "flashLog_{0}.log";//格式：flashLog_20180423.log
        public const string LogTypeFlashing = "FlashLog";
        public const string LogTypeAllCode = "0";
        public const string LogTypeErrorCode = "1";
        public const string LogTypeDebugCode = "2";
        public const string LogTypeSearchCode = "3";
        public const char InfoSplit = '\t';
        public const char m_linefeedSplit = '\n';

        public static void initLog(string logSavePath)
        {
            if (logSavePath == null)
            {
                // A rooted path with no drive letter, so it resolves to a log folder at the root
                // of the current drive.
                logSavePath = "\\log";
            }
            LogSavePath = logSavePath;
            DirectoryInfo logSaveDirInfo = new DirectoryInfo(LogSavePath);
            if (!logSaveDirInfo.Exists)
            {
                logSaveDirInfo.Create();
            }
            if (SHOW_CLIENT_LOG)
            {
                //create clientLog file if not exist
                FileInfo clientLogFileInfo = new FileInfo(LogSavePath + @"\\" + LogFileName);
                // The verbatim @"\\" inserts two backslashes; Windows treats the doubled separator
                // as one, so this names the same client.log as the single-backslash paths
                // elsewhere.
                if (!clientLogFileInfo.Exists)
                {
                    // CreateText opens a writer on a new empty file; closing it at once releases
                    // the handle so later Append opens do not find the file in use.
                    clientLogFileInfo.CreateText().Close();
                }
            }
            if (SHOW_ERROR_LOG)
            {
                //create errorLog file if not exist
                FileInfo errorLogFileInfo = new FileInfo(LogSavePath + @"\\" + ErrorLogFileName);
                if (!errorLogFileInfo.Exists)
                {
                    errorLogFileInfo.CreateText().Close();
                }
            }
            logSaveDirInfo.Refresh();
        }

        public static void PrintDebugLog(string title, string content)
        {
            if (!SHOW_CLIENT_LOG)
            {
                Console.WriteLine("debug:" + title + ">" + content);
                return;
            }
            LogModel logModel = new LogModel(LogTypeDebug, title, content, Model.ErrorLevel.MIDDLE_LEVEL);
            WriteDebugLogToFile(logModel);
        }

        public static void PrintErrorLog(string title, string content, Model.ErrorLevel errorLevel = Model.ErrorLevel.MIDDLE_LEVEL)
        {
            // This path is also gated by SHOW_CLIENT_LOG, not SHOW_ERROR_LOG.
            if (!SHOW_CLIENT_LOG)
            {
                Console.WriteLine("error:" + title + ">" + content);
                return;
            }
            LogModel logModel = new LogModel(LogTypeError, title, content, errorLevel);
            WriteErrLogToFile(logModel);
        }

        public static void PrintFlashingLog(string content)
        {
            // Flashing entries have no switch and always go to the day's flash log file.
            LogModel logModel = new LogModel(LogTypeFlashing, "Flashing", content, Model.ErrorLevel.MIDDLE_LEVEL);
            WriteFlashLogToFile(logModel);
        }

        public static List<LogModel> GetLogModelList(string logFile)
        {
            List<LogModel> logModelList = new List<LogModel>();
            if (logFile == null)
            {
                logFile = LogSavePath + @"\" + LogFileName;
            }
            // OpenOrCreate makes a missing file as an empty one, so a missing log yields an empty
            // list rather than an exception.
            using (FileStream fileStream = new FileStream(logFile, FileMode.OpenOrCreate))
            using (StreamReader reader = new StreamReader(fileStream, Encoding.UTF8))
            {
                string strReadLine = reader.ReadLine();
                // Reading stops at the first empty line as well as at end of file, so entries
                // after a blank line are never returned.
                while (strReadLine != null && strReadLine.Length > 0)
                {   //base64 decode
                    // Each line must be base64; any other line throws FormatException, which ends
                    // the read and reaches the caller.
                    byte[] bytes = Convert.FromBase64String(strReadLine);
                    if (bytes.Length > 0)
                    {

                        // The outer base64 text is read as UTF-8, but the decoded bytes are turned
                        // into text with Encoding.Default, whose code page depends on the runtime
                        // and system.
                        LogModel model = ParseLogModelFromStr(Encoding.Default.GetString(bytes));
                        if (model != null)
                        {
                            logModelList.Add(model);
                        }
                    }
                    strReadLine = reader.ReadLine();
                }
            }
            return logModelList;
        }

        /// <summary>
        /// Needs at least four tab-separated fields, else it returns null and the line is skipped;
        /// a fifth or later field is dropped, so for the fields t, Debug, Title, A, B joined by
        /// tabs, Content is A. The error level is not restored.
        /// </summary>
        private static LogModel ParseLogModelFromStr(string modelStr)
        {
            LogModel model = null;
            string[] splitArray = modelStr.Split(InfoSplit);
            if (splitArray.Length > 3)
            {
                model = new LogModel();
                model.Time = splitArray[0];
                model.LogType = splitArray[1];
                model.Title = splitArray[2];
                model.Content = splitArray[3];
            }
            return model;
        }

        private static void WriteFlashLogToFile(LogModel model)
        {
            // Uses local time, so entries move to a new file at local midnight; the eight digits
            // fill the {0} in FlashLogFileName.
            var today = DateTime.Now.ToString("yyyyMMdd");
            string flashLogFilePath = LogSavePath + @"\" + string.Format(FlashLogFileName, today);
            try
            {
                FileInfo logFileInfo = new FileInfo(flashLogFilePath);
                if (!logFileInfo.Exists)
                {
                    logFileInfo.CreateText().Close();
                }
                // Append opens at the end, creating the file if needed; each entry opens and
                // closes the file, so no handle is held between calls.
                using (FileStream fileStream = new FileStream(flashLogFilePath, FileMode.Append))
                using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                {
                    writer.WriteLine(model.ToFlashLogString());
                }
            }
            catch (Exception e)
            {
                // A write failure is printed and dropped, so callers never see it.
                Console.WriteLine("WriteFlashLogToFile exception:" + e.Message);
            }
        }
        private static void WriteErrLogToFile(LogModel model)
        {
            string errLogFilePath = LogSavePath + @"\" + ErrorLogFileName;
            try
            {
                using (FileStream fileStream = new FileStream(errLogFilePath, FileMode.Append))
                using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                {
                    writer.WriteLine(model.ToStringErrorMsg());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("WriteErrLogToFile exception:" + e.Message);
            }
        }

        private static void WriteDebugLogToFile(LogModel model)
        {
            string debugLogFilePath = LogSavePath + @"\\" + LogFileName;
            try
            {
                using (FileStream fileStream = new FileStream(debugLogFilePath, FileMode.Append))
                using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                {
                    // Uses LogModel.ToString as the line format; GetLogModelList expects lines in
                    // this file to be base64.
                    writer.WriteLine(model.ToString());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("WriteDebugLogToFile exception:" + e.Message);
            }
        }

        public static void ClearLog(string path)
        {
            if (path == null)
            {
                path = LogSavePath + @"\" + LogFileName;
            }
            // Writing an empty string truncates the file to zero length, creating it if missing;
            // failures propagate.
            File.WriteAllText(path, "");
        }
    }
}
