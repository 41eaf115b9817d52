/*
 * Edits the ID in a single text box and writes each parsed entry straight to the target. It keeps,
 * as IsValid, whether the last entry was accepted.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    /// <summary>
    /// Prism ID panel: edits the ID of a prism that identifies itself. The entry is valid when it
    /// is a number the target accepts.
    /// </summary>
    internal class UCTargetPrismId : UserControl, ITargetUC
    {
        private Label _labelPrismId;
        private TextBox _textBoxPrismId;
        private bool _isPrismIdValid;

        public UCTargetPrismId(IPrismIdTarget target, bool readOnly)
        {
            // Set before the text is filled in below, because the TextChanged handler returns
            // early while Target is null.
            Target = target;
            InitializeComponent();

            if (Target != null)
            {
                // TextChanged is wired in InitializeComponent, so this writes the same ID back to
                // the target and marks the entry valid.
                _textBoxPrismId.Text = Target.PrismId.ToString(CultureInfo.InvariantCulture);
            }
            _textBoxPrismId.ReadOnly = readOnly;
        }

        protected IPrismIdTarget Target { get; private set; }

        /// <summary>
        /// Virtual so a derived editor can add its own checks; with a null target it stays false.
        /// </summary>
        public virtual bool IsValid
        {
            get { return _isPrismIdValid; }
        }

        private void TextBoxPrismIdOnTextChanged(object sender, EventArgs e)
        {
            if (Target == null)
                return;

            int prismId;
            // NumberStyles.Integer allows a sign and surrounding white space, so " -5" parses and
            // goes to the target. An entry such as "abc" or an empty box is invalid and leaves the
            // target's ID unchanged.
            _isPrismIdValid = int.TryParse(_textBoxPrismId.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out prismId);
            if (!_isPrismIdValid)
                return;

            try
            {
                Target.PrismId = prismId;
            }
            catch (ArgumentOutOfRangeException)
            {
                // The target refuses IDs it does not support; the entry stays invalid.
                _isPrismIdValid = false;
            }
        }

        private void InitializeComponent()
        {
            this._labelPrismId = new System.Windows.Forms.Label();
            this._textBoxPrismId = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _labelPrismId
            // 
            this._labelPrismId.AutoSize = true;
            this._labelPrismId.Location = new System.Drawing.Point(0, 6);
            this._labelPrismId.Name = "_labelPrismId";
            this._labelPrismId.Size = new System.Drawing.Size(50, 13);
            this._labelPrismId.TabIndex = 0;
            this._labelPrismId.Text = "Prism ID:";
            // 
            // _textBoxPrismId
            // 
            this._textBoxPrismId.Location = new System.Drawing.Point(107, 3);
            this._textBoxPrismId.Name = "_textBoxPrismId";
            this._textBoxPrismId.Size = new System.Drawing.Size(126, 20);
            this._textBoxPrismId.TabIndex = 1;
            this._textBoxPrismId.TextChanged += new System.EventHandler(this.TextBoxPrismIdOnTextChanged);
            // 
            // UCTargetPrismId
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._textBoxPrismId);
            this.Controls.Add(this._labelPrismId);
            this.Name = "UCTargetPrismId";
            this.Size = new System.Drawing.Size(265, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
