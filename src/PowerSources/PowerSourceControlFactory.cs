using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Picks the view that fits the kind of a power source; a kind it does not know gets the
    /// fallback view.
    /// </summary>
    internal static class PowerSourceControlFactory
    {
        public static PowerSourceControl CreatePowerSourceControl(IPowerSource powerSource)
        {
            var externalPower = powerSource as IExternalPower;
            if (externalPower != null)
                return new ExternalPowerControl(externalPower);

            var internalBattery = powerSource as IInternalBattery;
            if (internalBattery != null)
                return new InternalBatteryControl(internalBattery);

            var radioBattery = powerSource as IRadioBattery;
            if (radioBattery != null)
                return new RadioBatteryControl(radioBattery);

            return new UnknownPowerSourceControl(powerSource);
        }
    }
}
