namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    partial class UCTargetNoSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _labelInfo;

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
            this._labelInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _labelInfo
            // 
            this._labelInfo.AutoEllipsis = true;
            this._labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelInfo.Location = new System.Drawing.Point(0, 0);
            this._labelInfo.Name = "_labelInfo";
            this._labelInfo.Size = new System.Drawing.Size(293, 85);
            this._labelInfo.TabIndex = 0;
            this._labelInfo.Text = "This target does not require additional configuration.";
            this._labelInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UCTargetNoSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelInfo);
            this.Name = "UCTargetNoSettings";
            this.Size = new System.Drawing.Size(293, 85);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
