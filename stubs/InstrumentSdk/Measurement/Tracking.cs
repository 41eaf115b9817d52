// Stand-in for the instrument SDK: tracking, the continuous measurement to a prism, its modes,
// state, observations and errors.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace Trimble.Ssi.Interfaces.TotalStation.Observations
{
    public interface ISsiTracking : ISsiInterface
    {
        TrackingState TrackingState { get; }

        event EventHandler<TrackingStateChangedEventArgs> TrackingStateChanged;

        /// <summary>Raised for every observation while tracking runs.</summary>
        event EventHandler<TrackingObservationsEventArgs> NewTrackingObservations;

        IEnumerable<TrackingMode> ListSupportedTrackingModes();

        /// <summary>Whether tracking can follow the target; false for null.</summary>
        bool IsTargetSupported(ITarget target);

        bool IsTargetSupported(ITarget target, TrackingMode mode);

        IAsyncResult BeginStartTracking(AsyncCallback callback);

        IAsyncResult BeginStartTracking(TrackingMode mode, AsyncCallback callback);

        void EndStartTracking(IAsyncResult asyncResult);

        IAsyncResult BeginStopTracking(AsyncCallback callback);

        void EndStopTracking(IAsyncResult asyncResult);
    }

    public enum TrackingMode
    {
        Standard,
        Fast
    }

    public enum TrackingState
    {
        Stopped,
        Tracking
    }

    public class TrackingStateChangedEventArgs : EventArgs
    {
        public TrackingStateChangedEventArgs(TrackingState trackingState)
        {
            TrackingState = trackingState;
        }

        public TrackingState TrackingState { get; private set; }
    }

    /// <summary>One tracking update: either its observations or the error that kept it from being made.</summary>
    public class TrackingObservationsEventArgs : EventArgs
    {
        private readonly IObservationContainer _measurement;
        private readonly Exception _error;

        public TrackingObservationsEventArgs(IObservationContainer measurement)
        {
            _measurement = measurement;
        }

        public TrackingObservationsEventArgs(Exception error)
        {
            _error = error;
        }

        /// <summary>The observations; throws the update's error (e.g. InvalidTrackingObservationsException).</summary>
        public IObservationContainer GetMeasurement()
        {
            if (_error != null)
            {
                throw _error;
            }

            return _measurement;
        }
    }

    /// <summary>A tracking update that was made but did not meet its conditions; it still holds its observations.</summary>
    public class InvalidTrackingObservationsException : Exception
    {
        public InvalidTrackingObservationsException(string message, IObservationContainer measurement, bool isTiltOutOfRange, bool isWrongTargetDistance)
            : base(message)
        {
            Measurement = measurement;
            IsTiltOutOfRange = isTiltOutOfRange;
            IsWrongTargetDistance = isWrongTargetDistance;
        }

        public IObservationContainer Measurement { get; private set; }

        public bool IsTiltOutOfRange { get; private set; }

        public bool IsWrongTargetDistance { get; private set; }
    }
}
