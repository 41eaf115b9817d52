// Stand-in for the instrument SDK: the air temperature the simulated total station holds.
using Trimble.Ssi.Interfaces.SSISetup;

namespace InstrumentSdk.Simulator
{
    internal class CorrectionsSimTemperature : ISsiTemperature
    {
        private readonly SimTotalStation _station;

        public CorrectionsSimTemperature(SimTotalStation station)
        {
            _station = station;
        }

        public double Temperature { get { return _station.Temperature; } }
    }
}
