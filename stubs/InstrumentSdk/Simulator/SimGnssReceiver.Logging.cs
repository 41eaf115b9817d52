// Stand-in for the instrument SDK: the simulated GNSS receiver's data log, files, antennas and
// electronic bubble, and the state they share: the files the receiver holds, its antennas and
// its tilt sensor.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Gnss.ElectronicBubble;

namespace InstrumentSdk.Simulator
{
    public partial class SimGnssReceiver
    {
        /// <summary>The ID of the antenna built into the receiver; it cannot be changed.</summary>
        public const int InternalAntennaId = 1045;

        /// <summary>The bytes of memory the receiver has for its files.</summary>
        public const long MemoryCapacity = 64L * 1024 * 1024;

        /// <summary>The files the receiver holds.</summary>
        public List<SimReceiverFile> Files { get; } = new List<SimReceiverFile>
        {
            SimReceiverFile.Filled("BASE0001.dat", new DateTime(2026, 3, 5, 10, 0, 0), 900),
            SimReceiverFile.Filled("PT0002.dat", new DateTime(2025, 12, 24, 8, 15, 30), 12000),
            SimReceiverFile.Filled("ROVER003.dat", new DateTime(2026, 1, 10, 17, 45, 5), 45)
        };

        /// <summary>The ID of the external antenna connected to the receiver.</summary>
        public int ExternalAntennaId { get; set; } = 55;

        /// <summary>The tilt of the receiver about its X axis, in radians.</summary>
        public double TiltX { get; set; } = 0.0125;

        /// <summary>The tilt of the receiver about its Y axis, in radians.</summary>
        public double TiltY { get; set; } = -0.004;

        public TiltCalibrationState TiltCalibrationState { get; set; } = TiltCalibrationState.NotCalibrated;

        /// <summary>When the valid tilt calibration expires (UTC), or null if there is none.</summary>
        public DateTime? TiltCalibrationValidUntil { get; set; }

        /// <summary>The hours the tilt calibration stays valid, 0 when there is none or it expired.</summary>
        public double TiltCalibrationHoursLeft
        {
            get
            {
                return TiltCalibrationValidUntil == null
                    ? 0
                    : Math.Max(0, Math.Round((TiltCalibrationValidUntil.Value - DateTime.UtcNow).TotalHours, 2));
            }
        }

        /// <summary>The memory not taken by files.</summary>
        public long AvailableMemory
        {
            get { return MemoryCapacity - Files.Sum(f => f.Size); }
        }

        partial void OfferLogging()
        {
            Offer(new SimDataLogSurvey(this));
            Offer(new SimReceiverFiles(this));
            Offer(new SimAntenna(this));
            Offer(new SimElectronicBubble(this));
        }
    }
}
