// Stand-in for the instrument SDK: what the simulated receiver reads from RTCM 3 corrections: the
// reference station of messages 1005 and 1006 (ECEF position, antenna height).
using System;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.Rtk;

namespace InstrumentSdk.Simulator
{
    internal static class SimRtcm
    {
        private const double A = 6378137.0;
        private const double F = 1 / 298.257223563;

        /// <summary>The reference station of a 1005/1006 message, named after the mount point; null for other messages.</summary>
        public static ReferenceStation DecodeStation(byte[] message, string name)
        {
            int number = (int)Bits(message, 0, 12);
            if ((number != 1005 && number != 1006) || message.Length * 8 < (number == 1006 ? 168 : 152))
            {
                return null;
            }

            int id = (int)Bits(message, 12, 12);
            double x = SignedBits(message, 34, 38) * 0.0001;
            double y = SignedBits(message, 74, 38) * 0.0001;
            double z = SignedBits(message, 114, 38) * 0.0001;
            double antennaHeight = number == 1006 ? Bits(message, 152, 16) * 0.0001 : 0.0;
            return new ReferenceStation(Geodetic(x, y, z), name, id, antennaHeight, null);
        }

        /// <summary>WGS 84 latitude and longitude (radians) and height of an earth-centred position.</summary>
        private static Coordinates Geodetic(double x, double y, double z)
        {
            double e2 = F * (2 - F);
            double p = Math.Sqrt(x * x + y * y);
            double lat = Math.Atan2(z, p * (1 - e2));
            double height = 0;
            for (int i = 0; i < 10; i++)
            {
                double n = A / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
                height = p / Math.Cos(lat) - n;
                lat = Math.Atan2(z, p * (1 - e2 * n / (n + height)));
            }

            // The message resolves 0.1 mm; the height is kept to that.
            return new Coordinates(lat, Math.Atan2(y, x), Math.Round(height, 4));
        }

        private static ulong Bits(byte[] data, int start, int count)
        {
            ulong value = 0;
            for (int i = start; i < start + count; i++)
            {
                value = (value << 1) | (uint)((data[i / 8] >> (7 - i % 8)) & 1);
            }

            return value;
        }

        private static long SignedBits(byte[] data, int start, int count)
        {
            long value = (long)Bits(data, start, count);
            return (value & (1L << (count - 1))) != 0 ? value - (1L << count) : value;
        }
    }
}
