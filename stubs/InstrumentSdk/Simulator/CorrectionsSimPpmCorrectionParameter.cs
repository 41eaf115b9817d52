// Stand-in for the instrument SDK: the simulated total station's PPM correction parameters.
using Trimble.Ssi.Interfaces;

namespace InstrumentSdk.Simulator
{
    internal class CorrectionsSimPpmCorrectionParameter : ISsiPpmCorrectionParameter
    {
        private readonly SimTotalStation _station;

        public CorrectionsSimPpmCorrectionParameter(SimTotalStation station)
        {
            _station = station;
        }

        public double CarrierWaveLength { get { return _station.CarrierWaveLength; } }

        public double RefractiveIndex { get { return _station.RefractiveIndex; } }
    }
}
