/*
 * Runs one command line, such as a pnputil driver install, through cmd.exe on a BackgroundWorker
 * while the calling thread waits pumping Windows messages. It then hands success and the collected
 * output to an optional callback. Each line the process writes to stdout or stderr goes to the
 * flash log and is appended to Output. Success means exit code 0; there is no timeout, so the wait
 * lasts as long as the command runs.
 */
using cylaTia.Global;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace cylaTia.ThirdPart
{
    public class ProgressHelper
    {
        /// <summary>
        /// pnputil -a adds the driver package named by the INF path in {0}, and -i installs it on
        /// matching devices.
        /// </summary>
        public const string CMD_INSTALL_DRIVER = "pnputil -i -a {0}";

        private string _Output = "";
        // The stdout and stderr handlers run on different pool threads.
        private readonly object outputLock = new object();

        private string Command = "";
        private Action<bool, string> resultAction;
        private bool Complete = false;
        private bool ExecuteResult = false;
        private BackgroundWorker CMD;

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

        private void updateLog(string log)
        {
            if (log == null)
            {
                return;
            }
            // Output goes only to the file log; this helper has no form to update.
            Log.PrintFlashingLog(log);
        }

        public void SendCMDCommand(string command)
        {
            SendCMDCommand(command, null);
        }

        public void SendCMDCommand(string command, Action<bool, string> resultAction)
        {
            this.resultAction = resultAction;
            Output = "";
            ExecuteResult = false;
            CMD = new BackgroundWorker();
            CMD.WorkerSupportsCancellation = true;
            Command = command;

            CMD.DoWork += new DoWorkEventHandler(CMD_Send);
            CMD.RunWorkerAsync();
            // Complete is false on a new instance and is reset after each run; the worker's
            // finally sets it whether the command succeeded, failed to start or threw.
            while (!Complete)
            {
                Sleep(500);
            }
            SendBackResult();
            // Reset so the same instance can run another command; Output and ExecuteResult are
            // reset when it starts.
            Complete = false;
        }

        private void CMD_Send(object sender, DoWorkEventArgs e)
        {
            Process pProcess = null;
            try
            {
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
                pProcess = new Process();
                pProcess.StartInfo = psi;
                pProcess.OutputDataReceived += new DataReceivedEventHandler(Process_OutputDataReceived);
                pProcess.ErrorDataReceived += new DataReceivedEventHandler(Process_ErrorDataReceived);

                if (pProcess.Start())
                {
                    pProcess.BeginOutputReadLine();
                    pProcess.BeginErrorReadLine();
                    // No timeout: a command that never exits keeps SendCMDCommand waiting.
                    pProcess.WaitForExit();
                    // Success means the command exited with code 0.
                    ExecuteResult = pProcess.ExitCode == 0;
                    Complete = true;
                }
            }
            catch (Exception exception)
            {
                Log.PrintFlashingLog("安装驱动异常：" + exception.Message);
                // Replaces any collected output with the exception message.
                Output = exception.Message;
                ExecuteResult = false;
            }
            finally
            {
                if (pProcess != null)
                {
                    pProcess.Dispose();
                    pProcess = null;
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
                // Lines are joined with no separator, so outputs A then B become AB; stdout and
                // stderr lines may interleave in any order.
                lock (outputLock) { this.Output += e.Data; }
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
               lock (outputLock) { this.Output += e.Data; }
            }
        }

        private void SendBackResult()
        {
            if (resultAction != null)
            {
                resultAction.Invoke(ExecuteResult, Output);
            }
        }

        /// <summary>
        /// Unlike the fastboot helper, this pumps messages on whatever thread calls it,
        /// busy-looping on DoEvents until the deadline.
        /// </summary>
        public void Sleep(Int32 milliseconds)
        {
            DateTime dbegin = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < dbegin)
            {
                Application.DoEvents();
            }
        }
    }
}
