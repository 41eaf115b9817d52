using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Fallback for a power source of a kind this program does not know: shows its name and that
    /// its kind is unknown.
    /// </summary>
    internal class UnknownPowerSourceControl : PowerSourceControl
    {
        private GroupBox _groupBox;
        private Label _labelKind;
        private TextBox _textBoxKind;

        public UnknownPowerSourceControl(IPowerSource powerSource)
            : base(powerSource)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the values from the power source each time it is called; the group title is the
        /// source's name.
        /// </summary>
        public override void UpdateControls()
        {
            _groupBox.Text = PowerSource.Name;
            _textBoxKind.Text = "Unknown";
        }

        private void InitializeComponent()
        {
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._labelKind = new System.Windows.Forms.Label();
            this._textBoxKind = new System.Windows.Forms.TextBox();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelKind
            // 
            this._labelKind.AutoSize = true;
            this._labelKind.Location = new System.Drawing.Point(6, 25);
            this._labelKind.Name = "_labelKind";
            this._labelKind.TabIndex = 0;
            this._labelKind.Text = "Kind:";
            // 
            // _textBoxKind
            // 
            this._textBoxKind.Location = new System.Drawing.Point(90, 22);
            this._textBoxKind.Name = "_textBoxKind";
            this._textBoxKind.ReadOnly = true;
            this._textBoxKind.Size = new System.Drawing.Size(90, 20);
            this._textBoxKind.TabIndex = 1;
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._labelKind);
            this._groupBox.Controls.Add(this._textBoxKind);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox.Name = "_groupBox";
            this._groupBox.TabStop = false;
            // 
            // UnknownPowerSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox);
            this.Name = "UnknownPowerSourceControl";
            this.Size = new System.Drawing.Size(195, 56);
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
