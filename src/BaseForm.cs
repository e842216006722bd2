/*
 * Base for the tool's forms: every instance opens centred on the screen.
 */
using System.Windows.Forms;

namespace cylaTia
{
    /// <summary>
    /// 所有窗体的基类：居中显示
    /// </summary>
    public class BaseForm : Form
    {
        public BaseForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
