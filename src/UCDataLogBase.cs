/*
 * Binds UCBase to the ISsiDataLogSurveyBeta interface and passes the status display and interface
 * through to it; its constructors are protected, so only derived controls can create it.
 */
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Gnss.DataLog;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCDataLogBase : UCBase<ISsiDataLogSurveyBeta>
    {
        #region Constructors(s)

        protected UCDataLogBase()
        {
        }

        protected UCDataLogBase(IStatusDisplay status, ISsiDataLogSurveyBeta dataLogBeta)
            : base(status, dataLogBeta)
        {
        }

        #endregion
    }
}
