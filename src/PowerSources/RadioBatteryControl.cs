using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Shows the battery of the radio: its charge level.
    /// </summary>
    internal class RadioBatteryControl : PowerSourceControl
    {
        private GroupBox _groupBox;
        private Label _labelChargeLevel;
        private TextBox _textBoxChargeLevel;

        public RadioBatteryControl(IRadioBattery powerSource)
            : base(powerSource)
        {
            InitializeComponent();
        }

        private IRadioBattery Source
        {
            get { return (IRadioBattery)PowerSource; }
        }

        /// <summary>
        /// Reads the values from the power source each time it is called; the group title is the
        /// source's name.
        /// </summary>
        public override void UpdateControls()
        {
            _groupBox.Text = Source.Name;
            _textBoxChargeLevel.Text = Source.ChargeLevel.ToString(CultureInfo.InvariantCulture) + " %";
        }

        private void InitializeComponent()
        {
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._labelChargeLevel = new System.Windows.Forms.Label();
            this._textBoxChargeLevel = new System.Windows.Forms.TextBox();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelChargeLevel
            // 
            this._labelChargeLevel.AutoSize = true;
            this._labelChargeLevel.Location = new System.Drawing.Point(6, 25);
            this._labelChargeLevel.Name = "_labelChargeLevel";
            this._labelChargeLevel.TabIndex = 0;
            this._labelChargeLevel.Text = "Charge level:";
            // 
            // _textBoxChargeLevel
            // 
            this._textBoxChargeLevel.Location = new System.Drawing.Point(90, 22);
            this._textBoxChargeLevel.Name = "_textBoxChargeLevel";
            this._textBoxChargeLevel.ReadOnly = true;
            this._textBoxChargeLevel.Size = new System.Drawing.Size(90, 20);
            this._textBoxChargeLevel.TabIndex = 1;
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._labelChargeLevel);
            this._groupBox.Controls.Add(this._textBoxChargeLevel);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox.Name = "_groupBox";
            this._groupBox.TabStop = false;
            // 
            // RadioBatteryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox);
            this.Name = "RadioBatteryControl";
            this.Size = new System.Drawing.Size(195, 56);
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
