// Stand-in for the instrument SDK: the log parameters the simulated receiver creates for a
// logging session, one class per parameter type.
using System;
using Trimble.Ssi.Interfaces.Gnss.DataLog;

namespace InstrumentSdk.Simulator
{
    public class SimLogIntervalParameter : ILogIntervalParameter
    {
        public LogParameterType Type { get { return LogParameterType.LogInterval; } }

        public ushort Interval { get; set; }
    }

    public class SimLogAntennaHeightParameter : ILogAntennaHeightParameter
    {
        public LogParameterType Type { get { return LogParameterType.LogAntennaHeight; } }

        public AntennaHeightConfiguration HeightConfiguration { get; set; }
    }

    public class SimLogDurationParameter : ILogDurationParameter
    {
        public LogParameterType Type { get { return LogParameterType.LogDuration; } }

        public uint Duration { get; set; }
    }

    public class SimLogStartTimeParameter : ILogStartTimeParameter
    {
        public LogParameterType Type { get { return LogParameterType.LogStartTime; } }

        public DateTime StartTime { get; set; }
    }

    public class SimLogPointNameParameter : ILogPointNameParameter
    {
        public LogParameterType Type { get { return LogParameterType.LogPointName; } }

        public string Name { get; set; }
    }

    public class SimLogPointCodeParameter : ILogPointCodeParameter
    {
        public LogParameterType Type { get { return LogParameterType.LogPointCode; } }

        public string Code { get; set; }
    }
}
