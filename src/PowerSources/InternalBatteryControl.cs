using System.Globalization;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Shows an internal battery: its charge level and whether it is charging.
    /// </summary>
    internal class InternalBatteryControl : PowerSourceValuesControl
    {
        public InternalBatteryControl(IInternalBattery powerSource)
            : base(powerSource, "Charge level:", "Charging:")
        {
        }

        public override void UpdateControls()
        {
            var source = (IInternalBattery)PowerSource;
            ShowValues(source.ChargeLevel.ToString(CultureInfo.InvariantCulture) + " %", source.IsCharging ? "Yes" : "No");
        }
    }
}
