// Stand-in for the instrument SDK: the observations of the simulated total station.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Servo;
using Trimble.Ssi.Interfaces.TotalStation.Observations;

namespace InstrumentSdk.Simulator
{
    internal sealed class SimObservationContainer : IObservationContainer
    {
        private readonly List<object> _observations;

        public SimObservationContainer(IEnumerable<object> observations)
        {
            _observations = observations.ToList();
        }

        public T GetObservation<T>()
        {
            return _observations.OfType<T>().FirstOrDefault();
        }
    }

    internal sealed class SimAngleObservation : IAngleObservation
    {
        public SimAngleObservation(SphericalAngles angles)
        {
            Angles = angles;
        }

        public SphericalAngles Angles { get; private set; }
    }

    internal sealed class SimDistanceObservation : IDistanceObservation
    {
        public SimDistanceObservation(double slopeDistance)
        {
            SlopeDistance = slopeDistance;
        }

        public double SlopeDistance { get; private set; }
    }

    internal sealed class SimAnglePrecisionObservation : IAnglePrecisionObservation
    {
        public SimAnglePrecisionObservation(double horizontalAnglePrecision, double verticalAnglePrecision)
        {
            HorizontalAnglePrecision = horizontalAnglePrecision;
            VerticalAnglePrecision = verticalAnglePrecision;
        }

        public double HorizontalAnglePrecision { get; private set; }

        public double VerticalAnglePrecision { get; private set; }
    }

    internal sealed class SimDistancePrecisionObservation : IDistancePrecisionObservation
    {
        public SimDistancePrecisionObservation(double slopeDistancePrecision)
        {
            SlopeDistancePrecision = slopeDistancePrecision;
        }

        public double SlopeDistancePrecision { get; private set; }
    }

    internal sealed class SimTiltObservation : ITiltObservation
    {
        public SimTiltObservation(double trunnion, double sighting)
        {
            Trunnion = trunnion;
            Sighting = sighting;
        }

        public double Trunnion { get; private set; }

        public double Sighting { get; private set; }
    }

    internal sealed class SimTimeObservation : ITimeObservation
    {
        public SimTimeObservation(DateTime timeUtc)
        {
            TimeUtc = timeUtc;
        }

        public DateTime TimeUtc { get; private set; }
    }
}
