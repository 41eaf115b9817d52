using System.Windows.Forms;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCPower
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._groupBoxCurrentPowerSource = new System.Windows.Forms.GroupBox();
            this._textBoxLastChange = new System.Windows.Forms.TextBox();
            this._labelLastChange = new System.Windows.Forms.Label();
            this._panelCurrentPowerSourceControl = new System.Windows.Forms.Panel();
            this._buttonGetCurrentPowerSources = new System.Windows.Forms.Button();
            this._groupBoxGetPowerSources = new System.Windows.Forms.GroupBox();
            this._flowLayoutPanelPowerSourceControls = new System.Windows.Forms.FlowLayoutPanel();
            this._comboBoxPowerSourceTypes = new System.Windows.Forms.ComboBox();
            this._groupBoxCurrentPowerSource.SuspendLayout();
            this._groupBoxGetPowerSources.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBoxCurrentPowerSource
            // 
            this._groupBoxCurrentPowerSource.Controls.Add(this._textBoxLastChange);
            this._groupBoxCurrentPowerSource.Controls.Add(this._labelLastChange);
            this._groupBoxCurrentPowerSource.Controls.Add(this._panelCurrentPowerSourceControl);
            this._groupBoxCurrentPowerSource.Controls.Add(this._buttonGetCurrentPowerSources);
            this._groupBoxCurrentPowerSource.Location = new System.Drawing.Point(3, 3);
            this._groupBoxCurrentPowerSource.Name = "_groupBoxCurrentPowerSource";
            this._groupBoxCurrentPowerSource.Size = new System.Drawing.Size(420, 226);
            this._groupBoxCurrentPowerSource.TabIndex = 7;
            this._groupBoxCurrentPowerSource.TabStop = false;
            this._groupBoxCurrentPowerSource.Text = "Current Power Source";
            // 
            // _textBoxLastChange
            // 
            this._textBoxLastChange.Location = new System.Drawing.Point(233, 21);
            this._textBoxLastChange.Name = "_textBoxLastChange";
            this._textBoxLastChange.ReadOnly = true;
            this._textBoxLastChange.Size = new System.Drawing.Size(100, 20);
            this._textBoxLastChange.TabIndex = 11;
            // 
            // _labelLastChange
            // 
            this._labelLastChange.AutoSize = true;
            this._labelLastChange.Location = new System.Drawing.Point(157, 24);
            this._labelLastChange.Name = "_labelLastChange";
            this._labelLastChange.Size = new System.Drawing.Size(70, 13);
            this._labelLastChange.TabIndex = 10;
            this._labelLastChange.Text = "Last Change:";
            // 
            // _panelCurrentPowerSourceControl
            // 
            this._panelCurrentPowerSourceControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._panelCurrentPowerSourceControl.Location = new System.Drawing.Point(6, 48);
            this._panelCurrentPowerSourceControl.MinimumSize = new System.Drawing.Size(100, 100);
            this._panelCurrentPowerSourceControl.Name = "_panelCurrentPowerSourceControl";
            this._panelCurrentPowerSourceControl.Size = new System.Drawing.Size(408, 172);
            this._panelCurrentPowerSourceControl.TabIndex = 9;
            // 
            // _buttonGetCurrentPowerSources
            // 
            this._buttonGetCurrentPowerSources.Location = new System.Drawing.Point(6, 19);
            this._buttonGetCurrentPowerSources.Name = "_buttonGetCurrentPowerSources";
            this._buttonGetCurrentPowerSources.Size = new System.Drawing.Size(145, 23);
            this._buttonGetCurrentPowerSources.TabIndex = 9;
            this._buttonGetCurrentPowerSources.Text = "Get Current Power Source";
            this._buttonGetCurrentPowerSources.UseVisualStyleBackColor = true;
            this._buttonGetCurrentPowerSources.Click += ButtonGetCurrentPowerSourcesOnClick;
            // 
            // _groupBoxGetPowerSources
            // 
            this._groupBoxGetPowerSources.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxGetPowerSources.Controls.Add(this._flowLayoutPanelPowerSourceControls);
            this._groupBoxGetPowerSources.Controls.Add(this._comboBoxPowerSourceTypes);
            this._groupBoxGetPowerSources.Location = new System.Drawing.Point(3, 235);
            this._groupBoxGetPowerSources.Name = "_groupBoxGetPowerSources";
            this._groupBoxGetPowerSources.Size = new System.Drawing.Size(420, 312);
            this._groupBoxGetPowerSources.TabIndex = 8;
            this._groupBoxGetPowerSources.TabStop = false;
            this._groupBoxGetPowerSources.Text = "Get Power Sources";
            // 
            // _flowLayoutPanelPowerSourceControls
            // 
            this._flowLayoutPanelPowerSourceControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._flowLayoutPanelPowerSourceControls.Location = new System.Drawing.Point(6, 47);
            this._flowLayoutPanelPowerSourceControls.Name = "_flowLayoutPanelPowerSourceControls";
            this._flowLayoutPanelPowerSourceControls.Size = new System.Drawing.Size(408, 259);
            this._flowLayoutPanelPowerSourceControls.TabIndex = 9;
            // 
            // _comboBoxPowerSourceTypes
            // 
            this._comboBoxPowerSourceTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._comboBoxPowerSourceTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxPowerSourceTypes.FormattingEnabled = true;
            this._comboBoxPowerSourceTypes.Location = new System.Drawing.Point(6, 19);
            this._comboBoxPowerSourceTypes.Name = "_comboBoxPowerSourceTypes";
            this._comboBoxPowerSourceTypes.Size = new System.Drawing.Size(408, 21);
            this._comboBoxPowerSourceTypes.TabIndex = 9;
            this._comboBoxPowerSourceTypes.SelectedIndexChanged += ComboBoxPowerSourceTypesOnSelectedIndexChanged;
            // 
            // UCPower
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBoxGetPowerSources);
            this.Controls.Add(this._groupBoxCurrentPowerSource);
            this.Name = "UCPower";
            this.Size = new System.Drawing.Size(435, 560);
            this._groupBoxCurrentPowerSource.ResumeLayout(false);
            this._groupBoxCurrentPowerSource.PerformLayout();
            this._groupBoxGetPowerSources.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _groupBoxCurrentPowerSource;
        private System.Windows.Forms.GroupBox _groupBoxGetPowerSources;
        private System.Windows.Forms.ComboBox _comboBoxPowerSourceTypes;
        private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanelPowerSourceControls;
        private System.Windows.Forms.Button _buttonGetCurrentPowerSources;
        private System.Windows.Forms.Panel _panelCurrentPowerSourceControl;
        private System.Windows.Forms.Label _labelLastChange;
        private System.Windows.Forms.TextBox _textBoxLastChange;
    }
}
