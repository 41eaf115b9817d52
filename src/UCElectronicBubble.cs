/*
 * A WinForms control that drives an electronic bubble (tilt) interface and shows its results. Each
 * button calls a Begin* method with a callback, and each callback calls the matching End* method
 * and reports begin, success or failure to the status display. Interface events for tilt values,
 * calibration state, calibration progress and streaming state update read-only boxes and the
 * progress bar. Every callback and event handler first moves itself onto the UI thread. The
 * constructor subscribes three events and OnLoad subscribes the fourth; Dispose removes all four.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Gnss.ElectronicBubble;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCElectronicBubble : UCElectronicBubbleBase
    {
        #region Private Member(s)

        private IContainer components;
        private Button buttonCalibrate;
        private GroupBox groupBox3;
        private Button buttonStopLeveling;
        private Button buttonStartLeveling;
        private TextBox tbXStream;
        private Label label6;
        private Label label5;
        private TextBox tbYStream;
        private GroupBox groupBox2;
        private TextBox tbXManual;
        private Label label3;
        private Button buttonGetLeveling;
        private Label label4;
        private TextBox tbYManual;
        private Label labelTiltCalibrationState;
        private TextBox tbTiltCalibrationState;
        private GroupBox groupBox4;
        private ListBox listBoxLevelStates;
        private GroupBox groupBoxState;
        private TextBox tbHoursLeft;
        private GroupBox groupBox1;
        private Label label2;
        private Label label7;
        private Button button1;
        private NumericUpDown numericUpDownHoursLimit;
        private TextBox textBoxStreamingState;
        private Label labelStreamingState;
        private Button buttonCancelCalibration;
        private ProgressBar calibProgressBar;
        private CheckBox checkBoxForceCalib;


        #endregion

        #region Interface Method(s)

        /// <summary>
        /// Builds and places every child control and wires each button's Click handler; layout is
        /// suspended while controls are added and resumed at the end so it runs once.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCalibrate = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBoxStreamingState = new System.Windows.Forms.TextBox();
            this.labelStreamingState = new System.Windows.Forms.Label();
            this.buttonStopLeveling = new System.Windows.Forms.Button();
            this.buttonStartLeveling = new System.Windows.Forms.Button();
            this.tbXStream = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbYStream = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbXManual = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonGetLeveling = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.tbYManual = new System.Windows.Forms.TextBox();
            this.tbHoursLeft = new System.Windows.Forms.TextBox();
            this.labelTiltCalibrationState = new System.Windows.Forms.Label();
            this.tbTiltCalibrationState = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.listBoxLevelStates = new System.Windows.Forms.ListBox();
            this.groupBoxState = new System.Windows.Forms.GroupBox();
            this.checkBoxForceCalib = new System.Windows.Forms.CheckBox();
            this.calibProgressBar = new System.Windows.Forms.ProgressBar();
            this.buttonCancelCalibration = new System.Windows.Forms.Button();
            this.numericUpDownHoursLimit = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBoxState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHoursLimit)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCalibrate.Location = new System.Drawing.Point(10, 114);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(181, 23);
            this.buttonCalibrate.TabIndex = 0;
            this.buttonCalibrate.Text = "Run Tilt Calibration";
            this.buttonCalibrate.UseVisualStyleBackColor = true;
            this.buttonCalibrate.Click += new System.EventHandler(this.ButtonCalibrateOnClick);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxStreamingState);
            this.groupBox3.Controls.Add(this.labelStreamingState);
            this.groupBox3.Controls.Add(this.buttonStopLeveling);
            this.groupBox3.Controls.Add(this.buttonStartLeveling);
            this.groupBox3.Controls.Add(this.tbXStream);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.tbYStream);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(200, 126);
            this.groupBox3.TabIndex = 36;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Tilt Stream";
            // 
            // textBoxStreamingState
            // 
            this.textBoxStreamingState.Location = new System.Drawing.Point(90, 100);
            this.textBoxStreamingState.Name = "textBoxStreamingState";
            this.textBoxStreamingState.ReadOnly = true;
            this.textBoxStreamingState.Size = new System.Drawing.Size(100, 20);
            this.textBoxStreamingState.TabIndex = 41;
            // 
            // labelStreamingState
            // 
            this.labelStreamingState.AutoSize = true;
            this.labelStreamingState.Location = new System.Drawing.Point(7, 103);
            this.labelStreamingState.Name = "labelStreamingState";
            this.labelStreamingState.Size = new System.Drawing.Size(85, 13);
            this.labelStreamingState.TabIndex = 41;
            this.labelStreamingState.Text = "Streaming State:";
            // 
            // buttonStopLeveling
            // 
            this.buttonStopLeveling.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonStopLeveling.Location = new System.Drawing.Point(87, 19);
            this.buttonStopLeveling.Name = "buttonStopLeveling";
            this.buttonStopLeveling.Size = new System.Drawing.Size(75, 23);
            this.buttonStopLeveling.TabIndex = 29;
            this.buttonStopLeveling.Text = "Stop";
            this.buttonStopLeveling.UseVisualStyleBackColor = true;
            this.buttonStopLeveling.Click += new System.EventHandler(this.ButtonStopLevelingOnClick);
            // 
            // buttonStartLeveling
            // 
            this.buttonStartLeveling.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonStartLeveling.Location = new System.Drawing.Point(6, 19);
            this.buttonStartLeveling.Name = "buttonStartLeveling";
            this.buttonStartLeveling.Size = new System.Drawing.Size(75, 23);
            this.buttonStartLeveling.TabIndex = 30;
            this.buttonStartLeveling.Text = "Start";
            this.buttonStartLeveling.UseVisualStyleBackColor = true;
            this.buttonStartLeveling.Click += new System.EventHandler(this.ButtonStartLevelingOnClick);
            // 
            // tbXStream
            // 
            this.tbXStream.Location = new System.Drawing.Point(90, 48);
            this.tbXStream.Name = "tbXStream";
            this.tbXStream.ReadOnly = true;
            this.tbXStream.Size = new System.Drawing.Size(100, 20);
            this.tbXStream.TabIndex = 21;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "X:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "Y:";
            // 
            // tbYStream
            // 
            this.tbYStream.Location = new System.Drawing.Point(90, 74);
            this.tbYStream.Name = "tbYStream";
            this.tbYStream.ReadOnly = true;
            this.tbYStream.Size = new System.Drawing.Size(100, 20);
            this.tbYStream.TabIndex = 23;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbXManual);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.buttonGetLeveling);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.tbYManual);
            this.groupBox2.Location = new System.Drawing.Point(209, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(202, 103);
            this.groupBox2.TabIndex = 37;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Manual";
            // 
            // tbXManual
            // 
            this.tbXManual.Location = new System.Drawing.Point(94, 48);
            this.tbXManual.Name = "tbXManual";
            this.tbXManual.ReadOnly = true;
            this.tbXManual.Size = new System.Drawing.Size(100, 20);
            this.tbXManual.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 13);
            this.label3.TabIndex = 31;
            this.label3.Text = "X:";
            // 
            // buttonGetLeveling
            // 
            this.buttonGetLeveling.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonGetLeveling.Location = new System.Drawing.Point(6, 19);
            this.buttonGetLeveling.Name = "buttonGetLeveling";
            this.buttonGetLeveling.Size = new System.Drawing.Size(75, 23);
            this.buttonGetLeveling.TabIndex = 31;
            this.buttonGetLeveling.Text = "Get";
            this.buttonGetLeveling.UseVisualStyleBackColor = true;
            this.buttonGetLeveling.Click += new System.EventHandler(this.ButtonGetLevelingOnClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 13);
            this.label4.TabIndex = 33;
            this.label4.Text = "Y:";
            // 
            // tbYManual
            // 
            this.tbYManual.Location = new System.Drawing.Point(94, 74);
            this.tbYManual.Name = "tbYManual";
            this.tbYManual.ReadOnly = true;
            this.tbYManual.Size = new System.Drawing.Size(100, 20);
            this.tbYManual.TabIndex = 34;
            // 
            // tbHoursLeft
            // 
            this.tbHoursLeft.Location = new System.Drawing.Point(67, 19);
            this.tbHoursLeft.Name = "tbHoursLeft";
            this.tbHoursLeft.ReadOnly = true;
            this.tbHoursLeft.Size = new System.Drawing.Size(69, 20);
            this.tbHoursLeft.TabIndex = 34;
            // 
            // labelTiltCalibrationState
            // 
            this.labelTiltCalibrationState.AutoSize = true;
            this.labelTiltCalibrationState.Location = new System.Drawing.Point(6, 22);
            this.labelTiltCalibrationState.Name = "labelTiltCalibrationState";
            this.labelTiltCalibrationState.Size = new System.Drawing.Size(35, 13);
            this.labelTiltCalibrationState.TabIndex = 31;
            this.labelTiltCalibrationState.Text = "State:";
            // 
            // tbTiltCalibrationState
            // 
            this.tbTiltCalibrationState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTiltCalibrationState.Location = new System.Drawing.Point(47, 19);
            this.tbTiltCalibrationState.Name = "tbTiltCalibrationState";
            this.tbTiltCalibrationState.ReadOnly = true;
            this.tbTiltCalibrationState.Size = new System.Drawing.Size(143, 20);
            this.tbTiltCalibrationState.TabIndex = 31;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.listBoxLevelStates);
            this.groupBox4.Location = new System.Drawing.Point(208, 112);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(202, 177);
            this.groupBox4.TabIndex = 38;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "All states";
            // 
            // listBoxLevelStates
            // 
            this.listBoxLevelStates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxLevelStates.Enabled = false;
            this.listBoxLevelStates.FormattingEnabled = true;
            this.listBoxLevelStates.Location = new System.Drawing.Point(3, 16);
            this.listBoxLevelStates.Name = "listBoxLevelStates";
            this.listBoxLevelStates.Size = new System.Drawing.Size(196, 147);
            this.listBoxLevelStates.TabIndex = 27;
            // 
            // groupBoxState
            // 
            this.groupBoxState.Controls.Add(this.checkBoxForceCalib);
            this.groupBoxState.Controls.Add(this.calibProgressBar);
            this.groupBoxState.Controls.Add(this.buttonCancelCalibration);
            this.groupBoxState.Controls.Add(this.numericUpDownHoursLimit);
            this.groupBoxState.Controls.Add(this.label7);
            this.groupBoxState.Controls.Add(this.labelTiltCalibrationState);
            this.groupBoxState.Controls.Add(this.tbTiltCalibrationState);
            this.groupBoxState.Controls.Add(this.buttonCalibrate);
            this.groupBoxState.Location = new System.Drawing.Point(3, 190);
            this.groupBoxState.Name = "groupBoxState";
            this.groupBoxState.Size = new System.Drawing.Size(200, 173);
            this.groupBoxState.TabIndex = 39;
            this.groupBoxState.TabStop = false;
            this.groupBoxState.Text = "Tilt Calibration";
            // 
            // checkBoxForceCalib
            // 
            this.checkBoxForceCalib.AutoSize = true;
            this.checkBoxForceCalib.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxForceCalib.Location = new System.Drawing.Point(11, 91);
            this.checkBoxForceCalib.Name = "checkBoxForceCalib";
            this.checkBoxForceCalib.Size = new System.Drawing.Size(122, 17);
            this.checkBoxForceCalib.TabIndex = 41;
            this.checkBoxForceCalib.Text = "Force Tilt Calibration";
            this.checkBoxForceCalib.UseVisualStyleBackColor = true;
            // 
            // calibProgressBar
            // 
            this.calibProgressBar.Location = new System.Drawing.Point(11, 45);
            this.calibProgressBar.Name = "calibProgressBar";
            this.calibProgressBar.Size = new System.Drawing.Size(179, 14);
            this.calibProgressBar.Step = 1;
            this.calibProgressBar.TabIndex = 41;
            // 
            // buttonCancelCalibration
            // 
            this.buttonCancelCalibration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancelCalibration.Location = new System.Drawing.Point(10, 143);
            this.buttonCancelCalibration.Name = "buttonCancelCalibration";
            this.buttonCancelCalibration.Size = new System.Drawing.Size(181, 23);
            this.buttonCancelCalibration.TabIndex = 42;
            this.buttonCancelCalibration.Text = "Cancel Tilt Calibration";
            this.buttonCancelCalibration.UseVisualStyleBackColor = true;
            this.buttonCancelCalibration.Click += new System.EventHandler(this.buttonCancelCalibration_Click);
            // 
            // numericUpDownHoursLimit
            // 
            this.numericUpDownHoursLimit.Location = new System.Drawing.Point(68, 65);
            this.numericUpDownHoursLimit.Name = "numericUpDownHoursLimit";
            this.numericUpDownHoursLimit.Size = new System.Drawing.Size(122, 20);
            this.numericUpDownHoursLimit.TabIndex = 41;
            this.numericUpDownHoursLimit.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 32;
            this.label7.Text = "Hours limit:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbHoursLeft);
            this.groupBox1.Location = new System.Drawing.Point(4, 135);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(199, 49);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Calibration Age";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(142, 17);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(51, 23);
            this.button1.TabIndex = 36;
            this.button1.Text = "Get";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.ButtonGetCalibAgeClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Hours left:";
            // 
            // UCElectronicBubble
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxState);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Name = "UCElectronicBubble";
            this.Size = new System.Drawing.Size(414, 369);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBoxState.ResumeLayout(false);
            this.groupBoxState.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHoursLimit)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// InitializeComponent has to run first, because the last line writes into
		/// tbTiltCalibrationState, which does not exist before it.
		/// </summary>
		public UCElectronicBubble(IStatusDisplay status, ISsiElectronicBubbleBeta electronicBubble)
            : base(status, electronicBubble)
        {
            InitializeComponent();
            // These three subscriptions are made in the constructor and removed in Dispose, like
            // StreamingStateChanged.
            _Interface.TiltCalibrationStateChanged += InterfaceOnTiltCalibrationStateChanged;
            _Interface.TiltValuesChanged += InterfaceOnTiltValuesChanged;
            _Interface.TiltCalibrationProgress += InterfaceTiltCalibrationProgress;
            // Seeds the box with the current state, since the changed event only reports later
            // transitions.
            tbTiltCalibrationState.Text = _Interface.CalibrationState.ToString();
        }

        #endregion

        void InterfaceTiltCalibrationProgress(object sender, TiltCalibrationProgressEventArgs tiltCalibrationProgressEventArgs)
        {
            // The event may be raised off the UI thread; Invoke re-runs this same handler on the
            // UI thread with the same arguments, and the return stops the original call from also
            // touching the controls.
            if (InvokeRequired)
            {
                Invoke(new Action<object, TiltCalibrationProgressEventArgs>(InterfaceTiltCalibrationProgress), 
                    sender, 
                    tiltCalibrationProgressEventArgs);
                return;
            }
            // Negative progress is ignored and the bar keeps its last value; ProgressBar rejects
            // values below its Minimum of 0.
            if (tiltCalibrationProgressEventArgs.Progress >= 0)
            {
                calibProgressBar.Value = tiltCalibrationProgressEventArgs.Progress;
            }
        }

        private void InterfaceOnTiltValuesChanged(object sender, TiltValuesChangedEventArgs tiltValuesChangedEventArgs)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object, TiltValuesChangedEventArgs>(InterfaceOnTiltValuesChanged), 
                    sender,
                    tiltValuesChangedEventArgs);
                return;
            }
            // Streamed values go to the Tilt Stream boxes, kept apart from the Manual boxes filled
            // by OnGetTiltValuesCompleted.
            tbXStream.Text = Units.Angles.Format(tiltValuesChangedEventArgs.TiltValues.X);
            tbYStream.Text = Units.Angles.Format(tiltValuesChangedEventArgs.TiltValues.Y);
        }

        private void InterfaceOnTiltCalibrationStateChanged(object sender, TiltCalibrationStateChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object, TiltCalibrationStateChangedEventArgs>(InterfaceOnTiltCalibrationStateChanged),
                    sender,
                    e);
                return;
            }
            tbTiltCalibrationState.Text = e.CalibrationState.ToString();
        }

        /// <summary>
        /// Clears the list first so it holds only the states returned by this call; the list box is
        /// disabled and serves only as a display.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            listBoxLevelStates.Items.Clear();
            _Interface.StreamingStateChanged += OnStreamingStateChanged;
            textBoxStreamingState.Text = _Interface.StreamingState.ToString();
            foreach (TiltCalibrationState state in _Interface.ListSupportedTiltCalibrationStates())
            {
                listBoxLevelStates.Items.Add(state);
            }
        }

        /// <summary>
        /// When disposing is false, only base.Dispose runs and the event handlers stay attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from the interface so a disposed control is not called back for
                // streaming, tilt or calibration changes.
                _Interface.StreamingStateChanged -= OnStreamingStateChanged;
                _Interface.TiltCalibrationStateChanged -= InterfaceOnTiltCalibrationStateChanged;
                _Interface.TiltValuesChanged -= InterfaceOnTiltValuesChanged;
                _Interface.TiltCalibrationProgress -= InterfaceTiltCalibrationProgress;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void OnStreamingStateChanged(object sender, StreamingStateChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object, StreamingStateChangedEventArgs>(OnStreamingStateChanged), sender, e);
                return;
            }
            textBoxStreamingState.Text = e.StreamingState.ToString();
        }

        /// <summary>
        /// The decimal value is cast to int, so any fraction is dropped; the default of 8 gives
        /// hoursLimit 8. The bar is reset before starting so progress events from this run begin
        /// from 0.
        /// </summary>
        private void ButtonCalibrateOnClick(object sender, EventArgs e)
        {
            int hoursLimit = (int)numericUpDownHoursLimit.Value;
            calibProgressBar.Value = 0;
            _Status.SetOperationBegin("Run Tilt Calibration");
            _Interface.BeginCalibrateTilt(hoursLimit, checkBoxForceCalib.Checked, OnCalibrateCompleted);
        }

        /// <summary>
        /// Any exception from EndCalibrateTilt is reported as a failure instead of escaping onto
        /// the UI thread. The bar is reset after the try/catch, so it returns to 0 on both success
        /// and failure.
        /// </summary>
        private void OnCalibrateCompleted(IAsyncResult asyncResult)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run this callback.
                Invoke(new AsyncCallback(OnCalibrateCompleted), asyncResult);
                return;
            }
            try
            {
                _Interface.EndCalibrateTilt(asyncResult);
                _Status.SetOperationSuccess("Run Tilt Calibration");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Run Tilt Calibration", ex);
            }
            calibProgressBar.Value = 0;
        }

        /// <summary>
        /// Success here covers only the start request; the values themselves arrive later through
        /// InterfaceOnTiltValuesChanged.
        /// </summary>
        private void ButtonStartLevelingOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Start streaming");
            _Interface.BeginStartStreamingTiltValues(OnStartStreamingCompleted);
        }

        /// <summary>
        /// Same pattern as OnCalibrateCompleted: marshal to the UI thread, call End to get the
        /// outcome, and report it under the same operation name used in SetOperationBegin.
        /// </summary>
        private void OnStartStreamingCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnStartStreamingCompleted), ar);
                return;
            }
            try
            {
                _Interface.EndStartStreamingTiltValues(ar);
                _Status.SetOperationSuccess("Start streaming");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Start streaming", ex);
            }
        }

        private void ButtonStopLevelingOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Stop streaming");
            _Interface.BeginStopStreamingTiltValues(OnStopStreamingCompleted);
        }

        /// <summary>
        /// The stream boxes keep their last values after stopping; nothing here clears them.
        /// </summary>
        private void OnStopStreamingCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnStopStreamingCompleted), ar);
                return;
            }
            try
            {
                _Interface.EndStopStreamingTiltValues(ar);
                _Status.SetOperationSuccess("Stop streaming");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Stop streaming", ex);
            }
        }

        private void ButtonGetLevelingOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Get tilt values");
            _Interface.BeginGetTiltValues(OnGetTiltValuesCompleted);
        }

        /// <summary>
        /// The returned TiltValues are only read inside the try, so a failed request leaves the
        /// Manual boxes unchanged.
        /// </summary>
        private void OnGetTiltValuesCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnGetTiltValuesCompleted), ar);
                return;
            }
            try
            {
                TiltValues result = _Interface.EndGetTiltValues(ar);
                tbXManual.Text = Units.Angles.Format(result.X);
                tbYManual.Text = Units.Angles.Format(result.Y);
                _Status.SetOperationSuccess("Get tilt values");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Get tilt values", ex);
            }
        }

        private void ButtonGetCalibAgeClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Get Calibration age");
            _Interface.BeginGetCalibrationAge(OnGetCalibrationAgeCompleted);
        }

        private void OnGetCalibrationAgeCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnGetCalibrationAgeCompleted), ar);
                return;
            }
            try
            {
                CalibrationAge result = _Interface.EndGetCalibrationAge(ar);
                // The invariant culture keeps the text independent of the user's regional
                // settings.
                tbHoursLeft.Text = result.HoursLeft.ToString(CultureInfo.InvariantCulture);
                _Status.SetOperationSuccess("Get Calibration age");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Get Calibration age", ex);
            }
        }

        /// <summary>
        /// The progress bar is not reset here; that happens in OnCalibrateCompleted.
        /// </summary>
        private void buttonCancelCalibration_Click(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Cancel Tilt Calibration");
            _Interface.BeginCancelTiltCalibration(OnCancelTiltCalibrationCompleted);
        }

        /// <summary>
        /// Reports only whether the cancel request itself succeeded; the outcome of the calibration
        /// comes through OnCalibrateCompleted.
        /// </summary>
        private void OnCancelTiltCalibrationCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnCancelTiltCalibrationCompleted), ar);
                return;
            }
            try
            {
                _Interface.EndCancelTiltCalibration(ar);
                _Status.SetOperationSuccess("Cancel Tilt Calibration");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Cancel Tilt Calibration", ex);
            }
        }
    }
}
