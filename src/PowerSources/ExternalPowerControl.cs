using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Shows an external power source: whether it is connected and its voltage.
    /// </summary>
    internal class ExternalPowerControl : PowerSourceControl
    {
        private GroupBox _groupBox;
        private Label _labelConnected;
        private TextBox _textBoxConnected;
        private Label _labelVoltage;
        private TextBox _textBoxVoltage;

        public ExternalPowerControl(IExternalPower powerSource)
            : base(powerSource)
        {
            InitializeComponent();
        }

        private IExternalPower Source
        {
            get { return (IExternalPower)PowerSource; }
        }

        /// <summary>
        /// Reads the values from the power source each time it is called; the group title is the
        /// source's name.
        /// </summary>
        public override void UpdateControls()
        {
            _groupBox.Text = Source.Name;
            _textBoxConnected.Text = Source.IsConnected ? "Yes" : "No";
            _textBoxVoltage.Text = Source.Voltage.ToString("F1", CultureInfo.InvariantCulture) + " V";
        }

        private void InitializeComponent()
        {
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._labelConnected = new System.Windows.Forms.Label();
            this._textBoxConnected = new System.Windows.Forms.TextBox();
            this._labelVoltage = new System.Windows.Forms.Label();
            this._textBoxVoltage = new System.Windows.Forms.TextBox();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelConnected
            // 
            this._labelConnected.AutoSize = true;
            this._labelConnected.Location = new System.Drawing.Point(6, 25);
            this._labelConnected.Name = "_labelConnected";
            this._labelConnected.TabIndex = 0;
            this._labelConnected.Text = "Connected:";
            // 
            // _textBoxConnected
            // 
            this._textBoxConnected.Location = new System.Drawing.Point(90, 22);
            this._textBoxConnected.Name = "_textBoxConnected";
            this._textBoxConnected.ReadOnly = true;
            this._textBoxConnected.Size = new System.Drawing.Size(90, 20);
            this._textBoxConnected.TabIndex = 1;
            // 
            // _labelVoltage
            // 
            this._labelVoltage.AutoSize = true;
            this._labelVoltage.Location = new System.Drawing.Point(6, 51);
            this._labelVoltage.Name = "_labelVoltage";
            this._labelVoltage.TabIndex = 2;
            this._labelVoltage.Text = "Voltage:";
            // 
            // _textBoxVoltage
            // 
            this._textBoxVoltage.Location = new System.Drawing.Point(90, 48);
            this._textBoxVoltage.Name = "_textBoxVoltage";
            this._textBoxVoltage.ReadOnly = true;
            this._textBoxVoltage.Size = new System.Drawing.Size(90, 20);
            this._textBoxVoltage.TabIndex = 3;
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._labelConnected);
            this._groupBox.Controls.Add(this._textBoxConnected);
            this._groupBox.Controls.Add(this._labelVoltage);
            this._groupBox.Controls.Add(this._textBoxVoltage);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox.Name = "_groupBox";
            this._groupBox.TabStop = false;
            // 
            // ExternalPowerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox);
            this.Name = "ExternalPowerControl";
            this.Size = new System.Drawing.Size(195, 82);
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
