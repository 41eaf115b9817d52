/*
 * Starts and stops target tracking on a total station and shows the resulting observations and
 * tracking state. OnLoad gives the target control its targets, subscribes to tracking state and
 * observation events, and fills the tracking mode list, and Dispose removes both handlers.
 * Starting checks whether the current target suits tracking, with the chosen mode when one is
 * ticked, and asks the user before going on with an unsupported target. It then begins an
 * asynchronous start whose callback reports the outcome. Each observation event replaces the
 * measurement display, and stopping clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Observations;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCTrackingBasic : UCTrackingBasicBase
    {
        #region Constants
        /// <summary>
        /// The start operation text also serves as the status key that is cleared when a valid
        /// observation arrives.
        /// </summary>
        const string StartTrackingOperation = "Start tracking";
        const string StopTrackingOperation = "Stop tracking";
        const string TrackingUpdateEvent = "Tracking update event";
        #endregion

        #region Variables
        private System.ComponentModel.IContainer components = null;
        private Button _btnStartTracking;
        private Button _btnStopTracking;
        private UCCurrentTarget _CurrentTarget;
        private UCMeasurement ucMeasurement;
        private CheckBox checkBoxTrackingMode;
        private ComboBox comboBoxTrackingMode;
        private Panel panelTrackingState;
        private TextBox textBoxTrackingState;
        private Label labelStreamingState;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Targets source given to the constructor, used both by the current target display and for
        /// the support check before tracking starts.
        /// </summary>
        private readonly ISsiTargets _targets;
        #endregion
        
        private void InitializeComponent()
        {
            this._btnStartTracking = new System.Windows.Forms.Button();
            this._btnStopTracking = new System.Windows.Forms.Button();
            this._CurrentTarget = new Trimble.Ssi.SampleApp.Controls.UCCurrentTarget();
            this.ucMeasurement = new Trimble.Ssi.SampleApp.Controls.UCMeasurement();
            this.checkBoxTrackingMode = new System.Windows.Forms.CheckBox();
            this.comboBoxTrackingMode = new System.Windows.Forms.ComboBox();
            this.panelTrackingState = new System.Windows.Forms.Panel();
            this.textBoxTrackingState = new System.Windows.Forms.TextBox();
            this.labelStreamingState = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelTrackingState.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnStartTracking
            // 
            this._btnStartTracking.Location = new System.Drawing.Point(0, 3);
            this._btnStartTracking.Name = "_btnStartTracking";
            this._btnStartTracking.Size = new System.Drawing.Size(111, 23);
            this._btnStartTracking.TabIndex = 19;
            this._btnStartTracking.Text = "Start Tracking";
            this._btnStartTracking.UseVisualStyleBackColor = true;
            this._btnStartTracking.Click += new System.EventHandler(this.OnStartTracking);
            // 
            // _btnStopTracking
            // 
            this._btnStopTracking.Location = new System.Drawing.Point(117, 3);
            this._btnStopTracking.Name = "_btnStopTracking";
            this._btnStopTracking.Size = new System.Drawing.Size(111, 23);
            this._btnStopTracking.TabIndex = 20;
            this._btnStopTracking.Text = "Stop Tracking";
            this._btnStopTracking.UseVisualStyleBackColor = true;
            this._btnStopTracking.Click += new System.EventHandler(this.OnStopTracking);
            // 
            // _CurrentTarget
            // 
            this._CurrentTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CurrentTarget.Location = new System.Drawing.Point(0, 0);
            this._CurrentTarget.Name = "_CurrentTarget";
            this._CurrentTarget.Size = new System.Drawing.Size(256, 429);
            this._CurrentTarget.TabIndex = 22;
            // 
            // ucMeasurement
            // 
            this.ucMeasurement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucMeasurement.Location = new System.Drawing.Point(3, 65);
            this.ucMeasurement.Name = "ucMeasurement";
            this.ucMeasurement.Size = new System.Drawing.Size(351, 393);
            this.ucMeasurement.TabIndex = 23;
            // 
            // checkBoxTrackingMode
            // 
            this.checkBoxTrackingMode.AutoSize = true;
            this.checkBoxTrackingMode.Location = new System.Drawing.Point(6, 40);
            this.checkBoxTrackingMode.Name = "checkBoxTrackingMode";
            this.checkBoxTrackingMode.Size = new System.Drawing.Size(103, 17);
            this.checkBoxTrackingMode.TabIndex = 24;
            this.checkBoxTrackingMode.Text = "Tracking speed:";
            this.checkBoxTrackingMode.UseVisualStyleBackColor = true;
            // 
            // comboBoxTrackingMode
            // 
            this.comboBoxTrackingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTrackingMode.FormattingEnabled = true;
            this.comboBoxTrackingMode.Location = new System.Drawing.Point(123, 38);
            this.comboBoxTrackingMode.Name = "comboBoxTrackingMode";
            this.comboBoxTrackingMode.Size = new System.Drawing.Size(231, 21);
            this.comboBoxTrackingMode.TabIndex = 25;
            // 
            // panelTrackingState
            // 
            this.panelTrackingState.Controls.Add(this.textBoxTrackingState);
            this.panelTrackingState.Controls.Add(this.labelStreamingState);
            this.panelTrackingState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTrackingState.Location = new System.Drawing.Point(0, 0);
            this.panelTrackingState.Name = "panelTrackingState";
            this.panelTrackingState.Size = new System.Drawing.Size(256, 28);
            this.panelTrackingState.TabIndex = 26;
            // 
            // textBoxTrackingState
            // 
            this.textBoxTrackingState.Location = new System.Drawing.Point(89, 3);
            this.textBoxTrackingState.Name = "textBoxTrackingState";
            this.textBoxTrackingState.ReadOnly = true;
            this.textBoxTrackingState.Size = new System.Drawing.Size(88, 20);
            this.textBoxTrackingState.TabIndex = 28;
            // 
            // labelStreamingState
            // 
            this.labelStreamingState.AutoSize = true;
            this.labelStreamingState.Location = new System.Drawing.Point(3, 5);
            this.labelStreamingState.Name = "labelStreamingState";
            this.labelStreamingState.Size = new System.Drawing.Size(80, 13);
            this.labelStreamingState.TabIndex = 27;
            this.labelStreamingState.Text = "Tracking State:";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitContainer1.Location = new System.Drawing.Point(360, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelTrackingState);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._CurrentTarget);
            this.splitContainer1.Size = new System.Drawing.Size(256, 461);
            this.splitContainer1.SplitterDistance = 28;
            this.splitContainer1.TabIndex = 27;
            // 
            // UCTrackingBasic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.comboBoxTrackingMode);
            this.Controls.Add(this.checkBoxTrackingMode);
            this.Controls.Add(this.ucMeasurement);
            this.Controls.Add(this._btnStopTracking);
            this.Controls.Add(this._btnStartTracking);
            this.Name = "UCTrackingBasic";
            this.Size = new System.Drawing.Size(616, 461);
            this.panelTrackingState.ResumeLayout(false);
            this.panelTrackingState.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Construction, Light Control
        /// <summary>
        /// Initialize usercontrol. This version only reports changed events
        /// </summary>
        /// <param name="tracking">Interface instance</param>
        /// <param name="status">A status panel that is updated when reading fails</param>
        public UCTrackingBasic(IStatusDisplay status, ISsiTracking tracking, ISsiTargets targets) : base(status, tracking)
        {
            InitializeComponent(); 
            _targets = targets;
        }

        void OnTrackingStateChanged(object sender, TrackingStateChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                // Re-runs on the UI thread with the same sender and args, and the return stops the
                // calling thread from writing to the text box.
                Invoke(new Action<object, TrackingStateChangedEventArgs>(OnTrackingStateChanged), new[] {sender, e});
                return;
            }
            textBoxTrackingState.Text = e.TrackingState.ToString();
        }

        /// <summary>
        /// Initialize event handlers
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _CurrentTarget.SetTargets(_targets);
            // Subscribing before reading TrackingState means a change that happens after the read
            // still reaches the text box through the handler.
            _Interface.TrackingStateChanged += OnTrackingStateChanged;
            textBoxTrackingState.Text = _Interface.TrackingState.ToString();
            _Interface.NewTrackingObservations += InterfaceOnNewTrackingObservations;


            foreach (var mode in _Interface.ListSupportedTrackingModes())
            {
                comboBoxTrackingMode.Items.Add(mode);
            }
            // With no supported mode nothing is selected and no mode can be chosen for the start.
            bool someModesAvailable = comboBoxTrackingMode.Items.Count > 0;
            checkBoxTrackingMode.Enabled = someModesAvailable;
            // The checkbox is enabled only when a mode was selected here, so OnStartTracking can
            // cast SelectedItem whenever the box is checked.
            if (someModesAvailable)
            {
                comboBoxTrackingMode.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Unregister event handlers
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // _Interface is null when the control was built by the parameterless designer
                // constructor.
                if (_Interface != null)
                {
                    _Interface.TrackingStateChanged -= OnTrackingStateChanged;
                    _Interface.NewTrackingObservations -= InterfaceOnNewTrackingObservations;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Event processing
        /// <summary>
        /// New tracking observations available, update display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InterfaceOnNewTrackingObservations(object sender, TrackingObservationsEventArgs e)
        {
            IObservationContainer measurement;
            try
            {
                measurement = e.GetMeasurement();
                _Status.SetOperationSuccess(StartTrackingOperation); // remove red text
            }
            catch (InvalidTrackingObservationsException ex)
            {
                // The exception still carries the measurement, so an invalid observation is
                // displayed along with a warning rather than dropped.
                measurement = ex.Measurement;

                List<string> errorList = new List<string>();
                if (ex.IsTiltOutOfRange) {errorList.Add("Tilt out of range");}
                if(ex.IsWrongTargetDistance){errorList.Add("Wrong target distance");}

                // Example: with both flags set this gives "Observation is invalid (Tilt out of
                // range| Wrong target distance)", and with neither set the parentheses are empty.
                _Status.SetStatusText(string.Format("Observation is invalid ({0})", string.Join("| ", errorList.ToArray()))); // show warning
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail(TrackingUpdateEvent, ex);
                // Any other failure clears the display and returns before SetMeasurement, since no
                // measurement is available.
                ucMeasurement.Clear();
                return;
            }

            ucMeasurement.SetMeasurement(measurement);
        }
        #endregion

        private void OnStartTracking(object sender, EventArgs e)
        {
            bool useTrackingMode = checkBoxTrackingMode.Checked;
            // With the checkbox ticked, the support check includes the selected mode; otherwise
            // only the current target is checked.
            bool supported = useTrackingMode ? _Interface.IsTargetSupported(_targets.GetTarget(), (TrackingMode)(comboBoxTrackingMode.SelectedItem)) : _Interface.IsTargetSupported(_targets.GetTarget());
            if (!supported)
            {
                // Answering No ends here without a status update and without starting tracking.
                DialogResult result = MessageBox.Show("The current target is not supported. Do you want to proceed?", "Unsuitable target", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }
            _Status.SetOperationBegin(StartTrackingOperation);
            if (useTrackingMode)
            {
                // The call returns at once. StartTrackingCompleted receives the IAsyncResult later
                // and passes it to EndStartTracking to get the outcome or its exception.
                _Interface.BeginStartTracking((TrackingMode)(comboBoxTrackingMode.SelectedItem), StartTrackingCompleted);
            }
            else
            {
                _Interface.BeginStartTracking( StartTrackingCompleted);
            }
        }

        private void StartTrackingCompleted(IAsyncResult ar)
        {
            try
            {
                _Interface.EndStartTracking(ar);
                _Status.SetOperationSuccess(StartTrackingOperation);
            }catch(Exception ex)
            {
                _Status.SetOperationFail(StartTrackingOperation, ex);
            }
        }

        private void OnStopTracking(object sender, EventArgs e)
        {
            _Status.SetOperationBegin(StopTrackingOperation);
            _Interface.BeginStopTracking(StopTrackingCompleted);

        }

        private void StopTrackingCompleted(IAsyncResult ar)
        {
            // The display is cleared before EndStopTracking, so it is empty even when stopping
            // reports a failure.
            ucMeasurement.Clear();
            try
            {
                _Interface.EndStopTracking(ar);
                _Status.SetOperationSuccess(StopTrackingOperation);
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail(StopTrackingOperation, ex);
            }
        }
    }
}
