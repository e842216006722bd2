/*
 * FAQ dialog; its text and close button are set entirely in the designer part.
 */
namespace cylaTia
{
    /// <summary>
    /// 常见问题
    /// </summary>
    public partial class HelpForm : BaseForm
    {
        public HelpForm()
        {
            InitializeComponent();
        }
    }
}
