/*
 * Shows live RTK survey data in a panel beside the connection settings control. The constructor
 * hands the survey and status panel to the settings control, subscribes to three survey events,
 * then starts the survey, and Dispose removes the same three handlers. Each handler checks
 * InvokeRequired and re-enters itself on the UI thread before it touches any control. A reference
 * station update rebuilds the name/value list, a survey state change away from the default state
 * empties that list, and an XFill change replaces the text box contents.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.Gnss.Rtk;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal class UCRTKSurvey : UCRTKBase
	{
		private IContainer components;
		private RtkConnectionSettingsControl connectionSettingsControl;
		private TabControl tabControlEvents;
		private TabPage tabPageReferenceStation;
		private PropertyGrid propertyGridReferenceStation;
		private TabPage tabPageXFill;
		private TextBox textBoxXFillState;
		private Label label1;
		private ListView listViewReferenceStation;
		private ColumnHeader columnHeaderName;
		private ColumnHeader columnHeaderValue;

		/// <summary>
		/// rtk must not be null: its events are subscribed directly here, and Dispose later
		/// unsubscribes through _Interface without a null check.
		/// </summary>
		public UCRTKSurvey(IStatusDisplay statusDisplay, ISsiRtkSurvey rtk)
			: base(statusDisplay, rtk)
		{
			this.InitializeComponent();
			// The settings control gets the survey and status panel before anything starts. The
			// three handlers are attached before StartSurvey, so updates raised once the survey
			// starts reach this panel.
			this.connectionSettingsControl.SetRtkContext(rtk, this._Status);
			// Register listeners for events
			rtk.ReferenceStationUpdated += this.RtkOnReferenceStationUpdated;
			rtk.SurveyStateChanged += this.RtkOnSurveyStateChanged;
			rtk.XFillStateChanged += this.RtkOnXFillStateChanged;
			this.connectionSettingsControl.StartSurvey();
		}

		protected override void Dispose(bool disposing)
		{
			// Handlers are removed only on explicit disposal, and the finalizer path (disposing
			// false) touches no managed objects.
			if(disposing)
			{
				// Unregister listeners for events
				_Interface.ReferenceStationUpdated	-= this.RtkOnReferenceStationUpdated;
				_Interface.SurveyStateChanged		-= this.RtkOnSurveyStateChanged;
				_Interface.XFillStateChanged        -= this.RtkOnXFillStateChanged;
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// NOTE: Do not modify the contents of this method.
		/// </summary>
		private void RtkOnXFillStateChanged( object sender, XFillStateChangedEventArgs xFillStateChangedEventArgs )
		{
			if( this.InvokeRequired )
			{
				// Invoke blocks until the UI thread has run this same method with the sender and
				// args taken from the array in order. The early return keeps the calling thread
				// from writing to the text box.
				this.Invoke( new Action<object, XFillStateChangedEventArgs>( this.RtkOnXFillStateChanged ), new[] { sender, xFillStateChangedEventArgs } );
				return;
			}
			this.textBoxXFillState.Text = xFillStateChangedEventArgs.State.ToString();
		}

		/// <summary>
		/// NOTE: Do not modify the contents of this method.
		/// </summary>
		private void RtkOnSurveyStateChanged(object sender, SurveyStateChangedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action<object, SurveyStateChangedEventArgs>(this.RtkOnSurveyStateChanged), new[] { sender, e });
				return;
			}
			// Keep displayed values while the survey is in its initial state
			if (e.SurveyState == default(SurveyState))
			{
				return;
			}
			// Any other state drops the rows of the last reference station so stale values are not
			// shown, and the next ReferenceStationUpdated fills them again.
			this.listViewReferenceStation.Items.Clear();
		}

		/// <summary>
		/// NOTE: Do not modify the contents of this method.
		/// </summary>
		private void RtkOnReferenceStationUpdated(object sender, ReferenceStationUpdateEventArgs e)
		{
			if (this.IsDisposed)
			{
				// Handle situation that event can be called after closing the UI
				// Unsubscribing from an event can fail because you can't guarantee that
				// it is being raised from the main thread.
				// Note: this must be handled in all your code.
				return;
			}
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<ReferenceStationUpdateEventArgs>(this.RtkOnReferenceStationUpdated), new[] { sender, e });
				return;
			}
			// Latitude and longitude are formatted as angles by the Units formatter, while
			// altitude, ID and antenna height use the current culture's number format.
			Units coordinatesUnits = Units.Angles;

			// The list is rebuilt from scratch on each update: six rows always, plus Code and
			// AntennaID when advanced base data is present. A station without that data therefore
			// shows six rows.
			this.listViewReferenceStation.Items.Clear();
			// Coordinates.
			this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "Latitude", coordinatesUnits.Format(e.ReferenceStation.Coordinates.Latitude) }));
			this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "Longitude", coordinatesUnits.Format(e.ReferenceStation.Coordinates.Longitude) }));
			this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "Altitude", e.ReferenceStation.Coordinates.Height.ToString(CultureInfo.CurrentCulture) }));
			this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "Name", e.ReferenceStation.Name }));
			this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "ID", e.ReferenceStation.ID.ToString(CultureInfo.CurrentCulture) }));
			this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "AntennaHeight", e.ReferenceStation.AntennaHeight.ToString(CultureInfo.CurrentCulture) }));
			// Advanced base data
			if (e.ReferenceStation.AdvancedBaseData != null)
			{
				this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "Code", e.ReferenceStation.AdvancedBaseData.Code}));
				this.listViewReferenceStation.Items.Add(new ListViewItem( new[] { "AntennaID", e.ReferenceStation.AdvancedBaseData.AntennaId.ToString(CultureInfo.CurrentCulture)}));
			}
		}

		private void connectionSettingsControl_Load(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// In this layout the settings control fills the space left of a 200-pixel tab control
		/// docked right, which holds the reference station list and the XFill state box.
		/// </summary>
		private void InitializeComponent()
		{
			this.connectionSettingsControl = new Trimble.Ssi.SampleApp.Controls.RtkConnectionSettingsControl();
			this.tabControlEvents = new System.Windows.Forms.TabControl();
			this.tabPageReferenceStation = new System.Windows.Forms.TabPage();
			this.listViewReferenceStation = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
			this.propertyGridReferenceStation = new System.Windows.Forms.PropertyGrid();
			this.tabPageXFill = new System.Windows.Forms.TabPage();
			this.textBoxXFillState = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControlEvents.SuspendLayout();
			this.tabPageReferenceStation.SuspendLayout();
			this.tabPageXFill.SuspendLayout();
			this.SuspendLayout();
			// 
			// connectionSettingsControl
			// 
			this.connectionSettingsControl.AutoSize = true;
			this.connectionSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.connectionSettingsControl.Location = new System.Drawing.Point(0, 0);
			this.connectionSettingsControl.Name = "connectionSettingsControl";
			this.connectionSettingsControl.Size = new System.Drawing.Size(385, 341);
			this.connectionSettingsControl.TabIndex = 0;
			this.connectionSettingsControl.Load += new System.EventHandler(this.connectionSettingsControl_Load);
			// 
			// tabControlEvents
			// 
			this.tabControlEvents.Controls.Add(this.tabPageReferenceStation);
			this.tabControlEvents.Controls.Add(this.tabPageXFill);
			this.tabControlEvents.Dock = System.Windows.Forms.DockStyle.Right;
			this.tabControlEvents.Location = new System.Drawing.Point(385, 0);
			this.tabControlEvents.Name = "tabControlEvents";
			this.tabControlEvents.SelectedIndex = 0;
			this.tabControlEvents.Size = new System.Drawing.Size(200, 341);
			this.tabControlEvents.TabIndex = 12;
			// 
			// tabPageReferenceStation
			// 
			this.tabPageReferenceStation.Controls.Add(this.listViewReferenceStation);
			this.tabPageReferenceStation.Controls.Add(this.propertyGridReferenceStation);
			this.tabPageReferenceStation.Location = new System.Drawing.Point(4, 22);
			this.tabPageReferenceStation.Name = "tabPageReferenceStation";
			this.tabPageReferenceStation.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageReferenceStation.Size = new System.Drawing.Size(192, 315);
			this.tabPageReferenceStation.TabIndex = 0;
			this.tabPageReferenceStation.Text = "RefStation";
			this.tabPageReferenceStation.UseVisualStyleBackColor = true;
			// 
			// listViewReferenceStation
			// 
			this.listViewReferenceStation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderName,
			this.columnHeaderValue});
			this.listViewReferenceStation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewReferenceStation.Location = new System.Drawing.Point(3, 3);
			this.listViewReferenceStation.Name = "listViewReferenceStation";
			this.listViewReferenceStation.Size = new System.Drawing.Size(186, 309);
			this.listViewReferenceStation.TabIndex = 13;
			this.listViewReferenceStation.UseCompatibleStateImageBehavior = false;
			this.listViewReferenceStation.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Text = "Name";
			this.columnHeaderName.Width = 80;
			// 
			// columnHeaderValue
			// 
			this.columnHeaderValue.Text = "Value";
			this.columnHeaderValue.Width = 100;
			// 
			// propertyGridReferenceStation
			// 
			this.propertyGridReferenceStation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridReferenceStation.Enabled = false;
			this.propertyGridReferenceStation.Location = new System.Drawing.Point(3, 3);
			this.propertyGridReferenceStation.Name = "propertyGridReferenceStation";
			this.propertyGridReferenceStation.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.propertyGridReferenceStation.Size = new System.Drawing.Size(186, 309);
			this.propertyGridReferenceStation.TabIndex = 0;
			this.propertyGridReferenceStation.ToolbarVisible = false;
			// 
			// tabPageXFill
			// 
			this.tabPageXFill.Controls.Add(this.textBoxXFillState);
			this.tabPageXFill.Controls.Add(this.label1);
			this.tabPageXFill.Location = new System.Drawing.Point(4, 22);
			this.tabPageXFill.Name = "tabPageXFill";
			this.tabPageXFill.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageXFill.Size = new System.Drawing.Size(192, 315);
			this.tabPageXFill.TabIndex = 3;
			this.tabPageXFill.Text = "XFill";
			this.tabPageXFill.UseVisualStyleBackColor = true;
			// 
			// textBoxXFillState
			// 
			this.textBoxXFillState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxXFillState.Location = new System.Drawing.Point(69, 6);
			this.textBoxXFillState.Name = "textBoxXFillState";
			this.textBoxXFillState.ReadOnly = true;
			this.textBoxXFillState.Size = new System.Drawing.Size(117, 20);
			this.textBoxXFillState.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "XFill State:";
			// 
			// UCRTKSurvey
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.connectionSettingsControl);
			this.Controls.Add(this.tabControlEvents);
			this.Name = "UCRTKSurvey";
			this.Size = new System.Drawing.Size(585, 341);
			this.tabControlEvents.ResumeLayout(false);
			this.tabPageReferenceStation.ResumeLayout(false);
			this.tabPageXFill.ResumeLayout(false);
			this.tabPageXFill.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
