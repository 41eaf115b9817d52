// Stand-in for the instrument SDK: single measurements of a total station, their types,
// parameters, state and errors.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Trimble.Ssi.Interfaces.TotalStation.Observations
{
    public interface ISsiMeasurement : ISsiInterface
    {
        IEnumerable<MeasurementType> ListSupportedMeasurementTypes();

        /// <summary>Whether a measurement of the type takes a parameter of the parameter type.</summary>
        bool IsSupported(MeasurementType type, MeasurementParameterType parameterType);

        IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType parameterType);

        IAsyncResult BeginMeasure(MeasurementSettings settings, AsyncCallback callback);

        /// <summary>Throws InvalidMeasurementException when the measurement did not meet its conditions.</summary>
        IObservationContainer EndMeasure(IAsyncResult asyncResult);

        IAsyncResult BeginCancelMeasure(AsyncCallback callback);

        void EndCancelMeasure(IAsyncResult asyncResult);

        MeasurementState MeasurementState { get; }

        event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged;
    }

    /// <summary>A kind of measurement; two types with the same name are equal.</summary>
    public class MeasurementType : IEquatable<MeasurementType>
    {
        public MeasurementType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool Equals(MeasurementType other)
        {
            return other != null && other.Name == Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MeasurementType);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum MeasurementParameterType
    {
        DistancePrecision,
        MeasurementSpeed
    }

    public interface IMeasurementParameter
    {
    }

    /// <summary>The distance standard deviation, in metres, that the measurement must reach.</summary>
    public interface IMeasurementParameterDistancePrecision : IMeasurementParameter
    {
        /// <summary>Throws ArgumentOutOfRangeException outside the limits.</summary>
        double StandardDeviation { get; set; }

        double StandardDeviationMaxLimit { get; }

        double StandardDeviationMinLimit { get; }
    }

    /// <summary>The speed mode of the distance measurement.</summary>
    public interface IMeasurementParameterMode : IMeasurementParameter
    {
        MeasurementMode Mode { set; }

        IEnumerable<MeasurementMode> ListSupportedMeasurementModes();
    }

    public enum MeasurementMode
    {
        Standard,
        Fast,
        Precise
    }

    public class MeasurementSettings
    {
        public MeasurementSettings(MeasurementType type, IEnumerable<IMeasurementParameter> parameters)
        {
            Type = type;
            Parameters = parameters == null ? new List<IMeasurementParameter>() : parameters.ToList();
        }

        internal MeasurementType Type { get; private set; }

        internal IList<IMeasurementParameter> Parameters { get; private set; }
    }

    public enum MeasurementState
    {
        Idle,
        Measuring
    }

    public class MeasurementStateChangedEventArgs : EventArgs
    {
        public MeasurementStateChangedEventArgs(MeasurementState measurementState)
        {
            MeasurementState = measurementState;
        }

        public MeasurementState MeasurementState { get; private set; }
    }

    /// <summary>A measurement that was made but did not meet its conditions; it still holds its observations.</summary>
    public class InvalidMeasurementException : Exception
    {
        public InvalidMeasurementException(string message, IObservationContainer measurement, bool isStdDevNotReached, bool isTiltOutOfRange, bool isWrongTargetDistance)
            : base(message)
        {
            Measurement = measurement;
            IsStdDevNotReached = isStdDevNotReached;
            IsTiltOutOfRange = isTiltOutOfRange;
            IsWrongTargetDistance = isWrongTargetDistance;
        }

        public IObservationContainer Measurement { get; private set; }

        public bool IsStdDevNotReached { get; private set; }

        public bool IsTiltOutOfRange { get; private set; }

        public bool IsWrongTargetDistance { get; private set; }
    }
}
