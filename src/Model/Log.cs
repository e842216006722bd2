/*
 * One log record and its text forms. ToString joins time, type, title and content with
 * Log.InfoSplit and encodes the line as Base64 of its default-encoding bytes. ToStringErrorMsg
 * returns the same text. ToFlashLogString gives plain time plus content.
 */
using cylaTia.Global;
using System;
using System.Text;

namespace cylaTia.Model
{
    /// <summary>
    /// 一条日志：client.log 和 error.log 中每行是 "时间\t类型\t标题\t内容" 的 Base64，刷机日志是可读的文字行
    /// </summary>
    public class LogModel
    {
        public string Time { get; set; }
        public string LogType { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }

        public LogModel()
        {
        }

        public LogModel(string logType, string title, string content, ErrorLevel level)
        {
            // Local time at construction, to the second.
            Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            LogType = logType;
            Title = title;
            Content = content;
        }

        public override string ToString()
        {
            string line = Time + Log.InfoSplit + LogType + Log.InfoSplit + Title + Log.InfoSplit + Content;
            // A reader must decode with the same Encoding.Default to get the original line back.
            return Convert.ToBase64String(Encoding.Default.GetBytes(line));
        }

        public string ToStringErrorMsg()
        {
            return ToString();
        }

        public string ToFlashLogString()
        {
            return Time + " " + Content;
        }
    }
}
