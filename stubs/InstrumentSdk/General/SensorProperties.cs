// Stand-in for the instrument SDK: the sensor's own properties (name, model, serial number, ...).
using System;

namespace Trimble.Ssi.Interfaces.SensorProperties
{
    public interface ISsiSensorProperties : ISsiInterface
    {
        /// <summary>The property of the given type; null when the instrument does not have it.</summary>
        TProp GetProperty<TProp>(SensorPropertyType<TProp> type) where TProp : class;
    }

    /// <summary>Names one sensor property and the interface its value comes in.</summary>
    public class SensorPropertyType<TProp>
    {
        private readonly string _name;

        public SensorPropertyType(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    /// <summary>The property types every sensor may have.</summary>
    public static class SensorPropertyType
    {
        public static readonly SensorPropertyType<ISensorNameProperty> Name = new SensorPropertyType<ISensorNameProperty>("Name");

        public static readonly SensorPropertyType<ISensorModelProperty> Model = new SensorPropertyType<ISensorModelProperty>("Model");

        public static readonly SensorPropertyType<ISensorSerialNumberProperty> SerialNumber = new SensorPropertyType<ISensorSerialNumberProperty>("SerialNumber");

        public static readonly SensorPropertyType<ISensorFirmwareProperty> Firmware = new SensorPropertyType<ISensorFirmwareProperty>("Firmware");

        public static readonly SensorPropertyType<ISensorFirmwareWarrantyDateProperty> FirmwareWarrantyDate = new SensorPropertyType<ISensorFirmwareWarrantyDateProperty>("FirmwareWarrantyDate");
    }

    public interface ISensorProperty<T>
    {
        T Value { get; }
    }

    public interface ISensorNameProperty : ISensorProperty<string>
    {
    }

    public interface ISensorModelProperty : ISensorProperty<string>
    {
    }

    public interface ISensorSerialNumberProperty : ISensorProperty<string>
    {
    }

    public interface ISensorFirmwareProperty : ISensorProperty<string>
    {
    }

    public interface ISensorFirmwareWarrantyDateProperty : ISensorProperty<DateTime>
    {
    }
}

namespace Trimble.Ssi.Interfaces.Gnss.SensorProperties
{
    using Trimble.Ssi.Interfaces.SensorProperties;

    /// <summary>The property types only a GNSS receiver has.</summary>
    public static class SensorPropertyTypeGnss
    {
        public static readonly SensorPropertyType<ISensorReceiverIdProperty> ReceiverId = new SensorPropertyType<ISensorReceiverIdProperty>("ReceiverId");

        public static readonly SensorPropertyType<ISensorRtxExpirationDateProperty> RtxExpirationDate = new SensorPropertyType<ISensorRtxExpirationDateProperty>("RtxExpirationDate");

        public static readonly SensorPropertyType<ISensorXFillExpirationDateProperty> XFillExpriationDate = new SensorPropertyType<ISensorXFillExpirationDateProperty>("XFillExpirationDate");

        public static readonly SensorPropertyType<ISensorNumberOfChannelsProperty> NumberOfChannels = new SensorPropertyType<ISensorNumberOfChannelsProperty>("NumberOfChannels");
    }

    public interface ISensorReceiverIdProperty : ISensorProperty<int>
    {
    }

    public interface ISensorRtxExpirationDateProperty : ISensorProperty<DateTime>
    {
    }

    public interface ISensorXFillExpirationDateProperty : ISensorProperty<DateTime>
    {
    }

    public interface ISensorNumberOfChannelsProperty : ISensorProperty<int>
    {
    }
}
