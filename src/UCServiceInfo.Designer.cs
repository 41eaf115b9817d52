using System.ComponentModel;
using System.Windows.Forms;

namespace Trimble.Ssi.SampleApp.Controls
{
    partial class UCServiceInfo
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
            this.listViewServiceInfo = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(202, 3);
            // 
            // lblLastUpdated
            // 
            this.lblLastUpdated.Location = new System.Drawing.Point(4, 8);
            // 
            // tbLastUpdated
            // 
            this.tbLastUpdated.Location = new System.Drawing.Point(84, 5);
            this.tbLastUpdated.Text = "04.01.2012 15:12:37";
            // 
            // listViewServiceInfo
            // 
            this.listViewServiceInfo.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.listViewServiceInfo.Columns.AddRange(new[] {
            this.columnHeaderName,
            this.columnHeaderValue});
            this.listViewServiceInfo.FullRowSelect = true;
            this.listViewServiceInfo.GridLines = true;
            this.listViewServiceInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewServiceInfo.Location = new System.Drawing.Point(3, 31);
            this.listViewServiceInfo.Name = "listViewServiceInfo";
            this.listViewServiceInfo.Size = new System.Drawing.Size(340, 197);
            this.listViewServiceInfo.TabIndex = 8;
            this.listViewServiceInfo.UseCompatibleStateImageBehavior = false;
            this.listViewServiceInfo.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 127;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 175;
            // 
            // UCServiceInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewServiceInfo);
            this.Name = "UCServiceInfo";
            this.Size = new System.Drawing.Size(346, 231);
            this.Controls.SetChildIndex(this.tbLastUpdated, 0);
            this.Controls.SetChildIndex(this.lblLastUpdated, 0);
            this.Controls.SetChildIndex(this.btnUpdate, 0);
            this.Controls.SetChildIndex(this.listViewServiceInfo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ListView listViewServiceInfo;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
    }
}
