/*
 * Specializes UCBase for ISsiPositioning: a public parameterless constructor, and a protected one
 * handing status and interface to the base.
 */
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.Positioning;

namespace Trimble.Ssi.SampleApp.Controls
{
    class UCPositioningBase : UCBase<ISsiPositioning>
    {
        public UCPositioningBase()
        {
        }

        protected UCPositioningBase(IStatusDisplay status, ISsiPositioning positioning)
            : base(status, positioning)
        {
        }
    }
}
