// Stand-in for the instrument SDK: the debug procedures an instrument can run on request.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Debug
{
    public interface ISsiDebugProcedures : ISsiInterface
    {
        /// <summary>The names of the debug procedures the instrument has.</summary>
        IEnumerable<string> ListDebugProcedures();

        IAsyncResult BeginRunDebugProcedure(string procedure, AsyncCallback callback);

        /// <summary>The report of the procedure; throws when the instrument does not have it.</summary>
        string EndRunDebugProcedure(IAsyncResult asyncResult);
    }
}
