// Stand-in for the instrument SDK: the simulated reticle illumination, kept as set.
using System;
using Trimble.Ssi.Interfaces.TotalStation;

namespace InstrumentSdk.Simulator
{
    public class SimReticle : ISsiReticle
    {
        public const int MaxIlluminationLevel = 10;

        private int _illuminationLevel;

        public int IlluminationLevel
        {
            get
            {
                return _illuminationLevel;
            }

            set
            {
                if (value < 0 || value > MaxIlluminationLevel)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The illumination level must be from 0 to " + MaxIlluminationLevel + ".");
                }

                _illuminationLevel = value;
            }
        }
    }
}
