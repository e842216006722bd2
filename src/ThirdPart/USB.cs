/*
 * Lists every Win32_PnPEntity through WMI as PnPEntityInfo values. Missing string properties
 * become empty strings, and ClassGuid is set only when it parses. Vendor and product IDs are
 * pulled from the PNPDeviceID text. Each read of AllPnPEntities runs a fresh query.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management;
using System.Text.RegularExpressions;

namespace cylaTia.ThirdPart
{
    /// <summary>
    /// 通过 WMI 查询本机的即插即用设备
    /// </summary>
    public static class USB
    {
        public static PnPEntityInfo[] AllPnPEntities
        {
            get
            {
                List<PnPEntityInfo> entities = new List<PnPEntityInfo>();
                foreach (ManagementBaseObject entity in new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity").Get())
                {
                    PnPEntityInfo info = PnPEntityInfo.CreateEmptyPnPEntityInfo();
                    info.PNPDeviceID = entity["PNPDeviceID"] as string ?? "";
                    info.Name = entity["Name"] as string ?? "";
                    info.Description = entity["Description"] as string ?? "";
                    info.Service = entity["Service"] as string ?? "";
                    info.Status = entity["Status"] as string ?? "";
                    Guid classGuid;
                    // TryParse fails on null or bad text; ClassGuid then keeps whatever
                    // CreateEmptyPnPEntityInfo set.
                    if (Guid.TryParse(entity["ClassGuid"] as string, out classGuid))
                    {
                        info.ClassGuid = classGuid;
                    }
                    info.VendorID = ParseHexId(info.PNPDeviceID, "VID_");
                    info.ProductID = ParseHexId(info.PNPDeviceID, "PID_");
                    // Keeps the text after the last backslash; "USB\VID_1234&PID_5678\SER1" gives
                    // "SER1". With no backslash, LastIndexOf is -1 and the whole id is kept.
                    info.ShortDeviceID = info.PNPDeviceID.Substring(info.PNPDeviceID.LastIndexOf('\\') + 1);
                    entities.Add(info);
                }
                return entities.ToArray();
            }
        }

        private static UInt16 ParseHexId(string deviceId, string prefix)
        {
            // Takes the four hex digits after the prefix, ignoring case; "VID_1234" gives 0x1234,
            // which is 4660.
            Match match = Regex.Match(deviceId, prefix + "([0-9A-F]{4})", RegexOptions.IgnoreCase);
            // An id without the prefix gives 0.
            return match.Success ? UInt16.Parse(match.Groups[1].Value, NumberStyles.HexNumber) : (UInt16)0;
        }
    }
}
