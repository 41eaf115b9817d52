// Stand-in for the instrument SDK: the simulated receiver's electronic bubble. It streams the
// receiver's tilt until stopped and runs a tilt calibration that reports its progress and can be
// cancelled.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Gnss.ElectronicBubble;

namespace InstrumentSdk.Simulator
{
    public class SimElectronicBubble : ISsiElectronicBubbleBeta
    {
        private const int StreamPeriodMs = 200;
        private const int CalibrationStepMs = 100;
        private const int CalibrationStepPercent = 5;

        private readonly SimGnssReceiver _receiver;
        private IDisposable _streamTimer;
        private IDisposable _calibrationTimer;
        private SimAsyncResult _calibration;
        private int _calibrationProgress;

        public SimElectronicBubble(SimGnssReceiver receiver)
        {
            _receiver = receiver;
        }

        public event EventHandler<TiltCalibrationStateChangedEventArgs> TiltCalibrationStateChanged;

        public event EventHandler<TiltValuesChangedEventArgs> TiltValuesChanged;

        public event EventHandler<TiltCalibrationProgressEventArgs> TiltCalibrationProgress;

        public event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        public TiltCalibrationState CalibrationState
        {
            get { return _receiver.TiltCalibrationState; }
        }

        public StreamingState StreamingState
        {
            get { return _streamTimer == null ? StreamingState.Stopped : StreamingState.Started; }
        }

        public IEnumerable<TiltCalibrationState> ListSupportedTiltCalibrationStates()
        {
            return (TiltCalibrationState[])Enum.GetValues(typeof(TiltCalibrationState));
        }

        public IAsyncResult BeginCalibrateTilt(int hoursLimit, bool force, AsyncCallback callback)
        {
            var asyncResult = new SimAsyncResult(callback, null);
            asyncResult.After(0, () =>
            {
                if (_calibration != null)
                {
                    asyncResult.Fail(new InvalidOperationException("A tilt calibration is already running."));
                    return;
                }

                if (hoursLimit < 1)
                {
                    asyncResult.Fail(new ArgumentException("The hours limit must be at least 1 hour."));
                    return;
                }

                double hoursLeft = _receiver.TiltCalibrationHoursLeft;
                if (!force && hoursLeft > 0)
                {
                    asyncResult.Fail(new InvalidOperationException(string.Format(
                        "The tilt calibration is still valid for {0} h; force the calibration to replace it.", hoursLeft)));
                    return;
                }

                _calibration = asyncResult;
                _calibrationProgress = 0;
                _receiver.TiltCalibrationValidUntil = null;
                SetCalibrationState(TiltCalibrationState.Calibrating);
                RaiseProgress();
                _calibrationTimer = _receiver.Every(CalibrationStepMs, () => StepCalibration(hoursLimit));
            });
            return asyncResult;
        }

        public void EndCalibrateTilt(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginCancelTiltCalibration(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_calibration == null)
                {
                    throw new InvalidOperationException("No tilt calibration is running.");
                }

                SimAsyncResult calibration = StopCalibration();
                SetCalibrationState(TiltCalibrationState.Canceled);
                calibration.Fail(new OperationCanceledException("The tilt calibration was cancelled."));
            }, callback);
        }

        public void EndCancelTiltCalibration(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginStartStreamingTiltValues(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_streamTimer != null)
                {
                    throw new InvalidOperationException("Tilt values are already streaming.");
                }

                _streamTimer = _receiver.Every(StreamPeriodMs, RaiseTiltValues);
                RaiseStreamingState();
            }, callback);
        }

        public void EndStartStreamingTiltValues(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginStopStreamingTiltValues(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_streamTimer == null)
                {
                    throw new InvalidOperationException("Tilt values are not streaming.");
                }

                _streamTimer.Dispose();
                _streamTimer = null;
                RaiseStreamingState();
            }, callback);
        }

        public void EndStopStreamingTiltValues(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginGetTiltValues(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() => new TiltValues(_receiver.TiltX, _receiver.TiltY), callback, null, 50);
        }

        public TiltValues EndGetTiltValues(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<TiltValues>(asyncResult);
        }

        public IAsyncResult BeginGetCalibrationAge(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() => new CalibrationAge(_receiver.TiltCalibrationHoursLeft), callback, null, 50);
        }

        public CalibrationAge EndGetCalibrationAge(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<CalibrationAge>(asyncResult);
        }

        private void StepCalibration(int hoursLimit)
        {
            if (_calibration == null)
            {
                return;
            }

            _calibrationProgress = Math.Min(100, _calibrationProgress + CalibrationStepPercent);
            RaiseProgress();
            if (_calibrationProgress < 100)
            {
                return;
            }

            SimAsyncResult calibration = StopCalibration();
            _receiver.TiltCalibrationValidUntil = DateTime.UtcNow.AddHours(hoursLimit);
            SetCalibrationState(TiltCalibrationState.Calibrated);
            calibration.Complete(null);
        }

        private SimAsyncResult StopCalibration()
        {
            SimAsyncResult calibration = _calibration;
            _calibrationTimer.Dispose();
            _calibrationTimer = null;
            _calibration = null;
            return calibration;
        }

        private void SetCalibrationState(TiltCalibrationState state)
        {
            _receiver.TiltCalibrationState = state;
            var handler = TiltCalibrationStateChanged;
            if (handler != null)
            {
                handler(this, new TiltCalibrationStateChangedEventArgs(state));
            }
        }

        private void RaiseProgress()
        {
            var handler = TiltCalibrationProgress;
            if (handler != null)
            {
                handler(this, new TiltCalibrationProgressEventArgs(_calibrationProgress));
            }
        }

        private void RaiseTiltValues()
        {
            var handler = TiltValuesChanged;
            if (_streamTimer != null && handler != null)
            {
                handler(this, new TiltValuesChangedEventArgs(new TiltValues(_receiver.TiltX, _receiver.TiltY)));
            }
        }

        private void RaiseStreamingState()
        {
            var handler = StreamingStateChanged;
            if (handler != null)
            {
                handler(this, new StreamingStateChangedEventArgs(StreamingState));
            }
        }
    }
}
