using System.Globalization;
using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Shows an external power source: whether it is connected and its voltage.
    /// </summary>
    internal class ExternalPowerControl : PowerSourceValuesControl
    {
        public ExternalPowerControl(IExternalPower powerSource)
            : base(powerSource, "Connected:", "Voltage:")
        {
        }

        public override void UpdateControls()
        {
            var source = (IExternalPower)PowerSource;
            ShowValues(source.IsConnected ? "Yes" : "No", source.Voltage.ToString("F1", CultureInfo.InvariantCulture) + " V");
        }
    }
}
