/*
 * Shows the observations of one total-station measurement as name/value rows in a list view and
 * lets the user copy them with Ctrl+C. SetMeasurement and Clear may be called from any thread;
 * both re-invoke themselves on the UI thread before touching the list. SetMeasurement rebuilds the
 * list from scratch each time, so the rows always reflect only the latest container. GetListText
 * reads the rows back for the clipboard.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.TotalStation.Observations;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// User control that displays a measurement in a list view.
    /// </summary>
    internal partial class UCMeasurement : UserControl
    {
        /// <summary>
        /// Constructor. Initializes the UI controls.
        /// </summary>
        public UCMeasurement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the controls to default values.
        /// </summary>
        public void Clear()
        {
            if (InvokeRequired)
            {
                // Invoke waits until the UI thread has run Clear, and the return stops the list
                // from being touched off that thread.
                Invoke(new Action(Clear));
                return;
            }

            listView.Items.Clear();
        }

        /// <summary>
        /// Updates its controls to the specified measurement.
        /// </summary>
        /// <param name="measurement">The observation container of the latest measurement of the connected instrument.</param>
        public void SetMeasurement(IObservationContainer measurement)
        {
            // A null measurement leaves the rows of the previous measurement on screen.
            if (measurement == null)
                return;

            if (InvokeRequired)
            {
                // The measurement is passed along so the re-entered call repeats the null check
                // and then fills the list on the UI thread.
                Invoke(new Action<IObservationContainer>(SetMeasurement), measurement);
                return;
            }

            // Already on the UI thread here, so Clear empties the list directly instead of
            // re-invoking.
            Clear();
            // Each observation kind is optional and adds its rows only when present, in this fixed
            // order; a container with only angle and time observations yields HA, VA and UTC Time.
            var angleObservation = measurement.GetObservation<IAngleObservation>();
            if (angleObservation != null)
            {
                listView.Items.Add(new ListViewItem(new [] { "HA", Units.Angles.Format(angleObservation.Angles.HorizontalAngle) }));
                listView.Items.Add(new ListViewItem(new [] { "VA", Units.Angles.Format(angleObservation.Angles.VerticalAngle) }));
            }

            var distanceObservation = measurement.GetObservation<IDistanceObservation>();
            if (distanceObservation != null)
            {
                listView.Items.Add(new ListViewItem(new [] { "Slope Distance", Units.Distances.Format(distanceObservation.SlopeDistance) }));
            }

            var precisionObservation = measurement.GetObservation<IAnglePrecisionObservation>();
            if (precisionObservation != null)
            {
                listView.Items.Add(new ListViewItem(new [] { "HA Precision", Units.Angles.Format(precisionObservation.HorizontalAnglePrecision) }));
                listView.Items.Add(new ListViewItem(new [] { "VA Precision", Units.Angles.Format(precisionObservation.VerticalAnglePrecision) }));
            }

            var distPrecisionObservation = measurement.GetObservation<IDistancePrecisionObservation>();
            if (distPrecisionObservation != null)
            {
                listView.Items.Add(new ListViewItem(new [] { "Slope Distance Precision", Units.Distances.Format(distPrecisionObservation.SlopeDistancePrecision) }));
            }

            var tiltObservation = measurement.GetObservation<ITiltObservation>();
            if (tiltObservation != null)
            {
                listView.Items.Add(new ListViewItem(new [] { "Trunnion", Units.Angles.Format(tiltObservation.Trunnion) }));
                listView.Items.Add(new ListViewItem(new [] { "Sighting", Units.Angles.Format(tiltObservation.Sighting) }));
            }

            var timeObservation = measurement.GetObservation<ITimeObservation>();
            if (timeObservation != null)
            {
                // Only the short time is shown; the date part of the UTC value is dropped.
                listView.Items.Add(new ListViewItem(new [] { "UTC Time", timeObservation.TimeUtc.ToShortTimeString() }));
            }
        }

        private void ListViewOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Control)
            {
                var text = GetListText();
                // Clipboard.SetText rejects empty text, so an empty list leaves the clipboard
                // unchanged.
                if (!string.IsNullOrEmpty(text))
                    Clipboard.SetText(text);
            }
        }

        private string GetListText()
        {
            // Every row added by SetMeasurement has exactly two cells, so each row becomes "Name =
            // Value" and the rows are joined with newlines.
            return string.Join(Environment.NewLine,
                listView.Items.OfType<ListViewItem>()
                        .Select(item => item.SubItems[0].Text + " = " + item.SubItems[1].Text)
                        .ToArray());
        }
    }
}
