/*
 * Base control binding UCBase to ISsiTrackLight; the public parameterless constructor serves the
 * designer, and the protected one forwards status and interface.
 */
using Trimble.Ssi.Interfaces.TotalStation;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCTrackLightTotalStationBase : UCBase<ISsiTrackLight>
    {
        #region Constructors
        public UCTrackLightTotalStationBase()
        {
        }

        protected UCTrackLightTotalStationBase(IStatusDisplay status, ISsiTrackLight trackLight)
            : base(status, trackLight)
        {
        }
        #endregion
    }
}
