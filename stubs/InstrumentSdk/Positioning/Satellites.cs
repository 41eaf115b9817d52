// Stand-in for the instrument SDK: the satellites a GNSS receiver tracks.
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Gnss.Satellites
{
    public interface ISsiSatellites : ISsiInterface
    {
        /// <summary>The satellites the receiver tracks now.</summary>
        IEnumerable<ISatellite> ListTrackedSatellites();
    }

    public enum SatelliteSystem
    {
        Gps,
        Glonass,
        Galileo,
        BeiDou
    }

    public interface ISatellite
    {
        SatelliteSystem System { get; }

        int Prn { get; }

        /// <summary>Elevation above the horizon in radians.</summary>
        double Elevation { get; }

        /// <summary>Azimuth from north in radians.</summary>
        double Azimuth { get; }
    }
}
