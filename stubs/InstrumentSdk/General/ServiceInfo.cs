// Stand-in for the instrument SDK: the service information of an instrument (service date, runtimes).
using System;

namespace Trimble.Ssi.Interfaces.ServiceInfo
{
    public interface ISsiServiceInfo : ISsiInterface
    {
        bool HasInfo(ServiceInfoType type);

        /// <summary>The information of the given type; throws when the instrument does not have it.</summary>
        TInfo GetInfo<TInfo>(ServiceInfoType type);
    }

    /// <summary>Names one kind of service information.</summary>
    public class ServiceInfoType
    {
        public static readonly ServiceInfoType NextServiceDate = new ServiceInfoType("NextServiceDate");

        public static readonly ServiceInfoType RuntimeLeft = new ServiceInfoType("RuntimeLeft");

        public static readonly ServiceInfoType Runtime = new ServiceInfoType("Runtime");

        public static readonly ServiceInfoType ServiceRequired = new ServiceInfoType("ServiceRequired");

        private readonly string _name;

        protected ServiceInfoType(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public interface INextServiceDateInfo
    {
        DateTime Value { get; }
    }

    public interface IRuntimeLeftInfo
    {
        TimeSpan Value { get; }
    }

    public interface IRuntimeInfo
    {
        TimeSpan Value { get; }
    }

    public interface IServiceRequiredInfo
    {
        bool Value { get; }
    }
}

namespace Trimble.Ssi.Interfaces.TotalStation.ServiceInfo
{
    using System;
    using Trimble.Ssi.Interfaces.ServiceInfo;

    /// <summary>The service information only a total station has: that of its laser.</summary>
    public class ServiceInfoTypeTotalStation : ServiceInfoType
    {
        public static readonly ServiceInfoType LaserNeedsService = new ServiceInfoTypeTotalStation("LaserNeedsService");

        public static readonly ServiceInfoType LaserLowPowerRuntime = new ServiceInfoTypeTotalStation("LaserLowPowerRuntime");

        public static readonly ServiceInfoType LaserHighPowerRuntime = new ServiceInfoTypeTotalStation("LaserHighPowerRuntime");

        private ServiceInfoTypeTotalStation(string name)
            : base(name)
        {
        }
    }

    public interface ILaserNeedsServiceInfo
    {
        bool Value { get; }
    }

    public interface ILaserLowPowerRuntimeInfo
    {
        TimeSpan Value { get; }
    }

    public interface ILaserHighPowerRuntimeInfo
    {
        TimeSpan Value { get; }
    }
}
