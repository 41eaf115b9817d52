/*
 * Ties the shared UCBase user control to an ISsiReferenceCircle, passing the status display and
 * circle through to it.
 */
using Trimble.Ssi.Interfaces.TotalStation;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCReferenceCircleBase : UCBase<ISsiReferenceCircle>
    {
        public UCReferenceCircleBase()
        {
        }
        protected UCReferenceCircleBase(IStatusDisplay status, ISsiReferenceCircle referenceCircle) : base(status, referenceCircle)
        {
        }
    }
}
