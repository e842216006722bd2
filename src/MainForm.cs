/*
 * Runs a fastboot flashing session for one device at a time from a Windows Forms window. The user
 * picks a package file and loads a device from the fastboot device list. Flashing reads an ordered
 * command list from the package's FlashingConfig.xml and runs it on a worker thread: each entry's
 * image is extracted, flashed and deleted, and the next entry starts from the previous command's
 * callback. CurrentBradaviaDevice is the shared state. The worker advances its ExecuteIndex,
 * Status and Result, while a 500 ms timer copies it into list row 0, checks that the device is
 * still attached and ends the session when Result reaches 2 or 3. FlashingFlag lives between
 * BeginFlashingStatus and RestoreFlashCompletedStatus and decides how WndProc treats a close
 * request.
 */
using cylaTia.DataManager;
using cylaTia.Global;
using cylaTia.Model;
using cylaTia.ThirdPart;
using cylaTia.UserControl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace cylaTia
{
	public partial class MainForm : BaseForm
	{

        /// <summary>
        /// Reused by Logout; it stays null when the parameterless constructor is used, and Logout
        /// then creates one.
        /// </summary>
        LoginForm loginForm = null;
        /// <summary>
        /// Set once the user confirms closing during a flash, so later exception handlers log a
        /// user stop instead of showing an error box.
        /// </summary>
        bool isUserClose = false;
        /// <summary>
        /// Starts false, so the first failed load shows a message box; every later failure opens
        /// NoDevicesForm instead.
        /// </summary>
        bool isShowNoDevicesHit = false; //第一次 加载设备失败时显示指引提示导航，如果还是失败就提示👇
        /// <summary>
        /// Set by the timer when the device drops off the USB list, and reset by
        /// BeginFlashingStatus at the start of each flash.
        /// </summary>
        bool isFlashDisConnection = false;
        /// <summary>
        /// Start of the current flash; the elapsed seconds feed the time column and pace the
        /// presence check in the timer.
        /// </summary>
        DateTime StartFlashTime;
        bool FlashingFlag = false; //正在刷机
        /// <summary>
        /// Full path of the image being flashed; the fastboot callback deletes this file once its
        /// command returns.
        /// </summary>
        String CurFlashFile;
        /// <summary>
        /// Worker that runs the command chain; the close handler and the disconnect check both
        /// abort it.
        /// </summary>
        Thread flashThread;
        /// <summary>
        /// The one device this form flashes, always shown in list row 0. As the code uses Result: 1
        /// means flashing, 2 completed and 3 failed; 2 or 3 block a new flash until a device is
        /// loaded again.
        /// </summary>
        MBradaviaDevice CurrentBradaviaDevice;

        public MainForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            // Runs after InitializeComponent so the controls it is handed already exist.
            LanguageHelper.SetLang(this,this.GetType());
        }

        public MainForm(LoginForm loginForm)
        {
            // Kept so that Logout acts on the caller's login form.
            this.loginForm = loginForm;
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            LanguageHelper.SetLang(this, this.GetType());
        }

        void MainForm_Load(object sender, EventArgs e)
        {
            // The same initialisation also runs before and after each extraction in
            // btnFastboot_Click.
            UnZipFloHelper.initUnZip();
        }

        void lsFlashInfos_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Column widths cannot change: the resize is cancelled and the current width is
            // restored, which keeps the owner-drawn progress column (index 2) at its designed
            // width.
            e.Cancel = true;
            e.NewWidth = lsFlashInfos.Columns[e.ColumnIndex].Width;
        }

        void lsFlashInfos_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lsFlashInfos.SelectedItems != null && lsFlashInfos.SelectedItems.Count > 0)
            {
                // Any selection is cleared at once, so the list stays display-only and no row
                // remains highlighted.
                lsFlashInfos.SelectedItems[0].Selected = false;
            }
        }

        void tsmFlashLog_Click(object sender, System.EventArgs e)
        {
            // Opens the flashing log folder in Explorer.
            CommonHelp.OpenDirWithExplorer(GlobalInfo.FLASHTOOLS_LOG_PATH);
        }

        /// <summary>
        /// Handles the close button. Without a running flash it disposes the form and exits. During
        /// a flash it first asks for confirmation, then stops the timer, the worker thread and the
        /// fastboot process. Exceptions are shown in a message box, and the message then still
        /// reaches base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            try
            {
                // 0x0112 is WM_SYSCOMMAND and 0xF060 is its SC_CLOSE command, sent by the close
                // button or the system menu.
                if (msg.Msg == 0x0112 && (int)msg.WParam == 0xF060)
                {
                    if (FlashingFlag)
                    {
                        if (MessageBox.Show(LanguageHelper.GetString("msg_close_window_hit", this.GetType()), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            // Cancel returns without calling base.WndProc, so the close request is
                            // swallowed, as is the WM_CLOSE that follows it (below), and flashing
                            // continues.
                            return;
                        }
                        Log.PrintFlashingLog("User Stop Flashing Proces !");
                        // Set before the worker is aborted, so its catch blocks log a stop rather
                        // than show an error.
                        isUserClose = true;
                        try
                        {
                            if (timFlashDevice != null)
                            {
                                timFlashDevice.Stop();
                            }

                            if (flashThread != null)
                            {
                                flashThread.Abort();
                            }

                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("WndProc:" + e.Message);
                        }
                        // The external fastboot process is stopped separately from the thread that
                        // launched it.
                        AndroidAdbHelper.INSTANCE.StopFlashProcess();
                    }
                    // The form is disposed and the application exits here. The disposed form
                    // passes the message on no further.
                    this.Dispose();
                    Application.Exit();
                    return;
                }
                // 0x0010 is WM_CLOSE, which the close button also delivers after SC_CLOSE.
                if (msg.Msg == 0x0010 && FlashingFlag)
                {
                    return;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// 注销登录
        /// </summary>
        void tolMenuLoginout_Click(object sender, System.EventArgs e)
        {
            Log.PrintDebugLog(GetType().Name, "用户注销登录");
            Logout();
        }

        void Logout()
        {
            
            if (loginForm == null)
            {
                loginForm = new LoginForm();
            }
            // LoginForm carries out the logout.
            loginForm.Logout();
        }

        void tolMenuDriver_Click(object sender, EventArgs e)
        {
            Log.PrintDebugLog(GetType().Name, "用户点击安装驱动");
            InstallDriverForm installDriverForm = new InstallDriverForm();
            // Modal, so the main window waits until driver installation is closed.
            installDriverForm.ShowDialog();
        }

        void menuNormalHelp_Click(object sender, EventArgs e)
        {
            showHelpPage();
        }

        public void showHelpPage()
        {
            HelpForm helpForm = new HelpForm();
            // Modal help window.
            helpForm.ShowDialog();
        }

        #region btnBrowFile_Click(object sender, EventArgs e) 浏览文件
        void btnBrowFile_Click(object sender, EventArgs e)
        {
            Log.PrintDebugLog(GetType().Name, "选择 android 系统安装文件");
            // Only OK updates the path; on cancel the previous path is kept. The dialog filter
            // limits the choice to ofp files.
            if (openSystemFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtSystemFilePath.Text = openSystemFileDialog.FileName;
            }
        }
        #endregion

        #region void btnLoadDevices_Click(object sender, EventArgs e) // 加载设备 
        /// <summary>
        /// The USB driver and fastboot must be present before anything runs. The device list is
        /// then parsed line by line, and the serial is taken from the first tab-separated field.
        /// For example, "ABC123\tfastboot" gives DSNum "ABC123". With no device, an unflashed row
        /// is dropped and an error is shown. With one device, AddDevice runs directly. With
        /// several, SelectDevicesForm is given this form and the list.
        /// </summary>
        void btnLoadDevices_Click(object sender, EventArgs e)
        {
            if (!RegistryHelper.CheckIsInstallUSBDriver())
            {
                MessageBox.Show(LanguageHelper.GetString("msg_install_driver_hit",this.GetType()));
                return;
            }
            Log.PrintDebugLog(GetType().Name, "加载设备");
            if (!AndroidAdbHelper.IsInstallFastboot())
            {
                MessageBox.Show("No Fastboot! ");
                return;
            }

            AndroidAdbHelper.INSTANCE.SendCommand(AndroidAdbHelper.ADB_FASTBOOT_DEVICES_LIST, (flag, result) =>
            {
                if (flag)
                {
                    List<MBradaviaDevice> devices = new List<MBradaviaDevice>();
                    // On Windows, Environment.NewLine is "\r\n"; empty trailing lines are skipped
                    // by the check below.
                    string[] lines = Regex.Split(result, Environment.NewLine, RegexOptions.IgnoreCase);
                    foreach (string line in lines)
                    {
                        if (line != null && line.Trim().Length > 0)
                        {
                            string[] fields = Regex.Split(line, "[\t]", RegexOptions.IgnoreCase);
                            MBradaviaDevice bradaviaDevice = new MBradaviaDevice();
                            bradaviaDevice.DSNum = fields[0];
                            devices.Add(bradaviaDevice);
                        }
                    }
                    if (devices.Count == 0)
                    {
                        // Row 0 is removed only while the current device has Result 0, that is
                        // before it ever started flashing. Rows of flashed or failed devices stay
                        // as history.
                        if (CurrentBradaviaDevice != null && CurrentBradaviaDevice.Result == 0)
                        {
                            if (lsFlashInfos.Items.Count > 0)
                            {
                                lsFlashInfos.Items.RemoveAt(0);
                            }
                            CurrentBradaviaDevice = null;
                        }
                        ShowLoadDeviceError();
                    }
                    else
                    {
                        if (devices.Count > 1)
                        {
                            SelectDevicesForm selectDevicesForm = new SelectDevicesForm(this, devices);
                            selectDevicesForm.ShowDialog();
                        }
                        else
                        {
                            AddDevice(devices[0]);
                        }
                    }
                }
                else
                {
                    Log.PrintFlashingLog("执行fastboot 指令失败，无法加载设备");
                    ShowLoadDeviceError();
                }
            });
        }
        #endregion

        /// <summary>
        /// The first call shows a short hint; every later call opens the fuller NoDevicesForm.
        /// </summary>
        public void ShowLoadDeviceError()
        {
            if (isShowNoDevicesHit)
            {
                NoDevicesForm noDevicesForm = new NoDevicesForm();
                noDevicesForm.ShowDialog();
            }
            else
            {
                isShowNoDevicesHit = true;
                MessageBox.Show(LanguageHelper.GetString("msg_no_devices_hit", GetType()));
            }
        }

        /// <summary>
        /// If the current device still has Result 0, the new device takes over row 0: the serial is
        /// replaced and the time is reset to 0s. Otherwise a new row is inserted on top, numbered
        /// Count + 1; with two history rows it reads " 3". Either way row 0 is the current device,
        /// which is the row RefreshFlashDevices updates.
        /// </summary>
        public void AddDevice(MBradaviaDevice bradaviaDevice)
        {
            if (CurrentBradaviaDevice != null && CurrentBradaviaDevice.Result == 0)
            {
                CurrentBradaviaDevice = bradaviaDevice;
                RefreshFlashDevices(true);
            }
            else
            {
                CurrentBradaviaDevice = bradaviaDevice;
                ListViewItem lvItem = new ListViewItem();
                lvItem.Text = String.Format(" {0}", lsFlashInfos.Items.Count + 1);
                lvItem.SubItems.Add(bradaviaDevice.DSNum);
                lvItem.SubItems.Add(Convert.ToString(bradaviaDevice.Progress));
                lvItem.SubItems.Add(String.Format("{0}s", 0));
                lvItem.SubItems.Add(String.Empty);
                lvItem.SubItems.Add(bradaviaDevice.getResultDesc());
                lsFlashInfos.Items.Insert(0, lvItem);
            }
        }

        void RefreshFlashDevices()
        {
            RefreshFlashDevices(false);
        }

        /// <summary>
        /// Updates row 0 only. The subitem indices follow the designer columns: 1 device, 2
        /// progress, 3 time, 4 status and 5 result. With isRefreshDSNum false the time shows
        /// seconds since StartFlashTime, for example "42s".
        /// </summary>
        void RefreshFlashDevices(bool isRefreshDSNum)
        {
            if (lsFlashInfos.Items.Count > 0)
            {
                ListViewItem lvi = lsFlashInfos.Items[0];
                if (isRefreshDSNum)
                {
                    lvi.SubItems[1].Text = CurrentBradaviaDevice.DSNum;
                    lvi.SubItems[3].Text = String.Format("{0}s", 0);
                }
                else
                {
                    lvi.SubItems[3].Text = String.Format("{0}s", CommonHelp.GetNowTimeSpanSec(StartFlashTime));
                }
                lvi.SubItems[2].Text = Convert.ToString(CurrentBradaviaDevice.Progress);
                lvi.SubItems[4].Text = CurrentBradaviaDevice.Status;
                lvi.SubItems[5].Text = CurrentBradaviaDevice.getResultDesc();
            }
        }

        #region void btnFastboot_Click(object sender, EventArgs e) 刷机
        /// <summary>
        /// The checks run in this order: a non-empty path, an existing file (the box is cleared if
        /// missing), a loaded device whose Result is neither 2 nor 3, fastboot installed, a stored
        /// flash count below 10, and a temp directory. After StartFlashForm returns OK, only
        /// FlashingConfig.xml is extracted and parsed. BeginFlash returns as soon as the worker
        /// starts, so this catch handles only failures that happen before the flash.
        /// </summary>
        void btnFastboot_Click(object sender, EventArgs e)
        {
            Log.PrintDebugLog(GetType().Name, "用户点击刷机按钮");
            string sysFile = txtSystemFilePath.Text.Trim();
            if (String.IsNullOrEmpty(sysFile))
            {
                MessageBox.Show(LanguageHelper.GetString("msg_select_file_hit", this.GetType()));
                return;
            }

            if (!File.Exists(sysFile))
            {
                MessageBox.Show(LanguageHelper.GetString("msg_file_no_exists_hit", this.GetType()));
                txtSystemFilePath.Text = String.Empty;
                return;
            }

            if (CurrentBradaviaDevice == null || CurrentBradaviaDevice.Result == 2 || CurrentBradaviaDevice.Result == 3)
            {
                MessageBox.Show(LanguageHelper.GetString("msg_no_load_device", this.GetType()));
                return;
            }

            if (!AndroidAdbHelper.IsInstallFastboot())
            {
                Log.PrintDebugLog(GetType().Name, "未找到 fastboot.exe 执行文件");
                MessageBox.Show("No Fastboot");
                return;
            }
            DMUser.INSTANCE.LoadUserFlashData();
            // The count comes from data reloaded just above; the timer adds one only after a flash
            // completes with Result 2.
            if (DMUser.INSTANCE.CurrentUserFlashData.FlashCount >= 10)
            {
                MessageBox.Show(String.Format(LanguageHelper.GetString("msg_max_flash_count", this.GetType()), 10));
                return;
            }

            // A null directory is reported as lack of space; executeOneFlashCommand makes the same
            // call again to rebuild the path.
            String sysFileDir = GlobalInfo.getFlashTempPath(GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE);
            if (sysFileDir == null)
            {
                MessageBox.Show(String.Format(LanguageHelper.GetString("msg_no_space_flash", this.GetType()), 5));
                return;
            }

            StartFlashForm sff = new StartFlashForm();
            
            DialogResult dr = sff.ShowDialog();
            if (DialogResult.OK == dr)
            {
                UnZipFloHelper.initUnZip();
                try
                {
                    UnZipFloHelper floHelper = new UnZipFloHelper();
                    try
                    {
                        floHelper.UnZipFileV2(sysFile, sysFileDir, "FlashingConfig.xml");
                    }
                    catch (Exception ex)
                    {
                        // A wrong password or a broken package fails like a package error.
                        Log.PrintFlashingLog("Parse file error:" + ex.Message);
                        throwFlashPackageError();
                    }
                    // Plain concatenation, so sysFileDir is expected to end with a directory
                    // separator.
                    String flashCommandPath = sysFileDir + "FlashingConfig.xml";
                    bool readFlag = true;
                    List<MFlashCommand> listCommands = FlashCommandConfig.INSTANCE.GetFlashCommandsByFile(flashCommandPath, ref readFlag);
                    if (!readFlag)
                    {
                        throwFlashPackageError();
                    }
                    // Reached only when parsing succeeded; the config file is deleted before
                    // flashing starts.
                    UnZipFloHelper.DeleteFile(flashCommandPath);

                    if (listCommands.Count > 0) //执行刷机
                    {
                        BeginFlash(listCommands);
                    }
                    else
                    {
                        Log.PrintErrorLog(GetType().Name, "读取刷机配置文件异常，刷机指令为空！", ErrorLevel.MIDDLE_LEVEL);
                        throwFlashPackageError();
                    }
                }
                catch (Exception ex)
                {
                    String str = ex.Message;
                    if (!isUserClose)
                    {
                        Log.PrintFlashingLog(str);
                        MessageBox.Show(str, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Log.PrintFlashingLog("User Stop Flashing Proces !");
                    }
                }
                finally
                {
                    // Runs on success and on failure alike.
                    UnZipFloHelper.initUnZip();
                }
            }

        }

        /// <summary>
        /// Marks the device failed before throwing. Result 3 blocks another flash until a device is
        /// reloaded, and it lets the timer end a running session.
        /// </summary>
        void throwFlashPackageError()
        {
            CurrentBradaviaDevice.Result = 3;
            throw new Exception(LanguageHelper.GetString("msg_error_flash_file", this.GetType()));
        }

        /// <summary>
        /// Locks the top buttons and the menu and shows the log panel; FlashingFlag makes WndProc
        /// ask before closing.
        /// </summary>
        void BeginFlashingStatus()  //控制准备刷机状态
        {
            FlashingFlag = true;
            isFlashDisConnection = false;
            panShowLog.Visible = true;
            panTopButtons.Enabled = false;
            meuTop.Enabled = false;
        }

        /// <summary>
        /// Reverses BeginFlashingStatus, so the window can close directly again.
        /// </summary>
        void RestoreFlashCompletedStatus()  //恢复刷机完成之后的状态
        {
            FlashingFlag = false;
            panShowLog.Visible = false;
            panTopButtons.Enabled = true;
            meuTop.Enabled = true;
        }

        /// <summary>
        /// Resets ExecuteIndex and the file count and sets Result to 1. The timer starts before the
        /// worker so monitoring covers the whole flash. The worker runs only the first command, and
        /// each later one is chained from a callback. Both catch blocks set Result 3, which the
        /// timer sees before it restores the UI.
        /// </summary>
        void BeginFlash(List<MFlashCommand> listCommands) //执行刷机
        {
            StartFlashTime = DateTime.Now;
            CurrentBradaviaDevice.TotalFlashFile = listCommands.Count;
            CurrentBradaviaDevice.ExecuteIndex = 0;
            CurrentBradaviaDevice.Result = 1;
            Log.PrintFlashingLog("Begin flashing");
            BeginFlashingStatus();
            timFlashDevice.Start();
            flashThread = new Thread(() =>
            {
                try
                {
                    executeOneFlashCommand(listCommands);
                }
                catch (ThreadAbortException ex)
                {
                    CurrentBradaviaDevice.Result = 3;
                    Log.PrintFlashingLog("user stop flash:" + ex.Message);
                }
                catch (Exception ex)
                {
                    CurrentBradaviaDevice.Result = 3;
                    String str = ex.Message;
                    Log.PrintFlashingLog(str);
                    if (!isUserClose)
                    {
                        MessageBox.Show(str, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            });
            flashThread.Start();

        }

        /// <summary>
        /// Flashes the entry at ExecuteIndex. Only that entry's image is extracted; its path must
        /// stay inside the temp directory, and its target must be a plain partition name. The
        /// fastboot flash command is built from the serial, the target and the file. On success the
        /// callback increments the index, waits 500 ms and calls this method again. With 3 entries,
        /// indexes 0, 1 and 2 run, and the index then reaches 3, which equals Count. That last pass
        /// sets Result 2 and reboots the device. On failure it sets Result 3 and throws.
        /// </summary>
        void executeOneFlashCommand(List<MFlashCommand> listCommands) // 循环调用刷机
        {

            if (CurrentBradaviaDevice == null)
            {
                CurrentBradaviaDevice.Result = 3;
                Log.PrintFlashingLog("Flashing failed");
                throw new Exception(LanguageHelper.GetString("msg_error_disconnection", this.GetType()));
            }
            MFlashCommand mfc = listCommands[CurrentBradaviaDevice.ExecuteIndex];

            if (mfc.CommandTarget == null || mfc.CommandFileName == null)
            {
                throwFlashPackageError();
            }
            String sysFileDir = GlobalInfo.getFlashTempPath(GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE);
            if (sysFileDir == null)
            {
                throw new Exception(String.Format(LanguageHelper.GetString("msg_no_space_flash", this.GetType()), 5));
            }
            String flashFile = sysFileDir + mfc.CommandFileName;
            // Rejects entries such as "..\x.img" whose full path leaves the temp directory, and
            // targets containing anything other than letters, digits, '_', '-' or '.'.
            if (!IsPathInDirectory(sysFileDir, flashFile) || !IsPartitionName(mfc.CommandTarget))
            {
                Log.PrintFlashingLog("Invalid flash entry: " + mfc.CommandTarget + " " + mfc.CommandFileName);
                throwFlashPackageError();
            }
            CurFlashFile = flashFile;
            String status = String.Format("Parse file {0}", mfc.CommandFileName);
            CurrentBradaviaDevice.Status = status;
            RefreshUpdateLogInThread(status + "...");
            try
            {
                UnZipFloHelper floHelper = new UnZipFloHelper();
                // The package path is read on the UI thread that owns the text box.
                String sysFile = (String)this.Invoke(new Func<String>(() => txtSystemFilePath.Text.Trim()));
                floHelper.UnZipFileV2(sysFile, sysFileDir, mfc.CommandFileName);
            }
            catch (ThreadAbortException tae)
            {
                CurrentBradaviaDevice.Result = 3;
                Log.PrintFlashingLog("user stop flash");
                // Rethrown so the ThreadAbortException handler in BeginFlash logs the stop.
                throw tae;
            }
            catch (Exception ex)
            {
                Log.PrintFlashingLog("Parse file error:" + ex.Message);
                throwFlashPackageError();
            }

            String command = String.Format(AndroidAdbHelper.ADB_FASTBOOT_FLASH_COMMAND,
                CurrentBradaviaDevice.DSNum,
                mfc.CommandTarget,
                CurFlashFile);
            status = String.Format("Flashing {0}", mfc.CommandFileName);
            CurrentBradaviaDevice.Status = status;
            RefreshUpdateLogInThread(status + "...");
            AndroidAdbHelper.INSTANCE.SendCommand(this, command, (flag, result) =>
            {
                // The image is deleted whether the command succeeded or failed, so extracted
                // images do not build up in the temp directory.
                UnZipFloHelper.DeleteFile(CurFlashFile);
                if (flag)
                {
                    if (result != null && result.Trim().Length > 0)
                    {
                        Log.PrintFlashingLog(CurrentBradaviaDevice.Status + " [output] " + result);
                    }
                    CurrentBradaviaDevice.ExecuteIndex++;
                    
                    if (CurrentBradaviaDevice.ExecuteIndex < listCommands.Count)
                    {
                        // 500 ms pause between consecutive fastboot commands.
                        Thread.Sleep(500);
                        executeOneFlashCommand(listCommands);
                    }
                    else
                    {
                        // Result 2 tells the timer to count this flash and unlock the UI.
                        CurrentBradaviaDevice.Result = 2;
                        CurrentBradaviaDevice.Status = "Flashing completed";
                        RefreshUpdateLogInThread(CurrentBradaviaDevice.Status);
                        //完成准备重启

                        #region 重启
                        String rebootCom = String.Format(AndroidAdbHelper.ADB_FASTBOOT_REBOOT,CurrentBradaviaDevice.DSNum);
                        // The reboot is sent without a callback, so its outcome is not checked.
                        AndroidAdbHelper.INSTANCE.SendCommand(rebootCom);
                        #endregion

                        String usetime = String.Format("{0}s", CommonHelp.GetNowTimeSpanSec(StartFlashTime));
                        Log.PrintFlashingLog(CurrentBradaviaDevice.DSNum + "\r\t" + CurrentBradaviaDevice.Status + " total use time " + usetime);
                        MessageBox.Show(LanguageHelper.GetString("msg_flash_completed", this.GetType()));
                    }
                }
                else
                {
                    CurrentBradaviaDevice.Result = 3;
                    if (result != null && result.Trim().Length > 0)
                    {
                        RefreshUpdateLogInThread("Flashing failed ：" + result);
                    }
                    else
                    {
                        RefreshUpdateLogInThread("Flashing failed ");
                    }
                    // Throws the disconnection message after the failure has been logged.
                    ParseFlashError();
                    return;
                }
            });
        }

        void ParseFlashError()
        {
            throw new Exception(LanguageHelper.GetString("msg_error_disconnection", this.GetType()));
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath. The base gets a trailing separator, so
        /// "C:\tmp2\a" does not match base "C:\tmp". The length check rejects the base itself, and
        /// the comparison ignores case. Any exception from path resolution returns false. Example:
        /// base "C:\t\" and file "C:\t\..\x.img" resolve to "C:\x.img", which is rejected.
        /// </summary>
        private static bool IsPathInDirectory(String baseDir, String path)
        {
            try
            {
                String fullBase = Path.GetFullPath(baseDir);
                if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    fullBase += Path.DirectorySeparatorChar;
                }
                String fullPath = Path.GetFullPath(path);
                return fullPath.Length > fullBase.Length
                    && fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Null or empty names fail. "system_a" passes, and "boot img" fails on its space.
        /// char.IsLetterOrDigit also accepts non-Latin letters.
        /// </summary>
        private static bool IsPartitionName(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return false;
            }
            foreach (char c in name)
            {
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.'))
                {
                    return false;
                }
            }
            return true;
        }

        private delegate void UpdateLog();

        /// <summary>
        /// Empty text is ignored. Invoke runs the update on the UI thread and blocks the worker
        /// until the line has been appended and logged.
        /// </summary>
        void RefreshUpdateLogInThread(String log)
        {
            if (String.IsNullOrEmpty(log))
            {
                return;
            }
            UpdateLog updateLog = new UpdateLog(() =>
            {
                UpdateFlashLog(log);
                Log.PrintFlashingLog(log);
            });
            this.Invoke(updateLog);
        }

        public void UpdateFlashLog(String log)
        {
            // Each entry goes on its own line in the log box.
            txtShowLog.AppendText(log + "\r\n");
        }

        #endregion

        /// <summary>
        /// Runs every 500 ms. When the elapsed whole seconds divide by 3 (for example 6s), the
        /// device's serial is looked up among the USB PnP short device IDs, ignoring case. Since
        /// the timer ticks twice a second, the lookup can run twice in such a second. A missing
        /// device ends the session as failed and shows a warning. Otherwise row 0 is refreshed, and
        /// Result 2 or 3 stops the timer and restores the UI.
        /// </summary>
        void timFlashDevice_Tick(object sender, EventArgs e)
        {
            if (CurrentBradaviaDevice != null)
            {
                if (CommonHelp.GetNowTimeSpanSec(StartFlashTime) % 3 == 0)
                {
                    bool present = false;
                    PnPEntityInfo[] entities = USB.AllPnPEntities;
                    foreach (var entity in entities)
                    {
                        if (entity.ShortDeviceID.Equals(CurrentBradaviaDevice.DSNum, StringComparison.OrdinalIgnoreCase))
                        {
                            present = true;
                            break;
                        }
                    }
                    if (!present)
                    {
                        isFlashDisConnection = true;
                        CurrentBradaviaDevice.Result = 3;
                        // The external process and the worker are both stopped before the UI is
                        // unlocked.
                        AndroidAdbHelper.INSTANCE.StopFlashProcess();
                        if (flashThread != null)
                        {
                            flashThread.Abort();
                        }
                        RefreshFlashDevices();
                        timFlashDevice.Stop();
                        RestoreFlashCompletedStatus();
                        MessageBox.Show(LanguageHelper.GetString("msg_error_disconnection", GetType()), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                RefreshFlashDevices();
                if (CurrentBradaviaDevice.Result == 2 || CurrentBradaviaDevice.Result == 3)
                {
                    if (CurrentBradaviaDevice.Result == 2)
                    {
                        // Only successful flashes count towards the limit of 10 checked in
                        // btnFastboot_Click, and the new count is saved at once.
                        DMUser.INSTANCE.CurrentUserFlashData.FlashCount += 1;
                        DMUser.INSTANCE.SaveUserFlashData();
                    }
                    timFlashDevice.Stop();
                    RestoreFlashCompletedStatus();
                }
            }
        }
	}
}
