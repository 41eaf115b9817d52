namespace Trimble.Ssi.SampleApp.Controls
{
    partial class UCAntenna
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
            comboBoxAntennaTypes = new System.Windows.Forms.ComboBox();
            buttonGet = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            groupBoxAntennaExternal = new System.Windows.Forms.GroupBox();
            textBoxIdExternal = new System.Windows.Forms.NumericUpDown();
            buttonSet = new System.Windows.Forms.Button();
            labelIdExternal = new System.Windows.Forms.Label();
            groupBoxInternalAntenna = new System.Windows.Forms.GroupBox();
            textBoxIdInternal = new System.Windows.Forms.NumericUpDown();
            labelIDInternal = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            groupBoxAntennaExternal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textBoxIdExternal).BeginInit();
            groupBoxInternalAntenna.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textBoxIdInternal).BeginInit();
            SuspendLayout();
            // 
            // comboBoxAntennaTypes
            // 
            comboBoxAntennaTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxAntennaTypes.FormattingEnabled = true;
            comboBoxAntennaTypes.Location = new System.Drawing.Point(3, 3);
            comboBoxAntennaTypes.Name = "comboBoxAntennaTypes";
            comboBoxAntennaTypes.Size = new System.Drawing.Size(175, 21);
            comboBoxAntennaTypes.TabIndex = 0;
            comboBoxAntennaTypes.SelectedIndexChanged += ComboBoxAntennaTypesOnSelectedIndexChanged;
            // 
            // buttonGet
            // 
            buttonGet.Location = new System.Drawing.Point(4, 31);
            buttonGet.Name = "buttonGet";
            buttonGet.Size = new System.Drawing.Size(174, 23);
            buttonGet.TabIndex = 1;
            buttonGet.Text = "Get";
            buttonGet.UseVisualStyleBackColor = true;
            buttonGet.Click += ButtonGetOnClick;
            // 
            // panel1
            // 
            panel1.Controls.Add(groupBoxAntennaExternal);
            panel1.Controls.Add(groupBoxInternalAntenna);
            panel1.Location = new System.Drawing.Point(4, 61);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(174, 299);
            panel1.TabIndex = 3;
            // 
            // groupBoxAntennaExternal
            // 
            groupBoxAntennaExternal.Controls.Add(textBoxIdExternal);
            groupBoxAntennaExternal.Controls.Add(buttonSet);
            groupBoxAntennaExternal.Controls.Add(labelIdExternal);
            groupBoxAntennaExternal.Dock = System.Windows.Forms.DockStyle.Top;
            groupBoxAntennaExternal.Location = new System.Drawing.Point(0, 49);
            groupBoxAntennaExternal.Name = "groupBoxAntennaExternal";
            groupBoxAntennaExternal.Size = new System.Drawing.Size(174, 75);
            groupBoxAntennaExternal.TabIndex = 1;
            groupBoxAntennaExternal.TabStop = false;
            groupBoxAntennaExternal.Text = "External Antenna";
            // 
            // textBoxIdExternal
            // 
            textBoxIdExternal.Location = new System.Drawing.Point(34, 20);
            textBoxIdExternal.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            textBoxIdExternal.Name = "textBoxIdExternal";
            textBoxIdExternal.Size = new System.Drawing.Size(134, 20);
            textBoxIdExternal.TabIndex = 2;
            // 
            // buttonSet
            // 
            buttonSet.Location = new System.Drawing.Point(10, 46);
            buttonSet.Name = "buttonSet";
            buttonSet.Size = new System.Drawing.Size(158, 23);
            buttonSet.TabIndex = 4;
            buttonSet.Text = "Set";
            buttonSet.UseVisualStyleBackColor = true;
            buttonSet.Click += ButtonSetOnClick;
            // 
            // labelIdExternal
            // 
            labelIdExternal.AutoSize = true;
            labelIdExternal.Location = new System.Drawing.Point(7, 22);
            labelIdExternal.Name = "labelIdExternal";
            labelIdExternal.Size = new System.Drawing.Size(21, 13);
            labelIdExternal.TabIndex = 2;
            labelIdExternal.Text = "ID:";
            // 
            // groupBoxInternalAntenna
            // 
            groupBoxInternalAntenna.Controls.Add(textBoxIdInternal);
            groupBoxInternalAntenna.Controls.Add(labelIDInternal);
            groupBoxInternalAntenna.Dock = System.Windows.Forms.DockStyle.Top;
            groupBoxInternalAntenna.Location = new System.Drawing.Point(0, 0);
            groupBoxInternalAntenna.Name = "groupBoxInternalAntenna";
            groupBoxInternalAntenna.Size = new System.Drawing.Size(174, 49);
            groupBoxInternalAntenna.TabIndex = 0;
            groupBoxInternalAntenna.TabStop = false;
            groupBoxInternalAntenna.Text = "Internal Antenna";
            // 
            // textBoxIdInternal
            // 
            textBoxIdInternal.Location = new System.Drawing.Point(34, 21);
            textBoxIdInternal.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            textBoxIdInternal.Name = "textBoxIdInternal";
            textBoxIdInternal.ReadOnly = true;
            textBoxIdInternal.Size = new System.Drawing.Size(134, 20);
            textBoxIdInternal.TabIndex = 1;
            // 
            // labelIDInternal
            // 
            labelIDInternal.AutoSize = true;
            labelIDInternal.Location = new System.Drawing.Point(7, 23);
            labelIDInternal.Name = "labelIDInternal";
            labelIDInternal.Size = new System.Drawing.Size(21, 13);
            labelIDInternal.TabIndex = 0;
            labelIDInternal.Text = "ID:";
            // 
            // UCAntenna
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panel1);
            Controls.Add(buttonGet);
            Controls.Add(comboBoxAntennaTypes);
            Name = "UCAntenna";
            Size = new System.Drawing.Size(694, 394);
            panel1.ResumeLayout(false);
            groupBoxAntennaExternal.ResumeLayout(false);
            groupBoxAntennaExternal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)textBoxIdExternal).EndInit();
            groupBoxInternalAntenna.ResumeLayout(false);
            groupBoxInternalAntenna.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)textBoxIdInternal).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxAntennaTypes;
        private System.Windows.Forms.Button buttonGet;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBoxInternalAntenna;
        private System.Windows.Forms.Label labelIDInternal;
        private System.Windows.Forms.GroupBox groupBoxAntennaExternal;
        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.Label labelIdExternal;
        private System.Windows.Forms.NumericUpDown textBoxIdInternal;
        private System.Windows.Forms.NumericUpDown textBoxIdExternal;
    }
}
