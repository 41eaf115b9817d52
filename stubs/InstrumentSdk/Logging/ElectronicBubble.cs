// Stand-in for the instrument SDK: the electronic bubble (tilt sensor) of a GNSS receiver.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Gnss.ElectronicBubble
{
    public interface ISsiElectronicBubbleBeta : ISsiInterface
    {
        event EventHandler<TiltCalibrationStateChangedEventArgs> TiltCalibrationStateChanged;

        event EventHandler<TiltValuesChangedEventArgs> TiltValuesChanged;

        event EventHandler<TiltCalibrationProgressEventArgs> TiltCalibrationProgress;

        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        TiltCalibrationState CalibrationState { get; }

        StreamingState StreamingState { get; }

        IEnumerable<TiltCalibrationState> ListSupportedTiltCalibrationStates();

        /// <summary>
        /// Calibrates the tilt sensor; the new calibration stays valid for hoursLimit hours. Unless
        /// forced, a calibration that is still valid is not replaced.
        /// </summary>
        IAsyncResult BeginCalibrateTilt(int hoursLimit, bool force, AsyncCallback callback);

        void EndCalibrateTilt(IAsyncResult asyncResult);

        IAsyncResult BeginCancelTiltCalibration(AsyncCallback callback);

        void EndCancelTiltCalibration(IAsyncResult asyncResult);

        IAsyncResult BeginStartStreamingTiltValues(AsyncCallback callback);

        void EndStartStreamingTiltValues(IAsyncResult asyncResult);

        IAsyncResult BeginStopStreamingTiltValues(AsyncCallback callback);

        void EndStopStreamingTiltValues(IAsyncResult asyncResult);

        IAsyncResult BeginGetTiltValues(AsyncCallback callback);

        TiltValues EndGetTiltValues(IAsyncResult asyncResult);

        IAsyncResult BeginGetCalibrationAge(AsyncCallback callback);

        CalibrationAge EndGetCalibrationAge(IAsyncResult asyncResult);
    }

    public enum TiltCalibrationState
    {
        NotCalibrated,
        Calibrating,
        Calibrated,
        Canceled
    }

    /// <summary>The tilt of the receiver about its X and Y axes, in radians.</summary>
    public class TiltValues
    {
        public TiltValues(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }
    }

    public class CalibrationAge
    {
        public CalibrationAge(double hoursLeft)
        {
            HoursLeft = hoursLeft;
        }

        /// <summary>The hours for which the tilt calibration stays valid.</summary>
        public double HoursLeft { get; private set; }
    }

    public class TiltValuesChangedEventArgs : EventArgs
    {
        public TiltValuesChangedEventArgs(TiltValues tiltValues)
        {
            TiltValues = tiltValues;
        }

        public TiltValues TiltValues { get; private set; }
    }

    public class TiltCalibrationStateChangedEventArgs : EventArgs
    {
        public TiltCalibrationStateChangedEventArgs(TiltCalibrationState calibrationState)
        {
            CalibrationState = calibrationState;
        }

        public TiltCalibrationState CalibrationState { get; private set; }
    }

    public class TiltCalibrationProgressEventArgs : EventArgs
    {
        public TiltCalibrationProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        /// <summary>The progress in percent, 0..100.</summary>
        public int Progress { get; private set; }
    }
}
