/*
 * Saves and loads object graphs with BinaryFormatter. Stored types must be marked Serializable,
 * and loaded results come back as object for the caller to cast.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace cylaTia.Global
{
    /// <summary>
    /// 二进制序列化存取对象
    /// </summary>
    public class SerialHelp
    {
        public static void SerialObject(string path, object obj)
        {
            // Creates the parent folder first. FileMode.Create overwrites any existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream fileStream = new FileStream(path, FileMode.Create))
            {
                new BinaryFormatter().Serialize(fileStream, obj);
            }
        }

        public static object LoadFromBinaryFile(string path)
        {
            // A missing file yields null instead of an exception.
            if (!File.Exists(path))
            {
                return null;
            }
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return new BinaryFormatter().Deserialize(fileStream);
            }
        }
    }
}
