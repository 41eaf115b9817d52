/*
 * Binds UCBase to ISsiSensorProperties, giving sensor-property controls a non-generic base class.
 */
using Trimble.Ssi.Interfaces.SensorProperties;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal class UCSensorPropertiesBase : UCBase<ISsiSensorProperties>
	{
		public UCSensorPropertiesBase()
		{
		}

		protected UCSensorPropertiesBase(IStatusDisplay status, ISsiSensorProperties sensorProps)
			: base(status, sensorProps)
		{
		}
	}
}
