// Stand-in for the instrument SDK: option code installation on the simulated instrument. An option
// code is a licence check; the stand-in holds no key, so it refuses every code, the empty one too.
using System;
using Trimble.Ssi.Interfaces.Gnss;

namespace InstrumentSdk.Simulator
{
    public class SimGeneralOptionCode : ISsiOptionCode
    {
        private const int InstallDelayMs = 300;

        public IAsyncResult BeginInstallOptionCode(string optionCode, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                throw new InvalidOperationException("The instrument refused the option code '" + optionCode + "'.");
            }, callback, null, InstallDelayMs);
        }

        public void EndInstallOptionCode(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }
    }
}
