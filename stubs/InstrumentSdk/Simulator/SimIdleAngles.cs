// Stand-in for the instrument SDK: the simulated idle angles, the current pointing, read once or
// streamed periodically.
using System;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Servo;
using Trimble.Ssi.Interfaces.TotalStation;

namespace InstrumentSdk.Simulator
{
    public class SimIdleAngles : ISsiIdleAngles
    {
        private const int StreamPeriodMs = 100;

        private readonly SimTotalStation _station;
        private IDisposable _streamTimer;

        public SimIdleAngles(SimTotalStation station)
        {
            _station = station;
        }

        public event EventHandler<IdleAnglesEventArgs> IdleAnglesChanged;

        public event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        public StreamingState CurrentStreamingState
        {
            get { return _streamTimer != null ? StreamingState.Started : StreamingState.Stopped; }
        }

        public IAsyncResult BeginStartStreamingIdleAngles(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_streamTimer != null)
                {
                    throw new InvalidOperationException("The idle angles are already streaming.");
                }

                _streamTimer = _station.Every(StreamPeriodMs, () =>
                {
                    var handler = IdleAnglesChanged;
                    if (_streamTimer != null && handler != null)
                    {
                        handler(this, new IdleAnglesEventArgs(GetIdleAngles()));
                    }
                });
                OnStreamingStateChanged();
            }, callback);
        }

        public void EndStartStreamingIdleAngles(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginStopStreamingIdleAngles(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_streamTimer == null)
                {
                    throw new InvalidOperationException("The idle angles are not streaming.");
                }

                _streamTimer.Dispose();
                _streamTimer = null;
                OnStreamingStateChanged();
            }, callback);
        }

        public void EndStopStreamingIdleAngles(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public SphericalAngles GetIdleAngles()
        {
            return new SphericalAngles(_station.HorizontalAngle, _station.VerticalAngle);
        }

        private void OnStreamingStateChanged()
        {
            var handler = StreamingStateChanged;
            if (handler != null)
            {
                handler(this, new StreamingStateChangedEventArgs(CurrentStreamingState));
            }
        }
    }
}
