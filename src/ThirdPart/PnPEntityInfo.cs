using System;
using System.Text;

namespace cylaTia.ThirdPart
{
    /// <summary>
    /// Describes one Plug and Play device with its USB or PCI IDs.
    /// </summary>
    public struct PnPEntityInfo
    {
        public string PNPDeviceID;       /* e.g. "USB\VID_04E8&PID_6860&MI_00\6&3044ef86&0&0000" */
        public string ShortDeviceID;     /* the part after the last "\", e.g. "6&3044ef86&0&0000"; for a phone, its serial */
        public string Name;              /* e.g. "SAMSUNG Mobile USB Modem #5" */
        public string Description;       /* e.g. "USB 设备" */
        public string Service;
        public string Status;            /* e.g. "OK" */
        /// <summary>
        /// IDs are held as numbers: hex "04E8" is 0x04E8, 1256 in decimal, and ToString prints the
        /// decimal form.
        /// </summary>
        public UInt16 VendorID;          /* VID_ for USB and  VEN_ for PCI - e.g. "04E8" */
        public UInt16 ProductID;         /* PID_ for USB and  DEV_ for PCI - e.g. "6860" */
        public Guid ClassGuid;
        /// <summary>
        /// Strings start empty rather than null so ToString and comparisons need no null checks.
        /// </summary>
        public static PnPEntityInfo CreateEmptyPnPEntityInfo()
        {
            PnPEntityInfo PnPInfo = new PnPEntityInfo();
            PnPInfo.PNPDeviceID = "";
            PnPInfo.ShortDeviceID = "";
            PnPInfo.Name = "";
            PnPInfo.Description = "";
            PnPInfo.Service = "";
            PnPInfo.Status = "";
            PnPInfo.VendorID = 0;
            PnPInfo.ProductID = 0;
            // new Guid() is the all-zero GUID, used here as "no class".
            PnPInfo.ClassGuid = new Guid();
            return PnPInfo;
        }
        /// <summary>
        /// Convert all Informations of the PnPEntityInfo to a printable string
        /// </summary>
        /// <returns>A formated string with all pnp entity informations</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Starts with a line break so the block begins on its own line when appended after a
            // log prefix.
            sb.Append("\r\n");
            sb.Append("PNPDeviceID:" + this.PNPDeviceID + "\r\n");
            sb.Append("ShortDeviceID:" + this.ShortDeviceID + "\r\n");
            sb.Append("Name:" + this.Name + "\r\n");
            sb.Append("Description:" + this.Description + "\r\n");
            sb.Append("Service:" + this.Service + "\r\n");
            sb.Append("Status:" + this.Status + "\r\n");
            sb.Append("VendorID:" + this.VendorID.ToString() + "\r\n");
            sb.Append("ProductID:" + this.ProductID.ToString() + "\r\n");
            sb.Append("ClassGuid:" + this.ClassGuid.ToString() + "\r\n");
            return sb.ToString();
        }
    }
}
