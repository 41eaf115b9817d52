// Stand-in for the instrument SDK: single measurements of the simulated total station. A
// measurement takes the angles where the instrument points and the slope distance to the prism in
// the line of sight. Its distance shots repeat until the requested standard deviation is reached
// (at most MaxShots), each shot taking the time of the speed mode.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.TotalStation.Observations;

namespace InstrumentSdk.Simulator
{
    internal sealed class SimMeasurement : ISsiMeasurement
    {
        internal static readonly MeasurementType DistanceAndAngles = new MeasurementType("Distance and Angles");
        internal static readonly MeasurementType AnglesOnly = new MeasurementType("Angles Only");

        private const int MaxShots = 8;
        private const int AnglesOnlyDurationMs = 200;

        private readonly SimTotalStation _station;
        private SimAsyncResult _pending;
        private MeasurementState _measurementState = MeasurementState.Idle;

        public SimMeasurement(SimTotalStation station)
        {
            _station = station;
        }

        public event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged;

        public MeasurementState MeasurementState
        {
            get { return _measurementState; }
        }

        public IEnumerable<MeasurementType> ListSupportedMeasurementTypes()
        {
            return new[] { DistanceAndAngles, AnglesOnly };
        }

        public bool IsSupported(MeasurementType type, MeasurementParameterType parameterType)
        {
            CheckType(type);
            // Both parameters concern the distance, which only the distance measurement has.
            return type.Equals(DistanceAndAngles);
        }

        public IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType parameterType)
        {
            switch (parameterType)
            {
                case MeasurementParameterType.DistancePrecision:
                    return new SimDistancePrecisionParameter();
                case MeasurementParameterType.MeasurementSpeed:
                    return new SimModeParameter();
                default:
                    throw new ArgumentOutOfRangeException("parameterType", parameterType, "Unknown parameter type.");
            }
        }

        public IAsyncResult BeginMeasure(MeasurementSettings settings, AsyncCallback callback)
        {
            var asyncResult = new SimAsyncResult(callback, null);
            if (_pending != null)
            {
                asyncResult.Fail(new InvalidOperationException("A measurement is already in progress."));
                return asyncResult;
            }

            int durationMs;
            Func<IObservationContainer> outcome;
            try
            {
                outcome = Plan(settings, out durationMs);
            }
            catch (Exception ex)
            {
                asyncResult.Fail(ex);
                return asyncResult;
            }

            _pending = asyncResult;
            SetState(MeasurementState.Measuring);
            asyncResult.After(durationMs, () =>
            {
                if (_pending != asyncResult)
                {
                    return; // cancelled
                }

                _pending = null;
                SetState(MeasurementState.Idle);
                try
                {
                    asyncResult.Complete(outcome());
                }
                catch (Exception ex)
                {
                    asyncResult.Fail(ex);
                }
            });
            return asyncResult;
        }

        public IObservationContainer EndMeasure(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<IObservationContainer>(asyncResult);
        }

        public IAsyncResult BeginCancelMeasure(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_pending == null)
                {
                    throw new InvalidOperationException("No measurement is in progress.");
                }

                SimAsyncResult cancelled = _pending;
                _pending = null;
                SetState(MeasurementState.Idle);
                cancelled.Fail(new OperationCanceledException("The measurement was cancelled."));
            }, callback);
        }

        public void EndCancelMeasure(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        /// <summary>
        /// Works out at the start what the measurement gives and how long it takes; the outcome
        /// returns the observations or throws the measurement's error.
        /// </summary>
        private Func<IObservationContainer> Plan(MeasurementSettings settings, out int durationMs)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            CheckType(settings.Type);
            SimDistancePrecisionParameter precisionParameter = null;
            SimModeParameter modeParameter = null;
            foreach (IMeasurementParameter parameter in settings.Parameters)
            {
                if (parameter is SimDistancePrecisionParameter && IsSupported(settings.Type, MeasurementParameterType.DistancePrecision))
                {
                    precisionParameter = (SimDistancePrecisionParameter)parameter;
                }
                else if (parameter is SimModeParameter && IsSupported(settings.Type, MeasurementParameterType.MeasurementSpeed))
                {
                    modeParameter = (SimModeParameter)parameter;
                }
                else
                {
                    throw new ArgumentException("A measurement of type '" + settings.Type + "' does not take this parameter.", "settings");
                }
            }

            if (settings.Type.Equals(AnglesOnly))
            {
                durationMs = AnglesOnlyDurationMs;
                return Outcome(_station.Observe(null, 0.0), false);
            }

            MeasurementMode mode = modeParameter == null ? MeasurementMode.Standard : modeParameter.Mode;
            int shotMs = ShotDurationMs(mode);
            SimPrism prism = _station.PrismInLineOfSight();
            if (prism == null)
            {
                durationMs = shotMs;
                return () => { throw new InvalidOperationException("No target in the line of sight: no distance could be measured."); };
            }

            double singleShotPrecision = ShotPrecision(mode) + SimTotalStation.DistancePrecisionPpm * prism.SlopeDistance;
            int shots = 1;
            if (precisionParameter != null)
            {
                double ratio = singleShotPrecision / precisionParameter.StandardDeviation;
                shots = Math.Max(1, (int)Math.Ceiling(ratio * ratio - 1e-9));
            }

            bool reached = shots <= MaxShots;
            shots = Math.Min(shots, MaxShots);
            durationMs = shots * shotMs;
            return Outcome(_station.Observe(prism.SlopeDistance, singleShotPrecision / Math.Sqrt(shots)), !reached);
        }

        /// <summary>The measurement, or the error that says which of its conditions it missed.</summary>
        private Func<IObservationContainer> Outcome(IObservationContainer measurement, bool isStdDevNotReached)
        {
            bool isTiltOutOfRange = _station.IsTiltOutOfRange(measurement);
            if (isStdDevNotReached || isTiltOutOfRange)
            {
                return () => { throw new InvalidMeasurementException("The measurement is invalid.", measurement, isStdDevNotReached, isTiltOutOfRange, false); };
            }

            return () => measurement;
        }

        private static double ShotPrecision(MeasurementMode mode)
        {
            switch (mode)
            {
                case MeasurementMode.Fast:
                    return 0.005;
                case MeasurementMode.Precise:
                    return 0.001;
                default:
                    return 0.002;
            }
        }

        private static int ShotDurationMs(MeasurementMode mode)
        {
            switch (mode)
            {
                case MeasurementMode.Fast:
                    return 250;
                case MeasurementMode.Precise:
                    return 1200;
                default:
                    return 600;
            }
        }

        private void CheckType(MeasurementType type)
        {
            if (!DistanceAndAngles.Equals(type) && !AnglesOnly.Equals(type))
            {
                throw new ArgumentException("The instrument does not support the measurement type '" + type + "'.", "type");
            }
        }

        private void SetState(MeasurementState state)
        {
            _measurementState = state;
            var handler = MeasurementStateChanged;
            if (handler != null)
            {
                handler(this, new MeasurementStateChangedEventArgs(state));
            }
        }
    }

    /// <summary>The distance standard deviation a measurement must reach, in metres.</summary>
    internal sealed class SimDistancePrecisionParameter : IMeasurementParameterDistancePrecision
    {
        private double _standardDeviation = 0.002;

        public double StandardDeviation
        {
            get
            {
                return _standardDeviation;
            }

            set
            {
                if (!(value >= StandardDeviationMinLimit && value <= StandardDeviationMaxLimit))
                {
                    throw new ArgumentOutOfRangeException("value", value, "The standard deviation must be between " + StandardDeviationMinLimit + " m and " + StandardDeviationMaxLimit + " m.");
                }

                _standardDeviation = value;
            }
        }

        public double StandardDeviationMaxLimit
        {
            get { return 0.05; }
        }

        public double StandardDeviationMinLimit
        {
            get { return 0.0005; }
        }
    }

    internal sealed class SimModeParameter : IMeasurementParameterMode
    {
        private MeasurementMode _mode = MeasurementMode.Standard;

        public MeasurementMode Mode
        {
            get
            {
                return _mode;
            }

            set
            {
                if (!Enum.IsDefined(typeof(MeasurementMode), value))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Unknown measurement mode.");
                }

                _mode = value;
            }
        }

        public IEnumerable<MeasurementMode> ListSupportedMeasurementModes()
        {
            return new[] { MeasurementMode.Standard, MeasurementMode.Fast, MeasurementMode.Precise };
        }
    }
}
