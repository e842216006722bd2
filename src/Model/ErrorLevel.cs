namespace cylaTia.Model
{
    /// <summary>
    /// 写日志时的错误等级
    /// </summary>
    public enum ErrorLevel
    {
        //低等级
        LOW_LEVEL=0,
        /// <summary>
        /// Level DMUser logs when saving or loading the cache fails.
        /// </summary>
        MIDDLE_LEVEL=1,
        HIGH_LEVEL=2
    }
}
