// Stand-in for the instrument SDK: the simulated instrument's debug procedures. Each one reports
// on the instrument's state at the time it is run: the ones every instrument has (power, radio,
// uptime) and the sensor's own ones.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Trimble.Ssi.Interfaces.Debug;
using Trimble.Ssi.Interfaces.Power;
using Trimble.Ssi.Interfaces.RadioConfiguration;

namespace InstrumentSdk.Simulator
{
    public class SimGeneralDebugProcedures : ISsiDebugProcedures
    {
        private const int RunDelayMs = 300;

        private readonly Dictionary<string, Func<string>> _procedures;
        private readonly DateTime _started = DateTime.Now;

        public SimGeneralDebugProcedures(ISsiPower power, ISsiRadioConfiguration radio,
            Dictionary<string, Func<string>> ownProcedures)
        {
            _procedures = new Dictionary<string, Func<string>>(ownProcedures)
            {
                { "Report power", () => ReportPower(power) },
                { "Report radio", () => string.Format(CultureInfo.InvariantCulture, "Channel {0}, network id {1}", radio.Channel, radio.NetworkId) },
                { "Report uptime", () => string.Format(CultureInfo.InvariantCulture, "Up {0:F0} s", (DateTime.Now - _started).TotalSeconds) }
            };
        }

        public IEnumerable<string> ListDebugProcedures()
        {
            return _procedures.Keys.ToList();
        }

        public IAsyncResult BeginRunDebugProcedure(string procedure, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                Func<string> run;
                if (procedure == null || !_procedures.TryGetValue(procedure, out run))
                {
                    throw new ArgumentException("The instrument has no debug procedure '" + procedure + "'.");
                }

                return run();
            }, callback, null, RunDelayMs);
        }

        public string EndRunDebugProcedure(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<string>(asyncResult);
        }

        private static string ReportPower(ISsiPower power)
        {
            IEnumerable<string> batteries = power.GetPowerSources<IInternalBattery>()
                .Select(b => string.Format(CultureInfo.InvariantCulture, "{0} {1}%", b.Name, b.ChargeLevel));
            return "Running on " + power.CurrentPowerSource.Name + "; " + string.Join(", ", batteries);
        }
    }
}
