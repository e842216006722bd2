/*
 * Login window that also acts as the application's root form. Entering a name sets DMUser's
 * current user, loads that user's flash data, then opens MainForm and hides itself. MainForm
 * receives this form so it can call Logout. Logout clears the user and data, closes the main
 * window and shows the login again.
 */
using cylaTia.DataManager;
using cylaTia.Global;
using cylaTia.Model;
using System;
using System.Windows.Forms;

namespace cylaTia
{
    public partial class LoginForm : BaseForm
    {
        MainForm mainForm = null;

        public LoginForm()
        {
            InitializeComponent();
        }

        void btnLogin_Click(object sender, EventArgs e)
        {
            string name = txtUserName.Text.Trim();
            // The name is trimmed first, so input of only spaces counts as empty.
            if (name.Length == 0)
            {
                MessageBox.Show("请输入用户名。");
                return;
            }
            Log.PrintDebugLog(GetType().Name, "用户登录：" + name);
            DMUser.INSTANCE.CurrentMUser = new MUser { UName = name };
            DMUser.INSTANCE.LoadUserFlashData();
            mainForm = new MainForm(this);
            mainForm.Show();
            // Hidden rather than closed: this is the form passed to Application.Run, and closing
            // it would end the application.
            Hide();
        }

        /// <summary>
        /// 注销：清除当前用户，关闭主窗口，重新显示登录窗口
        /// </summary>
        public void Logout()
        {
            // The user and flash data are cleared before the main window closes.
            DMUser.INSTANCE.CurrentMUser = null;
            DMUser.INSTANCE.CurrentUserFlashData = null;
            if (mainForm != null)
            {
                mainForm.Close();
                mainForm = null;
            }
            txtUserName.Text = String.Empty;
            Show();
        }
    }
}
