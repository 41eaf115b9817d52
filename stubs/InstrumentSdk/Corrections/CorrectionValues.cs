// Stand-in for the instrument SDK: the instrument errors that a total station holds and corrects
// its angles with. Angles are in radians.
namespace Trimble.Ssi.Interfaces.TotalStation.Corrections
{
    public interface ISsiCorrectionValues : ISsiInterface
    {
        /// <summary>The error of the given kind that the instrument holds, or null if it has none of that kind.</summary>
        T GetError<T>() where T : class;
    }

    public interface IOpticalCollimationError
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }
    }

    public interface ITrunnionAxisError
    {
        double Angle { get; }
    }

    public interface ITrackerCollimationError
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }
    }

    public interface IGreenHighPowerLaserCollimationError
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }
    }
}
