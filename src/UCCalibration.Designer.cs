namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCCalibration
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.calibrationControl = new Trimble.Ssi.SampleApp.Controls.Calibration.CalibrationControl();
			this.panelComboBox = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxCalibrationTypes = new System.Windows.Forms.ComboBox();
			this.panelComboBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// calibrationControl
			// 
			this.calibrationControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.calibrationControl.Location = new System.Drawing.Point(0, 30);
			this.calibrationControl.Name = "calibrationControl";
			this.calibrationControl.Size = new System.Drawing.Size(574, 389);
			this.calibrationControl.TabIndex = 0;
			// 
			// panelComboBox
			// 
			this.panelComboBox.Controls.Add(this.label1);
			this.panelComboBox.Controls.Add(this.comboBoxCalibrationTypes);
			this.panelComboBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelComboBox.Location = new System.Drawing.Point(0, 0);
			this.panelComboBox.Name = "panelComboBox";
			this.panelComboBox.Size = new System.Drawing.Size(574, 30);
			this.panelComboBox.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Calibration types";
			// 
			// comboBoxCalibrationTypes
			// 
			this.comboBoxCalibrationTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCalibrationTypes.FormattingEnabled = true;
			this.comboBoxCalibrationTypes.Location = new System.Drawing.Point(93, 4);
			this.comboBoxCalibrationTypes.Name = "comboBoxCalibrationTypes";
			this.comboBoxCalibrationTypes.Size = new System.Drawing.Size(121, 21);
			this.comboBoxCalibrationTypes.TabIndex = 0;
			this.comboBoxCalibrationTypes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCalibrationTypesOnSelectedIndexChanged);
			// 
			// UCCalibration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.calibrationControl);
			this.Controls.Add(this.panelComboBox);
			this.Name = "UCCalibration";
			this.Size = new System.Drawing.Size(574, 419);
			this.panelComboBox.ResumeLayout(false);
			this.panelComboBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private Trimble.Ssi.SampleApp.Controls.Calibration.CalibrationControl calibrationControl;
		private System.Windows.Forms.Panel panelComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxCalibrationTypes;
    }
}
