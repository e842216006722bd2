namespace cylaTia
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.meuTop = new System.Windows.Forms.MenuStrip();
            this.tolMenuDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.tolMenuLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFlashLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tolMenuTopLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.tolMenuLoginout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNormalHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.txtSystemFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowFile = new System.Windows.Forms.Button();
            this.btnLoadDevices = new System.Windows.Forms.Button();
            this.btnFastboot = new System.Windows.Forms.Button();
            this.panTopButtons = new System.Windows.Forms.Panel();
            this.panShowLog = new System.Windows.Forms.Panel();
            this.txtShowLog = new System.Windows.Forms.TextBox();
            this.openSystemFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.timFlashDevice = new System.Windows.Forms.Timer(this.components);
            this.imgListTemp = new System.Windows.Forms.ImageList(this.components);
            this.panMain = new System.Windows.Forms.Panel();
            this.lsFlashInfos = new cylaTia.UserControl.ListViewEx();
            this.colNum = new System.Windows.Forms.ColumnHeader();
            this.colDevices = new System.Windows.Forms.ColumnHeader();
            this.colProgress = new System.Windows.Forms.ColumnHeader();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colResult = new System.Windows.Forms.ColumnHeader();
            this.meuTop.SuspendLayout();
            this.panTopButtons.SuspendLayout();
            this.panShowLog.SuspendLayout();
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // meuTop
            // 
            this.meuTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tolMenuDriver,
            this.tolMenuLog,
            this.tolMenuTopLogout,
            this.menuHelp});
            this.meuTop.Location = new System.Drawing.Point(0, 0);
            this.meuTop.Name = "meuTop";
            this.meuTop.Size = new System.Drawing.Size(784, 28);
            this.meuTop.TabIndex = 0;
            this.meuTop.Text = "menuStrip1";
            // 
            // tolMenuDriver
            // 
            this.tolMenuDriver.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tolMenuDriver.Name = "tolMenuDriver";
            this.tolMenuDriver.Size = new System.Drawing.Size(49, 24);
            this.tolMenuDriver.Text = "驱动";
            this.tolMenuDriver.Click += new System.EventHandler(this.tolMenuDriver_Click);
            // 
            // tolMenuLog
            // 
            this.tolMenuLog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFlashLog});
            this.tolMenuLog.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tolMenuLog.Name = "tolMenuLog";
            this.tolMenuLog.Size = new System.Drawing.Size(49, 24);
            this.tolMenuLog.Text = "日志";
            // 
            // tsmFlashLog
            // 
            this.tsmFlashLog.Name = "tsmFlashLog";
            this.tsmFlashLog.Size = new System.Drawing.Size(134, 24);
            this.tsmFlashLog.Text = "刷机日志";
            this.tsmFlashLog.Click += new System.EventHandler(this.tsmFlashLog_Click);
            // 
            // tolMenuTopLogout
            // 
            this.tolMenuTopLogout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tolMenuLoginout});
            this.tolMenuTopLogout.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tolMenuTopLogout.Name = "tolMenuTopLogout";
            this.tolMenuTopLogout.Size = new System.Drawing.Size(49, 24);
            this.tolMenuTopLogout.Text = "注销";
            this.tolMenuTopLogout.Visible = false;
            // 
            // tolMenuLoginout
            // 
            this.tolMenuLoginout.Name = "tolMenuLoginout";
            this.tolMenuLoginout.Size = new System.Drawing.Size(134, 24);
            this.tolMenuLoginout.Text = "注销登录";
            this.tolMenuLoginout.Click += new System.EventHandler(this.tolMenuLoginout_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNormalHelp});
            this.menuHelp.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(49, 24);
            this.menuHelp.Text = "帮助";
            // 
            // menuNormalHelp
            // 
            this.menuNormalHelp.Name = "menuNormalHelp";
            this.menuNormalHelp.Size = new System.Drawing.Size(134, 24);
            this.menuNormalHelp.Text = "常见问题";
            this.menuNormalHelp.Click += new System.EventHandler(this.menuNormalHelp_Click);
            // 
            // txtSystemFilePath
            // 
            this.txtSystemFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSystemFilePath.BackColor = System.Drawing.Color.White;
            this.txtSystemFilePath.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSystemFilePath.Location = new System.Drawing.Point(12, 18);
            this.txtSystemFilePath.Name = "txtSystemFilePath";
            this.txtSystemFilePath.ReadOnly = true;
            this.txtSystemFilePath.Size = new System.Drawing.Size(413, 23);
            this.txtSystemFilePath.TabIndex = 1;
            // 
            // btnBrowFile
            // 
            this.btnBrowFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowFile.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBrowFile.Location = new System.Drawing.Point(446, 16);
            this.btnBrowFile.Name = "btnBrowFile";
            this.btnBrowFile.Size = new System.Drawing.Size(75, 26);
            this.btnBrowFile.TabIndex = 0;
            this.btnBrowFile.Text = "浏览";
            this.btnBrowFile.UseVisualStyleBackColor = true;
            this.btnBrowFile.Click += new System.EventHandler(this.btnBrowFile_Click);
            // 
            // btnLoadDevices
            // 
            this.btnLoadDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadDevices.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLoadDevices.Location = new System.Drawing.Point(569, 16);
            this.btnLoadDevices.Name = "btnLoadDevices";
            this.btnLoadDevices.Size = new System.Drawing.Size(107, 26);
            this.btnLoadDevices.TabIndex = 1;
            this.btnLoadDevices.Text = "加载设备";
            this.btnLoadDevices.UseVisualStyleBackColor = true;
            this.btnLoadDevices.Click += new System.EventHandler(this.btnLoadDevices_Click);
            // 
            // btnFastboot
            // 
            this.btnFastboot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFastboot.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFastboot.Location = new System.Drawing.Point(695, 16);
            this.btnFastboot.Name = "btnFastboot";
            this.btnFastboot.Size = new System.Drawing.Size(75, 26);
            this.btnFastboot.TabIndex = 2;
            this.btnFastboot.Text = "刷机";
            this.btnFastboot.UseVisualStyleBackColor = true;
            this.btnFastboot.Click += new System.EventHandler(this.btnFastboot_Click);
            // 
            // panTopButtons
            // 
            this.panTopButtons.Controls.Add(this.btnBrowFile);
            this.panTopButtons.Controls.Add(this.txtSystemFilePath);
            this.panTopButtons.Controls.Add(this.btnLoadDevices);
            this.panTopButtons.Controls.Add(this.btnFastboot);
            this.panTopButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTopButtons.Location = new System.Drawing.Point(0, 28);
            this.panTopButtons.Name = "panTopButtons";
            this.panTopButtons.Size = new System.Drawing.Size(784, 56);
            this.panTopButtons.TabIndex = 5;
            // 
            // panShowLog
            // 
            this.panShowLog.Controls.Add(this.txtShowLog);
            this.panShowLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panShowLog.Location = new System.Drawing.Point(0, 273);
            this.panShowLog.Name = "panShowLog";
            this.panShowLog.Size = new System.Drawing.Size(758, 186);
            this.panShowLog.TabIndex = 6;
            this.panShowLog.Visible = false;
            // 
            // txtShowLog
            // 
            this.txtShowLog.BackColor = System.Drawing.Color.White;
            this.txtShowLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtShowLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtShowLog.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtShowLog.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.txtShowLog.Location = new System.Drawing.Point(0, 21);
            this.txtShowLog.Multiline = true;
            this.txtShowLog.Name = "txtShowLog";
            this.txtShowLog.ReadOnly = true;
            this.txtShowLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtShowLog.Size = new System.Drawing.Size(758, 165);
            this.txtShowLog.TabIndex = 0;
            // 
            // openSystemFileDialog
            // 
            this.openSystemFileDialog.Filter = "bradavia flash file|*ofp";
            // 
            // timFlashDevice
            // 
            this.timFlashDevice.Interval = 500;
            this.timFlashDevice.Tick += new System.EventHandler(this.timFlashDevice_Tick);
            // 
            // imgListTemp
            // 
            this.imgListTemp.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListTemp.ImageSize = new System.Drawing.Size(20, 20);
            this.imgListTemp.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panMain
            // 
            this.panMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panMain.Controls.Add(this.lsFlashInfos);
            this.panMain.Controls.Add(this.panShowLog);
            this.panMain.Location = new System.Drawing.Point(12, 90);
            this.panMain.Name = "panMain";
            this.panMain.Size = new System.Drawing.Size(758, 459);
            this.panMain.TabIndex = 7;
            // 
            // lsFlashInfos
            // 
            this.lsFlashInfos.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lsFlashInfos.BackColor = System.Drawing.Color.White;
            this.lsFlashInfos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNum,
            this.colDevices,
            this.colProgress,
            this.colTime,
            this.colStatus,
            this.colResult});
            this.lsFlashInfos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsFlashInfos.Font = new System.Drawing.Font("新宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lsFlashInfos.GridLines = true;
            this.lsFlashInfos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsFlashInfos.HideSelection = false;
            this.lsFlashInfos.Location = new System.Drawing.Point(0, 0);
            this.lsFlashInfos.MultiSelect = false;
            this.lsFlashInfos.Name = "lsFlashInfos";
            this.lsFlashInfos.OwnerDraw = true;
            this.lsFlashInfos.ProgressColor = System.Drawing.Color.Green;
            this.lsFlashInfos.ProgressColumIndex = 2;
            this.lsFlashInfos.ProgressTextColor = System.Drawing.Color.Black;
            this.lsFlashInfos.Size = new System.Drawing.Size(758, 273);
            this.lsFlashInfos.SmallImageList = this.imgListTemp;
            this.lsFlashInfos.TabIndex = 3;
            this.lsFlashInfos.TabStop = false;
            this.lsFlashInfos.UseCompatibleStateImageBehavior = false;
            this.lsFlashInfos.View = System.Windows.Forms.View.Details;
            this.lsFlashInfos.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lsFlashInfos_ColumnWidthChanging);
            this.lsFlashInfos.SelectedIndexChanged += new System.EventHandler(this.lsFlashInfos_SelectedIndexChanged);
            // 
            // colNum
            // 
            this.colNum.Tag = "tag_colNum";
            this.colNum.Text = "编号";
            this.colNum.Width = 81;
            // 
            // colDevices
            // 
            this.colDevices.Tag = "tag_colDevices";
            this.colDevices.Text = "设备";
            this.colDevices.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDevices.Width = 91;
            // 
            // colProgress
            // 
            this.colProgress.Tag = "tag_colProgress";
            this.colProgress.Text = "进度";
            this.colProgress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colProgress.Width = 135;
            // 
            // colTime
            // 
            this.colTime.Tag = "tag_colTime";
            this.colTime.Text = "时间";
            this.colTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colTime.Width = 92;
            // 
            // colStatus
            // 
            this.colStatus.Tag = "tag_colStatus";
            this.colStatus.Text = "状态";
            this.colStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colStatus.Width = 246;
            // 
            // colResult
            // 
            this.colResult.Tag = "tag_colResult";
            this.colResult.Text = "结果";
            this.colResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colResult.Width = 106;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panTopButtons);
            this.Controls.Add(this.meuTop);
            this.MainMenuStrip = this.meuTop;
            this.Name = "MainForm";
            this.Text = "bradavia 刷机工具 【重要：刷机将会清除用户数据，请提前备份重要数据】";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.meuTop.ResumeLayout(false);
            this.meuTop.PerformLayout();
            this.panTopButtons.ResumeLayout(false);
            this.panTopButtons.PerformLayout();
            this.panShowLog.ResumeLayout(false);
            this.panShowLog.PerformLayout();
            this.panMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private System.Windows.Forms.MenuStrip meuTop;
        private System.Windows.Forms.ToolStripMenuItem tolMenuDriver;
        private System.Windows.Forms.ToolStripMenuItem tolMenuLog;
        private System.Windows.Forms.ToolStripMenuItem tolMenuTopLogout;
        private System.Windows.Forms.ToolStripMenuItem tolMenuLoginout;
        private System.Windows.Forms.TextBox txtSystemFilePath;
        private System.Windows.Forms.Button btnBrowFile;
        private System.Windows.Forms.Button btnLoadDevices;
        private System.Windows.Forms.Button btnFastboot;
        private cylaTia.UserControl.ListViewEx lsFlashInfos;
        private System.Windows.Forms.Panel panTopButtons;
        private System.Windows.Forms.ColumnHeader colNum;
        private System.Windows.Forms.ColumnHeader colDevices;
        private System.Windows.Forms.ColumnHeader colProgress;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colResult;
        private System.Windows.Forms.Panel panShowLog;
        private System.Windows.Forms.OpenFileDialog openSystemFileDialog;
        private System.Windows.Forms.ToolStripMenuItem tsmFlashLog;
        private System.Windows.Forms.Timer timFlashDevice;
        private System.Windows.Forms.ImageList imgListTemp;
        public System.Windows.Forms.TextBox txtShowLog;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuNormalHelp;
        private System.Windows.Forms.Panel panMain;
	}
}
