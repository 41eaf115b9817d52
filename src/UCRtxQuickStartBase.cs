/*
 * Base user control bound to the RTX quick start beta interface, whose parameterless constructor
 * serves the designer.
 */
using Trimble.Ssi.Interfaces.Gnss.RtxQuickStart;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCRtxQuickStartBase : UCBase<ISsiRtxQuickStartBeta>
    {
        #region Constructors

        /// <summary>
        /// added to support grid view/designer error.
        /// </summary>
        public UCRtxQuickStartBase()
        {
        }

        /// <summary>
        /// Forwards the status display and interface to UCBase.
        /// </summary>
        protected UCRtxQuickStartBase(IStatusDisplay status,
                                      ISsiRtxQuickStartBeta rtxQuickStartBeta)
            : base(status, rtxQuickStartBeta)
        {
        }

        #endregion
    }
}
