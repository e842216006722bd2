/*
 * Reads Windows setup data: whether a fixed device class GUID appears among the subkeys of
 * HKLM\SYSTEM\CurrentControlSet\Control\Class, the ClassGuid value from an INF file's [Version]
 * section through the kernel32 profile-string reader, and an HKLM subkey opened by a backslash
 * path. CheckIsInstallUSBDriver turns failures into false and OpenRegistryKey turns them into
 * null; the other members let exceptions through.
 */
using Microsoft.Win32;
using cylaTia.Model;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace cylaTia.Global
{
    public class RegistryHelper
    {
        public const string KEY_CLASS_GUID = "ClassGuid";
        public const string KEY_SECTION_VERSION = "Version";

        /// <summary>
        /// Without a CharSet this binds to the ANSI export, so the buffer receives single-byte
        /// text, which INF_ReadString decodes as ASCII.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

        public static bool CheckIsInstallUSBDriver()
        {
            try
            {
                RegistryHelper regHelper = new RegistryHelper();
                string[] controlNames = regHelper.LoadLocalMachineControlNames();
                for (int i = 0; i < controlNames.Length; i++)
                {
                    // Class key names are GUIDs whose letter case may vary, so the comparison
                    // ignores case; the first match returns true.
                    if ("{3F966BD9-FA04-4ec5-991C-D326973B5128}".Equals(controlNames[i], StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Log.PrintErrorLog("RegistryHelper", "CheckIsInstallDriver Exception:" + e.Message, ErrorLevel.MIDDLE_LEVEL);
            }
            return false;
        }

        /// <summary>
        /// 获取inf文件中version里的ClassGUID
        /// </summary>
        public static string GetInfClassGUID(string INF_Path)
        {
            return INF_ReadString(INF_Path, KEY_SECTION_VERSION, KEY_CLASS_GUID, "");
        }

        public static string INF_ReadString(string INF_Path, string section, string key, string Default)
        {
            // The API copies at most 127 characters plus a terminating null and returns the count
            // copied, so a longer value is cut off; a braced GUID is 38 characters and fits.
            byte[] ReadTempBuffer = new byte[128];
            int RetNums = GetPrivateProfileString(section, key, Default, ReadTempBuffer, ReadTempBuffer.Length, INF_Path);
            // Decodes only the RetNums bytes written, leaving out the null terminator and the
            // unused buffer; a missing key yields the Default value.
            return Encoding.GetEncoding(Encoding.ASCII.CodePage).GetString(ReadTempBuffer, 0, RetNums).Trim();
        }

        /// <summary>
        /// 返回HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Class下的所有子键
        /// </summary>
        public string[] LoadLocalMachineControlNames()
        {
            // Each OpenSubKey returns null when the key is missing, so a missing level throws
            // NullReferenceException; CheckIsInstallUSBDriver catches it. Each opened key is closed.
            using (RegistryKey system = Registry.LocalMachine.OpenSubKey("SYSTEM"))
            using (RegistryKey currentControlSet = system.OpenSubKey("CurrentControlSet"))
            using (RegistryKey control = currentControlSet.OpenSubKey("Control"))
            using (RegistryKey classKey = control.OpenSubKey("Class"))
            {
                return classKey.GetSubKeyNames();
            }
        }

        public string[] LoadLocalMachineControlNames(RegistryKey subKey)
        {
            return subKey.GetSubKeyNames();
        }

        /// <summary>
        /// 返回HKEY_LOCAL_MACHINE下指定路径的键值.
        /// </summary>
        public RegistryKey OpenRegistryKey(string Key)
        {
            // Segments that are empty or blank, as from a leading, trailing or doubled backslash,
            // are skipped, so an empty path returns Registry.LocalMachine itself; any other
            // returned key is the caller's to close.
            string[] keys = Key.Split("\\".ToCharArray());

            RegistryKey returnRegistryKey = Registry.LocalMachine;
            try
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    if (keys[i].Trim().Length > 0)
                    {
                        // A missing segment returns null and the next segment throws, which the
                        // catch turns into null; a missing last segment also returns null. Each
                        // key passed through is closed once its subkey is open.
                        RegistryKey parentKey = returnRegistryKey;
                        returnRegistryKey = parentKey.OpenSubKey(keys[i]);
                        if (parentKey != Registry.LocalMachine)
                        {
                            parentKey.Close();
                        }
                    }
                }
                return returnRegistryKey;
            }
            catch
            {
                return null;
            }
        }
    }
}
