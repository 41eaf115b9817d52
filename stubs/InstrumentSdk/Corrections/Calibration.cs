// Stand-in for the instrument SDK: the calibrations an instrument can run.
using System;

namespace Trimble.Ssi.Interfaces.Calibration
{
    public interface ISsiCalibration : ISsiInterface
    {
        bool HasCalibration(CalibrationType type);

        /// <summary>The calibration of the given type, or null if the instrument does not have it.</summary>
        ICalibration GetCalibration(CalibrationType type);
    }

    /// <summary>
    /// One calibration of the instrument. A run completes when the instrument has stored its
    /// result; a cancel makes the run's End throw OperationCanceledException.
    /// </summary>
    public interface ICalibration
    {
        CalibrationType Type { get; }

        IAsyncResult BeginCalibrate(AsyncCallback callback);

        void EndCalibrate(IAsyncResult asyncResult);

        IAsyncResult BeginCancelCalibration(AsyncCallback callback);

        void EndCancelCalibration(IAsyncResult asyncResult);
    }

    /// <summary>A kind of calibration; the instances are the static members of the per-instrument holders.</summary>
    public class CalibrationType
    {
        private readonly string _name;

        protected internal CalibrationType(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
