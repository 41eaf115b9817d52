namespace Trimble.Ssi.SampleApp.Controls
{
    partial class UCTurnToParameter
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this._cbTurnToParameterType = new System.Windows.Forms.ComboBox();
            this._panelAngles = new System.Windows.Forms.Panel();
            this._panelSlopeDistance = new System.Windows.Forms.Panel();
            this._tbSlopeDistance = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._panelVAngle = new System.Windows.Forms.Panel();
            this._tbVAngle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._panelHAngle = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._tbHAngle = new System.Windows.Forms.TextBox();
            this._panelHPixel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this._tbHPixel = new System.Windows.Forms.TextBox();
            this._panelVPixel = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this._tbVPixel = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._panelPixels = new System.Windows.Forms.Panel();
            this._panelAngles.SuspendLayout();
            this._panelSlopeDistance.SuspendLayout();
            this._panelVAngle.SuspendLayout();
            this._panelHAngle.SuspendLayout();
            this._panelHPixel.SuspendLayout();
            this._panelVPixel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._panelPixels.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cbTurnToParameterType
            // 
            this._cbTurnToParameterType.DisplayMember = "Name";
            this._cbTurnToParameterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbTurnToParameterType.FormattingEnabled = true;
            this._cbTurnToParameterType.Location = new System.Drawing.Point(3, 3);
            this._cbTurnToParameterType.Name = "_cbTurnToParameterType";
            this._cbTurnToParameterType.Size = new System.Drawing.Size(235, 21);
            this._cbTurnToParameterType.TabIndex = 0;
            this._cbTurnToParameterType.SelectedIndexChanged += new System.EventHandler(this._cbTurnToParameterType_SelectedIndexChanged);
            // 
            // _panelAngles
            // 
            this._panelAngles.AutoSize = true;
            this._panelAngles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._panelAngles.Controls.Add(this._panelSlopeDistance);
            this._panelAngles.Controls.Add(this._panelVAngle);
            this._panelAngles.Controls.Add(this._panelHAngle);
            this._panelAngles.Location = new System.Drawing.Point(3, 3);
            this._panelAngles.MinimumSize = new System.Drawing.Size(235, 0);
            this._panelAngles.Name = "_panelAngles";
            this._panelAngles.Size = new System.Drawing.Size(235, 93);
            this._panelAngles.TabIndex = 12;
            // 
            // _panelSlopeDistance
            // 
            this._panelSlopeDistance.Controls.Add(this._tbSlopeDistance);
            this._panelSlopeDistance.Controls.Add(this.label3);
            this._panelSlopeDistance.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelSlopeDistance.Location = new System.Drawing.Point(0, 62);
            this._panelSlopeDistance.Name = "_panelSlopeDistance";
            this._panelSlopeDistance.Size = new System.Drawing.Size(235, 31);
            this._panelSlopeDistance.TabIndex = 6;
            // 
            // _tbSlopeDistance
            // 
            this._tbSlopeDistance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbSlopeDistance.Location = new System.Drawing.Point(99, 3);
            this._tbSlopeDistance.Name = "_tbSlopeDistance";
            this._tbSlopeDistance.Size = new System.Drawing.Size(133, 20);
            this._tbSlopeDistance.TabIndex = 0;
            this._tbSlopeDistance.GotFocus += new System.EventHandler(this._tb_GotFocus);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Slope Distance:";
            // 
            // _panelVAngle
            // 
            this._panelVAngle.Controls.Add(this._tbVAngle);
            this._panelVAngle.Controls.Add(this.label2);
            this._panelVAngle.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelVAngle.Location = new System.Drawing.Point(0, 31);
            this._panelVAngle.Name = "_panelVAngle";
            this._panelVAngle.Size = new System.Drawing.Size(235, 31);
            this._panelVAngle.TabIndex = 7;
            // 
            // _tbVAngle
            // 
            this._tbVAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbVAngle.Location = new System.Drawing.Point(99, 3);
            this._tbVAngle.Name = "_tbVAngle";
            this._tbVAngle.Size = new System.Drawing.Size(133, 20);
            this._tbVAngle.TabIndex = 0;
            this._tbVAngle.GotFocus += new System.EventHandler(this._tb_GotFocus);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Vertical angle:";
            // 
            // _panelHAngle
            // 
            this._panelHAngle.Controls.Add(this.label1);
            this._panelHAngle.Controls.Add(this._tbHAngle);
            this._panelHAngle.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelHAngle.Location = new System.Drawing.Point(0, 0);
            this._panelHAngle.Name = "_panelHAngle";
            this._panelHAngle.Size = new System.Drawing.Size(235, 31);
            this._panelHAngle.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Horizontal angle:";
            // 
            // _tbHAngle
            // 
            this._tbHAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbHAngle.Location = new System.Drawing.Point(99, 3);
            this._tbHAngle.Name = "_tbHAngle";
            this._tbHAngle.Size = new System.Drawing.Size(133, 20);
            this._tbHAngle.TabIndex = 0;
            this._tbHAngle.GotFocus += new System.EventHandler(this._tb_GotFocus);
            // 
            // _panelHPixel
            // 
            this._panelHPixel.Controls.Add(this.label4);
            this._panelHPixel.Controls.Add(this._tbHPixel);
            this._panelHPixel.Location = new System.Drawing.Point(0, 0);
            this._panelHPixel.Name = "_panelHPixel";
            this._panelHPixel.Size = new System.Drawing.Size(235, 31);
            this._panelHPixel.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Horizontal pixel:";
            // 
            // _tbHPixel
            // 
            this._tbHPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbHPixel.Location = new System.Drawing.Point(99, 3);
            this._tbHPixel.Name = "_tbHPixel";
            this._tbHPixel.Size = new System.Drawing.Size(133, 20);
            this._tbHPixel.TabIndex = 0;
            this._tbHPixel.GotFocus += new System.EventHandler(this._tb_GotFocus);
            // 
            // _panelVPixel
            // 
            this._panelVPixel.Controls.Add(this.label5);
            this._panelVPixel.Controls.Add(this._tbVPixel);
            this._panelVPixel.Location = new System.Drawing.Point(0, 29);
            this._panelVPixel.Name = "_panelVPixel";
            this._panelVPixel.Size = new System.Drawing.Size(235, 31);
            this._panelVPixel.TabIndex = 15;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Vertical pixel:";
            // 
            // _tbVPixel
            // 
            this._tbVPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbVPixel.Location = new System.Drawing.Point(99, 3);
            this._tbVPixel.Name = "_tbVPixel";
            this._tbVPixel.Size = new System.Drawing.Size(133, 20);
            this._tbVPixel.TabIndex = 0;
            this._tbVPixel.GotFocus += new System.EventHandler(this._tb_GotFocus);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._panelAngles);
            this.flowLayoutPanel1.Controls.Add(this._panelPixels);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 30);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(238, 169);
            this.flowLayoutPanel1.TabIndex = 16;
            // 
            // _panelPixels
            // 
            this._panelPixels.Controls.Add(this._panelVPixel);
            this._panelPixels.Controls.Add(this._panelHPixel);
            this._panelPixels.Location = new System.Drawing.Point(3, 102);
            this._panelPixels.Name = "_panelPixels";
            this._panelPixels.Size = new System.Drawing.Size(235, 63);
            this._panelPixels.TabIndex = 13;
            // 
            // UCTurnToParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._cbTurnToParameterType);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "UCTurnToParameter";
            this.Size = new System.Drawing.Size(244, 201);
            this._panelAngles.ResumeLayout(false);
            this._panelSlopeDistance.ResumeLayout(false);
            this._panelSlopeDistance.PerformLayout();
            this._panelVAngle.ResumeLayout(false);
            this._panelVAngle.PerformLayout();
            this._panelHAngle.ResumeLayout(false);
            this._panelHAngle.PerformLayout();
            this._panelHPixel.ResumeLayout(false);
            this._panelHPixel.PerformLayout();
            this._panelVPixel.ResumeLayout(false);
            this._panelVPixel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._panelPixels.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _cbTurnToParameterType;
        private System.Windows.Forms.Panel _panelAngles;
        private System.Windows.Forms.Panel _panelSlopeDistance;
        private System.Windows.Forms.TextBox _tbSlopeDistance;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel _panelVAngle;
        private System.Windows.Forms.TextBox _tbVAngle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel _panelHAngle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _tbHAngle;
        private System.Windows.Forms.Panel _panelHPixel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _tbHPixel;
        private System.Windows.Forms.Panel _panelVPixel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox _tbVPixel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel _panelPixels;
    }
}
