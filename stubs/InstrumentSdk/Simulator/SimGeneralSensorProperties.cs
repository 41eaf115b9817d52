// Stand-in for the instrument SDK: the simulated instrument's own properties, held in memory.
// Properties the instrument does not have are left null and come back as null.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Gnss.SensorProperties;
using Trimble.Ssi.Interfaces.SensorProperties;

namespace InstrumentSdk.Simulator
{
    public class SimGeneralSensorProperties : ISsiSensorProperties
    {
        private readonly Dictionary<object, object> _properties = new Dictionary<object, object>();

        public SimGeneralSensorProperties(string name, string model, string serialNumber, string firmware,
            DateTime? firmwareWarrantyDate)
        {
            AddText(SensorPropertyType.Name, name);
            AddText(SensorPropertyType.Model, model);
            AddText(SensorPropertyType.SerialNumber, serialNumber);
            AddText(SensorPropertyType.Firmware, firmware);
            AddDate(SensorPropertyType.FirmwareWarrantyDate, firmwareWarrantyDate);
        }

        /// <summary>Adds the properties only a GNSS receiver has.</summary>
        public SimGeneralSensorProperties WithGnss(int receiverId, DateTime? rtxExpirationDate,
            DateTime? xFillExpirationDate, int numberOfChannels)
        {
            _properties[SensorPropertyTypeGnss.ReceiverId] = new SimGeneralNumberProperty(receiverId);
            AddDate(SensorPropertyTypeGnss.RtxExpirationDate, rtxExpirationDate);
            AddDate(SensorPropertyTypeGnss.XFillExpriationDate, xFillExpirationDate);
            _properties[SensorPropertyTypeGnss.NumberOfChannels] = new SimGeneralNumberProperty(numberOfChannels);
            return this;
        }

        public TProp GetProperty<TProp>(SensorPropertyType<TProp> type) where TProp : class
        {
            object property;
            return _properties.TryGetValue(type, out property) ? property as TProp : null;
        }

        private void AddText(object type, string value)
        {
            if (value != null)
            {
                _properties[type] = new SimGeneralTextProperty(value);
            }
        }

        private void AddDate(object type, DateTime? value)
        {
            if (value.HasValue)
            {
                _properties[type] = new SimGeneralDateProperty(value.Value);
            }
        }

        private class SimGeneralTextProperty : ISensorNameProperty, ISensorModelProperty, ISensorSerialNumberProperty,
            ISensorFirmwareProperty
        {
            public SimGeneralTextProperty(string value)
            {
                Value = value;
            }

            public string Value { get; private set; }
        }

        private class SimGeneralDateProperty : ISensorFirmwareWarrantyDateProperty, ISensorRtxExpirationDateProperty,
            ISensorXFillExpirationDateProperty
        {
            public SimGeneralDateProperty(DateTime value)
            {
                Value = value;
            }

            public DateTime Value { get; private set; }
        }

        private class SimGeneralNumberProperty : ISensorReceiverIdProperty, ISensorNumberOfChannelsProperty
        {
            public SimGeneralNumberProperty(int value)
            {
                Value = value;
            }

            public int Value { get; private set; }
        }
    }
}
