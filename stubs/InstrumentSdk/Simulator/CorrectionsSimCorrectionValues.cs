// Stand-in for the instrument SDK: the simulated total station's instrument errors. It has no
// green high power laser, so it holds no error for one.
using Trimble.Ssi.Interfaces.TotalStation.Corrections;

namespace InstrumentSdk.Simulator
{
    internal class CorrectionsSimCorrectionValues : ISsiCorrectionValues
    {
        private readonly SimTotalStation _station;

        public CorrectionsSimCorrectionValues(SimTotalStation station)
        {
            _station = station;
        }

        public T GetError<T>() where T : class
        {
            if (typeof(T) == typeof(IOpticalCollimationError))
            {
                return (T)(object)new CollimationError(_station.OpticalCollimationHorizontal, _station.OpticalCollimationVertical);
            }

            if (typeof(T) == typeof(ITrackerCollimationError))
            {
                return (T)(object)new CollimationError(_station.TrackerCollimationHorizontal, _station.TrackerCollimationVertical);
            }

            if (typeof(T) == typeof(ITrunnionAxisError))
            {
                return (T)(object)new TrunnionAxisError(_station.TrunnionAxis);
            }

            return null;
        }

        private class CollimationError : IOpticalCollimationError, ITrackerCollimationError
        {
            public CollimationError(double horizontalAngle, double verticalAngle)
            {
                HorizontalAngle = horizontalAngle;
                VerticalAngle = verticalAngle;
            }

            public double HorizontalAngle { get; private set; }

            public double VerticalAngle { get; private set; }
        }

        private class TrunnionAxisError : ITrunnionAxisError
        {
            public TrunnionAxisError(double angle)
            {
                Angle = angle;
            }

            public double Angle { get; private set; }
        }
    }
}
