/*
 * Dialog that shows whether the USB driver is installed and installs it from the bundled inf. It
 * checks status through RegistryHelper when it opens and again after each install attempt. The
 * install command comes from ProgressHelper.CMD_INSTALL_DRIVER with the quoted inf path and runs
 * through SendCMDCommand.
 */
using cylaTia.Global;
using cylaTia.ThirdPart;
using System;
using System.Windows.Forms;

namespace cylaTia
{
    /// <summary>
    /// 安装手机 USB 驱动（driver 文件夹中的 inf）
    /// </summary>
    public partial class InstallDriverForm : BaseForm
    {
        public InstallDriverForm()
        {
            InitializeComponent();
            ShowDriverStatus();
        }

        bool ShowDriverStatus()
        {
            bool installed = RegistryHelper.CheckIsInstallUSBDriver();
            lblStatus.Text = installed ? "USB 驱动已安装。" : "USB 驱动未安装，请点击“安装驱动”。";
            return installed;
        }

        void btnInstall_Click(object sender, EventArgs e)
        {
            Log.PrintDebugLog(GetType().Name, "安装驱动");
            btnInstall.Enabled = false;
            // Quoting the inf path keeps a run folder with spaces as one argument.
            string command = String.Format(ProgressHelper.CMD_INSTALL_DRIVER, "\"" + GlobalInfo.FLASHTOOLS_DRIVER_INF_PATH + "\"");
            new ProgressHelper().SendCMDCommand(command, (flag, result) =>
            {
                // ShowDriverStatus is the left operand, so the label refreshes even when the
                // command failed. Success requires both the registry check and the command's own
                // flag.
                if (ShowDriverStatus() && flag)
                {
                    MessageBox.Show("驱动安装成功。");
                }
                else
                {
                    MessageBox.Show("驱动安装失败：" + result, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            });
            btnInstall.Enabled = true;
        }
    }
}
