/*
 * End-to-end tests that drive the program's windows as a user would: log in, browse for a package,
 * load devices, flash, install the driver, open the log folder and help, log out, and close while
 * flashing. Each test runs inside Ui.Run with phones, the driver key and packages arranged through
 * Ui, clicks controls found by their field names, and lets Dialogs answer and record modal
 * windows. Results are read back from the first row of the flash list, the log box, the phone
 * folders and the daily count saved on disk. The log test at the end reads and clears log files
 * directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cylaTia;
using cylaTia.DataManager;
using cylaTia.Global;
using cylaTia.Model;
using Xunit;

namespace cylaTia.Tests
{
    /// <summary>One test for each thing a user does with the program, through its forms as a user drives them.</summary>
    public class WorkflowTests
    {
        /// <summary>
        /// Returns the texts of the flash list's first row in column order, as in the load test: "
        /// 1", serial, progress, time, a blank and the result.
        /// </summary>
        static string[] Row(MainForm main)
        {
            return Ui.Get<ListView>(main, "lsFlashInfos").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void LogIn_RefusesEmptyName_ThenOpensMainWindowWithTheUsersCount()
        {
            Ui.Run(() =>
            {
                // Saves a count of 3 for "counted" and clears it from memory, so the 3 checked
                // later can only come from loading at login.
                DMUser.INSTANCE.CurrentMUser = new MUser { UName = "counted" };
                DMUser.INSTANCE.CurrentUserFlashData = new MUserFlashData { FlashCount = 3 };
                DMUser.INSTANCE.SaveUserFlashData();
                DMUser.INSTANCE.CurrentUserFlashData = null;
                using (Dialogs dialogs = new Dialogs())
                {
                    LoginForm login = new LoginForm();
                    login.Show();
                    // An empty name gives a message, and the login window stays without a main
                    // window opening.
                    Ui.Click(login, "btnLogin");
                    Assert.Equal(new[] { "请输入用户名。" }, dialogs.Seen);
                    Assert.True(login.Visible);
                    Assert.DoesNotContain(Ui.OpenForms(), f => f is MainForm);

                    // The spaces around the name are expected to be trimmed, giving "counted".
                    Ui.Get<TextBox>(login, "txtUserName").Text = " counted ";
                    Ui.Click(login, "btnLogin");
                    Assert.Contains(Ui.OpenForms(), f => f is MainForm && f.Visible);
                    Assert.False(login.Visible);
                    Assert.Equal("counted", DMUser.INSTANCE.CurrentMUser.UName);
                    Assert.Equal(3, DMUser.INSTANCE.CurrentUserFlashData.FlashCount);
                }
            });
        }

        [Fact]
        public void Browse_ShowsTheChosenPackage()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.LogIn("browser");
                OpenFileDialog dialog = Ui.Get<OpenFileDialog>(main, "openSystemFileDialog");
                Assert.Contains("*ofp", dialog.Filter);
                // The package content does not matter, because only the displayed path is checked.
                string package = Ui.Package("any", "FlashingConfig.xml", Ui.Config());
                using (new Dialogs((form, text) =>
                {
                    // Answers the file dialog by typing the path into its file-name box and
                    // pressing its open button, both reached through private fields of the dialog.
                    Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = package;
                    Ui.Get<Button>(dialog, "openSaveButton").PerformClick();
                }))
                {
                    Ui.Click(main, "btnBrowFile");
                }
                Assert.Equal(package, Ui.Get<TextBox>(main, "txtSystemFilePath").Text);
            });
        }

        [Fact]
        public void LoadDevices_OnePhone_ShowsItsRow()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(true);
                Ui.UnplugAll();
                Ui.Plug("LOAD1");
                MainForm main = Ui.LogIn("loader");
                Ui.Click(main, "btnLoadDevices");
                // A freshly loaded phone shows index " 1", its serial, 0 progress, 0s, a blank
                // column and msg_result_0.
                Assert.Equal(new[] { " 1", "LOAD1", "0", "0s", "", Ui.Msg("msg_result_0") }, Row(main));
            });
        }

        [Fact]
        public void Flash_WritesEachImageInOrder_RebootsAndCountsTheFlash()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(true);
                Ui.UnplugAll();
                Ui.Plug("FLASH1");
                // Each image has distinct text, so every file on the phone can be matched to its
                // image.
                string package = Ui.Package(GlobalInfo.GetRealOfpPwd(),
                    "FlashingConfig.xml", Ui.Config("boot", "boot.img", "system", "system.img"),
                    "boot.img", "BOOT IMAGE", "system.img", "SYSTEM IMAGE");
                MainForm main = Ui.LogIn("flasher");
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(main, "btnLoadDevices");
                    Ui.Get<TextBox>(main, "txtSystemFilePath").Text = package;
                    Ui.Click(main, "btnFastboot");
                    Ui.WaitFor(() => !Ui.Get<bool>(main, "FlashingFlag") && dialogs.Seen.Count == 2);
                    Assert.Equal(new[] { "StartFlashForm", Ui.Msg("msg_flash_completed") }, dialogs.Seen);
                }
                string phone = Path.Combine(Ui.Phones, "FLASH1");
                // The test expects one file per target on the phone, named after the target and
                // holding the image's text.
                Assert.Equal("BOOT IMAGE", File.ReadAllText(Path.Combine(phone, "boot")));
                Assert.Equal("SYSTEM IMAGE", File.ReadAllText(Path.Combine(phone, "system")));
                // The .rebooted marker shows the phone was rebooted after the last image.
                Assert.True(File.Exists(Path.Combine(phone, ".rebooted")));
                string log = Ui.Get<TextBox>(main, "txtShowLog").Text;
                // The log must show boot.img before system.img, the order the config lists them
                // in.
                Assert.True(log.IndexOf("Flashing boot.img") < log.IndexOf("Flashing system.img"));
                Assert.Contains("Flashing completed", log);
                string[] row = Row(main);
                Assert.Equal("100", row[2]);
                Assert.Equal(Ui.Msg("msg_result_2"), row[5]);
                // Reloads from disk so the check covers the saved count: one completed flash adds
                // 1.
                DMUser.INSTANCE.LoadUserFlashData();
                Assert.Equal(1, DMUser.INSTANCE.CurrentUserFlashData.FlashCount);
            });
        }

        [Fact]
        public void InstallDriver_ThenLoadingPassesTheDriverCheck()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(false);
                Ui.UnplugAll();
                Ui.Plug("DRIVER1");
                MainForm main = Ui.LogIn("installer");
                string before = null;
                using (Dialogs dialogs = new Dialogs((form, text) =>
                {
                    // Reads the status label before installing. The install's success box is
                    // answered inside the click, and the form is then closed to end its modal
                    // loop.
                    if (form is InstallDriverForm)
                    {
                        before = Ui.Get<Label>(form, "lblStatus").Text;
                        Ui.Click(form, "btnInstall");
                        form.Close();
                    }
                    else
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                }))
                {
                    // The driver menu opens InstallDriverForm as a modal dialog, which the answer
                    // above handles.
                    Ui.Click(main, "tolMenuDriver");
                    // With the key now present, loading gets past the driver check and lists
                    // DRIVER1 without any driver message.
                    Ui.Click(main, "btnLoadDevices");
                    Assert.Equal(new[] { "InstallDriverForm", "驱动安装成功。" }, dialogs.Seen);
                }
                Assert.Contains("未安装", before);
                Assert.Equal("DRIVER1", Row(main)[1]);
            });
        }

        [Fact]
        public void FlashLogMenu_OpensTheLogFolderWithTheDaysLog()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            string record = null;
            try
            {
                Ui.Run(() =>
                {
                    string fakes = Path.Combine(Path.GetTempPath(), "cylaTia.tests", "explorer");
                    record = Path.Combine(fakes, "opened");
                    Directory.CreateDirectory(fakes);
                    // A shell script named explorer.exe writes its arguments to record. Putting
                    // its folder first on PATH makes a launch of explorer.exe by name run this
                    // script instead.
                    File.WriteAllText(Path.Combine(fakes, "explorer.exe"), "#!/bin/sh\necho \"$@\" > '" + record + "'\n");
                    // The script must be executable to be started.
                    Process.Start("chmod", "+x " + Path.Combine(fakes, "explorer.exe")).WaitForExit();
                    Environment.SetEnvironmentVariable("PATH", fakes + ":" + path);
                    MainForm main = Ui.LogIn("reader");
                    Log.PrintFlashingLog("a line of the flash log");
                    Ui.Click(main, "tsmFlashLog");
                    Ui.WaitFor(() => File.Exists(record) && File.ReadAllText(record).Length > 0);
                });
            }
            finally
            {
                // Restores PATH even if the body fails, so other tests start the real programs.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // The argument passed to the script is the log folder itself.
            Assert.Equal(GlobalInfo.FLASHTOOLS_LOG_PATH, File.ReadAllText(record).Trim());
            // The day's log is flashLog_ plus the date in yyyyMMdd form, and its last line ends
            // with the printed text after a space.
            string dayLog = Path.Combine(GlobalInfo.FLASHTOOLS_LOG_PATH, "flashLog_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            Assert.EndsWith(" a line of the flash log", File.ReadAllLines(dayLog).Last());
        }

        [Fact]
        public void HelpMenu_OpensTheHelpWindow()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.LogIn("helped");
                using (Dialogs dialogs = new Dialogs())
                {
                    // Only HelpForm opens, and the default answer cancels it.
                    Ui.Click(main, "menuNormalHelp");
                    Assert.Equal(new[] { "HelpForm" }, dialogs.Seen);
                }
            });
        }

        [Fact]
        public void Logout_ClosesTheMainWindowAndShowsLoginAgain()
        {
            Ui.Run(() =>
            {
                LoginForm login = new LoginForm();
                login.Show();
                Ui.Get<TextBox>(login, "txtUserName").Text = "leaver";
                Ui.Click(login, "btnLogin");
                MainForm main = Ui.OpenForms().OfType<MainForm>().Single();

                // Logging out is expected to dispose MainForm, show the login window again and
                // clear the user name.
                login.Logout();
                Assert.True(main.IsDisposed);
                Assert.True(login.Visible);
                Assert.Null(DMUser.INSTANCE.CurrentMUser.UName);

                // A second login opens exactly one new, visible MainForm for the new user.
                Ui.Get<TextBox>(login, "txtUserName").Text = "returner";
                Ui.Click(login, "btnLogin");
                Assert.True(Ui.OpenForms().OfType<MainForm>().Single().Visible);
                Assert.Equal("returner", DMUser.INSTANCE.CurrentMUser.UName);
            });
        }

        [Fact]
        public void CloseWhileFlashing_CancelKeepsFlashing_OkStopsAndExits()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(true);
                Ui.UnplugAll();
                Ui.Plug("CLOSE1");
                // Four images keep flashing going long enough for both close attempts to arrive
                // mid-flash.
                string package = Ui.Package(GlobalInfo.GetRealOfpPwd(),
                    "FlashingConfig.xml", Ui.Config("a", "a.img", "b", "b.img", "c", "c.img", "d", "d.img"),
                    "a.img", "A", "b.img", "B", "c.img", "C", "d.img", "D");
                MainForm main = Ui.LogIn("closer");
                // Counts the close prompts: the first is cancelled, and every later one gets OK.
                int closeAsked = 0;
                using (Dialogs dialogs = new Dialogs((form, text) =>
                {
                    bool cancel = text == Ui.Msg("msg_close_window_hit") && closeAsked++ == 0;
                    form.DialogResult = cancel ? DialogResult.Cancel : DialogResult.OK;
                }))
                {
                    Ui.Click(main, "btnLoadDevices");
                    Ui.Get<TextBox>(main, "txtSystemFilePath").Text = package;
                    Ui.Click(main, "btnFastboot");
                    // WndProc is protected, so reflection is needed to hand it the message built
                    // below as if the window had received it.
                    MethodInfo wndProc = typeof(MainForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                    object[] close = { Message.Create(main.Handle, 0x0112, (IntPtr)0xF060, IntPtr.Zero) };

                    // The first prompt is cancelled, so the window stays open and flashing goes
                    // on.
                    wndProc.Invoke(main, close);
                    // Close() while flashing is expected neither to prompt nor to close the
                    // window: Seen later holds exactly two prompts, one for each WndProc call.
                    main.Close();
                    Assert.False(main.IsDisposed);
                    Assert.True(main.Visible);
                    Assert.True(Ui.Get<bool>(main, "FlashingFlag"));

                    // Kept before the second close so the thread can be joined after the form is
                    // disposed.
                    Thread flashThread = Ui.Get<Thread>(main, "flashThread");
                    // The second prompt gets OK, so the window is disposed, the flash thread ends
                    // within 5 seconds and the flash timer is stopped.
                    wndProc.Invoke(main, close);
                    Assert.Equal(new[] { "StartFlashForm", Ui.Msg("msg_close_window_hit"), Ui.Msg("msg_close_window_hit") }, dialogs.Seen);
                    Assert.True(main.IsDisposed);
                    Assert.True(flashThread.Join(5000));
                    Assert.False(Ui.Get<System.Windows.Forms.Timer>(main, "timFlashDevice").Enabled);
                }
                // After a pause, the last image d was never written, and no flash was counted.
                Thread.Sleep(2000);
                Assert.False(File.Exists(Path.Combine(Ui.Phones, "CLOSE1", "d")));
                DMUser.INSTANCE.LoadUserFlashData();
                Assert.Equal(0, DMUser.INSTANCE.CurrentUserFlashData.FlashCount);
            });
        }

        [Fact]
        public void Logs_AreReadBackAsLogModels_AndClearEmptiesThem()
        {
            string errorLog = Path.Combine(GlobalInfo.FLASHTOOLS_LOG_PATH, "error.log");
            Ui.Run(() =>
            {
                // A null path stands for the default debug log; the error log is cleared by its
                // path.
                Log.ClearLog(null);
                Log.ClearLog(errorLog);
                Log.PrintDebugLog("登录", "用户 甲");
                // A content value holding \r\n is expected back intact as one entry, not split
                // into two.
                Log.PrintErrorLog("DMUser", "保存失败\r\n第二行");
            });
            LogModel debug = Log.GetLogModelList(null).Single();
            Assert.Equal(new[] { Log.LogTypeDebug, "登录", "用户 甲" }, new[] { debug.LogType, debug.Title, debug.Content });
            // Each entry keeps a time that parses and lies within the last minute.
            Assert.True(DateTime.Now - DateTime.Parse(debug.Time) < TimeSpan.FromMinutes(1));
            LogModel error = Log.GetLogModelList(errorLog).Single();
            Assert.Equal(new[] { Log.LogTypeError, "DMUser", "保存失败\r\n第二行" }, new[] { error.LogType, error.Title, error.Content });
            // Clearing the log leaves no entries to read back.
            Log.ClearLog(null);
            Assert.Empty(Log.GetLogModelList(null));
        }
    }
}
