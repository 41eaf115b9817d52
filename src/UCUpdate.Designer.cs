using System.ComponentModel;

namespace Trimble.Ssi.SampleApp.Controls
{
    partial class UCUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
        private void InitializeComponent()
        {
            this.btnUpdate = new System.Windows.Forms.Button();
            this.lblLastUpdated = new System.Windows.Forms.Label();
            this.tbLastUpdated = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(135, 29);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.BtnUpdateOnClick);
            // 
            // lblLastUpdated
            // 
            this.lblLastUpdated.AutoSize = true;
            this.lblLastUpdated.Location = new System.Drawing.Point(3, 6);
            this.lblLastUpdated.Name = "lblLastUpdated";
            this.lblLastUpdated.Size = new System.Drawing.Size(74, 13);
            this.lblLastUpdated.TabIndex = 6;
            this.lblLastUpdated.Text = "Last Updated:" ;
            // 
            // tbLastUpdated
            // 
            this.tbLastUpdated.Location = new System.Drawing.Point(98, 3);
            this.tbLastUpdated.Name = "tbLastUpdated";
            this.tbLastUpdated.ReadOnly = true;
            this.tbLastUpdated.Size = new System.Drawing.Size(112, 20);
            this.tbLastUpdated.TabIndex = 7;
            // 
            // UCUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbLastUpdated);
            this.Controls.Add(this.lblLastUpdated);
            this.Controls.Add(this.btnUpdate);
            this.Name = "UCUpdate";
            this.Size = new System.Drawing.Size(214, 56);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        protected internal System.Windows.Forms.Button btnUpdate;
        protected internal System.Windows.Forms.Label lblLastUpdated;
        protected internal System.Windows.Forms.TextBox tbLastUpdated;
    }
}
