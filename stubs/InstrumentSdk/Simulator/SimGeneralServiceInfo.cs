// Stand-in for the instrument SDK: the simulated instrument's service information. Its runtime
// counter runs on from the value it had when the instrument was made, and the values that follow
// from it (runtime left, service required) are computed when asked.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.ServiceInfo;
using Trimble.Ssi.Interfaces.TotalStation.ServiceInfo;

namespace InstrumentSdk.Simulator
{
    public class SimGeneralServiceInfo : ISsiServiceInfo
    {
        private readonly Dictionary<ServiceInfoType, Func<object>> _infos = new Dictionary<ServiceInfoType, Func<object>>();
        private readonly DateTime _nextServiceDate;
        private readonly TimeSpan _serviceInterval;
        private readonly TimeSpan _runtimeAtStart;
        private readonly DateTime _started = DateTime.Now;

        /// <param name="nextServiceDate">The date the instrument is due for service.</param>
        /// <param name="runtime">The runtime the instrument has when it is made.</param>
        /// <param name="serviceInterval">The runtime after which the instrument needs service.</param>
        public SimGeneralServiceInfo(DateTime nextServiceDate, TimeSpan runtime, TimeSpan serviceInterval)
        {
            _nextServiceDate = nextServiceDate;
            _runtimeAtStart = runtime;
            _serviceInterval = serviceInterval;

            _infos[ServiceInfoType.NextServiceDate] = () => new SimGeneralDateInfo(_nextServiceDate);
            _infos[ServiceInfoType.Runtime] = () => new SimGeneralTimeInfo(Runtime);
            _infos[ServiceInfoType.RuntimeLeft] = () => new SimGeneralTimeInfo(RuntimeLeft);
            _infos[ServiceInfoType.ServiceRequired] =
                () => new SimGeneralFlagInfo(RuntimeLeft == TimeSpan.Zero || DateTime.Today >= _nextServiceDate.Date);
        }

        private TimeSpan Runtime
        {
            get { return _runtimeAtStart + (DateTime.Now - _started); }
        }

        private TimeSpan RuntimeLeft
        {
            get { return Runtime >= _serviceInterval ? TimeSpan.Zero : _serviceInterval - Runtime; }
        }

        /// <summary>Adds the laser's service information (total station only).</summary>
        public SimGeneralServiceInfo WithLaser(TimeSpan lowPowerRuntime, TimeSpan highPowerRuntime, TimeSpan laserServiceInterval)
        {
            _infos[ServiceInfoTypeTotalStation.LaserLowPowerRuntime] = () => new SimGeneralTimeInfo(lowPowerRuntime);
            _infos[ServiceInfoTypeTotalStation.LaserHighPowerRuntime] = () => new SimGeneralTimeInfo(highPowerRuntime);
            _infos[ServiceInfoTypeTotalStation.LaserNeedsService] =
                () => new SimGeneralFlagInfo(lowPowerRuntime + highPowerRuntime >= laserServiceInterval);
            return this;
        }

        public bool HasInfo(ServiceInfoType type)
        {
            return type != null && _infos.ContainsKey(type);
        }

        public TInfo GetInfo<TInfo>(ServiceInfoType type)
        {
            if (!HasInfo(type))
            {
                throw new NotSupportedException("The instrument has no service information '" + type + "'.");
            }

            return (TInfo)_infos[type]();
        }

        private class SimGeneralDateInfo : INextServiceDateInfo
        {
            public SimGeneralDateInfo(DateTime value)
            {
                Value = value;
            }

            public DateTime Value { get; private set; }
        }

        private class SimGeneralTimeInfo : IRuntimeInfo, IRuntimeLeftInfo, ILaserLowPowerRuntimeInfo, ILaserHighPowerRuntimeInfo
        {
            public SimGeneralTimeInfo(TimeSpan value)
            {
                Value = value;
            }

            public TimeSpan Value { get; private set; }
        }

        private class SimGeneralFlagInfo : IServiceRequiredInfo, ILaserNeedsServiceInfo
        {
            public SimGeneralFlagInfo(bool value)
            {
                Value = value;
            }

            public bool Value { get; private set; }
        }
    }
}
