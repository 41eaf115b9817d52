/*
 * A target settings panel that only shows a fixed message and always reports itself valid, having
 * nothing to configure.
 */
namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    using System.Windows.Forms;

    public partial class UCTargetNoSettings :
        UserControl,
        ITargetUC
    {
        public UCTargetNoSettings()
        {
            InitializeComponent();
        }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }
    }
}
