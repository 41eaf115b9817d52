/*
 * Drives RTX quick-start initialization: the user enters latitude, longitude and height, starts
 * reference-position initialization, then completes it, each through a Begin call whose callback
 * reports the outcome to the status display. A subscription to positioning observations keeps the
 * latest coordinates so the Current button can copy them into the input boxes. The state text box
 * follows RtxInitializationStateChanged, marshalled to the UI thread. Both subscriptions are made
 * in the constructor and removed in Dispose.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.Positioning;
using Trimble.Ssi.Interfaces.Gnss.RtxQuickStart;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCRtxQuickStart : UCRtxQuickStartBase
    {
        /// <summary>
        /// Null until a coordinate observation arrives; while null the Current button leaves the
        /// inputs unchanged.
        /// </summary>
        private Coordinates _lastCoordinates;
        private ISsiPositioning _positioning;
        public UCRtxQuickStart(IStatusDisplay status, ISsiRtxQuickStartBeta quickStartBeta, ISsiPositioning positioning)
            : base(status, quickStartBeta)
        {
            InitializeComponent();
            _positioning = positioning;
            _positioning.NewPositioningObservations += PositioningOnNewPositioningObservations;
            // Shows the state at construction; later changes arrive through the event subscribed
            // next.
            textBoxRtxInitialzationState.Text = _Interface.CurrentState.ToString();

            _Interface.RtxInitializationStateChanged += InterfaceOnRtxInitializationStateChanged;
        }

        private void PositioningOnNewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            var observations = e.GetObservations();
            // Observations without a coordinate keep the previous value.
            if (observations.HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
            {
                _lastCoordinates = observations.GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _positioning.NewPositioningObservations -= PositioningOnNewPositioningObservations;
                _Interface.RtxInitializationStateChanged -= InterfaceOnRtxInitializationStateChanged;

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InterfaceOnRtxInitializationStateChanged(object sender, RtxInitializationStateChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                // Invoke re-runs this handler on the UI thread; the return keeps the original call
                // from touching the text box off that thread.
                Invoke(new Action<object, RtxInitializationStateChangedEventArgs>(InterfaceOnRtxInitializationStateChanged), sender, e);
                return;
            }

            textBoxRtxInitialzationState.Text = e.State.ToString();
        }

        private void ButtonInitOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Initialize Rtx position");
            try
            {
                // A FormatException from any of the three parses stops before the Begin call and
                // is shown as status text, not as a failed operation.
                var lat = Units.Angles.Parse(textBoxLatitude.Text);
                var lon = Units.Angles.Parse(textBoxLongitude.Text);
                var height = Units.Distances.Parse(textBoxHeight.Text);
                // Returns at once; the result is collected in OnInitRtxReferencePositionCompleted.
                _Interface.BeginInitRtxReferencePosition(new Coordinates(lat, lon, height), OnInitRtxReferencePositionCompleted);
            }
            catch (FormatException)
            {
                _Status.SetStatusText("Parsing Coordinate values failed.");
            }
        }

        private void OnInitRtxReferencePositionCompleted(IAsyncResult ar)
        {
            try
            {
                // Any exception from the End call is turned into a failed-operation report instead
                // of leaving the callback.
                _Interface.EndInitRtxReferencePosition(ar);
                _Status.SetOperationSuccess("Initialize Rtx position");
            }
            catch (Exception exception)
            {
                _Status.SetOperationFail("Initialize Rtx position", exception);
            }
        }

        private void ButtonCompleteOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Complete Rtx initialization");
            // Only starts the call; success or failure is reported by
            // OnCompleteInitializationCompleted.
            _Interface.BeginCompleteInitialization(OnCompleteInitializationCompleted);
        }

        private void OnCompleteInitializationCompleted(IAsyncResult ar)
        {
            try
            {
                _Interface.EndCompleteInitialization(ar);
                _Status.SetOperationSuccess("Complete Rtx initialization");
            }
            catch (Exception exception)
            {
                _Status.SetOperationFail("Complete Rtx initialization", exception);
            }
        }

        private void ButtonCurrentOnClick(object sender, EventArgs e)
        {
            if (_lastCoordinates != null)
            {
                // Uses the same Units helpers that the Initialize button parses with.
                textBoxLatitude.Text = Units.Angles.Format(_lastCoordinates.Latitude);
                textBoxLongitude.Text = Units.Angles.Format(_lastCoordinates.Longitude);
                textBoxHeight.Text = Units.Distances.Format(_lastCoordinates.Height);
            }
        }
    }
}
