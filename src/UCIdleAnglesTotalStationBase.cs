using Trimble.Ssi.Interfaces.TotalStation;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Fixes T to ISsiIdleAngles. The parameterless constructor leaves the interface and status
    /// null and serves the designer only.
    /// </summary>
    internal class UCIdleAnglesTotalStationBase : UCBase<ISsiIdleAngles>
    {
        /// <summary>
        /// Parameterless constructor. Supports VS designer
        /// </summary>
        public UCIdleAnglesTotalStationBase()
        {
        }

        /// <param name="status">A status panel that is updated when reading fails</param>
        /// <param name="idleAngles">Interface instance</param>
        protected UCIdleAnglesTotalStationBase(IStatusDisplay status, ISsiIdleAngles idleAngles)
            : base(status, idleAngles)
        {
        }
    }
}
