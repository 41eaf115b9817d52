using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace Trimble.Ssi.SampleApp.Controls.Targets
{
    /// <summary>
    /// Picks the editor that fits a target's settings. Every editor returned implements ITargetUC.
    /// </summary>
    internal static class TargetControlFactory
    {
        /// <summary>
        /// The most specific editor first: a 360 prism is also a prism with an ID.
        /// </summary>
        public static Control CreateTargetControl(ITarget target, bool readOnly)
        {
            if (target is ITrimble360Target)
                return new UCTarget360((ITrimble360Target)target, readOnly);
            if (target is IPrismIdTarget)
                return new UCTargetPrismId((IPrismIdTarget)target, readOnly);
            if (target is IDirectReflexTarget)
                return new UCTargetDR((IDirectReflexTarget)target, readOnly);
            return new UCTargetNoSettings();
        }
    }
}
