/*
 * Shows the satellites the receiver is tracking as a details list, one row per satellite with
 * system, PRN, elevation and azimuth. The list is filled when the control loads and again on each
 * Get click, both through UpdateSatellites. That method clears the list and then asks the
 * satellites interface for the current set. Angles go through the shared angle formatter, and the
 * PRN uses the current culture.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.Gnss.Satellites;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Lists the satellites the receiver tracks; Get reads them anew.
    /// </summary>
    internal class UCSatellites : UCSatellitesBase
    {
        private Button _buttonGet;
        private ListView _listViewSatellites;
        private ColumnHeader _columnHeaderSystem;
        private ColumnHeader _columnHeaderPrn;
        private ColumnHeader _columnHeaderElevation;
        private ColumnHeader _columnHeaderAzimuth;

        public UCSatellites(IStatusDisplay status, ISsiSatellites satellites)
            : base(status, satellites)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The base load runs first; the read then fills the list without a click.
            UpdateSatellites();
        }

        private void ButtonGetOnClick(object sender, EventArgs e)
        {
            UpdateSatellites();
        }

        private void UpdateSatellites()
        {
            _Status.SetOperationBegin("Getting tracked satellites");
            try
            {
                // Clearing comes before the read, so if the call throws, the old set is not left
                // in view; rows added before an exception part way through stay listed.
                _listViewSatellites.Items.Clear();
                foreach (ISatellite satellite in _Interface.ListTrackedSatellites())
                {
                    _listViewSatellites.Items.Add(new ListViewItem(new[]
                    {
                        satellite.System.ToString(),
                        satellite.Prn.ToString(CultureInfo.CurrentCulture),
                        Units.Angles.Format(satellite.Elevation),
                        Units.Angles.Format(satellite.Azimuth)
                    }));
                }
                _Status.SetOperationSuccess("Getting tracked satellites");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Getting tracked satellites", ex);
            }
        }

        private void InitializeComponent()
        {
            this._buttonGet = new System.Windows.Forms.Button();
            this._listViewSatellites = new System.Windows.Forms.ListView();
            this._columnHeaderSystem = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderPrn = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderElevation = new System.Windows.Forms.ColumnHeader();
            this._columnHeaderAzimuth = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _buttonGet
            // 
            this._buttonGet.Dock = System.Windows.Forms.DockStyle.Top;
            this._buttonGet.Location = new System.Drawing.Point(0, 0);
            this._buttonGet.Name = "_buttonGet";
            this._buttonGet.Size = new System.Drawing.Size(326, 23);
            this._buttonGet.TabIndex = 0;
            this._buttonGet.Text = "Get";
            this._buttonGet.UseVisualStyleBackColor = true;
            this._buttonGet.Click += new System.EventHandler(this.ButtonGetOnClick);
            // 
            // _listViewSatellites
            // 
            this._listViewSatellites.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeaderSystem,
            this._columnHeaderPrn,
            this._columnHeaderElevation,
            this._columnHeaderAzimuth});
            this._listViewSatellites.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listViewSatellites.Location = new System.Drawing.Point(0, 23);
            this._listViewSatellites.Name = "_listViewSatellites";
            this._listViewSatellites.Size = new System.Drawing.Size(326, 212);
            this._listViewSatellites.TabIndex = 1;
            this._listViewSatellites.UseCompatibleStateImageBehavior = false;
            this._listViewSatellites.View = System.Windows.Forms.View.Details;
            // 
            // _columnHeaderSystem
            // 
            this._columnHeaderSystem.Text = "System";
            this._columnHeaderSystem.Width = 70;
            // 
            // _columnHeaderPrn
            // 
            this._columnHeaderPrn.Text = "PRN";
            this._columnHeaderPrn.Width = 50;
            // 
            // _columnHeaderElevation
            // 
            this._columnHeaderElevation.Text = "Elevation";
            this._columnHeaderElevation.Width = 90;
            // 
            // _columnHeaderAzimuth
            // 
            this._columnHeaderAzimuth.Text = "Azimuth";
            this._columnHeaderAzimuth.Width = 90;
            // 
            // UCSatellites
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._listViewSatellites);
            this.Controls.Add(this._buttonGet);
            this.Name = "UCSatellites";
            this.Size = new System.Drawing.Size(326, 235);
            this.ResumeLayout(false);
        }
    }
}
