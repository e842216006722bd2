using cylaTia.Global;

namespace cylaTia.Model
{
    /// <summary>
    /// fastboot 模式下的一台手机
    /// </summary>
    public class MBradaviaDevice
    {
        /// <summary>
        /// fastboot 序列号
        /// </summary>
        public string DSNum { get; set; }
        /// <summary>
        /// 0 已加载，1 刷机中，2 刷机完成，3 刷机失败
        /// </summary>
        public int Result { get; set; }
        public string Status { get; set; }
        public int TotalFlashFile { get; set; }
        public int ExecuteIndex { get; set; }

        /// <summary>
        /// 已刷完的镜像所占的百分比
        /// </summary>
        public int Progress
        {
            get { return TotalFlashFile > 0 ? ExecuteIndex * 100 / TotalFlashFile : 0; }
        }

        public string getResultDesc()
        {
            return LanguageHelper.GetString("msg_result_" + Result, typeof(MainForm));
        }
    }
}
