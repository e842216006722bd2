/*
 * Connection guidance dialog; its text and close button are set in the designer.
 */
namespace cylaTia
{
    /// <summary>
    /// 加载设备再次失败时的连接指引
    /// </summary>
    public partial class NoDevicesForm : BaseForm
    {
        public NoDevicesForm()
        {
            InitializeComponent();
        }
    }
}
