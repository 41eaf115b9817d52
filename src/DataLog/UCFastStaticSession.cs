using Trimble.Ssi.Interfaces.Gnss.DataLog;

namespace Trimble.Ssi.SampleApp.Controls.DataLog
{
    /// <summary>
    /// Shows a fast static session with the log info it reports.
    /// </summary>
    internal class UCFastStaticSession : UCSurveyLogSession
    {
        public UCFastStaticSession(IFastStaticSurveyLogSession session, IStatusDisplay status)
            : base(session, status)
        {
        }
    }
}
