namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    partial class UCImageDisplay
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
            this._tbImageProperties = new System.Windows.Forms.TextBox();
            this._pbPicture = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this._pbPicture)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tbImageProperties
            // 
            this._tbImageProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tbImageProperties.Location = new System.Drawing.Point(3, 16);
            this._tbImageProperties.Multiline = true;
            this._tbImageProperties.Name = "_tbImageProperties";
            this._tbImageProperties.ReadOnly = true;
            this._tbImageProperties.Size = new System.Drawing.Size(185, 193);
            this._tbImageProperties.TabIndex = 14;
            // 
            // _pbPicture
            // 
            this._pbPicture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._pbPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pbPicture.Location = new System.Drawing.Point(0, 0);
            this._pbPicture.Name = "_pbPicture";
            this._pbPicture.Size = new System.Drawing.Size(325, 212);
            this._pbPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._pbPicture.TabIndex = 13;
            this._pbPicture.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._pbPicture);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(520, 212);
            this.splitContainer1.SplitterDistance = 325;
            this.splitContainer1.TabIndex = 16;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._tbImageProperties);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 212);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Properties";
            // 
            // UCImageDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UCImageDisplay";
            this.Size = new System.Drawing.Size(520, 212);
            ((System.ComponentModel.ISupportInitialize)(this._pbPicture)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox _tbImageProperties;
        private System.Windows.Forms.PictureBox _pbPicture;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;


    }
}
