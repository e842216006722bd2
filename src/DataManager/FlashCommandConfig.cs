/*
 * Reads the flashing command list from an XML file into MFlashCommand objects, one for each
 * FlashCommand child of the root element, in file order. A single shared instance is reached
 * through INSTANCE. The caller passes a ref flag that reports whether the read succeeded. Load and
 * parse errors are logged at middle level instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using cylaTia.Global;
using cylaTia.Model;

namespace cylaTia.DataManager
{
    /// <summary>
    /// 读取刷机包中的 FlashingConfig.xml：
    /// &lt;FlashingConfig&gt;&lt;FlashCommand target="boot" file="boot.img"/&gt;...&lt;/FlashingConfig&gt;
    /// </summary>
    public class FlashCommandConfig
    {
        private static FlashCommandConfig m_instance;
        private FlashCommandConfig()
        {
        }
        /// <summary>
        /// Creates the instance on first access; later calls return that same object.
        /// </summary>
        public static FlashCommandConfig INSTANCE
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new FlashCommandConfig();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// 按文件中的顺序返回刷机指令；文件不存在或格式错误时 readFlag 为 false，返回空列表
        /// </summary>
        public List<MFlashCommand> GetFlashCommandsByFile(string path, ref bool readFlag)
        {
            List<MFlashCommand> commands = new List<MFlashCommand>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                // Matches only direct FlashCommand children of the root. A missing target or file
                // attribute yields an empty string, not null.
                foreach (XmlElement element in doc.DocumentElement.SelectNodes("FlashCommand"))
                {
                    commands.Add(new MFlashCommand
                    {
                        CommandTarget = element.GetAttribute("target"),
                        CommandFileName = element.GetAttribute("file")
                    });
                }
                // Set only after the whole loop has finished, so true means every element was
                // read.
                readFlag = true;
            }
            catch (Exception e)
            {
                Log.PrintErrorLog("FlashCommandConfig", "读取刷机配置文件失败：" + e.Message, ErrorLevel.MIDDLE_LEVEL);
                readFlag = false;
            }
            // When Load fails the list is empty. Otherwise it holds whatever was added before the
            // exception.
            return commands;
        }
    }
}
