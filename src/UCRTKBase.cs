using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Gnss.Rtk;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Fixes T to ISsiRtkSurvey so RTK panels get _Interface typed as the survey interface. The
    /// parameterless constructor leaves it null.
    /// </summary>
    internal class UCRTKBase : UCBase<ISsiRtkSurvey>
    {

        /// <summary>
        /// Parameterless constructor for designer support
        /// </summary>
        public UCRTKBase()
        {
        }

        /// <summary>
        /// Initialize usercontrol.
        /// </summary>
        /// <param name="status">Status display panel</param>
        /// <param name="rtkSurvey">RTK interface instance</param>
        protected UCRTKBase(IStatusDisplay status, ISsiRtkSurvey rtkSurvey)
            : base(status, rtkSurvey)
        {
        }
    }
}
