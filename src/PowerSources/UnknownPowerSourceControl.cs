using Trimble.Ssi.Interfaces.Power;

namespace Trimble.Ssi.SampleApp.Controls.PowerSources
{
    /// <summary>
    /// Fallback for a power source of a kind this program does not know: shows its name and that
    /// its kind is unknown.
    /// </summary>
    internal class UnknownPowerSourceControl : PowerSourceValuesControl
    {
        public UnknownPowerSourceControl(IPowerSource powerSource)
            : base(powerSource, "Kind:")
        {
        }

        public override void UpdateControls()
        {
            ShowValues("Unknown");
        }
    }
}
