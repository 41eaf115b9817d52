// Stand-in for the instrument SDK: the driver manager, which lists drivers and hands out a sensor
// for one. Its drivers are the simulated instruments in Simulator/.
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentSdk.Simulator;
using Trimble.Ssi.Connection;

namespace Trimble.Ssi.DriverManagement
{
    public interface IIsvDetails
    {
    }

    /// <summary>The vendor identity the manager is made with. It is kept and nothing checks it.</summary>
    public class IsvDetails : IIsvDetails
    {
        private static readonly IsvDetails _developer = new IsvDetails();

        public static IIsvDetails Developer { get { return _developer; } }
    }

    public interface IDriverManager
    {
        IEnumerable<string> ListDrivers();

        ISensor CreateSensor(string driverName);
    }

    public class DriverManager : IDriverManager
    {
        private readonly Dictionary<string, Func<ISensor>> _drivers = new Dictionary<string, Func<ISensor>>
        {
            { SimTotalStation.DriverName, () => new SimTotalStation() },
            { SimGnssReceiver.DriverName, () => new SimGnssReceiver() }
        };

        public DriverManager(IIsvDetails isvDetails)
        {
            IsvDetails = isvDetails;
        }

        public IIsvDetails IsvDetails { get; private set; }

        public IEnumerable<string> ListDrivers()
        {
            return _drivers.Keys.ToList();
        }

        public ISensor CreateSensor(string driverName)
        {
            Func<ISensor> create;
            if (!_drivers.TryGetValue(driverName, out create))
            {
                throw new ArgumentException("Unknown driver: " + driverName);
            }

            return create();
        }
    }
}
