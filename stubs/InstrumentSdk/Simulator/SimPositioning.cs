// Stand-in for the instrument SDK: the simulated receiver's positioning interface and the
// observations of one epoch.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.Positioning;

namespace InstrumentSdk.Simulator
{
    internal class SimPositioning : ISsiPositioning
    {
        public event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;

        internal void Raise(IObservationContainer observations)
        {
            var handler = NewPositioningObservations;
            if (handler != null)
            {
                handler(this, new PositioningObservationEventArgs(observations));
            }
        }
    }

    /// <summary>The observations of one epoch: it is itself each observation that it holds.</summary>
    internal class SimObservations : IObservationContainer, ISolutionTypeObservation, IHDSolutionTypeObservation,
        IGpsTimeObservation, ICorrectionAgeObservation, IRmsObservation, IPrecisionObservation, ICoordinateObservation,
        IDilutionOfPrecisionObservation, IExtendedDilutionOfPrecisionObservation, IEpochObservation,
        ISatellitesObservation, IRtkStatusObservation, IReferenceSystemObservation, IITRFObservation
    {
        private readonly HashSet<ObservationType> _present = new HashSet<ObservationType>();

        public SolutionType SolutionType { get; set; }

        public SolutionType HDSolutionType { get; set; }

        public DateTime GpsTime { get; set; }

        public double Age { get; set; }

        public double Rms { get; set; }

        public double VerticalPrecision { get; set; }

        public double HorizontalPrecision { get; set; }

        public Coordinates Coordinates { get; set; }

        public double HDOP { get; set; }

        public double VDOP { get; set; }

        public double PDOP { get; set; }

        public double TDOP { get; set; }

        public double GDOP { get; set; }

        public long Epoch { get; set; }

        public int NumberOfSatellites { get; set; }

        public RtkErrorStatus RTKErrorStatus { get; set; }

        public string ReferenceSystem { get; set; }

        public string TectonicPlate { get; set; }

        public double ItrfEpoch { get; set; }

        double IITRFObservation.Epoch { get { return ItrfEpoch; } }

        public void Add(params ObservationType[] types)
        {
            _present.UnionWith(types);
        }

        public bool HasObservation<T>(ObservationType type)
        {
            return _present.Contains(type) && this is T;
        }

        public T GetObservation<T>(ObservationType type)
        {
            if (!HasObservation<T>(type))
            {
                throw new KeyNotFoundException("The epoch holds no " + type + " observation of type " + typeof(T).Name + ".");
            }

            return (T)(object)this;
        }
    }
}
