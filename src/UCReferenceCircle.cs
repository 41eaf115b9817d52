/*
 * Lets the user read the instrument's orientation on demand. A click on Get makes one read through
 * the reference-circle interface held by the base class, formats the angle with the shared angle
 * formatter and shows it, telling the status display when the read begins and whether it succeeded
 * or failed.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.TotalStation;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Reference circle panel: "Get" reads the instrument's orientation, the direction of the line
    /// of sight on the reference circle.
    /// </summary>
    internal class UCReferenceCircle : UCReferenceCircleBase
    {
        /// <summary>
        /// One string names the operation in all three status calls.
        /// </summary>
        private const string GetOrientationOperation = "Getting orientation";

        private Label _labelOrientation;
        private TextBox _textBoxOrientation;
        private Button _buttonGet;

        public UCReferenceCircle(IStatusDisplay statusDisplay, ISsiReferenceCircle referenceCircle)
            : base(statusDisplay, referenceCircle)
        {
            InitializeComponent();
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin(GetOrientationOperation);
            try
            {
                _textBoxOrientation.Text = Units.Angles.Format(_Interface.GetOrientation());
                _Status.SetOperationSuccess(GetOrientationOperation);
            }
            catch (Exception ex)
            {
                // On failure the box is emptied so an earlier orientation is not left showing as
                // if current.
                _textBoxOrientation.Text = string.Empty;
                _Status.SetOperationFail(GetOrientationOperation, ex);
            }
        }

        private void InitializeComponent()
        {
            this._labelOrientation = new System.Windows.Forms.Label();
            this._textBoxOrientation = new System.Windows.Forms.TextBox();
            this._buttonGet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelOrientation
            // 
            this._labelOrientation.AutoSize = true;
            this._labelOrientation.Location = new System.Drawing.Point(11, 16);
            this._labelOrientation.Name = "_labelOrientation";
            this._labelOrientation.Size = new System.Drawing.Size(61, 13);
            this._labelOrientation.TabIndex = 0;
            this._labelOrientation.Text = "Orientation:";
            // 
            // _textBoxOrientation
            // 
            this._textBoxOrientation.Location = new System.Drawing.Point(80, 13);
            this._textBoxOrientation.Name = "_textBoxOrientation";
            this._textBoxOrientation.ReadOnly = true;
            this._textBoxOrientation.Size = new System.Drawing.Size(100, 20);
            this._textBoxOrientation.TabIndex = 1;
            // 
            // _buttonGet
            // 
            this._buttonGet.Location = new System.Drawing.Point(186, 11);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(75, 23);
            this._buttonGet.TabIndex = 2;
            this._buttonGet.Text = "Get";
            this._buttonGet.UseVisualStyleBackColor = true;
            this._buttonGet.Click += new System.EventHandler(this.ButtonGetOnClick);
            // 
            // UCReferenceCircle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelOrientation);
            this.Controls.Add(this._textBoxOrientation);
            this.Controls.Add(this._buttonGet);
            this.Name = "UCReferenceCircle";
            this.Size = new System.Drawing.Size(274, 48);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
