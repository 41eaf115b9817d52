// Stand-in for the instrument SDK: the GNSS positioning interface and the observations it reports.
using System;
using Trimble.Ssi.Interfaces.Gnss;

namespace Trimble.Ssi.Interfaces.Gnss.Positioning
{
    public interface ISsiPositioning : ISsiInterface
    {
        /// <summary>Raised once per epoch with the observations of that epoch.</summary>
        event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;
    }

    public class PositioningObservationEventArgs : EventArgs
    {
        private readonly IObservationContainer _observations;

        public PositioningObservationEventArgs(IObservationContainer observations)
        {
            _observations = observations;
        }

        public IObservationContainer GetObservations()
        {
            return _observations;
        }
    }

    /// <summary>The observations of one epoch, each under its type.</summary>
    public interface IObservationContainer
    {
        bool HasObservation<T>(ObservationType type);

        /// <summary>The observation of that type; throws when the epoch has none of it.</summary>
        T GetObservation<T>(ObservationType type);
    }

    public enum ObservationType
    {
        SolutionType,
        HDSolutionType,
        GpsTime,
        CorrectionAge,
        Rms,
        Precision,
        Coordinate,
        DilutionOfPrecision,
        ExtendedDilutionOfPrecision,
        Epoch,
        Satellites,
        RtkStatus,
        ReferenceSystem,
        ITRF
    }

    public enum SolutionType
    {
        NoSolution,
        Autonomous,
        Rtx,
        RtkFloat,
        RtkFixed
    }

    public enum RtkErrorStatus
    {
        None,
        CorrectionsTooOld
    }

    public interface ISolutionTypeObservation
    {
        SolutionType SolutionType { get; }
    }

    public interface IHDSolutionTypeObservation
    {
        SolutionType HDSolutionType { get; }
    }

    public interface IGpsTimeObservation
    {
        /// <summary>GPS time of the epoch.</summary>
        DateTime GpsTime { get; }
    }

    public interface ICorrectionAgeObservation
    {
        /// <summary>Age of the corrections in seconds.</summary>
        double Age { get; }
    }

    public interface IRmsObservation
    {
        /// <summary>Root mean square of the solution in metres.</summary>
        double Rms { get; }
    }

    public interface IPrecisionObservation
    {
        /// <summary>Standard deviation of the height in metres.</summary>
        double VerticalPrecision { get; }

        /// <summary>Standard deviation of the horizontal position in metres.</summary>
        double HorizontalPrecision { get; }
    }

    public interface ICoordinateObservation
    {
        Coordinates Coordinates { get; }
    }

    public interface IDilutionOfPrecisionObservation
    {
        double HDOP { get; }

        double VDOP { get; }

        double PDOP { get; }
    }

    public interface IExtendedDilutionOfPrecisionObservation
    {
        double HDOP { get; }

        double VDOP { get; }

        double PDOP { get; }

        double TDOP { get; }

        double GDOP { get; }
    }

    public interface IEpochObservation
    {
        /// <summary>The number of epochs computed since the solution started.</summary>
        long Epoch { get; }
    }

    public interface ISatellitesObservation
    {
        int NumberOfSatellites { get; }
    }

    public interface IRtkStatusObservation
    {
        RtkErrorStatus RTKErrorStatus { get; }
    }

    public interface IReferenceSystemObservation
    {
        string ReferenceSystem { get; }
    }

    public interface IITRFObservation
    {
        string TectonicPlate { get; }

        /// <summary>The epoch of the reference frame as a decimal year.</summary>
        double Epoch { get; }
    }
}
