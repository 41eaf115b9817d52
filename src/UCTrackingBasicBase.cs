using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Observations;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Fixes T to ISsiTracking. The parameterless constructor leaves the interface and status null
    /// and serves the designer only.
    /// </summary>
    internal class UCTrackingBasicBase : UCBase<ISsiTracking>
    {
        /// <summary>
        /// Parameterless constructor. Supports VS designer
        /// </summary>
        public UCTrackingBasicBase()
        {
        }

        /// <summary>
        /// Init only changed events get reported
        /// </summary>
        /// <param name="tracking">Interface instance</param>
        /// <param name="status">A status panel that is updated when reading fails</param>
        protected UCTrackingBasicBase(IStatusDisplay status, ISsiTracking tracking)
            : base(status, tracking)
        {
        }
    }
}
