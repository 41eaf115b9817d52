/*
 * A WinForms user control that shows GNSS positioning results as a two-column Name/Value list.
 * SetObservations is the entry point: it moves itself onto the control's UI thread, clears the
 * list, then probes the observation container for a fixed sequence of observation types. For each
 * type present it appends one or more rows. Values go through the Units formatters for RMS,
 * precision, angles and heights, and through ToString for everything else. Row order follows the
 * order of the checks in the code, not the order of the container, and Clear shares the same
 * thread-marshalling pattern.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.Gnss.Positioning;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Control UCPositioningGrid for displaying GNSS positioning results.
    /// </summary>
    public partial class UCPositioningGrid : UserControl
    {
        #region Construction
        /// <summary>
        /// UCPositioningGrid constructor.
        /// </summary>
        public UCPositioningGrid()
        {
            // Needed for Windows Form Designer support
            InitializeComponent();
        }
        #endregion

        #region Overrides of Component
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, meaning Dispose was
            // called explicitly rather than from a finalizer, where other managed objects may
            // already be gone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call must run in both cases so the control's own window handle and
            // resources are released.
            base.Dispose(disposing);
        }
        #endregion

        #region Grid action
        /// <summary>
        /// Clear grid.
        /// </summary>
        public void Clear()
        {
            // InvokeRequired is true when the caller is not on the thread that created the
            // control's handle; Invoke runs Clear there and blocks until it finishes.
            if(InvokeRequired)
            {
                // Invoke on thread that create UI.
                Invoke(new Action(Clear));
                // Returning prevents the rest of the method from also touching listView from the
                // wrong thread after the marshalled call has already cleared it.
                return;
            }
            listView.Items.Clear();
        }

        /// <summary>
        /// Function for setting observations.
        /// </summary>
        /// <param name="observations">The observations.</param>
        public void SetObservations(IObservationContainer observations)
        {
            // A null container or a disposed control leaves the current rows untouched. Checking
            // this before InvokeRequired means no marshalling is attempted for a control that is
            // already disposed.
            if ((observations == null) || IsDisposed)
                return;

            // The marshalled call re-enters with the same argument, so the null and IsDisposed
            // checks run again on the UI thread.
            if (InvokeRequired)
            {
                // Invoke on thread that create UI.
                Invoke(new Action<IObservationContainer>(SetObservations), observations);
                return;
            }

            // Each call replaces the list rather than appending, so a container lacking a type the
            // previous one had also drops that row; here Clear is already on the UI thread and
            // runs directly.
            Clear();

            //---------------------------------------------------------------
            // Display all available observations.
            //---------------------------------------------------------------

            if (observations.HasObservation<ISolutionTypeObservation>(ObservationType.SolutionType))
            {
                // Every block follows the same rule: GetObservation is called only after
                // HasObservation confirms the type, so absent types simply produce no row.
                var observation = observations.GetObservation<ISolutionTypeObservation>(ObservationType.SolutionType);
                listView.Items.Add(new ListViewItem(new[] { "Solution type", observation.SolutionType.ToString() }));
            }

            if (observations.HasObservation<IHDSolutionTypeObservation>(ObservationType.HDSolutionType))
            {
                var observation = observations.GetObservation<IHDSolutionTypeObservation>(ObservationType.HDSolutionType);
                listView.Items.Add(new ListViewItem(new[] {"HD Solution type", observation.HDSolutionType.ToString()}));
            }

            if (observations.HasObservation<IGpsTimeObservation>(ObservationType.GpsTime))
            {
                var observation = observations.GetObservation<IGpsTimeObservation>(ObservationType.GpsTime);
                listView.Items.Add(new ListViewItem(new[] { "GPSTime", observation.GpsTime.ToString() }));
            }

            if (observations.HasObservation<ICorrectionAgeObservation>(ObservationType.CorrectionAge))
            {
                var observation = observations.GetObservation<ICorrectionAgeObservation>(ObservationType.CorrectionAge);
                listView.Items.Add(new ListViewItem(new[] { "Age", observation.Age.ToString() }));
            }

            if (observations.HasObservation<IRmsObservation>(ObservationType.Rms))
            {
                var observation = observations.GetObservation<IRmsObservation>(ObservationType.Rms);
                // RMS and both precision values are formatted by Units.StandardDeviations, while
                // counts, times and statuses use plain ToString.
                listView.Items.Add(new ListViewItem(new[] { "RMS", Units.StandardDeviations.Format(observation.Rms) }));
            }

            if (observations.HasObservation<IPrecisionObservation>(ObservationType.Precision))
            {
                var observation = observations.GetObservation<IPrecisionObservation>(ObservationType.Precision);
                listView.Items.Add(new ListViewItem(new[] { "Vertical precision", Units.StandardDeviations.Format(observation.VerticalPrecision) }));
                listView.Items.Add(new ListViewItem(new[] { "Horizontal precision", Units.StandardDeviations.Format(observation.HorizontalPrecision) }));
            }

            if (observations.HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
            {
                var observation = observations.GetObservation<ICoordinateObservation>(ObservationType.Coordinate);
                // Only Longitude, Latitude and Height are read from the coordinates, producing
                // three rows in that order.
                var coordinates = observation.Coordinates;
                listView.Items.Add(new ListViewItem(new[] { "Longitude", Units.Angles.Format(coordinates.Longitude) }));
                listView.Items.Add(new ListViewItem(new[] { "Latitude", Units.Angles.Format(coordinates.Latitude) }));
                listView.Items.Add(new ListViewItem(new[] { "Height", Units.Distances.Format(coordinates.Height) }));
            }

            // When a container holds both this and the extended dilution observation, the HDOP,
            // VDOP and PDOP rows appear twice, once from each block.
            if (observations.HasObservation<IDilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision))
            {
                var observation = observations.GetObservation<IDilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision);
                listView.Items.Add(new ListViewItem(new[] { "HDOP", observation.HDOP.ToString() }));
                listView.Items.Add(new ListViewItem(new[] { "VDOP", observation.VDOP.ToString() }));
                listView.Items.Add(new ListViewItem(new[] { "PDOP", observation.PDOP.ToString() }));
            }

            // The extended block adds TDOP and GDOP after the three shared values, giving five
            // rows.
            if (observations.HasObservation<IExtendedDilutionOfPrecisionObservation>(ObservationType.ExtendedDilutionOfPrecision))
            {
                var observation = observations.GetObservation<IExtendedDilutionOfPrecisionObservation>(ObservationType.ExtendedDilutionOfPrecision);
                listView.Items.Add(new ListViewItem(new[] { "HDOP", observation.HDOP.ToString() }));
                listView.Items.Add(new ListViewItem(new[] { "VDOP", observation.VDOP.ToString() }));
                listView.Items.Add(new ListViewItem(new[] { "PDOP", observation.PDOP.ToString() }));
                listView.Items.Add(new ListViewItem(new[] { "TDOP", observation.TDOP.ToString() }));
                listView.Items.Add(new ListViewItem(new[] { "GDOP", observation.GDOP.ToString() }));
            }

            if (observations.HasObservation<IEpochObservation>(ObservationType.Epoch))
            {
                var observation = observations.GetObservation<IEpochObservation>(ObservationType.Epoch);
                listView.Items.Add(new ListViewItem(new[] { "Epochs", observation.Epoch.ToString() }));
            }

            if (observations.HasObservation<ISatellitesObservation>(ObservationType.Satellites))
            {
                var observation = observations.GetObservation<ISatellitesObservation>(ObservationType.Satellites);
                listView.Items.Add(new ListViewItem(new[] { "Satellites", observation.NumberOfSatellites.ToString() }));
            }

            if (observations.HasObservation<IRtkStatusObservation>(ObservationType.RtkStatus))
            {
                var observation = observations.GetObservation<IRtkStatusObservation>(ObservationType.RtkStatus);
                listView.Items.Add(new ListViewItem(new[] { "RtkErrorStatus", observation.RTKErrorStatus.ToString() }));
            }

            if (observations.HasObservation<IReferenceSystemObservation>(ObservationType.ReferenceSystem))
            {
                var observation = observations.GetObservation<IReferenceSystemObservation>(ObservationType.ReferenceSystem);
                listView.Items.Add(new ListViewItem(new[] { "ReferenceSystem", observation.ReferenceSystem.ToString() }));
            }

            if (observations.HasObservation<IITRFObservation>(ObservationType.ITRF))
            {
                var observation = observations.GetObservation<IITRFObservation>(ObservationType.ITRF);
                listView.Items.Add(new ListViewItem(new[] { "TectonicPlate", observation.TectonicPlate.ToString() }));
                // The ITRF epoch uses the invariant culture, so its decimal separator does not
                // follow the user's locale, unlike the parameterless numeric ToString calls above,
                // which use the current culture.
                listView.Items.Add(new ListViewItem(new[] { "ITRFEpoch", observation.Epoch.ToString(CultureInfo.InvariantCulture) }));
            }
        }
        #endregion
    }
}
