// Stand-in for the instrument SDK: the frame check of RTCM 3 corrections. The NTRIP caster
// stand-in compiles this file too, so that the frames it sends and the ones the simulated
// receiver accepts are checked by the same code.
namespace InstrumentSdk.Simulator
{
    internal static class Rtcm3Frame
    {
        public const int Preamble = 0xD3;

        /// <summary>The CRC-24Q of the first count bytes.</summary>
        public static int Crc24Q(byte[] data, int count)
        {
            int crc = 0;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i] << 16;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc <<= 1;
                    if ((crc & 0x1000000) != 0)
                    {
                        crc ^= 0x1864CFB;
                    }
                }
            }

            return crc & 0xFFFFFF;
        }
    }
}
