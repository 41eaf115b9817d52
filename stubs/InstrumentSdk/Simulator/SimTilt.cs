// Stand-in for the instrument SDK: the simulated tilt. The standing axis leans by a fixed amount;
// the sensor turns with the alidade, so the trunnion and sighting tilt follow the horizontal angle.
using System;
using Trimble.Ssi.Interfaces.Tilt;

namespace InstrumentSdk.Simulator
{
    public class SimTilt : ISsiTilt
    {
        private readonly SimTotalStation _station;

        public SimTilt(SimTotalStation station)
        {
            _station = station;
        }

        /// <summary>The lean of the standing axis towards horizontal angle 0, radians.</summary>
        public double StandingAxisTiltX { get; set; } = 0.0003;

        /// <summary>The lean of the standing axis towards horizontal angle pi/2, radians.</summary>
        public double StandingAxisTiltY { get; set; } = -0.0001;

        public InstrumentTilt GetTilt()
        {
            if (_station.IsTurning)
            {
                throw new InvalidOperationException("The tilt cannot be read while the instrument is turning.");
            }

            return CurrentTilt();
        }

        /// <summary>The lean of the standing axis seen across and along the current line of sight.</summary>
        public InstrumentTilt CurrentTilt()
        {
            double h = _station.HorizontalAngle;
            double sighting = StandingAxisTiltX * Math.Cos(h) + StandingAxisTiltY * Math.Sin(h);
            double trunnion = -StandingAxisTiltX * Math.Sin(h) + StandingAxisTiltY * Math.Cos(h);
            return new InstrumentTilt(trunnion, sighting);
        }
    }
}
