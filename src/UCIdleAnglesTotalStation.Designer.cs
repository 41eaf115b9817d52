namespace Trimble.Ssi.SampleApp.Controls
{
    partial class UCIdleAnglesTotalStation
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
            groupBox1 = new System.Windows.Forms.GroupBox();
            _btnStopStreaming = new System.Windows.Forms.Button();
            _btnStartStreaming = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            tbHa = new System.Windows.Forms.TextBox();
            tbVa = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            _btnGetIdleAngles = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            tbHaManual = new System.Windows.Forms.TextBox();
            tbVaManual = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            panelStreamingState = new System.Windows.Forms.Panel();
            textBoxStreamingState = new System.Windows.Forms.TextBox();
            labelStreamingState = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            panelStreamingState.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_btnStopStreaming);
            groupBox1.Controls.Add(_btnStartStreaming);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(tbHa);
            groupBox1.Controls.Add(tbVa);
            groupBox1.Controls.Add(label3);
            groupBox1.Location = new System.Drawing.Point(3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(185, 120);
            groupBox1.TabIndex = 33;
            groupBox1.TabStop = false;
            groupBox1.Text = "Idle Angles Stream";
            // 
            // _btnStopStreaming
            // 
            _btnStopStreaming.Location = new System.Drawing.Point(94, 19);
            _btnStopStreaming.Name = "_btnStopStreaming";
            _btnStopStreaming.Size = new System.Drawing.Size(75, 23);
            _btnStopStreaming.TabIndex = 32;
            _btnStopStreaming.Text = "Stop";
            _btnStopStreaming.UseVisualStyleBackColor = true;
            _btnStopStreaming.Click += BtnStopStreamingOnClick;
            // 
            // _btnStartStreaming
            // 
            _btnStartStreaming.Location = new System.Drawing.Point(13, 19);
            _btnStartStreaming.Name = "_btnStartStreaming";
            _btnStartStreaming.Size = new System.Drawing.Size(75, 23);
            _btnStartStreaming.TabIndex = 31;
            _btnStartStreaming.Text = "Start";
            _btnStartStreaming.UseVisualStyleBackColor = true;
            _btnStartStreaming.Click += BtnStartStreamingOnClick;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(19, 60);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(25, 13);
            label2.TabIndex = 27;
            label2.Text = "HA:";
            // 
            // tbHa
            // 
            tbHa.Location = new System.Drawing.Point(50, 57);
            tbHa.Name = "tbHa";
            tbHa.ReadOnly = true;
            tbHa.Size = new System.Drawing.Size(100, 20);
            tbHa.TabIndex = 28;
            // 
            // tbVa
            // 
            tbVa.Location = new System.Drawing.Point(50, 83);
            tbVa.Name = "tbVa";
            tbVa.ReadOnly = true;
            tbVa.Size = new System.Drawing.Size(100, 20);
            tbVa.TabIndex = 30;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(20, 86);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(24, 13);
            label3.TabIndex = 29;
            label3.Text = "VA:";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(_btnGetIdleAngles);
            groupBox2.Controls.Add(label1);
            groupBox2.Controls.Add(tbHaManual);
            groupBox2.Controls.Add(tbVaManual);
            groupBox2.Controls.Add(label4);
            groupBox2.Location = new System.Drawing.Point(196, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(185, 120);
            groupBox2.TabIndex = 34;
            groupBox2.TabStop = false;
            groupBox2.Text = "Manual";
            // 
            // _btnGetIdleAngles
            // 
            _btnGetIdleAngles.Location = new System.Drawing.Point(13, 19);
            _btnGetIdleAngles.Name = "_btnGetIdleAngles";
            _btnGetIdleAngles.Size = new System.Drawing.Size(75, 23);
            _btnGetIdleAngles.TabIndex = 31;
            _btnGetIdleAngles.Text = "Get";
            _btnGetIdleAngles.UseVisualStyleBackColor = true;
            _btnGetIdleAngles.Click += BtnGetIdleAnglesOnClick;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(19, 60);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(25, 13);
            label1.TabIndex = 27;
            label1.Text = "HA:";
            // 
            // tbHaManual
            // 
            tbHaManual.Location = new System.Drawing.Point(50, 57);
            tbHaManual.Name = "tbHaManual";
            tbHaManual.ReadOnly = true;
            tbHaManual.Size = new System.Drawing.Size(100, 20);
            tbHaManual.TabIndex = 28;
            // 
            // tbVaManual
            // 
            tbVaManual.Location = new System.Drawing.Point(50, 83);
            tbVaManual.Name = "tbVaManual";
            tbVaManual.ReadOnly = true;
            tbVaManual.Size = new System.Drawing.Size(100, 20);
            tbVaManual.TabIndex = 30;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(20, 86);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(24, 13);
            label4.TabIndex = 29;
            label4.Text = "VA:";
            // 
            // panelStreamingState
            // 
            panelStreamingState.Controls.Add(textBoxStreamingState);
            panelStreamingState.Controls.Add(labelStreamingState);
            panelStreamingState.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelStreamingState.Location = new System.Drawing.Point(0, 124);
            panelStreamingState.Name = "panelStreamingState";
            panelStreamingState.Size = new System.Drawing.Size(386, 26);
            panelStreamingState.TabIndex = 35;
            // 
            // textBoxStreamingState
            // 
            textBoxStreamingState.Location = new System.Drawing.Point(295, 3);
            textBoxStreamingState.Name = "textBoxStreamingState";
            textBoxStreamingState.ReadOnly = true;
            textBoxStreamingState.Size = new System.Drawing.Size(88, 20);
            textBoxStreamingState.TabIndex = 37;
            // 
            // labelStreamingState
            // 
            labelStreamingState.AutoSize = true;
            labelStreamingState.Location = new System.Drawing.Point(204, 6);
            labelStreamingState.Name = "labelStreamingState";
            labelStreamingState.Size = new System.Drawing.Size(85, 13);
            labelStreamingState.TabIndex = 36;
            labelStreamingState.Text = "Streaming State:";
            // 
            // UCIdleAnglesTotalStation
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panelStreamingState);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Name = "UCIdleAnglesTotalStation";
            Size = new System.Drawing.Size(386, 150);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            panelStreamingState.ResumeLayout(false);
            panelStreamingState.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbHa;
        private System.Windows.Forms.TextBox tbVa;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _btnStopStreaming;
        private System.Windows.Forms.Button _btnStartStreaming;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbHaManual;
        private System.Windows.Forms.TextBox tbVaManual;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button _btnGetIdleAngles;
        private System.Windows.Forms.Panel panelStreamingState;
        private System.Windows.Forms.TextBox textBoxStreamingState;
        private System.Windows.Forms.Label labelStreamingState;
    }
}
