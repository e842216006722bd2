namespace cylaTia
{
    partial class HelpForm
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
            this.txtHelp = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtHelp
            // 
            this.txtHelp.BackColor = System.Drawing.Color.White;
            this.txtHelp.Location = new System.Drawing.Point(12, 12);
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHelp.Size = new System.Drawing.Size(476, 250);
            this.txtHelp.TabStop = false;
            this.txtHelp.Text = "问：点击“加载设备”提示安装驱动？\r\n答：在“驱动”菜单中点击安装，安装完成后重新加载设备。\r\n\r\n" +
                "问：加载不到设备？\r\n答：确认手机已进入 fastboot 模式（关机后同时按住音量下键和电源键），并用 USB 数据线连接电脑。\r\n\r\n" +
                "问：刷机包选哪个文件？\r\n答：点击“浏览”，选择 .ofp 格式的刷机包。\r\n\r\n" +
                "问：提示今天的刷机次数已达上限？\r\n答：每个用户每天最多成功刷机 10 次，请第二天再试。\r\n\r\n" +
                "问：刷机中提示设备连接已断开？\r\n答：检查 USB 线是否松动，重新连接后加载设备并再次刷机。\r\n\r\n" +
                "问：在哪里查看刷机记录？\r\n答：在“日志”菜单中点击“刷机日志”，打开日志文件夹。";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(413, 272);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // HelpForm
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(500, 312);
            this.Controls.Add(this.txtHelp);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpForm";
            this.Text = "常见问题";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtHelp;
        private System.Windows.Forms.Button btnClose;
    }
}
