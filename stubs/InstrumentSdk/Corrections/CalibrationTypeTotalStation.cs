// Stand-in for the instrument SDK: the calibration types of a total station.
using Trimble.Ssi.Interfaces.Calibration;

namespace Trimble.Ssi.Interfaces.TotalStation.Calibration
{
    public static class CalibrationTypeTotalStation
    {
        public static readonly CalibrationType Compensator = new CalibrationType("Compensator");

        public static readonly CalibrationType Autolock = new CalibrationType("Autolock");

        public static readonly CalibrationType AutolockAutomatic = new CalibrationType("Autolock Automatic");

        public static readonly CalibrationType GreenHighPowerLaser = new CalibrationType("Green High Power Laser");
    }
}
