/*
 * Runs one calibration through its Begin/End pair and reports to the shared status display and,
 * for the calibration still shown, to the state box. Run ends in CalibrateCompleted, which moves
 * onto the UI thread before writing the state. Cancel ends in CancelCompleted, which reports only
 * to the status display.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Calibration;

namespace Trimble.Ssi.SampleApp.Controls.Calibration
{
    /// <summary>
    /// Shows one calibration of the instrument and lets the user run it and cancel the run. The
    /// outcome goes to the status display and to the state box.
    /// </summary>
    internal class CalibrationControl : UserControl
    {
        /// <summary>
        /// Must be set through SetStatusDisplay before Run or Cancel is clicked, since both
        /// handlers call it without a null check.
        /// </summary>
        private IStatusDisplay _status;
        private ICalibration _calibration;
        private Label _labelCalibration;
        private TextBox _textBoxCalibration;
        private Label _labelState;
        private TextBox _textBoxState;
        private Button _buttonRun;
        private Button _buttonCancel;

        public CalibrationControl()
        {
            InitializeComponent();
        }

        public void SetStatusDisplay(IStatusDisplay status)
        {
            _status = status;
        }

        /// <summary>
        /// Shows the given calibration; Run and Cancel act on it from now on. A run already under
        /// way still reports its outcome.
        /// </summary>
        public void SetCalibration(ICalibration calibration)
        {
            _calibration = calibration;
            // A null calibration leaves both boxes empty, and Run and Cancel then do nothing.
            _textBoxCalibration.Text = calibration == null ? string.Empty : calibration.Type.ToString();
            _textBoxState.Text = string.Empty;
        }

        private void ButtonRunOnClick(object sender, EventArgs e)
        {
            if (_calibration == null)
            {
                return;
            }

            // Captured so the completion reports on the calibration that was started, even if
            // SetCalibration replaces the field in the meantime.
            var calibration = _calibration;
            _status.SetOperationBegin("Calibration " + calibration.Type);
            _textBoxState.Text = "Running";
            try
            {
                calibration.BeginCalibrate(ar => CalibrateCompleted(calibration, ar));
            }
            catch (Exception ex)
            {
                // BeginCalibrate threw before starting, so no callback will come and the state is
                // settled here.
                _textBoxState.Text = "Failed";
                _status.SetOperationFail("Calibration " + calibration.Type, ex);
            }
        }

        private void CalibrateCompleted(ICalibration calibration, IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                // The callback can arrive on an SDK thread; BeginInvoke reruns it on the UI thread
                // without blocking that thread.
                BeginInvoke(new Action(() => CalibrateCompleted(calibration, ar)));
                return;
            }

            string state;
            try
            {
                // Rethrows whatever ended the run so the catches below can sort it: a cancellation
                // becomes Cancelled and any other error becomes Failed, and both are reported as
                // failures.
                calibration.EndCalibrate(ar);
                state = "Completed";
                _status.SetOperationSuccess("Calibration " + calibration.Type);
            }
            catch (OperationCanceledException ex)
            {
                state = "Cancelled";
                _status.SetOperationFail("Calibration " + calibration.Type, ex);
            }
            catch (Exception ex)
            {
                state = "Failed";
                _status.SetOperationFail("Calibration " + calibration.Type, ex);
            }

            // Only the calibration still shown writes its outcome here; a run whose calibration
            // was replaced reports only to the status display.
            if (calibration == _calibration)
            {
                _textBoxState.Text = state;
            }
        }

        private void ButtonCancelOnClick(object sender, EventArgs e)
        {
            if (_calibration == null)
            {
                return;
            }

            var calibration = _calibration;
            _status.SetOperationBegin("Cancel calibration " + calibration.Type);
            try
            {
                calibration.BeginCancelCalibration(ar => CancelCompleted(calibration, ar));
            }
            catch (Exception ex)
            {
                _status.SetOperationFail("Cancel calibration " + calibration.Type, ex);
            }
        }

        private void CancelCompleted(ICalibration calibration, IAsyncResult ar)
        {
            // It touches no control of this panel, so unlike CalibrateCompleted it does not
            // marshal to the UI thread.
            try
            {
                calibration.EndCancelCalibration(ar);
                _status.SetOperationSuccess("Cancel calibration " + calibration.Type);
            }
            catch (Exception ex)
            {
                _status.SetOperationFail("Cancel calibration " + calibration.Type, ex);
            }
        }

        private void InitializeComponent()
        {
            this._labelCalibration = new System.Windows.Forms.Label();
            this._textBoxCalibration = new System.Windows.Forms.TextBox();
            this._labelState = new System.Windows.Forms.Label();
            this._textBoxState = new System.Windows.Forms.TextBox();
            this._buttonRun = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelCalibration
            // 
            this._labelCalibration.AutoSize = true;
            this._labelCalibration.Location = new System.Drawing.Point(3, 10);
            this._labelCalibration.Name = "_labelCalibration";
            this._labelCalibration.Size = new System.Drawing.Size(59, 13);
            this._labelCalibration.TabIndex = 0;
            this._labelCalibration.Text = "Calibration:";
            // 
            // _textBoxCalibration
            // 
            this._textBoxCalibration.Location = new System.Drawing.Point(93, 7);
            this._textBoxCalibration.Name = "_textBoxCalibration";
            this._textBoxCalibration.ReadOnly = true;
            this._textBoxCalibration.Size = new System.Drawing.Size(150, 20);
            this._textBoxCalibration.TabIndex = 1;
            // 
            // _labelState
            // 
            this._labelState.AutoSize = true;
            this._labelState.Location = new System.Drawing.Point(3, 36);
            this._labelState.Name = "_labelState";
            this._labelState.Size = new System.Drawing.Size(35, 13);
            this._labelState.TabIndex = 2;
            this._labelState.Text = "State:";
            // 
            // _textBoxState
            // 
            this._textBoxState.Location = new System.Drawing.Point(93, 33);
            this._textBoxState.Name = "_textBoxState";
            this._textBoxState.ReadOnly = true;
            this._textBoxState.Size = new System.Drawing.Size(150, 20);
            this._textBoxState.TabIndex = 3;
            // 
            // _buttonRun
            // 
            this._buttonRun.Location = new System.Drawing.Point(93, 59);
            this._buttonRun.Name = "_buttonRun";
            this._buttonRun.Size = new System.Drawing.Size(75, 23);
            this._buttonRun.TabIndex = 4;
            this._buttonRun.Text = "Run";
            this._buttonRun.UseVisualStyleBackColor = true;
            this._buttonRun.Click += new System.EventHandler(this.ButtonRunOnClick);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(168, 59);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 5;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new System.EventHandler(this.ButtonCancelOnClick);
            // 
            // CalibrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelCalibration);
            this.Controls.Add(this._textBoxCalibration);
            this.Controls.Add(this._labelState);
            this.Controls.Add(this._textBoxState);
            this.Controls.Add(this._buttonRun);
            this.Controls.Add(this._buttonCancel);
            this.Name = "CalibrationControl";
            this.Size = new System.Drawing.Size(250, 90);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
