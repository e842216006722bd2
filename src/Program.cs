/*
 * Entry point: it starts logging in the log folder, then runs the login window as the main form.
 */
using cylaTia.Global;
using System;
using System.Windows.Forms;

namespace cylaTia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Log.initLog(GlobalInfo.FLASHTOOLS_LOG_PATH);
            Application.EnableVisualStyles();
            Application.Run(new LoginForm());
        }
    }
}
