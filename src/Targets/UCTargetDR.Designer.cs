namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    partial class UCTargetDR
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
            this._cbUseLaser = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _cbUseLaser
            // 
            this._cbUseLaser.AutoSize = true;
            this._cbUseLaser.Location = new System.Drawing.Point(15, 3);
            this._cbUseLaser.Name = "_cbUseLaser";
            this._cbUseLaser.Size = new System.Drawing.Size(110, 17);
            this._cbUseLaser.TabIndex = 2;
            this._cbUseLaser.Text = "Use Laser Pointer";
            this._cbUseLaser.UseVisualStyleBackColor = true;
            this._cbUseLaser.CheckedChanged += new System.EventHandler(this.OnLaserPointerChanged);
            // 
            // UCTargetDR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cbUseLaser);
            this.Name = "UCTargetDR";
            this.Size = new System.Drawing.Size(257, 55);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _cbUseLaser;



    }
}
