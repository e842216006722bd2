/*
 * Confirmation dialog: the designer sets OK to return DialogResult.OK and Cancel to return Cancel.
 */
namespace cylaTia
{
    /// <summary>
    /// 刷机前的确认：刷机将清除用户数据
    /// </summary>
    public partial class StartFlashForm : BaseForm
    {
        public StartFlashForm()
        {
            InitializeComponent();
        }
    }
}
