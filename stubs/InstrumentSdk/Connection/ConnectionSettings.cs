// Stand-in for the instrument SDK: how a sensor is reached (connection type and its parameters).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Trimble.Ssi.Connection
{
    public enum ConnectionType
    {
        IP,
        Serial,
        Bluetooth,
        BluetoothSocket,
        Radio
    }

    public interface IConnectionParameter
    {
    }

    public interface IConnectionParameterIPSettings : IConnectionParameter
    {
        int Port { get; }

        string Host { get; }
    }

    public interface IConnectionParameterSerialSettings : IConnectionParameter
    {
        int Port { get; }
    }

    public interface IConnectionParameterBluetoothSettings : IConnectionParameter
    {
        int Port { get; }
    }

    public interface IConnectionParameterBluetoothSocketSettings : IConnectionParameter
    {
        string Address { get; }
    }

    public interface IConnectionParameterRadioSettings : IConnectionParameter
    {
        int Channel { get; }

        int NetworkId { get; }

        int Port { get; }
    }

    public interface IConnectionParameterPin : IConnectionParameter
    {
        string Pin { get; }
    }

    public interface IConnectionParameterSerialNumber : IConnectionParameter
    {
        string SerialNumber { get; }
    }

    public class IPSettings : IConnectionParameterIPSettings
    {
        public int Port { get; set; }

        public string Host { get; set; }
    }

    public class SerialSettings : IConnectionParameterSerialSettings
    {
        public int Port { get; set; }
    }

    public class BluetoothSettings : IConnectionParameterBluetoothSettings
    {
        public int Port { get; set; }
    }

    public class BluetoothSocketSettings : IConnectionParameterBluetoothSocketSettings
    {
        public string Address { get; set; }
    }

    public class RadioSettings : IConnectionParameterRadioSettings
    {
        public int Channel { get; set; }

        public int NetworkId { get; set; }

        public int Port { get; set; }
    }

    public class ConnectionSettings
    {
        private readonly List<IConnectionParameter> _parameters;

        public ConnectionSettings(ConnectionType connectionType, IEnumerable<IConnectionParameter> parameters)
        {
            ConnectionType = connectionType;
            _parameters = (parameters ?? Enumerable.Empty<IConnectionParameter>()).ToList();
        }

        public ConnectionType ConnectionType { get; private set; }

        /// <summary>Returns the parameter of the requested kind, or null when the settings hold none.</summary>
        public T GetParameter<T>() where T : class
        {
            return _parameters.OfType<T>().FirstOrDefault();
        }
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
    }
}
