/*
 * Closes UCBase over ISsiCalibration; the protected constructor forwards its arguments unchanged.
 */
using Trimble.Ssi.Interfaces.Calibration;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal class UCCalibrationBase : UCBase<ISsiCalibration>
	{
		public UCCalibrationBase()
		{

		}

		protected UCCalibrationBase(IStatusDisplay status, ISsiCalibration calibration)
			: base(status, calibration)
		{

		}
	}
}
