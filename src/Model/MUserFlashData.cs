/*
 * Serializable record pairing a user name with one day's successful flash count.
 */
using System;

namespace cylaTia.Model
{
    /// <summary>
    /// 用户某一天（FlashDate，yyyyMMdd）成功刷机的次数
    /// </summary>
    [Serializable]
    public class MUserFlashData
    {
        public string UName { get; set; }
        public string FlashDate { get; set; }
        public int FlashCount { get; set; }
    }
}
