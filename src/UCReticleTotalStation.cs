/*
 * Lets the user read and write the instrument's reticle illumination level as a whole number. Both
 * buttons follow one pattern: tell the status display the operation has begun, touch
 * IlluminationLevel on the reticle interface from the base class, then report success or hand the
 * exception to the status display. The level is turned into text and parsed back with the
 * invariant culture, so a value shown by Get can be sent back unchanged with Set.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Reticle panel: "Get" reads the reticle illumination level, "Set" sends the level typed in
    /// the box.
    /// </summary>
    internal class UCReticleTotalStation : UCBase<ISsiReticle>
    {
        private const string GetOperation = "Getting reticle illumination";
        private const string SetOperation = "Setting reticle illumination";

        private Label _labelIllumination;
        private TextBox _textBoxIllumination;
        private Button _buttonGet;
        private Button _buttonSet;

        public UCReticleTotalStation(IStatusDisplay statusDisplay, ISsiReticle reticle)
            : base(statusDisplay, reticle)
        {
            InitializeComponent();
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin(GetOperation);
            try
            {
                _textBoxIllumination.Text = _Interface.IlluminationLevel.ToString(CultureInfo.InvariantCulture);
                _Status.SetOperationSuccess(GetOperation);
            }
            catch (Exception ex)
            {
                // A failed read leaves the box as it was, so a level the user typed for Set is not
                // lost.
                _Status.SetOperationFail(GetOperation, ex);
            }
        }

        private void ButtonSetOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin(SetOperation);
            try
            {
                // Bad text (FormatException) and a level the instrument refuses
                // (ArgumentOutOfRangeException) both end in the status display.
                _Interface.IlluminationLevel = int.Parse(_textBoxIllumination.Text, CultureInfo.InvariantCulture);
                // Reached only when both the parse and the assignment succeeded.
                _Status.SetOperationSuccess(SetOperation);
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail(SetOperation, ex);
            }
        }

        private void InitializeComponent()
        {
            this._labelIllumination = new System.Windows.Forms.Label();
            this._textBoxIllumination = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this._buttonSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelIllumination
            // 
            this._labelIllumination.AutoSize = true;
            this._labelIllumination.Location = new System.Drawing.Point(11, 16);
            this._labelIllumination.Name = "_labelIllumination";
            this._labelIllumination.Size = new System.Drawing.Size(93, 13);
            this._labelIllumination.TabIndex = 0;
            this._labelIllumination.Text = "Illumination level:";
            // 
            // _textBoxIllumination
            // 
            this._textBoxIllumination.Location = new System.Drawing.Point(110, 13);
            this._textBoxIllumination.Name = "_textBoxIllumination";
            this._textBoxIllumination.Size = new System.Drawing.Size(60, 20);
            this._textBoxIllumination.TabIndex = 1;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(176, 11);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(75, 23);
            this._buttonGet.TabIndex = 2;
            this._buttonGet.Text = "Get";
            this._buttonGet.UseVisualStyleBackColor = true;
            this._buttonGet.Click += new System.EventHandler(this.ButtonGetOnClick);
            // 
            // _buttonSet
            // 
            this._buttonSet.Location = new System.Drawing.Point(176, 40);
            this._buttonSet.Name = "_buttonSet";
            this._buttonSet.Size = new System.Drawing.Size(75, 23);
            this._buttonSet.TabIndex = 3;
            this._buttonSet.Text = "Set";
            this._buttonSet.UseVisualStyleBackColor = true;
            this._buttonSet.Click += new System.EventHandler(this.ButtonSetOnClick);
            // 
            // UCReticleTotalStation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelIllumination);
            this.Controls.Add(this._textBoxIllumination);
            this.Controls.Add(this._buttonGet);
            this.Controls.Add(this._buttonSet);
            this.Name = "UCReticleTotalStation";
            this.Size = new System.Drawing.Size(264, 76);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
