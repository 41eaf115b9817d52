// Stand-in for the instrument SDK: searching for a prism around the current pointing.
using System;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Servo;

namespace Trimble.Ssi.Interfaces.TotalStation.Search
{
    public interface ISsiSearch : ISsiInterface
    {
        IAsyncResult BeginSearch(AsyncCallback callback);

        /// <summary>Returns the angles of the prism found and turned to; throws when none was found.</summary>
        SphericalAngles EndSearch(IAsyncResult asyncResult);
    }
}
