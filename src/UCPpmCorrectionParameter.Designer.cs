namespace Trimble.Ssi.SampleApp.Controls
{
    partial class UCPpmCorrectionParameter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
			this.tbRefractive = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tbCarrier = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnUpdate
			// 
			this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdate.Location = new System.Drawing.Point(176, 81);
			// 
			// lblLastUpdated
			// 
			this.lblLastUpdated.Location = new System.Drawing.Point(3, 58);
			// 
			// tbLastUpdated
			// 
			this.tbLastUpdated.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLastUpdated.Location = new System.Drawing.Point(133, 55);
			this.tbLastUpdated.Size = new System.Drawing.Size(118, 20);
			// 
			// tbRefractive
			// 
			this.tbRefractive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbRefractive.Location = new System.Drawing.Point(133, 29);
			this.tbRefractive.Name = "tbRefractive";
			this.tbRefractive.ReadOnly = true;
			this.tbRefractive.Size = new System.Drawing.Size(118, 20);
			this.tbRefractive.TabIndex = 18;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(87, 13);
			this.label7.TabIndex = 17;
			this.label7.Text = "Refractive index:";
			// 
			// tbCarrier
			// 
			this.tbCarrier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbCarrier.Location = new System.Drawing.Point(133, 3);
			this.tbCarrier.Name = "tbCarrier";
			this.tbCarrier.ReadOnly = true;
			this.tbCarrier.Size = new System.Drawing.Size(118, 20);
			this.tbCarrier.TabIndex = 16;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 6);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(98, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "Carrier wavelength:";
			// 
			// UCPpmCorrectionParameter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tbRefractive);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.tbCarrier);
			this.Controls.Add(this.label6);
			this.Name = "UCPpmCorrectionParameter";
			this.Size = new System.Drawing.Size(254, 107);
			this.Controls.SetChildIndex(this.tbLastUpdated, 0);
			this.Controls.SetChildIndex(this.btnUpdate, 0);
			this.Controls.SetChildIndex(this.lblLastUpdated, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.tbCarrier, 0);
			this.Controls.SetChildIndex(this.label7, 0);
			this.Controls.SetChildIndex(this.tbRefractive, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.TextBox tbRefractive;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tbCarrier;
		private System.Windows.Forms.Label label6;
    }
}
