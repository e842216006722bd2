/*
 * Runs fastboot command lines through cmd.exe on a BackgroundWorker while the calling thread
 * waits. It gathers stdout and stderr into Output and echoes each line to the flash log, and to
 * the MainForm flash log through Invoke when a form is given. It then passes success and output to
 * a callback. One shared instance holds the state of one command at a time: SendCommand resets the
 * fields, starts the worker, polls Complete every 500 ms and then calls the callback, while
 * StopFlashProcess can end the wait and kill the running process from another thread.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using cylaTia.Global;
using System.IO;
using System.Threading;

namespace cylaTia.ThirdPart
{
    public class AndroidAdbHelper
    {
        /// <summary>
        /// The ADB folder path is concatenated directly, so it must end with a separator for this
        /// to name fastboot.exe inside that folder.
        /// </summary>
        public static string FASTBOOT_EXECUTE_FILE = GlobalInfo.FLASHTOOLS_ANDROID_ADB_PATH + @"fastboot.exe";

        /// <summary>
        /// The executable path is quoted so a folder with spaces survives cmd; in the flash command
        /// {0} is the device serial after -s, {1} the partition and {2} the image file.
        /// </summary>
        public static string ADB_FASTBOOT_DEVICES_LIST = @"""" + FASTBOOT_EXECUTE_FILE + @""" devices";
        public static string ADB_FASTBOOT_FLASH_COMMAND = @"""" + FASTBOOT_EXECUTE_FILE + @""" -s {0} flash {1} {2}";
        public static string ADB_FASTBOOT_REBOOT = @"""" + FASTBOOT_EXECUTE_FILE + @""" -s {0} reboot";

        private static AndroidAdbHelper m_instance = null;

        private int adbTimeout;
        /// <summary>
        /// 2 × 60 × 60 × 1000 = 7,200,000 ms.
        /// </summary>
        private const int def_time_out = 2 * 60 * 60 * 1000;//2小时
        private AndroidAdbHelper()
        {
        }

        public static AndroidAdbHelper INSTANCE{
            get
            {
                // Created lazily on first read, without locking.
                if (m_instance == null)
                {
                    m_instance = new AndroidAdbHelper();
                }
                return m_instance;
            } 
        }
        private string _Output = "";
        // The stdout and stderr handlers run on different pool threads.
        private readonly object outputLock = new object();

        private string Command = "";
        private Action<bool, string> resultAction;
        private bool Complete = false;
        private bool ExecuteResult = false;
        private BackgroundWorker CMD;
        private MainForm mainForm;

        public string Output
        {
            get
            {
                if (_Output == null)
                {
                    _Output = "";
                }
                return _Output;
            }
            set { _Output = value; }
        }

        public int AdbTimeout
        {
            get {
                // Zero or a negative value falls back to the default, so setting 0 gives a
                // 7,200,000 ms wait.
                if (adbTimeout <= 0)
                {
                    return def_time_out;
                }
                return adbTimeout;
            }
            set { this.adbTimeout = value; }
        }

        public static bool IsInstallFastboot()
        {
            return File.Exists(FASTBOOT_EXECUTE_FILE);
        }

        private void updateLog(string log)
        {
            if (log == null)
            {
                return;
            }
            if (mainForm == null)
            {
                Log.PrintFlashingLog(log);
                return;
            }
            UpdateLog showLog = delegate{
                mainForm.UpdateFlashLog(log);
                Log.PrintFlashingLog(log);
            };
            // Invoke blocks this output-reading thread until the UI thread runs the delegate; the
            // UI thread can do so while SendCommand waits because Sleep pumps messages there.
            mainForm.Invoke(showLog);
        }

        public void SendCommand(string command)
        {
            SendCommand(command, null);
        }

        public void SendCommand(string command, Action<bool, string> resultAction)
        {
            SendCommand(null, command, resultAction);
        }

        private delegate void UpdateLog();

        private System.Diagnostics.Process fastBootProcess;
    
        public void StopFlashProcess()
        {
            // Setting Complete lets the wait loop in SendCommand end at its next poll.
            Complete = true;
            ExecuteResult = false;
            if (CMD != null)
            {
                // CancelAsync only raises a flag that CMD_Send never reads; the worker actually
                // stops when the process below is killed and its wait returns.
                CMD.CancelAsync();
                CMD = null;
            }
            // The field is taken and cleared at once, so this and the worker's finally never both
            // kill and dispose the same process.
            Process process = Interlocked.Exchange(ref fastBootProcess, null);
            if(process != null)
            {
                try
                {
                    if(!process.HasExited)
                    {
                        process.Kill();
                    }
                    process.Dispose();
                }
                catch(Exception e)
                {
                    Console.WriteLine("fastBootProcess.Kill Exception:" + e.Message);
                }
            }
        }

        public void SendCommand(MainForm mainForm, string command, Action<bool, string> resultAction)
        {
            // All per-command state lives in fields of the shared instance, so only one command
            // can run at a time; each new call resets them first.
            ExecuteResult = false;
            this.resultAction = resultAction;
            this.mainForm = mainForm;
            Output = "";
            Complete = false;
            CMD = new BackgroundWorker();
            CMD.WorkerSupportsCancellation = true;
            Command = command;

            CMD.DoWork += new DoWorkEventHandler(CMD_Send);
            CMD.RunWorkerAsync();
            // Polls every 500 ms until the worker's finally block or StopFlashProcess sets
            // Complete; the callback then runs on this calling thread.
            while (!Complete)
            {
                Sleep(500);
            }
            SendBackResult();
            Complete = false;
        }

        private void CMD_Send(object sender, DoWorkEventArgs e)
        {
            fastBootProcess = null;
            try
            {
                // The whole command line is wrapped in one more pair of quotes; cmd /C strips the
                // first and last quote, keeping the quotes around the fastboot path.
                ProcessStartInfo psi = new ProcessStartInfo()
                {
                    WindowStyle = ProcessWindowStyle.Normal,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    FileName = "cmd.exe",
                    Arguments = "/C \"" + Command + "\""
                };
                fastBootProcess = new Process();
                fastBootProcess.StartInfo = psi;
                fastBootProcess.OutputDataReceived += new DataReceivedEventHandler(Process_OutputDataReceived);
                fastBootProcess.ErrorDataReceived += new DataReceivedEventHandler(Process_ErrorDataReceived);

                if (fastBootProcess.Start())
                {
                    fastBootProcess.BeginOutputReadLine();
                    fastBootProcess.BeginErrorReadLine();
                    // WaitForExit with a timeout returns false if the process is still running
                    // after AdbTimeout; the kill and throw then route through the catch below.
                    if (!fastBootProcess.WaitForExit(AdbTimeout))
                    {
                        Log.PrintFlashingLog("执行指令超时，退出进程");
                        fastBootProcess.Kill();
                        throw new Exception("执行指令超时，退出进程");
                    }
                    // Waits for the redirected output to be read to its end. A nonzero exit code
                    // (fastboot's FAILED or error) fails the command.
                    fastBootProcess.WaitForExit();
                    ExecuteResult = fastBootProcess.ExitCode == 0;
                    Complete = true;
                }
            }
            catch (Exception exception)
            {
                Log.PrintFlashingLog("执行指令异常：" + exception.Message);
                // Replaces any output gathered so far with the exception message.
                Output = exception.Message;
                ExecuteResult = false;
            }
            finally
            {
                // Also covers a process left running after an exception; StopFlashProcess may
                // already have taken the process and set the field to null.
                Process process = Interlocked.Exchange(ref fastBootProcess, null);
                if (process != null)
                {
                    if(!process.HasExited)
                    {
                        process.Kill();
                    }
                    process.Dispose();
                }
                Complete = true;
            }
        }

        private void Process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e != null && e.Data != null)
            {
                updateLog(e.Data);
                if (this.Output == null)
                {
                    this.Output = "";
                }
                // Each line gets a newline, so the callback sees the lines in arrival order;
                // stdout and stderr lines may interleave.
                lock (outputLock) { this.Output += e.Data + Environment.NewLine; }
            }
        }

        private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e != null && e.Data != null)
            {
                updateLog(e.Data);
                if (this.Output == null)
                {
                    this.Output = "";
                }
                lock (outputLock) { this.Output += e.Data + Environment.NewLine; }
            }
        }

        private void SendBackResult()
        {
            if (resultAction != null)
            {
                resultAction.Invoke(ExecuteResult, Output);
            }
        }

        public void Sleep(Int32 milliseconds)
        {
            // Only the UI thread pumps messages; pumping on the flash thread takes the UI
            // thread's window events from it.
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                Thread.Sleep(milliseconds);
                return;
            }
            // dbegin is the deadline; DoEvents runs in a tight loop until it passes, keeping the
            // UI responsive and letting updateLog's Invoke calls run.
            DateTime dbegin = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < dbegin)
            {
                Application.DoEvents();
            }
        }
    }
}
