namespace cylaTia.Model
{
    /// <summary>
    /// 刷机包 FlashingConfig.xml 中的一条：分区和镜像文件
    /// </summary>
    public class MFlashCommand
    {
        public string CommandTarget { get; set; }
        public string CommandFileName { get; set; }
    }
}
