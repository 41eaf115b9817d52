/*
 * Displays each batch of positioning observations the interface raises, in a grid that fills the
 * control. The handler is attached in the constructor and detached in Dispose when disposing, so
 * the interface no longer calls into this control after disposal.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Gnss.Positioning;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Shows each new set of positioning observations in a UCPositioningGrid.
    /// </summary>
    internal class UCPositioning : UCPositioningBase
    {
        private UCPositioningGrid _positioningGrid;

        public UCPositioning(IStatusDisplay status, ISsiPositioning positioning)
            : base(status, positioning)
        {
            InitializeComponent();
            // InitializeComponent runs first, so the grid exists before the handler can receive
            // any observation.
            _Interface.NewPositioningObservations += PositioningOnNewPositioningObservations;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Interface.NewPositioningObservations -= PositioningOnNewPositioningObservations;
            }
            base.Dispose(disposing);
        }

        private void PositioningOnNewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            // SetObservations marshals itself to the UI thread and ignores a disposed grid.
            _positioningGrid.SetObservations(e.GetObservations());
        }

        private void InitializeComponent()
        {
            this._positioningGrid = new Trimble.Ssi.SampleApp.Controls.UCPositioningGrid();
            this.SuspendLayout();
            // 
            // _positioningGrid
            // 
            this._positioningGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._positioningGrid.Location = new System.Drawing.Point(0, 0);
            this._positioningGrid.Name = "_positioningGrid";
            this._positioningGrid.Size = new System.Drawing.Size(326, 235);
            this._positioningGrid.TabIndex = 0;
            // 
            // UCPositioning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._positioningGrid);
            this.Name = "UCPositioning";
            this.Size = new System.Drawing.Size(326, 235);
            this.ResumeLayout(false);
        }
    }
}
