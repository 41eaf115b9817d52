/*
 * Shows the air temperature held by the instrument, in degrees Celsius to one decimal. It builds
 * on UCUpdate: the base UpdateData runs first, then the temperature is read from the interface
 * kept in _temperature and written with the invariant culture. The outcome goes to the status
 * display.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.SSISetup;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Shows the air temperature the instrument holds; Update reads it again.
    /// </summary>
    internal class UCTemperature : UCUpdate
    {
        private readonly ISsiTemperature _temperature;
        private Label _labelTemperature;
        private TextBox _textBoxTemperature;

        public UCTemperature(IStatusDisplay status, ISsiTemperature temperature)
            : base(status, temperature)
        {
            _temperature = temperature;
            InitializeComponent();
        }

        protected override void UpdateData()
        {
            base.UpdateData();

            _Status.SetOperationBegin("Getting temperature");
            try
            {
                // F1 rounds to one decimal, e.g. 21.57 shows as "21.6 °C".
                _textBoxTemperature.Text = string.Format(CultureInfo.InvariantCulture, "{0:F1} °C", _temperature.Temperature);
                _Status.SetOperationSuccess("Getting temperature");
            }
            catch (Exception ex)
            {
                // On failure the box keeps its last value.
                _Status.SetOperationFail("Getting temperature", ex);
            }
        }

        private void InitializeComponent()
        {
            this._labelTemperature = new System.Windows.Forms.Label();
            this._textBoxTemperature = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(176, 55);
            // 
            // lblLastUpdated
            // 
            this.lblLastUpdated.Location = new System.Drawing.Point(3, 32);
            // 
            // tbLastUpdated
            // 
            this.tbLastUpdated.Location = new System.Drawing.Point(133, 29);
            this.tbLastUpdated.Size = new System.Drawing.Size(118, 20);
            // 
            // _labelTemperature
            // 
            this._labelTemperature.AutoSize = true;
            this._labelTemperature.Location = new System.Drawing.Point(3, 6);
            this._labelTemperature.Name = "_labelTemperature";
            this._labelTemperature.Size = new System.Drawing.Size(70, 13);
            this._labelTemperature.TabIndex = 0;
            this._labelTemperature.Text = "Temperature:";
            // 
            // _textBoxTemperature
            // 
            this._textBoxTemperature.Location = new System.Drawing.Point(133, 3);
            this._textBoxTemperature.Name = "_textBoxTemperature";
            this._textBoxTemperature.ReadOnly = true;
            this._textBoxTemperature.Size = new System.Drawing.Size(118, 20);
            this._textBoxTemperature.TabIndex = 1;
            // 
            // UCTemperature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelTemperature);
            this.Controls.Add(this._textBoxTemperature);
            this.Name = "UCTemperature";
            this.Size = new System.Drawing.Size(254, 81);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
