// Stand-in for the instrument SDK: the observations a total station measurement or tracking
// update holds.
using System;
using Trimble.Ssi.Interfaces.Servo;

namespace Trimble.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>The observations of one measurement.</summary>
    public interface IObservationContainer
    {
        /// <summary>The observation of that kind, or null when the measurement has none.</summary>
        T GetObservation<T>();
    }

    /// <summary>Horizontal and vertical (zenith) angle in radians.</summary>
    public interface IAngleObservation
    {
        SphericalAngles Angles { get; }
    }

    /// <summary>Slope distance in metres.</summary>
    public interface IDistanceObservation
    {
        double SlopeDistance { get; }
    }

    /// <summary>Standard deviations of the angles in radians.</summary>
    public interface IAnglePrecisionObservation
    {
        double HorizontalAnglePrecision { get; }

        double VerticalAnglePrecision { get; }
    }

    /// <summary>Standard deviation of the slope distance in metres.</summary>
    public interface IDistancePrecisionObservation
    {
        double SlopeDistancePrecision { get; }
    }

    /// <summary>The instrument's tilt across (trunnion) and along (sighting) the line of sight, in radians.</summary>
    public interface ITiltObservation
    {
        double Trunnion { get; }

        double Sighting { get; }
    }

    public interface ITimeObservation
    {
        DateTime TimeUtc { get; }
    }
}
