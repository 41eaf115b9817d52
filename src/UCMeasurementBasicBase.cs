using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Observations;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Fixes T to ISsiMeasurement. The parameterless constructor leaves the interface and status
    /// null and serves the designer only.
    /// </summary>
    internal class UCMeasurementBasicBase : UCBase<ISsiMeasurement>
    {
        /// <summary>
        /// Parameterless constructor. Supports VS designer
        /// </summary>
        public UCMeasurementBasicBase()
        {
        }

        /// <summary>
        /// Initialize usercontrol.
        /// </summary>
        /// <param name="measurement">Interface instance</param>
        /// <param name="status">A status panel that is updated when an operation fails</param>
        protected UCMeasurementBasicBase(IStatusDisplay status, ISsiMeasurement measurement)
            : base(status, measurement)
        {
        }
    }
}
