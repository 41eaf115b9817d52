// Stand-in for the instrument SDK: the air pressure the simulated total station holds.
using Trimble.Ssi.Interfaces.SSISetup;

namespace InstrumentSdk.Simulator
{
    internal class CorrectionsSimPressure : ISsiPressure
    {
        private readonly SimTotalStation _station;

        public CorrectionsSimPressure(SimTotalStation station)
        {
            _station = station;
        }

        public double Pressure { get { return _station.Pressure; } }
    }
}
