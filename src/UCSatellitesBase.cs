/*
 * Satellite-view base control, binding UCBase to ISsiSatellites, with parameterless and
 * status-plus-satellites constructors.
 */
namespace Trimble.Ssi.SampleApp.Controls
{
    using Trimble.Ssi.Interfaces.Gnss.Satellites;

    internal class UCSatellitesBase : UCBase<ISsiSatellites>
    {
        #region Constructors and Destructors

        public UCSatellitesBase()
        {
        }

        protected UCSatellitesBase(IStatusDisplay status, ISsiSatellites satellites)
            : base(status, satellites)
        {
        }

        #endregion
    }
}
