namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCOptionCode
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
			this.labelOptionCode = new System.Windows.Forms.Label();
			this.textBoxOptionCode = new System.Windows.Forms.TextBox();
			this.buttonInstall = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelOptionCode
			// 
			this.labelOptionCode.AutoSize = true;
			this.labelOptionCode.Location = new System.Drawing.Point(3, 7);
			this.labelOptionCode.Name = "labelOptionCode";
			this.labelOptionCode.Size = new System.Drawing.Size(68, 13);
			this.labelOptionCode.TabIndex = 0;
			this.labelOptionCode.Text = "Option code:";
			// 
			// textBoxOptionCode
			// 
			this.textBoxOptionCode.Location = new System.Drawing.Point(6, 31);
			this.textBoxOptionCode.Name = "textBoxOptionCode";
			this.textBoxOptionCode.Size = new System.Drawing.Size(240, 20);
			this.textBoxOptionCode.TabIndex = 1;
			// 
			// buttonInstall
			// 
			this.buttonInstall.Location = new System.Drawing.Point(97, 2);
			this.buttonInstall.Name = "buttonInstall";
			this.buttonInstall.Size = new System.Drawing.Size(149, 23);
			this.buttonInstall.TabIndex = 2;
			this.buttonInstall.Text = "Install";
			this.buttonInstall.UseVisualStyleBackColor = true;
			this.buttonInstall.Click += new System.EventHandler(this.ButtonInstallOnClick);
			// 
			// UCOptionCode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonInstall);
			this.Controls.Add(this.textBoxOptionCode);
			this.Controls.Add(this.labelOptionCode);
			this.Name = "UCOptionCode";
			this.Size = new System.Drawing.Size(261, 61);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelOptionCode;
		private System.Windows.Forms.TextBox textBoxOptionCode;
		private System.Windows.Forms.Button buttonInstall;
    }
}
