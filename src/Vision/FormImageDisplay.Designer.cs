namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    partial class FormImageDisplay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucImageDisplay1 = new UCImageDisplay();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxImageCenter = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucImageDisplay1
            // 
            this.ucImageDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucImageDisplay1.Location = new System.Drawing.Point(5, 18);
            this.ucImageDisplay1.Name = "ucImageDisplay1";
            this.ucImageDisplay1.Size = new System.Drawing.Size(583, 320);
            this.ucImageDisplay1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucImageDisplay1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(593, 343);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Image display";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxImageCenter);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(5, 348);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(593, 46);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Draw";
            // 
            // checkBoxImageCenter
            // 
            this.checkBoxImageCenter.AutoSize = true;
            this.checkBoxImageCenter.Location = new System.Drawing.Point(7, 20);
            this.checkBoxImageCenter.Name = "checkBoxImageCenter";
            this.checkBoxImageCenter.Size = new System.Drawing.Size(89, 17);
            this.checkBoxImageCenter.TabIndex = 0;
            this.checkBoxImageCenter.Text = "Image Center";
            this.checkBoxImageCenter.UseVisualStyleBackColor = true;
            // 
            // FormImageDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 399);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "FormImageDisplay";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private UCImageDisplay ucImageDisplay1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxImageCenter;
    }
}
