using System.Windows.Forms;
using Trimble.Ssi.SampleApp;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCRtxQuickStart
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
            this.groupBoxRtxState = new System.Windows.Forms.GroupBox();
            this.textBoxRtxInitialzationState = new System.Windows.Forms.TextBox();
            this.groupBoxInit = new System.Windows.Forms.GroupBox();
            this.buttonInit = new System.Windows.Forms.Button();
            this.buttonComplete = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.textBoxLongitude = new System.Windows.Forms.TextBox();
            this.textBoxLatitude = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCurrent = new System.Windows.Forms.Button();
            this.groupBoxRtxState.SuspendLayout();
            this.groupBoxInit.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRtxState
            // 
            this.groupBoxRtxState.Controls.Add(this.textBoxRtxInitialzationState);
            this.groupBoxRtxState.Location = new System.Drawing.Point(4, 4);
            this.groupBoxRtxState.Name = "groupBoxRtxState";
            this.groupBoxRtxState.Size = new System.Drawing.Size(217, 47);
            this.groupBoxRtxState.TabIndex = 0;
            this.groupBoxRtxState.TabStop = false;
            this.groupBoxRtxState.Text = "RtxInitialization state";
            // 
            // textBoxRtxInitialzationState
            // 
            this.textBoxRtxInitialzationState.Location = new System.Drawing.Point(7, 20);
            this.textBoxRtxInitialzationState.Name = "textBoxRtxInitialzationState";
            this.textBoxRtxInitialzationState.Size = new System.Drawing.Size(204, 20);
            this.textBoxRtxInitialzationState.TabIndex = 0;
            // 
            // groupBoxInit
            // 
            this.groupBoxInit.Controls.Add(this.buttonInit);
            this.groupBoxInit.Controls.Add(this.buttonComplete);
            this.groupBoxInit.Controls.Add(this.label3);
            this.groupBoxInit.Controls.Add(this.textBoxHeight);
            this.groupBoxInit.Controls.Add(this.textBoxLongitude);
            this.groupBoxInit.Controls.Add(this.textBoxLatitude);
            this.groupBoxInit.Controls.Add(this.label2);
            this.groupBoxInit.Controls.Add(this.label1);
            this.groupBoxInit.Location = new System.Drawing.Point(4, 58);
            this.groupBoxInit.Name = "groupBoxInit";
            this.groupBoxInit.Size = new System.Drawing.Size(217, 126);
            this.groupBoxInit.TabIndex = 1;
            this.groupBoxInit.TabStop = false;
            this.groupBoxInit.Text = "Initialization";
            // 
            // buttonInit
            // 
            this.buttonInit.Location = new System.Drawing.Point(9, 98);
            this.buttonInit.Name = "buttonInit";
            this.buttonInit.Size = new System.Drawing.Size(95, 23);
            this.buttonInit.TabIndex = 7;
            this.buttonInit.Text = "Initialize";
            this.buttonInit.UseVisualStyleBackColor = true;
            this.buttonInit.Click += ButtonInitOnClick;
            // 
            // buttonComplete
            // 
            this.buttonComplete.Location = new System.Drawing.Point(110, 98);
            this.buttonComplete.Name = "buttonComplete";
            this.buttonComplete.Size = new System.Drawing.Size(101, 23);
            this.buttonComplete.TabIndex = 6;
            this.buttonComplete.Text = "Complete";
            this.buttonComplete.UseVisualStyleBackColor = true;
            this.buttonComplete.Click += ButtonCompleteOnClick;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Height:";
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Location = new System.Drawing.Point(87, 72);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(124, 20);
            this.textBoxHeight.TabIndex = 4;
            // 
            // textBoxLongitude
            // 
            this.textBoxLongitude.Location = new System.Drawing.Point(87, 46);
            this.textBoxLongitude.Name = "textBoxLongitude";
            this.textBoxLongitude.Size = new System.Drawing.Size(124, 20);
            this.textBoxLongitude.TabIndex = 3;
            // 
            // textBoxLatitude
            // 
            this.textBoxLatitude.Location = new System.Drawing.Point(87, 20);
            this.textBoxLatitude.Name = "textBoxLatitude";
            this.textBoxLatitude.Size = new System.Drawing.Size(124, 20);
            this.textBoxLatitude.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Longitude:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Latitude:";
            // 
            // buttonCurrent
            // 
            this.buttonCurrent.Location = new System.Drawing.Point(227, 102);
            this.buttonCurrent.Name = "buttonCurrent";
            this.buttonCurrent.Size = new System.Drawing.Size(67, 23);
            this.buttonCurrent.TabIndex = 2;
            this.buttonCurrent.Text = "<- Current";
            this.buttonCurrent.UseVisualStyleBackColor = true;
            this.buttonCurrent.Click += ButtonCurrentOnClick;
            // 
            // UCRtxQuickStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCurrent);
            this.Controls.Add(this.groupBoxInit);
            this.Controls.Add(this.groupBoxRtxState);
            this.Name = "UCRtxQuickStart";
            this.Size = new System.Drawing.Size(307, 188);
            this.groupBoxRtxState.ResumeLayout(false);
            this.groupBoxRtxState.PerformLayout();
            this.groupBoxInit.ResumeLayout(false);
            this.groupBoxInit.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxRtxState;
        private System.Windows.Forms.TextBox textBoxRtxInitialzationState;
        private System.Windows.Forms.GroupBox groupBoxInit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxHeight;
        private System.Windows.Forms.TextBox textBoxLongitude;
        private System.Windows.Forms.TextBox textBoxLatitude;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonInit;
        private System.Windows.Forms.Button buttonComplete;
        private System.Windows.Forms.Button buttonCurrent;
    }
}
