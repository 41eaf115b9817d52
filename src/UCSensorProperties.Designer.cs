using Trimble.Ssi.Interfaces.Gnss.SensorProperties;
namespace Trimble.Ssi.SampleApp.Controls
{
    partial class UCSensorProperties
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
            this.listViewSensorProperties = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewSensorProperties
            // 
            this.listViewSensorProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSensorProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderValue});
            this.listViewSensorProperties.FullRowSelect = true;
            this.listViewSensorProperties.GridLines = true;
            this.listViewSensorProperties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewSensorProperties.Location = new System.Drawing.Point(0, 0);
            this.listViewSensorProperties.Name = "listViewSensorProperties";
            this.listViewSensorProperties.Size = new System.Drawing.Size(346, 231);
            this.listViewSensorProperties.TabIndex = 9;
            this.listViewSensorProperties.UseCompatibleStateImageBehavior = false;
            this.listViewSensorProperties.View = System.Windows.Forms.View.Details;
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
            // UCSensorProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewSensorProperties);
            this.Name = "UCSensorProperties";
            this.Size = new System.Drawing.Size(346, 231);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewSensorProperties;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
    }
}
