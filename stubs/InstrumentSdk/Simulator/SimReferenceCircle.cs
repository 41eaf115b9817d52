// Stand-in for the instrument SDK: the simulated reference circle. Its orientation is the
// direction of the line of sight on the horizontal circle reduced to face one.
using System;
using Trimble.Ssi.Interfaces.TotalStation;

namespace InstrumentSdk.Simulator
{
    public class SimReferenceCircle : ISsiReferenceCircle
    {
        private readonly SimTotalStation _station;

        public SimReferenceCircle(SimTotalStation station)
        {
            _station = station;
        }

        public double GetOrientation()
        {
            // In face two the alidade is turned half round from the direction it looks in.
            return _station.VerticalAngle < Math.PI
                ? SimTotalStation.NormalizeAngle(_station.HorizontalAngle)
                : SimTotalStation.NormalizeAngle(_station.HorizontalAngle - Math.PI);
        }
    }
}
