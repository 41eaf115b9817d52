/*
 * Shows the air pressure read from ISsiPressure each time UpdateData runs, and reports each read
 * to the status display.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.SSISetup;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Shows the air pressure the instrument holds; Update reads it again.
    /// </summary>
    internal class UCPressure : UCUpdate
    {
        /// <summary>
        /// The typed reference the pressure is read from.
        /// </summary>
        private readonly ISsiPressure _pressure;
        private Label _labelPressure;
        private TextBox _textBoxPressure;

        public UCPressure(IStatusDisplay status, ISsiPressure pressure)
            : base(status, pressure)
        {
            _pressure = pressure;
            InitializeComponent();
        }

        protected override void UpdateData()
        {
            // The base update runs first, then the pressure read.
            base.UpdateData();

            _Status.SetOperationBegin("Getting pressure");
            try
            {
                // Formats with two decimals and the invariant culture's point, so 1013.256 becomes
                // "1013.26 hPa". If reading Pressure throws, the assignment never happens and the
                // previous text stays.
                _textBoxPressure.Text = string.Format(CultureInfo.InvariantCulture, "{0:F2} hPa", _pressure.Pressure);
                _Status.SetOperationSuccess("Getting pressure");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Getting pressure", ex);
            }
        }

        private void InitializeComponent()
        {
            this._labelPressure = new System.Windows.Forms.Label();
            this._textBoxPressure = new System.Windows.Forms.TextBox();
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
            // _labelPressure
            // 
            this._labelPressure.AutoSize = true;
            this._labelPressure.Location = new System.Drawing.Point(3, 6);
            this._labelPressure.Name = "_labelPressure";
            this._labelPressure.Size = new System.Drawing.Size(51, 13);
            this._labelPressure.TabIndex = 0;
            this._labelPressure.Text = "Pressure:";
            // 
            // _textBoxPressure
            // 
            this._textBoxPressure.Location = new System.Drawing.Point(133, 3);
            this._textBoxPressure.Name = "_textBoxPressure";
            this._textBoxPressure.ReadOnly = true;
            this._textBoxPressure.Size = new System.Drawing.Size(118, 20);
            this._textBoxPressure.TabIndex = 1;
            // 
            // UCPressure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelPressure);
            this.Controls.Add(this._textBoxPressure);
            this.Name = "UCPressure";
            this.Size = new System.Drawing.Size(254, 81);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
