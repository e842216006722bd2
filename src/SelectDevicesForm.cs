/*
 * Lets the user pick one device when several are found. The list shows each device's DSNum in the
 * given order, and OK passes the matching device to MainForm.AddDevice.
 */
using cylaTia.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace cylaTia
{
    /// <summary>
    /// 检测到多台设备时，选择要刷机的一台
    /// </summary>
    public partial class SelectDevicesForm : BaseForm
    {
        MainForm mainForm;
        List<MBradaviaDevice> devices;

        public SelectDevicesForm(MainForm mainForm, List<MBradaviaDevice> devices)
        {
            this.mainForm = mainForm;
            this.devices = devices;
            InitializeComponent();
            foreach (MBradaviaDevice device in devices)
            {
                // List positions match positions in devices, which btnOK_Click relies on.
                lstDevices.Items.Add(device.DSNum);
            }
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // With no selection the index is -1, so nothing is added and the dialog stays open.
            if (lstDevices.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一台设备。");
                return;
            }
            mainForm.AddDevice(devices[lstDevices.SelectedIndex]);
            Close();
        }
    }
}
