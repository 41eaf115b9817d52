namespace Trimble.Ssi.SampleApp.Controls
{
	public partial class UCSensor
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnConnect;
		private System.Windows.Forms.Button _btnStopConnect;
		private System.Windows.Forms.ListView _lvParameters;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button _btnDisconnect;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_sensor != null)
				{
					_sensor.ConnectionStateChanged -= OnConnectionStateChanged;

				}
			}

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
			this._btnConnect = new System.Windows.Forms.Button();
			this._btnStopConnect = new System.Windows.Forms.Button();
			this._lvParameters = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._btnDisconnect = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _btnConnect
			// 
			this._btnConnect.Location = new System.Drawing.Point(12, 17);
			this._btnConnect.Name = "_btnConnect";
			this._btnConnect.Size = new System.Drawing.Size(75, 23);
			this._btnConnect.TabIndex = 0;
			this._btnConnect.Text = "Connect...";
			this._btnConnect.UseVisualStyleBackColor = true;
			this._btnConnect.Click += new System.EventHandler(this.OnConnect);
			// 
			// _btnStopConnect
			// 
			this._btnStopConnect.Location = new System.Drawing.Point(93, 17);
			this._btnStopConnect.Name = "_btnStopConnect";
			this._btnStopConnect.Size = new System.Drawing.Size(75, 23);
			this._btnStopConnect.TabIndex = 1;
			this._btnStopConnect.Text = "Stop";
			this._btnStopConnect.UseVisualStyleBackColor = true;
			this._btnStopConnect.Click += new System.EventHandler(this.OnStopConnect);
			// 
			// _lvParameters
			// 
			this._lvParameters.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this._lvParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this._lvParameters.FullRowSelect = true;
			this._lvParameters.GridLines = true;
			this._lvParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lvParameters.Location = new System.Drawing.Point(12, 74);
			this._lvParameters.Name = "_lvParameters";
			this._lvParameters.Size = new System.Drawing.Size(338, 205);
			this._lvParameters.TabIndex = 3;
			this._lvParameters.UseCompatibleStateImageBehavior = false;
			this._lvParameters.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Connection Parameters";
			this.columnHeader1.Width = 139;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Value";
			this.columnHeader2.Width = 160;
			// 
			// _btnDisconnect
			// 
			this._btnDisconnect.Location = new System.Drawing.Point(12, 45);
			this._btnDisconnect.Name = "_btnDisconnect";
			this._btnDisconnect.Size = new System.Drawing.Size(75, 23);
			this._btnDisconnect.TabIndex = 4;
			this._btnDisconnect.Text = "Disconnect";
			this._btnDisconnect.UseVisualStyleBackColor = true;
			this._btnDisconnect.Click += new System.EventHandler(this.OnDisconnect);
			// 
			// UCSensor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._btnDisconnect);
			this.Controls.Add(this._lvParameters);
			this.Controls.Add(this._btnStopConnect);
			this.Controls.Add(this._btnConnect);
			this.Name = "UCSensor";
			this.Size = new System.Drawing.Size(391, 298);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
