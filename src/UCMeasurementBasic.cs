/*
 * Lets the user pick a measurement type that _Interface supports, adjust its optional
 * distance-precision and speed-mode parameters, start or cancel a measurement, and watch the
 * result and measurement state. OnLoad fills the type list and subscribes to state changes. Each
 * type selection creates fresh parameter objects and shows only the panels that type supports.
 * OnMeasure packs the ticked parameters into MeasurementSettings and starts an asynchronous
 * measurement. The completion callbacks move onto the UI thread with Invoke before they read
 * results and report through _Status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Observations;
using Trimble.Ssi.Interfaces.TotalStation.Targets;
using Trimble.Ssi.Components.Core.Formats;

using Trimble.Ssi.SampleApp.Forms;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCMeasurementBasic : UCMeasurementBasicBase
    {
        private IContainer components;
        private Button _btnMeasure;
        private Label _labelMeasurementType;
        private Button _btnStop;
        private ComboBox _cbMeasurementType;
        private UCCurrentTarget _CurrentTarget;
        private Panel _panelMeasurement;
        private Panel _panelActions;
        private Panel _panelDistancePrecisionSettings;
        private UCMeasurement _ucMeasurement;
        private TextBox _textBoxStdDev;
        private CheckBox _checkBoxStdDev;
        private Panel _panelSpeedSettings;
        private ComboBox comboBoxMode;
        private CheckBox checkBoxMode;
        private Panel panel1;
        private TextBox textBoxMeasurementState;
        private Label labelMeasurementState;

        /// <summary>
        /// Held from construction until OnLoad passes it to the current-target view.
        /// </summary>
        private readonly ISsiTargets _targets;

        /// <summary>
        /// Null unless the selected type supports distance precision; it is rebuilt on each type
        /// change and sent only while its checkbox is ticked.
        /// </summary>
        private IMeasurementParameterDistancePrecision _distancePrecisionParameter;

        /// <summary>
        /// Null unless the selected type supports measurement speed; the mode combo writes its
        /// Mode.
        /// </summary>
        private IMeasurementParameterMode _modeParameter;

        public UCMeasurementBasic(IStatusDisplay status, ISsiMeasurement measurement, ISsiTargets targets)
            : base(status, measurement)
        {
            InitializeComponent();

            _targets = targets;
        }

        private void InitializeComponent()
        {
            this._btnMeasure = new Button();
            this._labelMeasurementType = new Label();
            this._btnStop = new Button();
            this._cbMeasurementType = new ComboBox();
            this._CurrentTarget = new UCCurrentTarget();
            this._panelMeasurement = new Panel();
            this._ucMeasurement = new UCMeasurement();
            this.panel1 = new Panel();
            this.labelMeasurementState = new Label();
            this.textBoxMeasurementState = new TextBox();
            this._panelSpeedSettings = new Panel();
            this.checkBoxMode = new CheckBox();
            this.comboBoxMode = new ComboBox();
            this._panelDistancePrecisionSettings = new Panel();
            this._checkBoxStdDev = new CheckBox();
            this._textBoxStdDev = new TextBox();
            this._panelActions = new Panel();
            this._panelMeasurement.SuspendLayout();
            this.panel1.SuspendLayout();
            this._panelSpeedSettings.SuspendLayout();
            this._panelDistancePrecisionSettings.SuspendLayout();
            this._panelActions.SuspendLayout();
            this.SuspendLayout();
            //
            // _btnMeasure
            //
            this._btnMeasure.Location = new System.Drawing.Point(282, 17);
            this._btnMeasure.Name = "_btnMeasure";
            this._btnMeasure.Size = new System.Drawing.Size(64, 23);
            this._btnMeasure.TabIndex = 23;
            this._btnMeasure.Text = "Measure";
            this._btnMeasure.UseVisualStyleBackColor = true;
            this._btnMeasure.Click += new EventHandler(this.OnMeasure);
            //
            // _labelMeasurementType
            //
            this._labelMeasurementType.AutoSize = true;
            this._labelMeasurementType.Location = new System.Drawing.Point(3, 3);
            this._labelMeasurementType.Name = "_labelMeasurementType";
            this._labelMeasurementType.Size = new System.Drawing.Size(101, 13);
            this._labelMeasurementType.TabIndex = 22;
            this._labelMeasurementType.Text = "Measurement Type:";
            //
            // _btnStop
            //
            this._btnStop.Location = new System.Drawing.Point(352, 17);
            this._btnStop.Name = "_btnStop";
            this._btnStop.Size = new System.Drawing.Size(64, 23);
            this._btnStop.TabIndex = 25;
            this._btnStop.Text = "Stop";
            this._btnStop.UseVisualStyleBackColor = true;
            this._btnStop.Click += new EventHandler(this.OnCancelMeasure);
            //
            // _cbMeasurementType
            //
            this._cbMeasurementType.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbMeasurementType.FormattingEnabled = true;
            this._cbMeasurementType.Location = new System.Drawing.Point(15, 19);
            this._cbMeasurementType.Name = "_cbMeasurementType";
            this._cbMeasurementType.Size = new System.Drawing.Size(261, 21);
            this._cbMeasurementType.TabIndex = 33;
            this._cbMeasurementType.SelectedIndexChanged += new EventHandler(this.ComboBoxMeasurementTypeOnSelectedIndexChanged);
            //
            // _CurrentTarget
            //
            this._CurrentTarget.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._CurrentTarget.Location = new System.Drawing.Point(428, 7);
            this._CurrentTarget.Name = "_CurrentTarget";
            this._CurrentTarget.Size = new System.Drawing.Size(557, 581);
            this._CurrentTarget.TabIndex = 34;
            //
            // _panelMeasurement
            //
            this._panelMeasurement.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this._panelMeasurement.Controls.Add(this._ucMeasurement);
            this._panelMeasurement.Controls.Add(this.panel1);
            this._panelMeasurement.Controls.Add(this._panelSpeedSettings);
            this._panelMeasurement.Controls.Add(this._panelDistancePrecisionSettings);
            this._panelMeasurement.Controls.Add(this._panelActions);
            this._panelMeasurement.Location = new System.Drawing.Point(3, 7);
            this._panelMeasurement.Name = "_panelMeasurement";
            this._panelMeasurement.Size = new System.Drawing.Size(419, 581);
            this._panelMeasurement.TabIndex = 36;
            //
            // _ucMeasurement
            //
            this._ucMeasurement.Dock = DockStyle.Fill;
            this._ucMeasurement.Location = new System.Drawing.Point(0, 118);
            this._ucMeasurement.Name = "_ucMeasurement";
            this._ucMeasurement.Size = new System.Drawing.Size(419, 437);
            this._ucMeasurement.TabIndex = 40;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.labelMeasurementState);
            this.panel1.Controls.Add(this.textBoxMeasurementState);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 555);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(419, 26);
            this.panel1.TabIndex = 41;
            //
            // labelMeasurementState
            //
            this.labelMeasurementState.AutoSize = true;
            this.labelMeasurementState.Location = new System.Drawing.Point(110, 6);
            this.labelMeasurementState.Name = "labelMeasurementState";
            this.labelMeasurementState.Size = new System.Drawing.Size(102, 13);
            this.labelMeasurementState.TabIndex = 37;
            this.labelMeasurementState.Text = "Measurement State:";
            //
            // textBoxMeasurementState
            //
            this.textBoxMeasurementState.Location = new System.Drawing.Point(218, 3);
            this.textBoxMeasurementState.Name = "textBoxMeasurementState";
            this.textBoxMeasurementState.ReadOnly = true;
            this.textBoxMeasurementState.Size = new System.Drawing.Size(198, 20);
            this.textBoxMeasurementState.TabIndex = 37;
            //
            // _panelSpeedSettings
            //
            this._panelSpeedSettings.Controls.Add(this.checkBoxMode);
            this._panelSpeedSettings.Controls.Add(this.comboBoxMode);
            this._panelSpeedSettings.Dock = DockStyle.Top;
            this._panelSpeedSettings.Location = new System.Drawing.Point(0, 82);
            this._panelSpeedSettings.Name = "_panelSpeedSettings";
            this._panelSpeedSettings.Size = new System.Drawing.Size(419, 36);
            this._panelSpeedSettings.TabIndex = 3;
            //
            // checkBoxMode
            //
            this.checkBoxMode.AutoSize = true;
            this.checkBoxMode.Location = new System.Drawing.Point(6, 8);
            this.checkBoxMode.Name = "checkBoxMode";
            this.checkBoxMode.Size = new System.Drawing.Size(56, 17);
            this.checkBoxMode.TabIndex = 2;
            this.checkBoxMode.Text = "Mode:";
            this.checkBoxMode.UseVisualStyleBackColor = true;
            this.checkBoxMode.CheckedChanged += new EventHandler(this.CheckBoxModeOnCheckedChanged);
            //
            // comboBoxMode
            //
            this.comboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Location = new System.Drawing.Point(86, 6);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(100, 21);
            this.comboBoxMode.TabIndex = 1;
            this.comboBoxMode.SelectedIndexChanged += new EventHandler(this.ComboBoxModeOnSelectedIndexChanged);
            //
            // _panelDistancePrecisionSettings
            //
            this._panelDistancePrecisionSettings.Controls.Add(this._checkBoxStdDev);
            this._panelDistancePrecisionSettings.Controls.Add(this._textBoxStdDev);
            this._panelDistancePrecisionSettings.Dock = DockStyle.Top;
            this._panelDistancePrecisionSettings.Location = new System.Drawing.Point(0, 52);
            this._panelDistancePrecisionSettings.Name = "_panelDistancePrecisionSettings";
            this._panelDistancePrecisionSettings.Size = new System.Drawing.Size(419, 30);
            this._panelDistancePrecisionSettings.TabIndex = 37;
            //
            // _checkBoxStdDev
            //
            this._checkBoxStdDev.AutoSize = true;
            this._checkBoxStdDev.Location = new System.Drawing.Point(6, 6);
            this._checkBoxStdDev.Name = "_checkBoxStdDev";
            this._checkBoxStdDev.Size = new System.Drawing.Size(74, 17);
            this._checkBoxStdDev.TabIndex = 2;
            this._checkBoxStdDev.Text = "Std. Dev.:";
            this._checkBoxStdDev.UseVisualStyleBackColor = true;
            this._checkBoxStdDev.CheckedChanged += new EventHandler(this.CheckBoxStdDevOnCheckedChanged);
            //
            // _textBoxStdDev
            //
            this._textBoxStdDev.Location = new System.Drawing.Point(86, 4);
            this._textBoxStdDev.Name = "_textBoxStdDev";
            this._textBoxStdDev.ReadOnly = true;
            this._textBoxStdDev.Size = new System.Drawing.Size(100, 20);
            this._textBoxStdDev.TabIndex = 1;
            this._textBoxStdDev.Leave += new EventHandler(this.TextBoxStdDevOnLeave);
            //
            // _panelActions
            //
            this._panelActions.Controls.Add(this._labelMeasurementType);
            this._panelActions.Controls.Add(this._btnStop);
            this._panelActions.Controls.Add(this._btnMeasure);
            this._panelActions.Controls.Add(this._cbMeasurementType);
            this._panelActions.Dock = DockStyle.Top;
            this._panelActions.Location = new System.Drawing.Point(0, 0);
            this._panelActions.Name = "_panelActions";
            this._panelActions.Size = new System.Drawing.Size(419, 52);
            this._panelActions.TabIndex = 39;
            //
            // UCMeasurementBasic
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._panelMeasurement);
            this.Controls.Add(this._CurrentTarget);
            this.Name = "UCMeasurementBasic";
            this.Size = new System.Drawing.Size(993, 591);
            this._panelMeasurement.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this._panelSpeedSettings.ResumeLayout(false);
            this._panelSpeedSettings.PerformLayout();
            this._panelDistancePrecisionSettings.ResumeLayout(false);
            this._panelDistancePrecisionSettings.PerformLayout();
            this._panelActions.ResumeLayout(false);
            this._panelActions.PerformLayout();
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _CurrentTarget.SetTargets(_targets);

            _cbMeasurementType.ValueMember = "Name";
            foreach(MeasurementType t in _Interface.ListSupportedMeasurementTypes())
            {
                _cbMeasurementType.Items.Add(t);
            }
            // Setting the index raises SelectedIndexChanged, so panels and parameters are built
            // for the first type; with no supported types nothing is selected.
            if (_cbMeasurementType.Items.Count > 0) _cbMeasurementType.SelectedIndex = 0;

           _Interface.MeasurementStateChanged += OnMeasurementStateChanged;

            // Shows the state current at load, since the handler only updates the box when a
            // change is raised.
            textBoxMeasurementState.Text = _Interface.MeasurementState.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching stops _Interface from calling into this control after disposal.
                _Interface.MeasurementStateChanged -= OnMeasurementStateChanged;
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnMeasurementStateChanged(object sender, MeasurementStateChangedEventArgs e)
        {
            // State changes may be raised off the UI thread; Invoke reruns this handler on it
            // before the text box is touched.
            if (InvokeRequired)
            {
                Invoke(new Action<object, MeasurementStateChangedEventArgs>(OnMeasurementStateChanged), sender, e);
                return;
            }
            textBoxMeasurementState.Text = e.MeasurementState.ToString();
        }

        /// <summary>
        /// Each selection discards the previous parameter objects, so earlier edits do not carry
        /// over to the new type.
        /// </summary>
        private void ComboBoxMeasurementTypeOnSelectedIndexChanged(object sender, EventArgs e)
        {
            MeasurementType type = (MeasurementType)_cbMeasurementType.SelectedItem;
            bool hasDistancePrecision = _Interface.IsSupported(type, MeasurementParameterType.DistancePrecision);
            bool hasSpeed = _Interface.IsSupported(type, MeasurementParameterType.MeasurementSpeed);

            _panelDistancePrecisionSettings.Visible = hasDistancePrecision;
            _panelSpeedSettings.Visible = hasSpeed;

            if (hasDistancePrecision)
            {
                _distancePrecisionParameter = (IMeasurementParameterDistancePrecision)_Interface.CreateMeasurementParameter(MeasurementParameterType.DistancePrecision);
                _textBoxStdDev.Text = Units.StandardDeviations.Format(_distancePrecisionParameter.StandardDeviation);
            }
            else _distancePrecisionParameter = null;

            if (hasSpeed)
            {
                _modeParameter = (IMeasurementParameterMode)_Interface.CreateMeasurementParameter(MeasurementParameterType.MeasurementSpeed);
                comboBoxMode.Items.Clear();
                foreach (var mode in _modeParameter.ListSupportedMeasurementModes())
                {
                    comboBoxMode.Items.Add(mode);
                }
                // Selecting the first mode raises ComboBoxModeOnSelectedIndexChanged, which copies
                // that mode into the new parameter.
                comboBoxMode.SelectedIndex = 0;
            }
            else _modeParameter = null;
        }

        private void TextBoxStdDevOnLeave(object sender, EventArgs e)
        {
            if (_distancePrecisionParameter == null) return;

            // NaN compares false with both limits, so the parseFailed flag, not the range test, is
            // what catches unparsable text.
            double newStdDev = double.NaN;
            var parseFailed = false;
            try
            {
                newStdDev = Units.StandardDeviations.Parse(_textBoxStdDev.Text);
            }
            catch (FormatException)
            {
                parseFailed = true;
            }
            // Out-of-range or unparsable input restores the parameter's current value; for
            // example, with limits 1 to 10, typing 12 resets the box and leaves StandardDeviation
            // unchanged.
            if (parseFailed || newStdDev > _distancePrecisionParameter.StandardDeviationMaxLimit || newStdDev < _distancePrecisionParameter.StandardDeviationMinLimit)
            {
                _textBoxStdDev.Text = Units.StandardDeviations.Format(_distancePrecisionParameter.StandardDeviation);
            }
            else
            {
                _distancePrecisionParameter.StandardDeviation = newStdDev;
            }
            
        }

        private void OnMeasure(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Measurement");

            _ucMeasurement.Clear();

            MeasurementType type = (MeasurementType)_cbMeasurementType.SelectedItem;

            var parameters = new List<IMeasurementParameter>();

            // Parameters that were created but not ticked are left out of the settings.
            if (_distancePrecisionParameter != null && _checkBoxStdDev.Checked)
                parameters.Add(_distancePrecisionParameter);
            if (_modeParameter != null && checkBoxMode.Checked)
                parameters.Add(_modeParameter);
            var settings = new MeasurementSettings(type, parameters);

            // Returns at once; OnStartMeasurementCompleted receives the outcome.
            _Interface.BeginMeasure(settings, OnStartMeasurementCompleted);
        }

        private void OnCancelMeasure(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Canceling measurement");

            _Interface.BeginCancelMeasure(OnCancelMeasureCompleted);
        }

        private void OnStartMeasurementCompleted(IAsyncResult result)
        {
            // The completion callback can run on a worker thread, so EndMeasure and the control
            // updates run on the UI thread via Invoke.
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnStartMeasurementCompleted),result);
                return;
            }
        	try
        	{
                var observation = _Interface.EndMeasure(result);
                _Status.SetOperationSuccess("Measurement");
                _ucMeasurement.SetMeasurement(observation);
            }
            catch (InvalidMeasurementException ime)
            {
                // An invalid measurement is still displayed, and each set flag adds a reason; for
                // example, the std-dev and tilt flags give "Measurement is invalid (Standard
                // deviation not reached| Tilt out of range)".
                _ucMeasurement.SetMeasurement(ime.Measurement);
                var msgs = new List<string>();
                if (ime.IsStdDevNotReached) msgs.Add("Standard deviation not reached");
                if (ime.IsTiltOutOfRange) msgs.Add("Tilt out of range");
                if (ime.IsWrongTargetDistance) msgs.Add("Targets distance is not between defined limits");
                _Status.SetStatusText(string.Format("Measurement is invalid ({0})", string.Join("| ",msgs.ToArray())));
            }
            catch (Exception ex)
            {
                // Any other failure is reported without updating the result view.
                _Status.SetOperationFail("Measurement", ex);
            }
        }

        private void OnCancelMeasureCompleted(IAsyncResult asyncResult)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnCancelMeasureCompleted), asyncResult);
                return;
            }
            try
            {
                _Interface.EndCancelMeasure(asyncResult);
                _Status.SetOperationSuccess("Cancel measurement");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Cancel measurement", ex);
            }
        }

        private void CheckBoxStdDevOnCheckedChanged(object sender, EventArgs e)
        {
            // Only the text box's editability follows the checkbox; the parameter changes when the
            // box loses focus.
            _textBoxStdDev.ReadOnly = !_checkBoxStdDev.Checked;
        }

        private void ComboBoxModeOnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes into the current speed parameter as soon as the choice changes, whether or
            // not the Mode checkbox is ticked.
            _modeParameter.Mode = (MeasurementMode) comboBoxMode.SelectedItem;
        }

        private void CheckBoxModeOnCheckedChanged(object sender, EventArgs e)
        {
            // Disabling the combo does not reset the chosen mode; OnMeasure just omits the
            // parameter.
            comboBoxMode.Enabled = checkBoxMode.Checked;
        }
    }
}
