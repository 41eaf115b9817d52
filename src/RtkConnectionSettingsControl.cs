/*
 * Builds a settings panel that drives an RTK survey through an ISsiRtkSurvey object: the user
 * picks a link parameter type, then a correction data source type, then optional RTK features, and
 * can start, cancel or end the survey. SetRtkContext must run first, because every handler uses
 * the survey and status objects it stores. The choices cascade through combo box events: picking a
 * link type rebuilds the link parameter panel and refills the correction source list, and picking
 * a source rebuilds the source panel and the feature list. StartSurvey reads the controls those
 * steps created, and the survey's asynchronous callbacks are marshalled back onto the UI thread
 * before they touch any control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Components.Controls.Rtk;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.Rtk;
using ICorrectionDataSource=Trimble.Ssi.Interfaces.Gnss.Rtk.ICorrectionDataSource;
using ICorrectionDataSourceNTRIPSettings=Trimble.Ssi.Interfaces.Gnss.Rtk.ICorrectionDataSourceNTRIPSettings;
using ILinkParameter=Trimble.Ssi.Interfaces.Gnss.Rtk.ILinkParameter;
using IRtkFeature=Trimble.Ssi.Interfaces.Gnss.Rtk.IRtkFeature;
using LinkParameterType=Trimble.Ssi.Interfaces.Gnss.Rtk.LinkParameterType;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Rtk connection Settings Control.
    /// </summary>
    public class RtkConnectionSettingsControl : UserControl
    {
        private IContainer components;
        private ComboBox comboBoxLinkParameterTypes;
        private Button buttonEndSurvey;
        private Button buttonStartSurvey;
        private Label labelSurveyState;
        private TextBox textBoxSurveyState;
        private ComboBox comboBoxCorrectionDataSourceType;
        private Panel panelLinkParameter;
        private Panel panelCorrectionDataSource;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panelLinkType;
        private Panel panelConnect;
        private Panel panelCorrectionDataSourceType;
        private Label labelCorrectionDataSourceType;
        private Label label1;
        private Button buttonCancel;
        private GroupBox groupBoxRtkFeatures;
        /// <summary>
        /// Set by SetRtkContext and read by every handler below; Dispose unsubscribes from its
        /// SurveyStateChanged event.
        /// </summary>
        private ISsiRtkSurvey _rtk;
        /// <summary>
        /// Receives begin, success and fail messages for each survey operation, keyed by the same
        /// operation text.
        /// </summary>
        private IStatusDisplay _status;

        #region components

        /// <summary>
        ///  dispose managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // The survey outlives this control, so it must no longer call it back.
            if (disposing && _rtk != null)
                _rtk.SurveyStateChanged -= RTKOnSurveyStateChanged;
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxLinkParameterTypes = new System.Windows.Forms.ComboBox();
            this.buttonEndSurvey = new System.Windows.Forms.Button();
            this.buttonStartSurvey = new System.Windows.Forms.Button();
            this.labelSurveyState = new System.Windows.Forms.Label();
            this.textBoxSurveyState = new System.Windows.Forms.TextBox();
            this.comboBoxCorrectionDataSourceType = new System.Windows.Forms.ComboBox();
            this.panelLinkParameter = new System.Windows.Forms.Panel();
            this.panelCorrectionDataSource = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelConnect = new System.Windows.Forms.Panel();
            this.groupBoxRtkFeatures = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelCorrectionDataSourceType = new System.Windows.Forms.Panel();
            this.labelCorrectionDataSourceType = new System.Windows.Forms.Label();
            this.panelLinkType = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelConnect.SuspendLayout();
            this.panelCorrectionDataSourceType.SuspendLayout();
            this.panelLinkType.SuspendLayout();
            this.SuspendLayout();
            //
            // comboBoxLinkParameterTypes
            //
            this.comboBoxLinkParameterTypes.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLinkParameterTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLinkParameterTypes.FormattingEnabled = true;
            this.comboBoxLinkParameterTypes.Location = new System.Drawing.Point(26, 26);
            this.comboBoxLinkParameterTypes.Name = "comboBoxLinkParameterTypes";
            this.comboBoxLinkParameterTypes.Size = new System.Drawing.Size(166, 21);
            this.comboBoxLinkParameterTypes.TabIndex = 1;
            this.comboBoxLinkParameterTypes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxLinkParameterTypesOnSelectedIndexChanged);
            //
            // buttonEndSurvey
            //
            this.buttonEndSurvey.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEndSurvey.Location = new System.Drawing.Point(3, 362);
            this.buttonEndSurvey.Name = "buttonEndSurvey";
            this.buttonEndSurvey.Size = new System.Drawing.Size(145, 23);
            this.buttonEndSurvey.TabIndex = 3;
            this.buttonEndSurvey.Text = "End";
            this.buttonEndSurvey.UseVisualStyleBackColor = true;
            this.buttonEndSurvey.Click += new System.EventHandler(this.ButtonEndSurveyOnClick);
            //
            // buttonStartSurvey
            //
            this.buttonStartSurvey.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStartSurvey.Location = new System.Drawing.Point(3, 304);
            this.buttonStartSurvey.Name = "buttonStartSurvey";
            this.buttonStartSurvey.Size = new System.Drawing.Size(145, 23);
            this.buttonStartSurvey.TabIndex = 4;
            this.buttonStartSurvey.Text = "Start";
            this.buttonStartSurvey.UseVisualStyleBackColor = true;
            this.buttonStartSurvey.Click += new System.EventHandler(this.ButtonStartSurveyOnClick);
            //
            // labelSurveyState
            //
            this.labelSurveyState.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSurveyState.AutoSize = true;
            this.labelSurveyState.Location = new System.Drawing.Point(3, 421);
            this.labelSurveyState.Name = "labelSurveyState";
            this.labelSurveyState.Size = new System.Drawing.Size(71, 13);
            this.labelSurveyState.TabIndex = 5;
            this.labelSurveyState.Text = "Survey State:";
            //
            // textBoxSurveyState
            //
            this.textBoxSurveyState.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSurveyState.Location = new System.Drawing.Point(8, 437);
            this.textBoxSurveyState.Name = "textBoxSurveyState";
            this.textBoxSurveyState.ReadOnly = true;
            this.textBoxSurveyState.Size = new System.Drawing.Size(140, 20);
            this.textBoxSurveyState.TabIndex = 6;
            //
            // comboBoxCorrectionDataSourceType
            //
            this.comboBoxCorrectionDataSourceType.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCorrectionDataSourceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCorrectionDataSourceType.FormattingEnabled = true;
            this.comboBoxCorrectionDataSourceType.Location = new System.Drawing.Point(26, 26);
            this.comboBoxCorrectionDataSourceType.Name = "comboBoxCorrectionDataSourceType";
            this.comboBoxCorrectionDataSourceType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxCorrectionDataSourceType.TabIndex = 8;
            this.comboBoxCorrectionDataSourceType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCorrectionDataSourceOnSelectedIndexChanged);
            //
            // panelLinkParameter
            //
            this.panelLinkParameter.AutoSize = true;
            this.panelLinkParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLinkParameter.Location = new System.Drawing.Point(4, 82);
            this.panelLinkParameter.Name = "panelLinkParameter";
            this.panelLinkParameter.Size = new System.Drawing.Size(217, 376);
            this.panelLinkParameter.TabIndex = 2;
            this.panelLinkParameter.Text = "Link Parameter";
            //
            // panelCorrectionDataSource
            //
            this.panelCorrectionDataSource.AutoSize = true;
            this.panelCorrectionDataSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCorrectionDataSource.Location = new System.Drawing.Point(228, 82);
            this.panelCorrectionDataSource.Name = "panelCorrectionDataSource";
            this.panelCorrectionDataSource.Size = new System.Drawing.Size(217, 376);
            this.panelCorrectionDataSource.TabIndex = 8;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.Controls.Add(this.panelConnect, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelCorrectionDataSource, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelCorrectionDataSourceType, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelLinkParameter, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelLinkType, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(601, 462);
            this.tableLayoutPanel1.TabIndex = 9;
            //
            // panelConnect
            //
            this.panelConnect.Controls.Add(this.groupBoxRtkFeatures);
            this.panelConnect.Controls.Add(this.buttonCancel);
            this.panelConnect.Controls.Add(this.textBoxSurveyState);
            this.panelConnect.Controls.Add(this.buttonStartSurvey);
            this.panelConnect.Controls.Add(this.labelSurveyState);
            this.panelConnect.Controls.Add(this.buttonEndSurvey);
            this.panelConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConnect.Location = new System.Drawing.Point(449, 1);
            this.panelConnect.Margin = new System.Windows.Forms.Padding(0);
            this.panelConnect.Name = "panelConnect";
            this.tableLayoutPanel1.SetRowSpan(this.panelConnect, 2);
            this.panelConnect.Size = new System.Drawing.Size(151, 460);
            this.panelConnect.TabIndex = 2;
            //
            // groupBoxRtkFeatures
            //
            this.groupBoxRtkFeatures.AutoSize = true;
            this.groupBoxRtkFeatures.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxRtkFeatures.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxRtkFeatures.Location = new System.Drawing.Point(0, 0);
            this.groupBoxRtkFeatures.Name = "groupBoxRtkFeatures";
            this.groupBoxRtkFeatures.Size = new System.Drawing.Size(151, 5);
            this.groupBoxRtkFeatures.TabIndex = 8;
            this.groupBoxRtkFeatures.TabStop = false;
            this.groupBoxRtkFeatures.Text = "Rtk Features";
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(3, 333);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(145, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel Start";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelOnClick);
            //
            // panelCorrectionDataSourceType
            //
            this.panelCorrectionDataSourceType.Controls.Add(this.comboBoxCorrectionDataSourceType);
            this.panelCorrectionDataSourceType.Controls.Add(this.labelCorrectionDataSourceType);
            this.panelCorrectionDataSourceType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCorrectionDataSourceType.Location = new System.Drawing.Point(228, 4);
            this.panelCorrectionDataSourceType.Name = "panelCorrectionDataSourceType";
            this.panelCorrectionDataSourceType.Size = new System.Drawing.Size(217, 71);
            this.panelCorrectionDataSourceType.TabIndex = 1;
            //
            // labelCorrectionDataSourceType
            //
            this.labelCorrectionDataSourceType.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCorrectionDataSourceType.AutoSize = true;
            this.labelCorrectionDataSourceType.Location = new System.Drawing.Point(3, 10);
            this.labelCorrectionDataSourceType.Name = "labelCorrectionDataSourceType";
            this.labelCorrectionDataSourceType.Size = new System.Drawing.Size(148, 13);
            this.labelCorrectionDataSourceType.TabIndex = 8;
            this.labelCorrectionDataSourceType.Text = "Correction Data Source Type:";
            //
            // panelLinkType
            //
            this.panelLinkType.Controls.Add(this.label1);
            this.panelLinkType.Controls.Add(this.comboBoxLinkParameterTypes);
            this.panelLinkType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLinkType.Location = new System.Drawing.Point(4, 4);
            this.panelLinkType.Name = "panelLinkType";
            this.panelLinkType.Size = new System.Drawing.Size(217, 71);
            this.panelLinkType.TabIndex = 0;
            //
            // label1
            //
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Link Type:";
            //
            // RtkConnectionSettingsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "RtkConnectionSettingsControl";
            this.Size = new System.Drawing.Size(601, 462);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelConnect.ResumeLayout(false);
            this.panelConnect.PerformLayout();
            this.panelCorrectionDataSourceType.ResumeLayout(false);
            this.panelCorrectionDataSourceType.PerformLayout();
            this.panelLinkType.ResumeLayout(false);
            this.panelLinkType.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        /// <summary>
        /// Creates a new RTK connection settings control.
        /// </summary>
        public RtkConnectionSettingsControl()
        {
            // No combo box has items yet, so neither SelectedIndexChanged handler runs until
            // SetRtkContext fills the link type list.
            InitializeComponent();
        }

        private ILinkParameter LinkParameter
        {
            get
            {
                // Needs UpdateLinkParameter to have placed its single child at index 0; an empty
                // panel makes the indexer throw.
                var control = (LinkParameterControl) panelLinkParameter.Controls[0];
                return control.LinkParameter;
            }
        }

        private ICorrectionDataSource CorrectionDataSource
        {
            get
            {
                // Needs UpdateCorrectionDataSource to have placed its single child at index 0.
                var control = (CorrectionDataSourceControl) panelCorrectionDataSource.Controls[0];
                return control.CorrectionDataSource;
            }
        }

        private IEnumerable<IRtkFeature> Features
        {
            get
            {
                // Evaluated lazily, so each feature's Active flag is read when the sequence is
                // enumerated, not when the property is read; every child must be an
                // RtkFeatureControl or Cast throws.
                foreach (RtkFeatureControl control in 
                    groupBoxRtkFeatures.Controls.Cast<RtkFeatureControl>().Where(control => control.Active))
                {
                    yield return control.RtkFeature;
                }
            }
        }

        /// <summary>
        ///  Sets the corresponding Rtk object.
        /// </summary>
        /// <param name="rtk"></param>
        /// <param name="status"></param>
        public void SetRtkContext(ISsiRtkSurvey rtk, IStatusDisplay status)
        {
            _rtk = rtk;
            _status = status;
            // Materialised once so the same list feeds the combo box and the Any check that
            // enables Start.
            var linkParameterTypes = rtk.ListSupportedLinkParameterTypes().ToArray();
            textBoxSurveyState.Text = _rtk.SurveyState.ToString();
            _rtk.SurveyStateChanged += RTKOnSurveyStateChanged;

            comboBoxLinkParameterTypes.Items.Clear();
            foreach (LinkParameterType type in linkParameterTypes)
                comboBoxLinkParameterTypes.Items.Add(type);
            // Selecting index 0 raises SelectedIndexChanged, which builds the link parameter panel
            // and, through the correction source list, the source panel and features.
            if (comboBoxLinkParameterTypes.Items.Count > 0)
                comboBoxLinkParameterTypes.SelectedIndex = 0;

            if (_rtk.SurveySettings != null)
            {
                // Single throws unless exactly one listed type equals the stored link type, so the
                // stored type must be one the survey supports.
                var connectionType = comboBoxLinkParameterTypes.Items.Cast<LinkParameterType>().Single(t => t == _rtk.SurveySettings.LinkParameter.Type);
                var index = comboBoxLinkParameterTypes.Items.IndexOf(connectionType); 
                comboBoxLinkParameterTypes.Items[index] = _rtk.SurveySettings.LinkParameter.Type;
                // A different index raises SelectedIndexChanged again and rebuilds the panels for
                // the stored type; if it is still 0, no event fires.
                comboBoxLinkParameterTypes.SelectedIndex = index;
            }

            // With no link types the link parameter panel stays empty, so Start is disabled.
            buttonStartSurvey.Enabled = linkParameterTypes.Any();

            if (rtk.SurveySettings == null || rtk.SurveySettings.LinkParameter == null) 
                return;
            comboBoxLinkParameterTypes.SelectedItem = rtk.SurveySettings.LinkParameter.Type;
        }    

        private void RTKOnSurveyStateChanged(object sender, SurveyStateChangedEventArgs e)
        {
            // The event may come from a non-UI thread; Invoke re-enters this method on the UI
            // thread, where InvokeRequired is false.
            if (InvokeRequired)
            {
                Invoke(new Action<object, SurveyStateChangedEventArgs>(RTKOnSurveyStateChanged), sender, e);
                return;
            }
            textBoxSurveyState.Text = e.SurveyState.ToString();
        }

        private void UpdateLinkParameter(LinkParameterType linkParameterType)
        {
            // Copied with ToList because disposing a child removes it from the collection that is
            // being enumerated.
            foreach (Control control in panelLinkParameter.Controls.Cast<Control>().ToList())
                control.Dispose();
            panelLinkParameter.Controls.Clear();
            var newControl = RtkControlFactory.CreateLinkParameterControl(linkParameterType, _rtk);
            newControl.Dock = DockStyle.Fill;
            panelLinkParameter.Controls.Add(newControl);

            // The offered source types depend on the link type, so the list is rebuilt for every
            // link type.
            comboBoxCorrectionDataSourceType.Items.Clear();
            foreach (CorrectionDataSourceType type in _rtk.ListSupportedCorrectionDataSourceTypes(linkParameterType))
                comboBoxCorrectionDataSourceType.Items.Add(type);
            // Selecting index 0 raises ComboBoxCorrectionDataSourceOnSelectedIndexChanged, which
            // rebuilds the source panel and the feature controls.
            if (comboBoxCorrectionDataSourceType.Items.Count > 0)
                comboBoxCorrectionDataSourceType.SelectedIndex = 0;

            // The stored source type is restored only when this link type offers it; otherwise the
            // first entry stays selected.
            if (_rtk.SurveySettings != null && _rtk.SurveySettings.CorrectionDataSource != null && comboBoxCorrectionDataSourceType.Items.Contains(_rtk.SurveySettings.CorrectionDataSource.Type))
                comboBoxCorrectionDataSourceType.SelectedItem = _rtk.SurveySettings.CorrectionDataSource.Type;
        }

        private void UpdateRtkFeatureControls(CorrectionDataSourceType correctionDataSourceType)
        {
            foreach (Control control in groupBoxRtkFeatures.Controls.Cast<Control>().ToList())
                control.Dispose();
            groupBoxRtkFeatures.Controls.Clear();
            // Added in reverse because Dock.Top places the most recently added control at the top,
            // so the controls appear in the order the survey lists the types.
            foreach (
                var control in
                    _rtk.ListSupportedRtkFeatureTypes(correctionDataSourceType).Reverse()
                        .Select(type => RtkControlFactory.CreateRtkFeatureControl(type, _rtk)))
            {
                control.Dock = DockStyle.Top;
                groupBoxRtkFeatures.Controls.Add(control);
            }
            // Hides the group box when the chosen source type offers no features.
            groupBoxRtkFeatures.Visible = groupBoxRtkFeatures.Controls.Count > 0;
        }

        private void UpdateCorrectionDataSource(CorrectionDataSourceType correctionDataSourceType)
        {
            foreach (Control control in panelCorrectionDataSource.Controls.Cast<Control>().ToList())
                control.Dispose();
            panelCorrectionDataSource.Controls.Clear();
            var newControl = RtkControlFactory.CreateCorrectionDataSourceControl(correctionDataSourceType, _rtk);
            newControl.Dock = DockStyle.Fill;
            panelCorrectionDataSource.Controls.Add(newControl);
        }

        private void ComboBoxLinkParameterTypesOnSelectedIndexChanged(object sender, EventArgs e)
        {
            var linkParameterType = (LinkParameterType) comboBoxLinkParameterTypes.SelectedItem;
            UpdateLinkParameter(linkParameterType);
        }

        private void ComboBoxCorrectionDataSourceOnSelectedIndexChanged(object sender, EventArgs e)
        {
            var correctionDataSourceType = (CorrectionDataSourceType) comboBoxCorrectionDataSourceType.SelectedItem;
            // The source panel is rebuilt before the features; both use the same selected type.
            UpdateCorrectionDataSource(correctionDataSourceType);
            UpdateRtkFeatureControls(correctionDataSourceType);
        }

        /// <summary>
        /// Start Survey
        /// </summary>
        public void StartSurvey()
        {
            // Reads the link parameter, source and features currently shown; the panels must
            // already be filled.
            var linkParameter = LinkParameter;
            var correctionDataSource = CorrectionDataSource;
            var features = Features;

            // Only NTRIP-capable sources get a server, mount point and credentials, plus the mount
            // point request handler.
            var ntripCorrectionDataSource = correctionDataSource as ICorrectionDataSourceNTRIPSettings;
            if (ntripCorrectionDataSource != null)
            {
                // Removed first, so a repeated start with the same source asks for the mount point once.
                ntripCorrectionDataSource.MountPointRequested -= CorrectionDatasourceNTRIPSettingsOnMountPointRequested;
                ntripCorrectionDataSource.MountPointRequested += CorrectionDatasourceNTRIPSettingsOnMountPointRequested;
                // AppSettings yields null when the key is absent from the application
                // configuration.
                ntripCorrectionDataSource.ServerAddress = System.Configuration.ConfigurationManager.AppSettings["NtripCasterAddress"];
                ntripCorrectionDataSource.ServerPort = 2101;
                ntripCorrectionDataSource.MountPoint = "TVN_RTCM_31";
                ntripCorrectionDataSource.User = "<NTRIP_USER>";
                ntripCorrectionDataSource.Password = "<NTRIP_PASSWORD>";
            }
            var surveySettings = new SurveySettings(linkParameter, correctionDataSource, features);
            _status.SetOperationBegin("RTK Survey start");
            // Returns before the start finishes; OnStartSurveyCompleted reports the result.
            _rtk.BeginStartSurvey(surveySettings, OnStartSurveyCompleted);
        }

        private void ButtonStartSurveyOnClick(object sender, EventArgs e)
        {
            StartSurvey();
        }

        private void OnStartSurveyCompleted(IAsyncResult ar)
        {
            // The callback may run on a worker thread, so it is re-invoked on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<IAsyncResult>(OnStartSurveyCompleted), ar);
                return;
            }

            try
            {
                // Any exception from ending the start, or from the lines after it, is reported as
                // a failed start.
                _rtk.EndStartSurvey(ar);
                _status.SetOperationSuccess("RTK Survey start");
                // Rebuilds the source panel with a fresh control for the source type the survey
                // now holds in its settings.
                UpdateCorrectionDataSource(_rtk.SurveySettings.CorrectionDataSource.Type);
            }
            catch (Exception ex)
            {
                _status.SetOperationFail("RTK Survey start", ex);
            }
        }
    
        private void CorrectionDatasourceNTRIPSettingsOnMountPointRequested(object sender, MountPointRequestedEventArgs e)
        {
            // The dialog gets the event's source table loader and the status text setter as
            // callbacks.
            var sourceTableDialog = new SourceTableDialog(e.LoadMountPointSourceTable, _status.SetStatusText);
            // The mount point is replaced only when the user confirms a non-empty choice;
            // otherwise the event keeps its value.
            if (DialogResult.OK == sourceTableDialog.ShowDialog() && !string.IsNullOrEmpty(sourceTableDialog.SelectedMountPoint))
                e.MountPoint = sourceTableDialog.SelectedMountPoint;
        }

        private void ButtonCancelOnClick(object sender, EventArgs e)
        {
            try
            {
                _status.SetOperationBegin("Canceling start");
                // Runs synchronously on the UI thread, unlike start and end.
                _rtk.CancelStartSurvey();
                _status.SetOperationSuccess("Canceling start");
            }
            catch (Exception ex)
            {
                _status.SetOperationFail("Canceling start", ex);
            }
        }

        private void ButtonEndSurveyOnClick(object sender, EventArgs e)
        {
            _status.SetOperationBegin("RTK Survey end");
            // The result is reported in OnEndSurveyCompleted once the survey finishes ending.
            _rtk.BeginEndSurvey(OnEndSurveyCompleted);
        }

        private void OnEndSurveyCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                // Marshals the completion onto the UI thread before it updates the status display.
                Invoke(new Action<IAsyncResult>(OnEndSurveyCompleted), ar);
                return;
            }

            try
            {
                _rtk.EndEndSurvey(ar);
                _status.SetOperationSuccess("RTK Survey end");
            }
            catch (Exception ex)
            {
                _status.SetOperationFail("RTK Survey end", ex);
            }
        }
    }
}
