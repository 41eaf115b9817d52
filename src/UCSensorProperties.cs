/*
 * Fills a list view with a sensor's properties as name/value rows when the control loads. Each row
 * comes from asking _Interface for one property type and formatting its value; a type that comes
 * back null adds no row. The whole fill is reported to the status display as one operation, and
 * any exception stops the remaining lookups while rows already added stay.
 */
using System;
using Trimble.Ssi.Interfaces.SensorProperties;
using Trimble.Ssi.Interfaces.Gnss.SensorProperties;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal partial class UCSensorProperties : UCSensorPropertiesBase
	{
		public UCSensorProperties(IStatusDisplay status, ISsiSensorProperties sensorProps) : 
			base(status, sensorProps)
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);
			// Clearing first keeps a repeated load from duplicating rows.
			listViewSensorProperties.Items.Clear();

			_Status.SetOperationBegin("Getting sensor properties");
			try
			{
                AddProperty<ISensorNameProperty, string>(SensorPropertyType.Name);
                AddProperty<ISensorModelProperty, string>(SensorPropertyType.Model);
                AddProperty<ISensorSerialNumberProperty, string>(SensorPropertyType.SerialNumber);
                AddProperty<ISensorFirmwareProperty, string>(SensorPropertyType.Firmware);
                AddProperty<ISensorReceiverIdProperty, int>(SensorPropertyTypeGnss.ReceiverId);
				// Dates use the culture's short date pattern instead of the default ToString,
				// which would also print the time.
				AddProperty<ISensorFirmwareWarrantyDateProperty, DateTime>(SensorPropertyType.FirmwareWarrantyDate,
					d => d.ToShortDateString());
				AddProperty<ISensorRtxExpirationDateProperty, DateTime>(SensorPropertyTypeGnss.RtxExpirationDate,
					d => d.ToShortDateString());
				AddProperty<ISensorXFillExpirationDateProperty, DateTime>(SensorPropertyTypeGnss.XFillExpriationDate,
					d => d.ToShortDateString());
				AddProperty<ISensorNumberOfChannelsProperty, int>(SensorPropertyTypeGnss.NumberOfChannels);

				_Status.SetOperationSuccess("Getting sensor properties");
			}
			catch (Exception ex)
			{
				_Status.SetOperationFail("Getting sensor properties", ex);
			}
		}

		/// <summary>
		/// Overload that formats the value with its own ToString.
		/// </summary>
		private void AddProperty<TSensorProperty, T>(SensorPropertyType<TSensorProperty> propertyType)
			where TSensorProperty : class, ISensorProperty<T>
		{
			AddProperty<TSensorProperty, T>(propertyType, d => d.ToString());
		}

		private void AddProperty<TSensorProperty, T>(SensorPropertyType<TSensorProperty> propertyType, 
			Func<T, string> toStringDelegate)
			where TSensorProperty : class, ISensorProperty<T>
		{
			// A null property adds no row. Otherwise the row's first column is
			// propertyType.ToString() and the second is the value passed through toStringDelegate.
			var property = _Interface.GetProperty(propertyType);
			if (property != null)
			{
				listViewSensorProperties.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
					propertyType.ToString(),
					toStringDelegate(property.Value)}));
			}
		}
    }
}
