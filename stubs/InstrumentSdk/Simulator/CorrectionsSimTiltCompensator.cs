// Stand-in for the instrument SDK: switching the simulated total station's compensator.
using Trimble.Ssi.Interfaces.Tilt;

namespace InstrumentSdk.Simulator
{
    internal class CorrectionsSimTiltCompensator : ISsiTiltCompensator
    {
        private readonly SimTotalStation _station;

        public CorrectionsSimTiltCompensator(SimTotalStation station)
        {
            _station = station;
        }

        public bool IsCompensatorEnabled { get { return _station.CompensatorEnabled; } }

        public void EnableCompensator()
        {
            _station.CompensatorEnabled = true;
        }

        public void DisableCompensator()
        {
            _station.CompensatorEnabled = false;
        }
    }
}
