/*
 * Lists the debug procedures when the control loads, then runs the selected one through the
 * Begin/End pair of _Interface and writes the returned text into the result box. Each step is
 * reported to _Status under a fixed operation name. The completion callback moves itself to the UI
 * thread before ending the call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Debug;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Lists the instrument's debug procedures and runs the chosen one, showing its report.
    /// </summary>
    internal class UCDebugProcedures : UCDebugProceduresBase
    {
        private const string RunOperation = "Running debug procedure";

        private IContainer components = null;
        private Label _labelProcedures;
        private ListBox _listBoxProcedures;
        private Button _buttonRun;
        private Label _labelResult;
        private TextBox _textBoxResult;

        public UCDebugProcedures(IStatusDisplay status, ISsiDebugProcedures debugProcedures)
            : base(status, debugProcedures)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the list once when shown and selects the first procedure.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // ListDebugProcedures runs synchronously on the UI thread. An empty list leaves
            // nothing selected, so Run then does nothing.
            _listBoxProcedures.Items.Clear();
            _Status.SetOperationBegin("Getting debug procedures");
            try
            {
                foreach (string procedure in _Interface.ListDebugProcedures())
                    _listBoxProcedures.Items.Add(procedure);

                if (_listBoxProcedures.Items.Count > 0)
                    _listBoxProcedures.SelectedIndex = 0;
                _Status.SetOperationSuccess("Getting debug procedures");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Getting debug procedures", ex);
            }
        }

        private void ButtonRunOnClick(object sender, EventArgs e)
        {
            var procedure = _listBoxProcedures.SelectedItem as string;
            if (procedure == null)
                return;

            // The old report is cleared before starting so a failed run does not leave the
            // previous result on screen.
            _textBoxResult.Text = string.Empty;
            _Status.SetOperationBegin(RunOperation);
            try
            {
                _Interface.BeginRunDebugProcedure(procedure, OnRunDebugProcedureCompleted);
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail(RunOperation, ex);
            }
        }

        private void OnRunDebugProcedureCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling SDK thread until the UI thread has processed the
                // completion.
                Invoke(new Action<IAsyncResult>(OnRunDebugProcedureCompleted), ar);
                return;
            }

            try
            {
                string result = _Interface.EndRunDebugProcedure(ar);
                // The panel may have been disposed while the procedure ran, for example when
                // MainForm removed its tab. The report is then dropped and no success is shown.
                if (IsDisposed) return;
                _textBoxResult.Text = result;
                _Status.SetOperationSuccess(RunOperation);
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail(RunOperation, ex);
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
            this._labelProcedures = new System.Windows.Forms.Label();
            this._listBoxProcedures = new System.Windows.Forms.ListBox();
            this._buttonRun = new System.Windows.Forms.Button();
            this._labelResult = new System.Windows.Forms.Label();
            this._textBoxResult = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _labelProcedures
            // 
            this._labelProcedures.AutoSize = true;
            this._labelProcedures.Location = new System.Drawing.Point(11, 11);
            this._labelProcedures.Name = "_labelProcedures";
            this._labelProcedures.Size = new System.Drawing.Size(96, 13);
            this._labelProcedures.TabIndex = 0;
            this._labelProcedures.Text = "Debug procedures:";
            // 
            // _listBoxProcedures
            // 
            this._listBoxProcedures.FormattingEnabled = true;
            this._listBoxProcedures.Location = new System.Drawing.Point(14, 29);
            this._listBoxProcedures.Name = "_listBoxProcedures";
            this._listBoxProcedures.Size = new System.Drawing.Size(240, 108);
            this._listBoxProcedures.TabIndex = 1;
            // 
            // _buttonRun
            // 
            this._buttonRun.Location = new System.Drawing.Point(260, 29);
            this._buttonRun.Name = "_buttonRun";
            this._buttonRun.Size = new System.Drawing.Size(75, 23);
            this._buttonRun.TabIndex = 2;
            this._buttonRun.Text = "Run";
            this._buttonRun.UseVisualStyleBackColor = true;
            this._buttonRun.Click += new System.EventHandler(this.ButtonRunOnClick);
            // 
            // _labelResult
            // 
            this._labelResult.AutoSize = true;
            this._labelResult.Location = new System.Drawing.Point(11, 146);
            this._labelResult.Name = "_labelResult";
            this._labelResult.Size = new System.Drawing.Size(40, 13);
            this._labelResult.TabIndex = 3;
            this._labelResult.Text = "Result:";
            // 
            // _textBoxResult
            // 
            this._textBoxResult.Location = new System.Drawing.Point(14, 164);
            this._textBoxResult.Multiline = true;
            this._textBoxResult.Name = "_textBoxResult";
            this._textBoxResult.ReadOnly = true;
            this._textBoxResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._textBoxResult.Size = new System.Drawing.Size(321, 80);
            this._textBoxResult.TabIndex = 4;
            // 
            // UCDebugProcedures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._textBoxResult);
            this.Controls.Add(this._labelResult);
            this.Controls.Add(this._buttonRun);
            this.Controls.Add(this._listBoxProcedures);
            this.Controls.Add(this._labelProcedures);
            this.Name = "UCDebugProcedures";
            this.Size = new System.Drawing.Size(350, 260);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
