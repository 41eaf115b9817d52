// Stand-in for the instrument SDK: the simulated instrument's power sources, held in memory. While
// someone listens for changes of the current source, the simulation runs: on each tick the external
// power cable is plugged in or pulled out, the internal batteries charge on external power and the
// one in use drains without it, and the radio battery drains. The instrument runs on the connected
// external power, else on the internal battery with the most charge; when that changes it raises
// CurrentPowerSourceChanged on the caller's context.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Power;

namespace InstrumentSdk.Simulator
{
    public class SimGeneralPower : ISsiPower
    {
        public const int TickMs = 2000;

        private readonly SimSensor _sensor;
        private readonly List<IPowerSource> _sources;
        private EventHandler<PowerSourceEventArgs> _currentPowerSourceChanged;
        private IDisposable _timer;

        public SimGeneralPower(SimSensor sensor, params IPowerSource[] sources)
        {
            _sensor = sensor;
            _sources = sources.ToList();
            UpdateCharging();
            CurrentPowerSource = SelectCurrent();
        }

        /// <summary>Subscribing starts the simulation, removing the last handler stops it.</summary>
        public event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged
        {
            add
            {
                _currentPowerSourceChanged += value;
                if (_timer == null)
                {
                    _timer = _sensor.Every(TickMs, Tick);
                }
            }

            remove
            {
                _currentPowerSourceChanged -= value;
                if (_currentPowerSourceChanged == null && _timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        public IPowerSource CurrentPowerSource { get; private set; }

        public IEnumerable<T> GetPowerSources<T>() where T : IPowerSource
        {
            return _sources.OfType<T>().ToList();
        }

        /// <summary>One step of the simulation; runs on the caller's context.</summary>
        public void Tick()
        {
            foreach (SimGeneralExternalPower external in _sources.OfType<SimGeneralExternalPower>())
            {
                external.IsConnected = !external.IsConnected;
            }

            bool onExternal = _sources.OfType<IExternalPower>().Any(e => e.IsConnected);
            foreach (SimGeneralInternalBattery battery in _sources.OfType<SimGeneralInternalBattery>())
            {
                if (onExternal)
                {
                    battery.ChargeLevel = Math.Min(100, battery.ChargeLevel + 1);
                }
                else if (battery == CurrentPowerSource)
                {
                    battery.ChargeLevel = Math.Max(0, battery.ChargeLevel - 1);
                }
            }

            foreach (SimGeneralRadioBattery battery in _sources.OfType<SimGeneralRadioBattery>())
            {
                battery.ChargeLevel = Math.Max(0, battery.ChargeLevel - 1);
            }

            UpdateCharging();
            IPowerSource current = SelectCurrent();
            if (current == CurrentPowerSource)
            {
                return;
            }

            CurrentPowerSource = current;
            var handler = _currentPowerSourceChanged;
            if (handler != null)
            {
                handler(this, new PowerSourceEventArgs());
            }
        }

        private void UpdateCharging()
        {
            bool onExternal = _sources.OfType<IExternalPower>().Any(e => e.IsConnected);
            foreach (SimGeneralInternalBattery battery in _sources.OfType<SimGeneralInternalBattery>())
            {
                battery.IsCharging = onExternal && battery.ChargeLevel < 100;
            }
        }

        private IPowerSource SelectCurrent()
        {
            IPowerSource external = _sources.OfType<IExternalPower>().FirstOrDefault(e => e.IsConnected);
            if (external != null)
            {
                return external;
            }

            // The first of the fullest internal batteries.
            return _sources.OfType<IInternalBattery>().OrderByDescending(b => b.ChargeLevel).FirstOrDefault();
        }
    }

    public class SimGeneralExternalPower : IExternalPower
    {
        private readonly double _voltage;

        public SimGeneralExternalPower(string name, double voltage, bool isConnected)
        {
            Name = name;
            _voltage = voltage;
            IsConnected = isConnected;
        }

        public string Name { get; private set; }

        public bool IsConnected { get; set; }

        public double Voltage
        {
            get { return IsConnected ? _voltage : 0.0; }
        }
    }

    public class SimGeneralInternalBattery : IInternalBattery
    {
        public SimGeneralInternalBattery(string name, int chargeLevel)
        {
            Name = name;
            ChargeLevel = chargeLevel;
        }

        public string Name { get; private set; }

        public int ChargeLevel { get; set; }

        public bool IsCharging { get; set; }
    }

    public class SimGeneralRadioBattery : IRadioBattery
    {
        public SimGeneralRadioBattery(string name, int chargeLevel)
        {
            Name = name;
            ChargeLevel = chargeLevel;
        }

        public string Name { get; private set; }

        public int ChargeLevel { get; set; }
    }
}
