// Stand-in for the instrument SDK: the power sources of an instrument and the one it runs on.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Power
{
    public interface ISsiPower : ISsiInterface
    {
        /// <summary>Raised when the instrument changes the source it runs on.</summary>
        event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged;

        /// <summary>The source the instrument runs on now.</summary>
        IPowerSource CurrentPowerSource { get; }

        IEnumerable<T> GetPowerSources<T>() where T : IPowerSource;
    }

    public class PowerSourceEventArgs : EventArgs
    {
    }

    public interface IPowerSource
    {
        string Name { get; }
    }

    public interface IExternalPower : IPowerSource
    {
        bool IsConnected { get; }

        /// <summary>Volts; 0 when not connected.</summary>
        double Voltage { get; }
    }

    public interface IInternalBattery : IPowerSource
    {
        /// <summary>Percent, 0 to 100.</summary>
        int ChargeLevel { get; }

        bool IsCharging { get; }
    }

    public interface IRadioBattery : IPowerSource
    {
        /// <summary>Percent, 0 to 100.</summary>
        int ChargeLevel { get; }
    }
}
