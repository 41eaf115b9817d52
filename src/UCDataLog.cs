/*
 * A WinForms control that collects survey log parameters, starts and ends a data-logging survey
 * through the inherited _Interface, and shows a panel for the active session. OnLoad fills the
 * session-type and measurement-method lists. When the interface holds current settings or a
 * running kinematic session, OnLoad adopts that session and copies each stored parameter back into
 * its field. Start packs the interval and each parameter the chosen type supports into a
 * LogSettings and calls BeginStartSurvey. The completion callback moves to the UI thread and
 * assigns the returned session, whose setter rebuilds the right-hand panel; End works the same way
 * and clears the session.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Gnss.DataLog;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    ///Displays the GNSSDataLog interface that Applications can use to  log data into the BD9xx.
    /// </summary>
    internal class UCDataLog : UCDataLogBase
    {
        /// <summary>
        /// Backing field for SurveyLogSession; null while no survey is shown. Write it only through
        /// the property so the session panel stays in step with it.
        /// </summary>
        private ISurveyLogSession _surveyLogSession;
        #region VisualFormDesign
        private System.ComponentModel.IContainer components;
        private ComboBox comboBoxSessionTypes;
        private Button buttonStartSurvey;
        private GroupBox groupBoxSurvey;
        private GroupBox groupBoxSession;
        private Button buttonEndSurvey;
        /// <summary>
        /// Logging interval, defaulting to 1; its value is cast to ushort when a survey starts.
        /// </summary>
        private NumericUpDown numericUpDownInerval;
        protected NumericUpDown numericAntennaHeight;
        private Label labelAntnaHeight;
        private Label labelMeasuredTo;
        protected ComboBox comboBoxMethods;
        /// <summary>
        /// Logging duration, limited to 0..86400 with a default of 60; cast to uint when a survey
        /// starts.
        /// </summary>
        private NumericUpDown numericUpDownDuration;
        private DateTimePicker dateTimePickerLogStart;
        private TextBox textBoxPointCode;
        private Label labelName;
        private TextBox textBoxPointName;
        private GroupBox groupBoxSessionType;
        private GroupBox groupBoxLogginDuration;
        private GroupBox groupBoxlogInterval;
        private GroupBox groupBoxLogStartTime;
        private GroupBox groupBoxPoint;
        private GroupBox groupBoxAntenna;
        private Label label1;
        private Panel panel1;        
        /// <summary>
        /// Docked Top group boxes stack in reverse order of Controls.Add, so the session-type box,
        /// added last, sits at the top and the button panel is docked to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxSessionTypes = new System.Windows.Forms.ComboBox();
            this.buttonStartSurvey = new System.Windows.Forms.Button();
            this.groupBoxSurvey = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEndSurvey = new System.Windows.Forms.Button();
            this.groupBoxAntenna = new System.Windows.Forms.GroupBox();
            this.numericAntennaHeight = new System.Windows.Forms.NumericUpDown();
            this.comboBoxMethods = new System.Windows.Forms.ComboBox();
            this.labelMeasuredTo = new System.Windows.Forms.Label();
            this.labelAntnaHeight = new System.Windows.Forms.Label();
            this.groupBoxPoint = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPointName = new System.Windows.Forms.TextBox();
            this.textBoxPointCode = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.groupBoxlogInterval = new System.Windows.Forms.GroupBox();
            this.numericUpDownInerval = new System.Windows.Forms.NumericUpDown();
            this.groupBoxLogginDuration = new System.Windows.Forms.GroupBox();
            this.numericUpDownDuration = new System.Windows.Forms.NumericUpDown();
            this.groupBoxLogStartTime = new System.Windows.Forms.GroupBox();
            this.dateTimePickerLogStart = new System.Windows.Forms.DateTimePicker();
            this.groupBoxSessionType = new System.Windows.Forms.GroupBox();
            this.groupBoxSession = new System.Windows.Forms.GroupBox();
            this.groupBoxSurvey.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxAntenna.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericAntennaHeight)).BeginInit();
            this.groupBoxPoint.SuspendLayout();
            this.groupBoxlogInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInerval)).BeginInit();
            this.groupBoxLogginDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDuration)).BeginInit();
            this.groupBoxLogStartTime.SuspendLayout();
            this.groupBoxSessionType.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxSessionTypes
            // 
            this.comboBoxSessionTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSessionTypes.FormattingEnabled = true;
            this.comboBoxSessionTypes.Location = new System.Drawing.Point(6, 19);
            this.comboBoxSessionTypes.Name = "comboBoxSessionTypes";
            this.comboBoxSessionTypes.Size = new System.Drawing.Size(188, 21);
            this.comboBoxSessionTypes.TabIndex = 0;
            this.comboBoxSessionTypes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSessionTypesSelectedIndexChanged);
            // 
            // buttonStartSurvey
            // 
            this.buttonStartSurvey.Location = new System.Drawing.Point(9, 3);
            this.buttonStartSurvey.Name = "buttonStartSurvey";
            this.buttonStartSurvey.Size = new System.Drawing.Size(185, 23);
            this.buttonStartSurvey.TabIndex = 0;
            this.buttonStartSurvey.Text = "Start Survey";
            this.buttonStartSurvey.UseVisualStyleBackColor = true;
            this.buttonStartSurvey.Click += new System.EventHandler(this.ButtonStartSurveyOnClick);
            // 
            // groupBoxSurvey
            // 
            this.groupBoxSurvey.Controls.Add(this.panel1);
            this.groupBoxSurvey.Controls.Add(this.groupBoxAntenna);
            this.groupBoxSurvey.Controls.Add(this.groupBoxPoint);
            this.groupBoxSurvey.Controls.Add(this.groupBoxlogInterval);
            this.groupBoxSurvey.Controls.Add(this.groupBoxLogginDuration);
            this.groupBoxSurvey.Controls.Add(this.groupBoxLogStartTime);
            this.groupBoxSurvey.Controls.Add(this.groupBoxSessionType);
            this.groupBoxSurvey.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxSurvey.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSurvey.Name = "groupBoxSurvey";
            this.groupBoxSurvey.Size = new System.Drawing.Size(211, 446);
            this.groupBoxSurvey.TabIndex = 0;
            this.groupBoxSurvey.TabStop = false;
            this.groupBoxSurvey.Text = "Data Log Survey";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonEndSurvey);
            this.panel1.Controls.Add(this.buttonStartSurvey);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 390);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(205, 53);
            this.panel1.TabIndex = 6;
            // 
            // buttonEndSurvey
            // 
            this.buttonEndSurvey.Location = new System.Drawing.Point(9, 27);
            this.buttonEndSurvey.Name = "buttonEndSurvey";
            this.buttonEndSurvey.Size = new System.Drawing.Size(185, 23);
            this.buttonEndSurvey.TabIndex = 1;
            this.buttonEndSurvey.Text = "End Survey";
            this.buttonEndSurvey.UseVisualStyleBackColor = true;
            this.buttonEndSurvey.Click += new System.EventHandler(this.ButtonEndSurveyClick);
            // 
            // groupBoxAntenna
            // 
            this.groupBoxAntenna.Controls.Add(this.numericAntennaHeight);
            this.groupBoxAntenna.Controls.Add(this.comboBoxMethods);
            this.groupBoxAntenna.Controls.Add(this.labelMeasuredTo);
            this.groupBoxAntenna.Controls.Add(this.labelAntnaHeight);
            this.groupBoxAntenna.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxAntenna.Location = new System.Drawing.Point(3, 276);
            this.groupBoxAntenna.Name = "groupBoxAntenna";
            this.groupBoxAntenna.Size = new System.Drawing.Size(205, 72);
            this.groupBoxAntenna.TabIndex = 5;
            this.groupBoxAntenna.TabStop = false;
            this.groupBoxAntenna.Text = "Antenna:";
            // 
            // numericAntennaHeight
            // 
            this.numericAntennaHeight.DecimalPlaces = 2;
            this.numericAntennaHeight.Location = new System.Drawing.Point(53, 19);
            this.numericAntennaHeight.Name = "numericAntennaHeight";
            this.numericAntennaHeight.Size = new System.Drawing.Size(141, 20);
            this.numericAntennaHeight.TabIndex = 0;
            // 
            // comboBoxMethods
            // 
            this.comboBoxMethods.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMethods.FormattingEnabled = true;
            this.comboBoxMethods.Location = new System.Drawing.Point(85, 45);
            this.comboBoxMethods.Name = "comboBoxMethods";
            this.comboBoxMethods.Size = new System.Drawing.Size(109, 21);
            this.comboBoxMethods.TabIndex = 7;
            // 
            // labelMeasuredTo
            // 
            this.labelMeasuredTo.AutoSize = true;
            this.labelMeasuredTo.Location = new System.Drawing.Point(6, 50);
            this.labelMeasuredTo.Name = "labelMeasuredTo";
            this.labelMeasuredTo.Size = new System.Drawing.Size(73, 13);
            this.labelMeasuredTo.TabIndex = 1;
            this.labelMeasuredTo.Text = "Measured To:";
            // 
            // labelAntnaHeight
            // 
            this.labelAntnaHeight.AutoSize = true;
            this.labelAntnaHeight.Location = new System.Drawing.Point(6, 24);
            this.labelAntnaHeight.Name = "labelAntnaHeight";
            this.labelAntnaHeight.Size = new System.Drawing.Size(41, 13);
            this.labelAntnaHeight.TabIndex = 0;
            this.labelAntnaHeight.Text = "Height:";
            // 
            // groupBoxPoint
            // 
            this.groupBoxPoint.Controls.Add(this.label1);
            this.groupBoxPoint.Controls.Add(this.textBoxPointName);
            this.groupBoxPoint.Controls.Add(this.textBoxPointCode);
            this.groupBoxPoint.Controls.Add(this.labelName);
            this.groupBoxPoint.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxPoint.Location = new System.Drawing.Point(3, 204);
            this.groupBoxPoint.Name = "groupBoxPoint";
            this.groupBoxPoint.Size = new System.Drawing.Size(205, 72);
            this.groupBoxPoint.TabIndex = 4;
            this.groupBoxPoint.TabStop = false;
            this.groupBoxPoint.Text = "Point:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Code:";
            // 
            // textBoxPointName
            // 
            this.textBoxPointName.Location = new System.Drawing.Point(50, 19);
            this.textBoxPointName.Name = "textBoxPointName";
            this.textBoxPointName.Size = new System.Drawing.Size(144, 20);
            this.textBoxPointName.TabIndex = 1;
            // 
            // textBoxPointCode
            // 
            this.textBoxPointCode.Location = new System.Drawing.Point(50, 45);
            this.textBoxPointCode.Name = "textBoxPointCode";
            this.textBoxPointCode.Size = new System.Drawing.Size(144, 20);
            this.textBoxPointCode.TabIndex = 3;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(6, 22);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Name:";
            // 
            // groupBoxlogInterval
            // 
            this.groupBoxlogInterval.Controls.Add(this.numericUpDownInerval);
            this.groupBoxlogInterval.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxlogInterval.Location = new System.Drawing.Point(3, 156);
            this.groupBoxlogInterval.Name = "groupBoxlogInterval";
            this.groupBoxlogInterval.Size = new System.Drawing.Size(205, 48);
            this.groupBoxlogInterval.TabIndex = 3;
            this.groupBoxlogInterval.TabStop = false;
            this.groupBoxlogInterval.Text = "Logging Interval:";
            // 
            // numericUpDownInerval
            // 
            this.numericUpDownInerval.Location = new System.Drawing.Point(6, 19);
            this.numericUpDownInerval.Name = "numericUpDownInerval";
            this.numericUpDownInerval.Size = new System.Drawing.Size(188, 20);
            this.numericUpDownInerval.TabIndex = 12;
            this.numericUpDownInerval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBoxLogginDuration
            // 
            this.groupBoxLogginDuration.Controls.Add(this.numericUpDownDuration);
            this.groupBoxLogginDuration.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxLogginDuration.Location = new System.Drawing.Point(3, 108);
            this.groupBoxLogginDuration.Name = "groupBoxLogginDuration";
            this.groupBoxLogginDuration.Size = new System.Drawing.Size(205, 48);
            this.groupBoxLogginDuration.TabIndex = 2;
            this.groupBoxLogginDuration.TabStop = false;
            this.groupBoxLogginDuration.Text = "Logging Duration:";
            // 
            // numericUpDownDuration
            // 
            this.numericUpDownDuration.Location = new System.Drawing.Point(6, 19);
            this.numericUpDownDuration.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.numericUpDownDuration.Name = "numericUpDownDuration";
            this.numericUpDownDuration.Size = new System.Drawing.Size(188, 20);
            this.numericUpDownDuration.TabIndex = 3;
            this.numericUpDownDuration.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // groupBoxLogStartTime
            // 
            this.groupBoxLogStartTime.Controls.Add(this.dateTimePickerLogStart);
            this.groupBoxLogStartTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxLogStartTime.Location = new System.Drawing.Point(3, 62);
            this.groupBoxLogStartTime.Name = "groupBoxLogStartTime";
            this.groupBoxLogStartTime.Size = new System.Drawing.Size(205, 46);
            this.groupBoxLogStartTime.TabIndex = 1;
            this.groupBoxLogStartTime.TabStop = false;
            this.groupBoxLogStartTime.Text = "Logging Start Time (UTC):";
            // 
            // dateTimePickerLogStart
            // 
            this.dateTimePickerLogStart.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimePickerLogStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerLogStart.Location = new System.Drawing.Point(6, 19);
            this.dateTimePickerLogStart.Name = "dateTimePickerLogStart";
            this.dateTimePickerLogStart.Size = new System.Drawing.Size(188, 20);
            this.dateTimePickerLogStart.TabIndex = 5;
            // 
            // groupBoxSessionType
            // 
            this.groupBoxSessionType.Controls.Add(this.comboBoxSessionTypes);
            this.groupBoxSessionType.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSessionType.Location = new System.Drawing.Point(3, 16);
            this.groupBoxSessionType.Name = "groupBoxSessionType";
            this.groupBoxSessionType.Size = new System.Drawing.Size(205, 46);
            this.groupBoxSessionType.TabIndex = 0;
            this.groupBoxSessionType.TabStop = false;
            this.groupBoxSessionType.Text = "Survey Log Session Type:";
            // 
            // groupBoxSession
            // 
            this.groupBoxSession.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSession.Location = new System.Drawing.Point(211, 0);
            this.groupBoxSession.Name = "groupBoxSession";
            this.groupBoxSession.Size = new System.Drawing.Size(483, 446);
            this.groupBoxSession.TabIndex = 1;
            this.groupBoxSession.TabStop = false;
            this.groupBoxSession.Text = "Log Session";
            // 
            // UCDataLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxSession);
            this.Controls.Add(this.groupBoxSurvey);
            this.Name = "UCDataLog";
            this.Size = new System.Drawing.Size(694, 446);
            this.groupBoxSurvey.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBoxAntenna.ResumeLayout(false);
            this.groupBoxAntenna.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericAntennaHeight)).EndInit();
            this.groupBoxPoint.ResumeLayout(false);
            this.groupBoxPoint.PerformLayout();
            this.groupBoxlogInterval.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInerval)).EndInit();
            this.groupBoxLogginDuration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDuration)).EndInit();
            this.groupBoxLogStartTime.ResumeLayout(false);
            this.groupBoxSessionType.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public UCDataLog()
            :base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>        
        public UCDataLog(IStatusDisplay statusDisplay, Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurveyBeta dataLogBeta)
            :base(statusDisplay, dataLogBeta)
        {
            // Builds every child control; OnLoad and the handlers use these fields.
            InitializeComponent();
        }

        /// <summary>
        /// returns the current session. Creates the corresponding user control based on the concrete session object
        /// </summary>
        private ISurveyLogSession SurveyLogSession 
        {
            get 
            {
                return _surveyLogSession;
            }
            // Assigning a non-null session replaces the panel with one built for it, and assigning
            // null empties the panel.
            set
            {
                _surveyLogSession = value;
                if (_surveyLogSession != null)
                {
                    ShowSurveyLogSessionControl();
                }
                else
                {
                    RemoveSurveyLogSessionControl();
                }                
            }
        }

        /// <summary>
        /// Removes the  control created to display the current survey session.
        /// </summary>
        private void RemoveSurveyLogSessionControl()
        {
            groupBoxSession.Controls.Clear();
        }

        /// <summary>
        ///Displays the control associated with the concrete survey session object.Shows the concrete Session based on the SurveyLogSessionType.
        /// </summary>
        private void ShowSurveyLogSessionControl()
        {
            // Cleared first so only one session panel is ever inside groupBoxSession.
            groupBoxSession.Controls.Clear();
            // Both static types share the single-session panel. The cast needs the session to
            // implement IStaticSingleSurveyLogSession, or it throws InvalidCastException.
            if (SurveyLogSession.SurveyLogSessionType == SurveyLogSessionType.StaticMeasurementUntilStopped ||
                SurveyLogSession.SurveyLogSessionType == SurveyLogSessionType.StaticMeasurementForDuration)
            {
                groupBoxSession.Controls.Add(new DataLog.UCStaticSingleSession((IStaticSingleSurveyLogSession)SurveyLogSession, _Status) { Dock = DockStyle.Fill });
            }
            else if (SurveyLogSession.SurveyLogSessionType == SurveyLogSessionType.FastStaticMeasurement)
            {                
                groupBoxSession.Controls.Add(new DataLog.UCFastStaticSession((IFastStaticSurveyLogSession)SurveyLogSession, _Status) { Dock = DockStyle.Fill });
            }
            else
            {                
                // Any other session type, kinematic ones included, gets the generic session panel.
                groupBoxSession.Controls.Add(new DataLog.UCSurveyLogSession(SurveyLogSession, _Status) { Dock = DockStyle.Fill });
            }
            // Syncs the type list to the stored settings; a changed selection raises
            // SelectedIndexChanged, which updates which parameter groups are visible.
            if (_Interface.CurrentLogSettings != null)
            {
                comboBoxSessionTypes.SelectedItem = _Interface.CurrentLogSettings.LogSessionType;
            }
        }

        /// <summary>Releases the resources used by the control.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Overrides the OnLoad event </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both lists are cleared before filling so a repeated load does not duplicate entries.
            comboBoxSessionTypes.Items.Clear();

            //Display all the supported session types
            foreach (SurveyLogSessionType sessionType in _Interface.ListSupportedSessionTypes())
            {
                comboBoxSessionTypes.Items.Add(sessionType);
            }
            // Raises SelectedIndexChanged for the first type, setting the initial group
            // visibility. It throws ArgumentOutOfRangeException if no session type was listed.
            comboBoxSessionTypes.SelectedIndex = 0;

            comboBoxMethods.Items.Clear();
            foreach (var method in Enum.GetValues(typeof(MeasurementMethod)))
            {
                comboBoxMethods.Items.Add(method);
            }
            comboBoxMethods.SelectedItem = MeasurementMethod.MeasuredToAntennaReferencePoint;

            // The picker starts at local time; this converts it to UTC to match the group caption,
            // e.g. 12:00 at UTC+2 becomes 10:00.
            dateTimePickerLogStart.Value = dateTimePickerLogStart.Value.ToUniversalTime();

            // Returns unless there are current settings or the running session is kinematic or
            // continuous kinematic. A static session running without settings is therefore not
            // shown.
            if (_Interface.CurrentLogSettings == null && 
                (_Interface.RunningSurveyLogSession == null ||
                   (_Interface.RunningSurveyLogSession.SurveyLogSessionType != SurveyLogSessionType.ContinuousKinematicMeasurement 
                    && _Interface.RunningSurveyLogSession.SurveyLogSessionType != SurveyLogSessionType.KinematicMeasurement)))
            {
                return;
            }

            // May assign null when settings exist but no session is running, which empties the
            // panel.
            SurveyLogSession = _Interface.RunningSurveyLogSession;

            // A running kinematic session without settings keeps the default field values.
            if (_Interface.CurrentLogSettings == null)
            {
                return;
            }

            //show Values in the corresponding field as per the type of parameter supported by the current session
            if (_Interface.CurrentLogSettings.HasLogParameter<ILogAntennaHeightParameter>(LogParameterType.LogAntennaHeight))
            {
                // Each stored parameter overwrites its field. NumericUpDown.Value throws
                // ArgumentOutOfRangeException outside Minimum..Maximum, and the height and
                // interval controls keep the default 0..100 range.
                ILogAntennaHeightParameter antennaParameter = _Interface.CurrentLogSettings.GetLogParameter<ILogAntennaHeightParameter>(LogParameterType.LogAntennaHeight);
                numericAntennaHeight.Value = (decimal)antennaParameter.HeightConfiguration.AntennaHeight;
                comboBoxMethods.SelectedItem = antennaParameter.HeightConfiguration.MeasurementMethod;
            }

            if (_Interface.CurrentLogSettings.HasLogParameter<ILogIntervalParameter>(LogParameterType.LogInterval))
            {
                numericUpDownInerval.Value = _Interface.CurrentLogSettings.GetLogParameter<ILogIntervalParameter>(LogParameterType.LogInterval).Interval;
            }

            if (_Interface.CurrentLogSettings.HasLogParameter<ILogStartTimeParameter>(LogParameterType.LogStartTime))
            {
                dateTimePickerLogStart.Value = _Interface.CurrentLogSettings.GetLogParameter<ILogStartTimeParameter>(LogParameterType.LogStartTime).StartTime;
            }

            if (_Interface.CurrentLogSettings.HasLogParameter<ILogDurationParameter>(LogParameterType.LogDuration))
            {
                numericUpDownDuration.Value = _Interface.CurrentLogSettings.GetLogParameter<ILogDurationParameter>(LogParameterType.LogDuration).Duration;
            }

            if (_Interface.CurrentLogSettings.HasLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName))
            {
                textBoxPointName.Text = _Interface.CurrentLogSettings.GetLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName).Name;
            }

            if (_Interface.CurrentLogSettings.HasLogParameter<ILogPointCodeParameter>(LogParameterType.LogPointCode))
            {
                textBoxPointCode.Text = _Interface.CurrentLogSettings.GetLogParameter<ILogPointCodeParameter>(LogParameterType.LogPointCode).Code;
            }
        }
        #region EventHandlers
        private void ButtonStartSurveyOnClick(object sender, EventArgs e)
        {
            // contruct appropriate log settings from selected values and Start Survey
            SurveyLogSessionType selectedType = (SurveyLogSessionType)comboBoxSessionTypes.SelectedItem;

            // The interval parameter is always included because LogSettings is built around it,
            // even for types that hide the interval group.
            ILogIntervalParameter intervalParams = _Interface.CreateLogParameter<ILogIntervalParameter>(LogParameterType.LogInterval);
            // The decimal-to-ushort cast drops any fraction, though the control allows whole
            // numbers only.
            intervalParams.Interval = (ushort)numericUpDownInerval.Value;
            LogSettings settings = new LogSettings(intervalParams);

            _Status.SetOperationBegin("Start Survey");
            // Each further parameter is added only when the selected type supports it, the same
            // test that controls group visibility.
            if (_Interface.IsSupported(selectedType, LogParameterType.LogAntennaHeight))
            {
                ILogAntennaHeightParameter antennaParams = _Interface.CreateLogParameter<ILogAntennaHeightParameter>(LogParameterType.LogAntennaHeight);
                antennaParams.HeightConfiguration = new AntennaHeightConfiguration((double)numericAntennaHeight.Value, (MeasurementMethod)comboBoxMethods.SelectedItem);
                settings.Add(antennaParams);
            }

            if (_Interface.IsSupported(selectedType, LogParameterType.LogDuration))
            {
                ILogDurationParameter durationParams = _Interface.CreateLogParameter<ILogDurationParameter>(LogParameterType.LogDuration);
                durationParams.Duration = (uint)numericUpDownDuration.Value;
                settings.Add(durationParams);
            }

            if (_Interface.IsSupported(selectedType, LogParameterType.LogStartTime))
            {
                ILogStartTimeParameter startTimeParams = _Interface.CreateLogParameter<ILogStartTimeParameter>(LogParameterType.LogStartTime);
                // Sent as shown, which is UTC after OnLoad's conversion or a value the user
                // edited.
                startTimeParams.StartTime = dateTimePickerLogStart.Value;
                settings.Add(startTimeParams);
            }

            if (_Interface.IsSupported(selectedType, LogParameterType.LogPointName))
            {
                ILogPointNameParameter pointNameParams = _Interface.CreateLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName);
                pointNameParams.Name = textBoxPointName.Text;
                settings.Add(pointNameParams);
            }

            // The point code is checked against LogPointCode, while the shared Point group's
            // visibility depends only on LogPointName.
            if (_Interface.IsSupported(selectedType, LogParameterType.LogPointCode))
            {
                ILogPointCodeParameter pointCodeParams = _Interface.CreateLogParameter<ILogPointCodeParameter>(LogParameterType.LogPointCode);
                pointCodeParams.Code = textBoxPointCode.Text;
                settings.Add(pointCodeParams);
            }

            settings.LogSessionType = selectedType;

            // Returns at once; OnStartSurveyCompleted runs when the receiver answers, possibly on
            // another thread.
            _Interface.BeginStartSurvey(settings, new AsyncCallback(OnStartSurveyCompleted));
        }

        private void OnStartSurveyCompleted(IAsyncResult ar)
        {            
            // Re-posts itself to the UI thread with the same result and returns, so the body runs
            // once and only on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AsyncCallback(OnStartSurveyCompleted), new Object[] { ar } );
                return;
            }
            try
            {
                // EndStartSurvey raises any start failure here. On success the setter builds the
                // session panel; on failure the panel is cleared and the error reported.
                SurveyLogSession = _Interface.EndStartSurvey(ar);
                _Status.SetOperationSuccess("Start Survey");
               
            }
            catch (Exception ex)
            {
                SurveyLogSession = null;
                _Status.SetOperationFail("Start Survey", ex);
            }

        }

        private void ButtonEndSurveyClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("End Survey");
            // The session is ended asynchronously; OnEndSurveyCompleted handles the result.
            _Interface.BeginEndSurvey(new AsyncCallback(OnEndSurveyCompleted));
        }

        private void OnEndSurveyCompleted(IAsyncResult ar )
        {
            // Same UI-thread re-post as in OnStartSurveyCompleted.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AsyncCallback(OnEndSurveyCompleted), new Object[] { ar });
                return;
            }
            try
            {
                // The session is cleared only after a successful end, so a failure leaves the
                // current panel on screen.
                _Interface.EndEndSurvey(ar);                
                SurveyLogSession = null;
                _Status.SetOperationSuccess("End Survey");

            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("End Survey", ex);
                
            }
        }

        /// <summary>
        /// Changes the visibility of each parameter to decide what can be done along with the current session type. 
        /// </summary>
        private void ComboBoxSessionTypesSelectedIndexChanged(object sender, EventArgs e)
        {
            // Also runs from OnLoad and ShowSurveyLogSessionControl when they change the
            // selection. Each group shows only when the type supports its parameter, and the Point
            // group, holding both name and code, depends on LogPointName alone.
            SurveyLogSessionType selectedType = (SurveyLogSessionType)comboBoxSessionTypes.SelectedItem;
            
            groupBoxlogInterval.Visible = _Interface.IsSupported(selectedType, LogParameterType.LogInterval);
            groupBoxAntenna.Visible = _Interface.IsSupported(selectedType, LogParameterType.LogAntennaHeight);
            groupBoxLogginDuration.Visible = _Interface.IsSupported(selectedType, LogParameterType.LogDuration);
            groupBoxPoint.Visible = _Interface.IsSupported(selectedType, LogParameterType.LogPointName);
            groupBoxLogStartTime.Visible = _Interface.IsSupported(selectedType, LogParameterType.LogStartTime);
        }

        #endregion        
    }
}
