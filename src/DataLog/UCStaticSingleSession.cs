using Trimble.Ssi.Interfaces.Gnss.DataLog;

namespace Trimble.Ssi.SampleApp.Controls.DataLog
{
    /// <summary>
    /// Shows a static session (until stopped or for a duration) with the log info it reports.
    /// </summary>
    internal class UCStaticSingleSession : UCSurveyLogSession
    {
        public UCStaticSingleSession(IStaticSingleSurveyLogSession session, IStatusDisplay status)
            : base(session, status)
        {
        }
    }
}
