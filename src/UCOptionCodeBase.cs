/*
 * Closes UCBase over ISsiOptionCode; the protected constructor forwards its arguments unchanged.
 */
using Trimble.Ssi.Interfaces.Gnss;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal class UCOptionCodeBase : UCBase<ISsiOptionCode>
	{
		public UCOptionCodeBase()
		{

		}

		protected UCOptionCodeBase(IStatusDisplay status, ISsiOptionCode optionCode)
			: base(status, optionCode)
		{

		}
	}
}
