// Stand-in for the instrument SDK: installing an option code (a licence for a paid feature).
using System;

namespace Trimble.Ssi.Interfaces.Gnss
{
    public interface ISsiOptionCode : ISsiInterface
    {
        IAsyncResult BeginInstallOptionCode(string optionCode, AsyncCallback callback);

        /// <summary>Throws when the instrument refuses the code.</summary>
        void EndInstallOptionCode(IAsyncResult asyncResult);
    }
}
