/*
 * Binds UCBase to ISsiTargets, giving target controls a non-generic base class.
 */
using Trimble.Ssi.Interfaces.TotalStation.Targets;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal class UCTargetsBase : UCBase<ISsiTargets>
	{
		public UCTargetsBase()
		{
		}

		protected UCTargetsBase(IStatusDisplay status, ISsiTargets targets)
			: base(status, targets)
		{
		}
	}
}
