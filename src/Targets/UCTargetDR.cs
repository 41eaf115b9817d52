/*
 * Lets the user edit a direct-reflex target's laser-pointer flag through one check box: the
 * constructor loads the flag, and each toggle writes it back to the target, if there is one.
 */
namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    using System;
    using System.Windows.Forms;
    using Trimble.Ssi.Interfaces.TotalStation.Targets;

    internal partial class UCTargetDR : UserControl, ITargetUC
    {
        public UCTargetDR()
            : this(null, false)
        {
        }

        public UCTargetDR(IDirectReflexTarget target, bool readOnly)
        {
            Target = target;
            
            InitializeComponent();
                        
            if (Target != null)
            {
                // A true flag fires OnLaserPointerChanged here, which writes the same value back
                // to Target.
                _cbUseLaser.Checked = Target.UseLaserPointer;
            }
            _cbUseLaser.Enabled = !readOnly;
        }

        protected IDirectReflexTarget Target { get; private set; }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        private void OnLaserPointerChanged(object sender, EventArgs e)
        {
            if (Target != null)
            {
                Target.UseLaserPointer = _cbUseLaser.Checked;
            }
        }
    }
}
