/*
 * Test support that runs each test on its own STA thread, points the WMI stub and the Mono
 * registry at a temporary folder, and drives forms through their private fields by reflection. A
 * phone is a folder under Phones that the stub reports as a device, and the driver is a registry
 * key; Plug, UnplugAll and SetDriver change them between clicks. Dialogs answers modal windows
 * from a timer that keeps ticking inside each modal loop, so a Click that opens a dialog returns
 * once the dialog is answered. Package and Config write the zip and XML inputs the program reads.
 * Because tests share these folders and statics, the assembly attribute runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cylaTia;
using cylaTia.Global;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cylaTia.Tests
{
    /// <summary>
    /// Runs a test on its own UI thread, as the program runs, with phones and a registry of its own,
    /// and answers the modal dialogs the program opens.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Each subfolder is one plugged phone; the static constructor hands this path to the stub
        /// through STUB_PHONES.
        /// </summary>
        public static readonly string Phones = Path.Combine(Path.GetTempPath(), "cylaTia.tests", "phones");
        /// <summary>
        /// Its GUID is the same ClassGuid the WMI stub gives each phone.
        /// </summary>
        public const string DriverKey = @"SYSTEM\CurrentControlSet\Control\Class\{3F966BD9-FA04-4ec5-991C-D326973B5128}";

        /// <summary>
        /// Runs once, before Ui is first used. It deletes the test root and the program's cache
        /// folder so that phones, packages, registry keys and daily counts from an earlier run are
        /// gone. It sets the variables before any test code queries devices or the registry.
        /// </summary>
        static Ui()
        {
            string root = Path.Combine(Path.GetTempPath(), "cylaTia.tests");
            foreach (string dir in new[] { root, GlobalInfo.FLASHTOOLS_CACHE_PATH })
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            Environment.SetEnvironmentVariable("STUB_PHONES", Phones);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            Directory.CreateDirectory(Phones);
            Log.initLog(GlobalInfo.FLASHTOOLS_LOG_PATH);
        }

        /// <summary>Runs the body on a new STA thread that owns the forms it makes.</summary>
        public static void Run(Action body)
        {
            // Set inside the thread and read after Join, so the body's exception reaches the test
            // thread.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                finally
                {
                    // Copies the list first because disposing a form removes it from
                    // Application.OpenForms. Disposing every window keeps one test's forms out of
                    // the next test.
                    foreach (Form form in new List<Form>(OpenForms()))
                    {
                        form.Dispose();
                    }
                }
            });
            // WinForms dialogs such as OpenFileDialog need an STA thread, and the forms made here
            // belong to this thread and its message loop.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                // Wraps the exception so the test fails with the body's message, while the inner
                // exception keeps the original stack trace.
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// Returns a snapshot, so callers can open or dispose forms while they iterate over it.
        /// </summary>
        public static IEnumerable<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            return forms;
        }

        public static T Get<T>(object owner, string name)
        {
            // GetField does not return private fields declared in a base class. The loop therefore
            // climbs from the runtime type through each base type until one declares the name. If
            // none does, type becomes null after object and the next GetField throws
            // NullReferenceException.
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
        }

        /// <summary>
        /// The control is found by its field name. Menu items are ToolStripItems; anything else is
        /// cast to Button, and that cast throws for other controls.
        /// </summary>
        public static void Click(object form, string button)
        {
            object control = Get<object>(form, button);
            if (control is ToolStripItem)
            {
                ((ToolStripItem)control).PerformClick();
            }
            else
            {
                ((Button)control).PerformClick();
            }
        }

        /// <summary>Pumps messages until the condition holds; fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            // Each round pumps messages, so timer ticks and BeginInvoke callbacks on this thread
            // keep running while it waits. The condition is checked first, so one that already
            // holds returns at once.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Click runs the login handler synchronously. If the login succeeds, MainForm is already
        /// among the open forms when Click returns; otherwise this throws.
        /// </summary>
        public static MainForm LogIn(string user)
        {
            LoginForm login = new LoginForm();
            login.Show();
            Get<TextBox>(login, "txtUserName").Text = user;
            Click(login, "btnLogin");
            foreach (Form form in OpenForms())
            {
                if (form is MainForm)
                {
                    return (MainForm)form;
                }
            }
            throw new Exception("no main window");
        }

        public static string Msg(string key)
        {
            // Resolves a message key against MainForm's resources, giving the texts that tests
            // compare with Dialogs.Seen.
            return LanguageHelper.GetString(key, typeof(MainForm));
        }

        /// <summary>Runs the action while the file is moved aside.</summary>
        public static void Without(string file, Action action)
        {
            // Renaming to ".off" makes the file look missing to the program. The finally puts it
            // back even when the action throws, so later tests find it.
            File.Move(file, file + ".off");
            try
            {
                action();
            }
            finally
            {
                File.Move(file + ".off", file);
            }
        }

        /// <summary>
        /// CreateDirectory does nothing for a folder that already exists, so plugging the same
        /// serial twice still gives one phone.
        /// </summary>
        public static void Plug(params string[] serials)
        {
            foreach (string serial in serials)
            {
                Directory.CreateDirectory(Path.Combine(Phones, serial));
            }
        }

        public static void UnplugAll()
        {
            // Deletes recursively, so image files that a flash wrote into a phone go with it.
            foreach (string phone in Directory.GetDirectories(Phones))
            {
                Directory.Delete(phone, true);
            }
        }

        public static void SetDriver(bool installed)
        {
            if (installed)
            {
                // CreateSubKey returns an open key, which is closed at once. DeleteSubKeyTree with
                // false does nothing when the key is absent, so either state can be set
                // repeatedly.
                Registry.LocalMachine.CreateSubKey(DriverKey).Close();
            }
            else
            {
                Registry.LocalMachine.DeleteSubKeyTree(DriverKey, false);
            }
        }

        /// <summary>A package as the README makes it: a zip with the given entries and password.</summary>
        public static string Package(string password, params string[] namesAndTexts)
        {
            // Writes under the test root with a fresh GUID name, so the static constructor removes
            // it on the next run.
            string path = Path.Combine(Path.GetTempPath(), "cylaTia.tests", Guid.NewGuid() + ".ofp");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(path)))
            {
                // Each entry written after this is encrypted with the given password.
                zip.Password = password;
                // Arguments come in name, text pairs: ("a.img", "A") makes one entry, a.img,
                // holding "A". An odd count throws on the last, unpaired name.
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    zip.PutNextEntry(new ZipEntry(namesAndTexts[i]));
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(namesAndTexts[i + 1]);
                    zip.Write(bytes, 0, bytes.Length);
                }
            }
            return path;
        }

        /// <summary>
        /// Values are pasted into the XML as they are, without escaping. Config("boot", "boot.img")
        /// gives &lt;FlashingConfig&gt;&lt;FlashCommand target="boot"
        /// file="boot.img"/&gt;&lt;/FlashingConfig&gt;, and Config() gives an empty FlashingConfig
        /// element.
        /// </summary>
        public static string Config(params string[] targetsAndFiles)
        {
            string xml = "<FlashingConfig>";
            for (int i = 0; i < targetsAndFiles.Length; i += 2)
            {
                xml += "<FlashCommand target=\"" + targetsAndFiles[i] + "\" file=\"" + targetsAndFiles[i + 1] + "\"/>";
            }
            return xml + "</FlashingConfig>";
        }
    }

    /// <summary>
    /// Answers each modal dialog as it opens, from a timer on the UI thread, and records what it
    /// showed: a message box's text, or another dialog's type name.
    /// </summary>
    public class Dialogs : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        /// <summary>
        /// Holds forms already recorded, so a dialog that is still open on later ticks is neither
        /// recorded nor answered again.
        /// </summary>
        readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks through the message loop of the thread that creates it. A modal
        /// dialog's own loop keeps it ticking while ShowDialog blocks the click that opened the
        /// dialog.
        /// </summary>
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        /// <summary>answer gets the dialog and its text, and closes it; by default it is cancelled.</summary>
        public Dialogs(Action<Form, string> answer = null)
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Ui.OpenForms())
                {
                    // Skips the main and login windows and any dialog not yet shown.
                    if (!form.Modal || !form.Visible || answered.Contains(form))
                    {
                        continue;
                    }
                    answered.Add(form);
                    // A form with a private msgbox_text field is taken to be a message box, and
                    // its text is recorded instead of its type name.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    string shown = text != null ? (string)text.GetValue(form) : form.GetType().Name;
                    Seen.Add(shown);
                    // Posts the answer to run after this tick returns rather than inside it. An
                    // answer that clicks a button opening another dialog then runs in that
                    // dialog's modal loop, where the next tick handles the new dialog.
                    form.BeginInvoke(new Action(() =>
                    {
                        if (answer != null)
                        {
                            answer(form, shown);
                        }
                        else
                        {
                            // Setting DialogResult on a modal form ends its ShowDialog. By
                            // default, message boxes and StartFlashForm get OK and every other
                            // dialog gets Cancel.
                            form.DialogResult = text != null || form is StartFlashForm ? DialogResult.OK : DialogResult.Cancel;
                        }
                    }));
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Disposing the timer stops it, so a dialog opened after this is not answered.
            timer.Dispose();
        }
    }
}
