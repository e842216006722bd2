namespace cylaTia
{
    partial class NoDevicesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblGuide = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblGuide
            // 
            this.lblGuide.Location = new System.Drawing.Point(20, 20);
            this.lblGuide.Name = "lblGuide";
            this.lblGuide.Size = new System.Drawing.Size(400, 110);
            this.lblGuide.Text = "未检测到设备，请按以下步骤操作后重新加载设备：\r\n\r\n1. 手机关机后，同时按住音量下键和电源键，进入 fastboot 模式；\r\n2. 用 USB 数据线将手机连接到电脑；\r\n3. 如果仍无法识别，请在“驱动”菜单中安装 USB 驱动。";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(345, 140);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // NoDevicesForm
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(440, 185);
            this.Controls.Add(this.lblGuide);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoDevicesForm";
            this.Text = "未检测到设备";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblGuide;
        private System.Windows.Forms.Button btnClose;
    }
}
