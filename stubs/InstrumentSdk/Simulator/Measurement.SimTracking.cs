// Stand-in for the instrument SDK: tracking of the simulated total station. While it runs, it
// measures every period (set by the mode) where the instrument points, to the prism in the line of
// sight; it can only follow prisms.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.TotalStation.Observations;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace InstrumentSdk.Simulator
{
    internal sealed class SimTracking : ISsiTracking
    {
        private readonly SimTotalStation _station;
        private readonly SimTargets _targets;
        private TrackingState _trackingState = TrackingState.Stopped;
        private TrackingMode _mode;
        private IDisposable _stream;

        public SimTracking(SimTotalStation station, SimTargets targets)
        {
            _station = station;
            _targets = targets;
        }

        public event EventHandler<TrackingStateChangedEventArgs> TrackingStateChanged;

        public event EventHandler<TrackingObservationsEventArgs> NewTrackingObservations;

        public TrackingState TrackingState
        {
            get { return _trackingState; }
        }

        public IEnumerable<TrackingMode> ListSupportedTrackingModes()
        {
            return new[] { TrackingMode.Standard, TrackingMode.Fast };
        }

        public bool IsTargetSupported(ITarget target)
        {
            return SimTargets.IsPrism(target);
        }

        public bool IsTargetSupported(ITarget target, TrackingMode mode)
        {
            CheckMode(mode);
            return SimTargets.IsPrism(target);
        }

        public IAsyncResult BeginStartTracking(AsyncCallback callback)
        {
            return BeginStartTracking(TrackingMode.Standard, callback);
        }

        public IAsyncResult BeginStartTracking(TrackingMode mode, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                CheckMode(mode);
                if (_stream != null)
                {
                    throw new InvalidOperationException("Tracking is already running.");
                }

                _mode = mode;
                _stream = _station.Every(mode == TrackingMode.Fast ? 200 : 500, Update);
                SetState(TrackingState.Tracking);
            }, callback);
        }

        public void EndStartTracking(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginStopTracking(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_stream == null)
                {
                    throw new InvalidOperationException("Tracking is not running.");
                }

                _stream.Dispose();
                _stream = null;
                SetState(TrackingState.Stopped);
            }, callback);
        }

        public void EndStopTracking(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        /// <summary>One tracking update, raised as an event.</summary>
        private void Update()
        {
            if (_stream == null)
            {
                return; // a period posted before the stop
            }

            if (_station.ConnectionSettings == null)
            {
                // The connection is gone: the instrument stops tracking.
                _stream.Dispose();
                _stream = null;
                SetState(TrackingState.Stopped);
                return;
            }

            var handler = NewTrackingObservations;
            if (handler == null)
            {
                return;
            }

            TrackingObservationsEventArgs args;
            SimPrism prism = _station.PrismInLineOfSight();
            if (!IsTargetSupported(_targets.GetTarget()))
            {
                args = new TrackingObservationsEventArgs(new InvalidOperationException("Tracking cannot follow the current target."));
            }
            else if (prism == null)
            {
                args = new TrackingObservationsEventArgs(new InvalidOperationException("Target lost: no prism in the line of sight."));
            }
            else
            {
                double precision = (_mode == TrackingMode.Fast ? 0.010 : 0.005) + SimTotalStation.DistancePrecisionPpm * prism.SlopeDistance;
                IObservationContainer measurement = _station.Observe(prism.SlopeDistance, precision);
                args = _station.IsTiltOutOfRange(measurement)
                    ? new TrackingObservationsEventArgs(new InvalidTrackingObservationsException("The observation is invalid.", measurement, true, false))
                    : new TrackingObservationsEventArgs(measurement);
            }

            handler(this, args);
        }

        private static void CheckMode(TrackingMode mode)
        {
            if (!Enum.IsDefined(typeof(TrackingMode), mode))
            {
                throw new ArgumentOutOfRangeException("mode", mode, "Unknown tracking mode.");
            }
        }

        private void SetState(TrackingState state)
        {
            _trackingState = state;
            var handler = TrackingStateChanged;
            if (handler != null)
            {
                handler(this, new TrackingStateChangedEventArgs(state));
            }
        }
    }
}
