/*
 * Tests of the checks and failure paths around loading devices and flashing, and of the pieces
 * these rely on: the daily flash count, the flashing config reader, USB ID parsing and progress.
 * Most tests run inside Ui.Run. They set up phones, the driver key and the fastboot file so that
 * each click trips one check, then compare Dialogs.Seen, the ordered record of dialogs the program
 * opened, with the expected messages. Phone folders and the saved count are checked afterwards to
 * show that a refusal or failure wrote nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cylaTia;
using cylaTia.DataManager;
using cylaTia.Global;
using cylaTia.Model;
using cylaTia.ThirdPart;
using Xunit;

namespace cylaTia.Tests
{
    /// <summary>The rules, branches and error paths that the workflows rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Each image's content is its own name in upper case: "boot.img" becomes the entry
        /// boot.img holding "BOOT.IMG". A null config leaves FlashingConfig.xml out of the package.
        /// </summary>
        static string Package(string password, string config, params string[] images)
        {
            string[] entries = images.SelectMany(image => new[] { image, image.ToUpper() }).ToArray();
            return config == null
                ? Ui.Package(password, entries)
                : Ui.Package(password, new[] { "FlashingConfig.xml", config }.Concat(entries).ToArray());
        }

        [Fact]
        public void LoadDevices_NoDriverNoFastbootNoPhone_ThenSeveralPhonesAskWhichOne()
        {
            Ui.Run(() =>
            {
                Ui.UnplugAll();
                MainForm main = Ui.LogIn("loadrules");
                // In SelectDevicesForm, the first OK is pressed with nothing selected, which
                // yields the "请选择一台设备。" message recorded last; then the second phone is picked and
                // confirmed. Every other dialog gets OK.
                using (Dialogs dialogs = new Dialogs((form, text) =>
                {
                    if (form is SelectDevicesForm)
                    {
                        Ui.Click(form, "btnOK");
                        Ui.Get<ListBox>(form, "lstDevices").SelectedIndex = 1;
                        Ui.Click(form, "btnOK");
                    }
                    else
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                }))
                {
                    Ui.SetDriver(false);
                    // With the driver key absent, loading stops at the install-driver message.
                    Ui.Click(main, "btnLoadDevices");
                    Ui.SetDriver(true);
                    // With the driver present and fastboot moved aside, the next check gives "No
                    // Fastboot! ".
                    Ui.Without(AndroidAdbHelper.FASTBOOT_EXECUTE_FILE, () => Ui.Click(main, "btnLoadDevices"));
                    // With no phone, the test expects a message box on this click and
                    // NoDevicesForm on the next.
                    Ui.Click(main, "btnLoadDevices");
                    Ui.Click(main, "btnLoadDevices");
                    // Two phones make the program ask which one to use.
                    Ui.Plug("SEL1", "SEL2");
                    Ui.Click(main, "btnLoadDevices");
                    Assert.Equal(new[] { Ui.Msg("msg_install_driver_hit"), "No Fastboot! ", Ui.Msg("msg_no_devices_hit"),
                        "NoDevicesForm", "SelectDevicesForm", "请选择一台设备。" }, dialogs.Seen);
                }
                // Only the phone picked in the dialog, the second, ends up in the list.
                ListView list = Ui.Get<ListView>(main, "lsFlashInfos");
                Assert.Equal("SEL2", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
            });
        }

        [Fact]
        public void Flash_IsRefused_WithoutPackageDeviceFastbootOrRoom_AndAfterTenFlashesToday()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(true);
                Ui.UnplugAll();
                Ui.Plug("REFUSE1");
                MainForm main = Ui.LogIn("refused");
                TextBox path = Ui.Get<TextBox>(main, "txtSystemFilePath");
                using (Dialogs dialogs = new Dialogs())
                {
                    // No package path yet, so this click should give msg_select_file_hit.
                    Ui.Click(main, "btnFastboot");
                    // A path that does not exist gives msg_file_no_exists_hit, and the test
                    // expects the text box to be cleared.
                    path.Text = "/no/such/phone.ofp";
                    Ui.Click(main, "btnFastboot");
                    Assert.Equal("", path.Text);
                    path.Text = Package(GlobalInfo.GetRealOfpPwd(), Ui.Config("boot", "boot.img"), "boot.img");
                    // A valid package but no loaded devices gives msg_no_load_device.
                    Ui.Click(main, "btnFastboot");

                    // Loads REFUSE1 so that the following clicks get past the device check.
                    Ui.Click(main, "btnLoadDevices");
                    // This message lacks the "! " of the check made while loading.
                    Ui.Without(AndroidAdbHelper.FASTBOOT_EXECUTE_FILE, () => Ui.Click(main, "btnFastboot"));
                    long size = GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE;
                    // long.MaxValue makes the free-space check fail, and the expected message is
                    // formatted with 5. The finally restores the static so later tests are not
                    // refused.
                    GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE = long.MaxValue;
                    try
                    {
                        Ui.Click(main, "btnFastboot");
                    }
                    finally
                    {
                        GlobalInfo.FLASHTOOLS_INSTALL_FILE_SIZE = size;
                    }
                    // Saves 10 as today's count and then zeroes it in memory. The test expects the
                    // refusal at 10 even though the in-memory count is 0.
                    DMUser.INSTANCE.CurrentUserFlashData.FlashCount = 10;
                    DMUser.INSTANCE.SaveUserFlashData();
                    DMUser.INSTANCE.CurrentUserFlashData.FlashCount = 0;
                    Ui.Click(main, "btnFastboot");
                    Assert.Equal(new[] { Ui.Msg("msg_select_file_hit"), Ui.Msg("msg_file_no_exists_hit"), Ui.Msg("msg_no_load_device"),
                        "No Fastboot", String.Format(Ui.Msg("msg_no_space_flash"), 5), String.Format(Ui.Msg("msg_max_flash_count"), 10) },
                        dialogs.Seen);
                }
                // None of the refused attempts wrote anything to the phone.
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(Ui.Phones, "REFUSE1")));
            });
        }

        [Fact]
        public void Flash_PackageErrors_FailTheDeviceAndFlashNothing()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(true);
                Ui.UnplugAll();
                Ui.Plug("BAD1");
                MainForm main = Ui.LogIn("badpackages");
                string password = GlobalInfo.GetRealOfpPwd();
                // Each package with the message its failure shows.
                string[][] packages =
                {
                    new[] { Package("wrong password", Ui.Config("boot", "boot.img"), "boot.img"), "msg_error_flash_file" },
                    new[] { Package(password, null, "boot.img"), "msg_error_flash_file" },
                    new[] { Package(password, Ui.Config("boot;reboot", "boot.img"), "boot.img"), "msg_error_flash_file" },
                    new[] { Package(password, Ui.Config("boot", "../boot.img"), "boot.img"), "msg_error_flash_file" },
                    // An image the package lacks: fastboot fails, and so does the flash.
                    new[] { Package(password, Ui.Config("boot", "boot.img")), "msg_error_disconnection" },
                };
                // Each package gets its own Dialogs, so Seen holds only that run's StartFlashForm
                // and result message.
                foreach (string[] package in packages)
                {
                    using (Dialogs dialogs = new Dialogs())
                    {
                        Ui.Click(main, "btnLoadDevices");
                        Ui.Get<TextBox>(main, "txtSystemFilePath").Text = package[0];
                        Ui.Click(main, "btnFastboot");
                        // Flashing runs off the UI thread. This waits until FlashingFlag clears
                        // and both dialogs have been recorded, because the result message can come
                        // slightly before or after the flag.
                        Ui.WaitFor(() => !Ui.Get<bool>(main, "FlashingFlag") && dialogs.Seen.Count == 2);
                        Assert.Equal(new[] { "StartFlashForm", Ui.Msg(package[1]) }, dialogs.Seen);
                    }
                    // Result 3 is the device state whose text, msg_result_3, the unplug test finds
                    // in the list row.
                    Assert.Equal(3, Ui.Get<MBradaviaDevice>(main, "CurrentBradaviaDevice").Result);
                }
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(Ui.Phones, "BAD1")));
                // No failed flash is added to the day's count.
                Assert.Equal(0, DMUser.INSTANCE.CurrentUserFlashData.FlashCount);
            });
        }

        [Fact]
        public void Flash_PhoneUnplugged_ShowsDisconnection_StopsFastboot_CountsNothing()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(true);
                Ui.UnplugAll();
                Ui.Plug("GONE1");
                MainForm main = Ui.LogIn("unplugger");
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(main, "btnLoadDevices");
                    Ui.Get<TextBox>(main, "txtSystemFilePath").Text =
                        Package(GlobalInfo.GetRealOfpPwd(), Ui.Config("boot", "boot.img", "system", "system.img"), "boot.img", "system.img");
                    Ui.Click(main, "btnFastboot");
                    // Deletes the phone's folder while flashing runs on its thread.
                    Ui.UnplugAll();
                    Ui.WaitFor(() => !Ui.Get<bool>(main, "FlashingFlag"));
                    Assert.Equal(new[] { "StartFlashForm", Ui.Msg("msg_error_disconnection") }, dialogs.Seen);
                }
                Assert.Equal(Ui.Msg("msg_result_3"), Ui.Get<ListView>(main, "lsFlashInfos").Items[0].SubItems[5].Text);
                // Plugs the phone back in empty and waits. The folder staying empty shows that
                // nothing kept writing to the phone or rebooting it after the failure.
                Ui.Plug("GONE1");
                System.Threading.Thread.Sleep(2500);
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(Ui.Phones, "GONE1")));
                // Reloads from disk so the saved count is checked, not only the one in memory.
                DMUser.INSTANCE.LoadUserFlashData();
                Assert.Equal(0, DMUser.INSTANCE.CurrentUserFlashData.FlashCount);
            });
        }

        [Fact]
        public void InstallDriver_WithoutTheInf_ReportsFailureWithTheOutput()
        {
            Ui.Run(() =>
            {
                Ui.SetDriver(false);
                // Moving the INF aside makes the install fail, and the test expects the tool's
                // output, containing "not found", in the message.
                Ui.Without(GlobalInfo.FLASHTOOLS_DRIVER_INF_PATH, () =>
                {
                    using (Dialogs dialogs = new Dialogs())
                    using (InstallDriverForm form = new InstallDriverForm())
                    {
                        form.Show();
                        // The install runs within the click, and its result box is answered inside
                        // that click by the timer.
                        Ui.Click(form, "btnInstall");
                        Assert.StartsWith("驱动安装失败：", dialogs.Seen.Single());
                        Assert.Contains("not found", dialogs.Seen.Single());
                        Assert.False(RegistryHelper.CheckIsInstallUSBDriver());
                        // A failed install is a failure even where the driver was already there.
                        Ui.SetDriver(true);
                        Ui.Click(form, "btnInstall");
                        Assert.Equal(dialogs.Seen[0], dialogs.Seen[1]);
                    }
                });
            });
        }

        [Fact]
        public void DailyCount_IsKeptForToday_AndResetOnANewDay()
        {
            Ui.Run(() =>
            {
                // The test expects user "daily"'s count in daily.dat under the cache folder.
                string file = Path.Combine(GlobalInfo.FLASHTOOLS_CACHE_PATH, "daily.dat");
                DMUser.INSTANCE.CurrentMUser = new MUser { UName = "daily" };
                // Today's date in yyyyMMdd form keeps the saved count of 7.
                SerialHelp.SerialObject(file, new MUserFlashData { UName = "daily", FlashDate = DateTime.Now.ToString("yyyyMMdd"), FlashCount = 7 });
                DMUser.INSTANCE.LoadUserFlashData();
                Assert.Equal(7, DMUser.INSTANCE.CurrentUserFlashData.FlashCount);

                // A saved count from any other day loads as 0, and the test expects the reset to
                // be written back with today's date.
                SerialHelp.SerialObject(file, new MUserFlashData { UName = "daily", FlashDate = "20180423", FlashCount = 10 });
                DMUser.INSTANCE.LoadUserFlashData();
                Assert.Equal(0, DMUser.INSTANCE.CurrentUserFlashData.FlashCount);
                MUserFlashData saved = (MUserFlashData)SerialHelp.LoadFromBinaryFile(file);
                Assert.Equal(new object[] { DateTime.Now.ToString("yyyyMMdd"), 0 }, new object[] { saved.FlashDate, saved.FlashCount });
            });
        }

        [Fact]
        public void FlashingConfig_IsReadInFileOrder_MalformedOrMissingFails()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cylaTia.config");
            Directory.CreateDirectory(dir);
            string good = Path.Combine(dir, "good.xml");
            string bad = Path.Combine(dir, "bad.xml");
            // The order system, boot, vendor is not alphabetical, so the assert shows that
            // commands keep file order.
            File.WriteAllText(good, Ui.Config("system", "system.img", "boot", "boot.img", "vendor", "vendor.img"));
            // An unclosed element makes the XML malformed.
            File.WriteAllText(bad, "<FlashingConfig><FlashCommand target=\"boot\"");
            bool readFlag = false;
            var commands = FlashCommandConfig.INSTANCE.GetFlashCommandsByFile(good, ref readFlag);
            Assert.True(readFlag);
            Assert.Equal(new[] { "system:system.img", "boot:boot.img", "vendor:vendor.img" },
                commands.Select(c => c.CommandTarget + ":" + c.CommandFileName));
            // readFlag is true before each call, from the good file or from the reset at the end
            // of the loop, so a false afterwards must have been set by the reader.
            foreach (string path in new[] { bad, Path.Combine(dir, "missing.xml") })
            {
                Assert.Empty(FlashCommandConfig.INSTANCE.GetFlashCommandsByFile(path, ref readFlag));
                Assert.False(readFlag);
                readFlag = true;
            }
        }

        [Fact]
        public void Usb_ShortDeviceIdIsTheSerialAfterTheLastBackslash_IdsAreHex()
        {
            Ui.Run(() =>
            {
                Ui.UnplugAll();
                // A mixed-case serial shows that ShortDeviceID keeps its case. The stub's device
                // ID is USB\VID_18D1&PID_D00D\a1B2c3, and the part after the last backslash is the
                // serial.
                Ui.Plug("a1B2c3");
                PnPEntityInfo phone = USB.AllPnPEntities.Single();
                Assert.Equal("a1B2c3", phone.ShortDeviceID);
                // The VID and PID text is read as hex: "18D1" gives 0x18D1 = 6353, and "D00D"
                // gives 0xD00D = 53261.
                Assert.Equal(new[] { 0x18D1, 0xD00D }, new[] { (int)phone.VendorID, phone.ProductID });
            });
        }

        [Fact]
        public void Progress_IsThePercentOfImagesFlashed()
        {
            // A device with no images reports 0 rather than failing on a division by zero.
            Assert.Equal(0, new MBradaviaDevice().Progress);
            // Two of three images give 66, so two thirds of 100 is truncated, not rounded to 67.
            Assert.Equal(66, new MBradaviaDevice { TotalFlashFile = 3, ExecuteIndex = 2 }.Progress);
        }
    }
}
