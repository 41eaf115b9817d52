/*
 * Lets the user enable, disable and read the tilt compensator state of an instrument. Each action
 * calls the compensator synchronously on the UI thread and reports begin, success or failure to
 * the status panel under the same operation text, so a thrown exception is shown there rather than
 * escaping the click handler. The enabled flag is read once when the control loads and again on
 * Get, and Enable and Disable do not refresh it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Tilt;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// A user control for the tilt compensator instrument component, V1.0.
    /// </summary>
    internal class UCTiltCompensator : UCTiltCompensatorBase
    {
        private IContainer components = null;
        private TextBox _textBoxActive;
        private Button _buttonGet;
        private Button _buttonDisable;
        private Button _buttonEnable;
        private Label _labelEnabled;

        /// <summary>
        /// A user control for a tilt compensator.
        /// </summary>
        /// <param name="statusDisplay">Status display panel</param>
        /// <param name="compensator">The instrument's tilt compensator</param>
        public UCTiltCompensator(IStatusDisplay statusDisplay, ISsiTiltCompensator compensator)
            : base(statusDisplay, compensator)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Reading in OnLoad rather than the constructor fills the text box when the control is
            // first shown. _Status must be set by then, because UpdateState calls it without a
            // null check.
            UpdateState();
        }

        private void ButtonDisableOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Disabling compensator");
            try
            {
                _Interface.DisableCompensator();
                _Status.SetOperationSuccess("Disabling compensator");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Disabling compensator", ex);
            }
        }

        private void ButtonEnableOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Enabling compensator");
            try
            {
                _Interface.EnableCompensator();
                _Status.SetOperationSuccess("Enabling compensator");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Enabling compensator", ex);
            }
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void UpdateState()
        {
            _Status.SetOperationBegin("Getting compensator state");
            try
            {
                // The bool is printed with the invariant culture, so the box shows True or False.
                // If the read throws, the box keeps its previous text.
                _textBoxActive.Text = _Interface.IsCompensatorEnabled.ToString(CultureInfo.InvariantCulture);
                _Status.SetOperationSuccess("Getting compensator state");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Getting compensator state", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._textBoxActive = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this._buttonDisable = new System.Windows.Forms.Button();
            this._buttonEnable = new System.Windows.Forms.Button();
            this._labelEnabled = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _textBoxActive
            // 
            this._textBoxActive.Location = new System.Drawing.Point(57, 13);
            this._textBoxActive.Name = "_textBoxActive";
            this._textBoxActive.ReadOnly = true;
            this._textBoxActive.Size = new System.Drawing.Size(100, 20);
            this._textBoxActive.TabIndex = 13;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(163, 11);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(75, 23);
            this._buttonGet.TabIndex = 15;
            this._buttonGet.Text = "Get";
            this._buttonGet.UseVisualStyleBackColor = true;
            this._buttonGet.Click += new System.EventHandler(this.ButtonGetOnClick);
            // 
            // _buttonDisable
            // 
            this._buttonDisable.Location = new System.Drawing.Point(48, 39);
            this._buttonDisable.Name = "_buttonDisable";
            this._buttonDisable.Size = new System.Drawing.Size(75, 23);
            this._buttonDisable.TabIndex = 16;
            this._buttonDisable.Text = "Disable";
            this._buttonDisable.UseVisualStyleBackColor = true;
            this._buttonDisable.Click += new System.EventHandler(this.ButtonDisableOnClick);
            // 
            // _buttonEnable
            // 
            this._buttonEnable.Location = new System.Drawing.Point(130, 40);
            this._buttonEnable.Name = "_buttonEnable";
            this._buttonEnable.Size = new System.Drawing.Size(75, 23);
            this._buttonEnable.TabIndex = 17;
            this._buttonEnable.Text = "Enable";
            this._buttonEnable.UseVisualStyleBackColor = true;
            this._buttonEnable.Click += new System.EventHandler(this.ButtonEnableOnClick);
            // 
            // _labelEnabled
            // 
            this._labelEnabled.AutoSize = true;
            this._labelEnabled.Location = new System.Drawing.Point(11, 16);
            this._labelEnabled.Name = "_labelEnabled";
            this._labelEnabled.Size = new System.Drawing.Size(49, 13);
            this._labelEnabled.TabIndex = 18;
            this._labelEnabled.Text = "Enabled:";
            // 
            // UCTiltCompensator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelEnabled);
            this.Controls.Add(this._buttonEnable);
            this.Controls.Add(this._buttonDisable);
            this.Controls.Add(this._buttonGet);
            this.Controls.Add(this._textBoxActive);
            this.Name = "UCTiltCompensator";
            this.Size = new System.Drawing.Size(248, 79);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
