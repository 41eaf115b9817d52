/*
 * Shows the instrument's current face in a read-only box and starts an asynchronous face change
 * through ISsiFace. The click begins the change, and ChangeFaceCompleted finishes it: the callback
 * first moves itself onto the UI thread, then reports the outcome to the shared status display and
 * reads the face again.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Face panel: shows the instrument's current face; "Change Face" turns the instrument to the
    /// same direction in the other face.
    /// </summary>
    internal class UCFace : UCBase<ISsiFace>
    {
        /// <summary>
        /// One text names the operation in its begin, success and fail reports.
        /// </summary>
        private const string ChangeFaceOperation = "Changing face";

        private Label _labelFace;
        private TextBox _textBoxFace;
        private Button _buttonChangeFace;

        public UCFace(IStatusDisplay statusDisplay, ISsiFace face)
            : base(statusDisplay, face)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The face is read once on load; after that, only the change callback refreshes the
            // box.
            _textBoxFace.Text = _Interface.CurrentFace.ToString();
        }

        private void ButtonChangeFaceOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin(ChangeFaceOperation);
            _Interface.BeginChangeFace(ChangeFaceCompleted);
        }

        private void ChangeFaceCompleted(IAsyncResult ar)
        {
            // The instrument may complete on a worker thread; the face box is a control.
            if (InvokeRequired)
            {
                // Re-enters this method on the UI thread with the same result; the return keeps
                // EndChangeFace from running twice.
                Invoke(new AsyncCallback(ChangeFaceCompleted), new object[] { ar });
                return;
            }

            try
            {
                _Interface.EndChangeFace(ar);
                _Status.SetOperationSuccess(ChangeFaceOperation);
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail(ChangeFaceOperation, ex);
            }

            // A failed or stopped change can still have left the instrument in either face.
            _textBoxFace.Text = _Interface.CurrentFace.ToString();
        }

        private void InitializeComponent()
        {
            this._labelFace = new System.Windows.Forms.Label();
            this._textBoxFace = new System.Windows.Forms.TextBox();
            this._buttonChangeFace = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelFace
            // 
            this._labelFace.AutoSize = true;
            this._labelFace.Location = new System.Drawing.Point(11, 16);
            this._labelFace.Name = "_labelFace";
            this._labelFace.Size = new System.Drawing.Size(70, 13);
            this._labelFace.TabIndex = 0;
            this._labelFace.Text = "Current face:";
            // 
            // _textBoxFace
            // 
            this._textBoxFace.Location = new System.Drawing.Point(87, 13);
            this._textBoxFace.Name = "_textBoxFace";
            this._textBoxFace.ReadOnly = true;
            this._textBoxFace.Size = new System.Drawing.Size(100, 20);
            this._textBoxFace.TabIndex = 1;
            // 
            // _buttonChangeFace
            // 
            this._buttonChangeFace.Location = new System.Drawing.Point(193, 11);
            this._buttonChangeFace.Name = "_buttonChangeFace";
            this._buttonChangeFace.Size = new System.Drawing.Size(90, 23);
            this._buttonChangeFace.TabIndex = 2;
            this._buttonChangeFace.Text = "Change Face";
            this._buttonChangeFace.UseVisualStyleBackColor = true;
            this._buttonChangeFace.Click += new System.EventHandler(this.ButtonChangeFaceOnClick);
            // 
            // UCFace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelFace);
            this.Controls.Add(this._textBoxFace);
            this.Controls.Add(this._buttonChangeFace);
            this.Name = "UCFace";
            this.Size = new System.Drawing.Size(296, 48);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
