using System.Globalization;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Shows the battery of the radio: its charge level.
    /// </summary>
    internal class RadioBatteryControl : PowerSourceValuesControl
    {
        public RadioBatteryControl(IRadioBattery powerSource)
            : base(powerSource, "Charge level:")
        {
        }

        public override void UpdateControls()
        {
            ShowValues(((IRadioBattery)PowerSource).ChargeLevel.ToString(CultureInfo.InvariantCulture) + " %");
        }
    }
}
