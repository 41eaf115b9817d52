// Stand-in for the instrument SDK: the satellites the simulated receiver tracks. Each satellite
// passes over the sky on its own period; where it stands follows from the time and the receiver's
// position, and those above the elevation mask are tracked.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Gnss.Satellites;

namespace InstrumentSdk.Simulator
{
    internal class SimSatellites : ISsiSatellites
    {
        public const int GpsLeapSeconds = 18;

        private const double ElevationMask = 10 * Math.PI / 180;

        private static readonly SatelliteSystem[] Systems = { SatelliteSystem.Gps, SatelliteSystem.Galileo };

        private readonly SimGnssReceiver _receiver;

        public SimSatellites(SimGnssReceiver receiver)
        {
            _receiver = receiver;
        }

        public IEnumerable<ISatellite> ListTrackedSatellites()
        {
            return Tracked().Cast<ISatellite>().ToList();
        }

        /// <summary>The satellites above the elevation mask now, as seen from the receiver's position.</summary>
        internal IList<SimSatellite> Tracked()
        {
            double seconds = (DateTime.UtcNow - new DateTime(1980, 1, 6, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            var satellites = new List<SimSatellite>();
            foreach (SatelliteSystem system in Systems)
            {
                int count = system == SatelliteSystem.Gps ? 24 : 18;
                double period = system == SatelliteSystem.Gps ? 43082.0 : 50680.0;
                for (int prn = 1; prn <= count; prn++)
                {
                    double phase = 2 * Math.PI * (seconds / period + (double)prn / count) + _receiver.Longitude
                                   + (system == SatelliteSystem.Gps ? 0.0 : 1.0);
                    double elevation = Math.Asin(Math.Sin(phase) * Math.Cos(_receiver.Latitude * 0.5) * (0.8 + 0.2 * Math.Cos(prn)));
                    double azimuth = (phase * 0.5 + prn * 2.39996) % (2 * Math.PI);
                    if (elevation > ElevationMask)
                    {
                        satellites.Add(new SimSatellite(system, prn, elevation, azimuth));
                    }
                }
            }

            return satellites;
        }
    }

    internal class SimSatellite : ISatellite
    {
        public SimSatellite(SatelliteSystem system, int prn, double elevation, double azimuth)
        {
            System = system;
            Prn = prn;
            Elevation = elevation;
            Azimuth = azimuth;
        }

        public SatelliteSystem System { get; private set; }

        public int Prn { get; private set; }

        public double Elevation { get; private set; }

        public double Azimuth { get; private set; }
    }
}
