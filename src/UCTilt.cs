/*
 * Reads the instrument's tilt once per Get click and shows its two parts, trunnion and sighting,
 * as formatted angles. The read goes through the tilt interface held by the base class. The status
 * display is told when the read begins and how it ended, and on failure both boxes are emptied.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.Tilt;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Tilt panel: "Get" reads the instrument's tilt across (trunnion) and along (sighting) the
    /// line of sight.
    /// </summary>
    internal class UCTilt : UCBase<ISsiTilt>
    {
        private const string GetTiltOperation = "Getting tilt";

        private Label _labelTrunnion;
        private Label _labelSighting;
        private TextBox _textBoxTrunnion;
        private TextBox _textBoxSighting;
        private Button _buttonGet;

        public UCTilt(IStatusDisplay statusDisplay, ISsiTilt tilt)
            : base(statusDisplay, tilt)
        {
            InitializeComponent();
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin(GetTiltOperation);
            try
            {
                // One GetTilt call supplies both values, so the two boxes always come from the
                // same reading.
                InstrumentTilt tilt = _Interface.GetTilt();
                _textBoxTrunnion.Text = Units.Angles.Format(tilt.Trunnion);
                _textBoxSighting.Text = Units.Angles.Format(tilt.Sighting);
                _Status.SetOperationSuccess(GetTiltOperation);
            }
            catch (Exception ex)
            {
                // Stale values are cleared so they are not taken for a fresh reading.
                _textBoxTrunnion.Text = string.Empty;
                _textBoxSighting.Text = string.Empty;
                _Status.SetOperationFail(GetTiltOperation, ex);
            }
        }

        private void InitializeComponent()
        {
            this._labelTrunnion = new System.Windows.Forms.Label();
            this._labelSighting = new System.Windows.Forms.Label();
            this._textBoxTrunnion = new System.Windows.Forms.TextBox();
            this._textBoxSighting = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelTrunnion
            // 
            this._labelTrunnion.AutoSize = true;
            this._labelTrunnion.Location = new System.Drawing.Point(11, 16);
            this._labelTrunnion.Name = "_labelTrunnion";
            this._labelTrunnion.Size = new System.Drawing.Size(51, 13);
            this._labelTrunnion.TabIndex = 0;
            this._labelTrunnion.Text = "Trunnion:";
            // 
            // _textBoxTrunnion
            // 
            this._textBoxTrunnion.Location = new System.Drawing.Point(70, 13);
            this._textBoxTrunnion.Name = "_textBoxTrunnion";
            this._textBoxTrunnion.ReadOnly = true;
            this._textBoxTrunnion.Size = new System.Drawing.Size(100, 20);
            this._textBoxTrunnion.TabIndex = 1;
            // 
            // _labelSighting
            // 
            this._labelSighting.AutoSize = true;
            this._labelSighting.Location = new System.Drawing.Point(11, 42);
            this._labelSighting.Name = "_labelSighting";
            this._labelSighting.Size = new System.Drawing.Size(48, 13);
            this._labelSighting.TabIndex = 2;
            this._labelSighting.Text = "Sighting:";
            // 
            // _textBoxSighting
            // 
            this._textBoxSighting.Location = new System.Drawing.Point(70, 39);
            this._textBoxSighting.Name = "_textBoxSighting";
            this._textBoxSighting.ReadOnly = true;
            this._textBoxSighting.Size = new System.Drawing.Size(100, 20);
            this._textBoxSighting.TabIndex = 3;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(176, 11);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(75, 23);
            this._buttonGet.TabIndex = 4;
            this._buttonGet.Text = "Get";
            this._buttonGet.UseVisualStyleBackColor = true;
            this._buttonGet.Click += new System.EventHandler(this.ButtonGetOnClick);
            // 
            // UCTilt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelTrunnion);
            this.Controls.Add(this._textBoxTrunnion);
            this.Controls.Add(this._labelSighting);
            this.Controls.Add(this._textBoxSighting);
            this.Controls.Add(this._buttonGet);
            this.Name = "UCTilt";
            this.Size = new System.Drawing.Size(264, 72);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
