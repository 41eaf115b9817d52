using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Tilt;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary> 
    /// Tilt Compensator base class for user controls for the tilt compensator instrument components, V1.0.
    /// </summary>
    internal class UCTiltCompensatorBase : UCBase<ISsiTiltCompensator>
    {
        /// <summary>
        /// Parameterless constructor for designer support
        /// </summary>
        public UCTiltCompensatorBase()
        {
        }

        /// <summary>
        /// Base constructor
        /// </summary>
        /// <param name="status">IStatusDisplay</param>
        /// <param name="tiltCompensator">ISsiTiltCompensator</param>
        protected UCTiltCompensatorBase(IStatusDisplay status, ISsiTiltCompensator tiltCompensator)
            : base(status, tiltCompensator)
        {
        }
    }
}
