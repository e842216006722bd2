namespace cylaTia.Model
{
    /// <summary>
    /// 当前的刷机状态
    /// </summary>
    public enum FlashResult
    {
    /// <summary>
    /// 刷机开始
    /// </summary>
        BEGIN = 0,
    /// <summary>
    /// 刷机中
    /// </summary>
        FLASHING = 1,
    /// <summary>
    /// 刷机完成
    /// </summary>
        FINISHED = 2
    }
}
