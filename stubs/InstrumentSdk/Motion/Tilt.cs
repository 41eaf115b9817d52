// Stand-in for the instrument SDK: the instrument's tilt across (trunnion) and along (sighting) the line of sight.
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.Interfaces.Tilt
{
    public interface ISsiTilt : ISsiInterface
    {
        InstrumentTilt GetTilt();
    }

    public class InstrumentTilt
    {
        public InstrumentTilt(double trunnion, double sighting)
        {
            Trunnion = trunnion;
            Sighting = sighting;
        }

        /// <summary>Radians.</summary>
        public double Trunnion { get; private set; }

        /// <summary>Radians.</summary>
        public double Sighting { get; private set; }
    }
}
