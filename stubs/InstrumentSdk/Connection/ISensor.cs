// Stand-in for the instrument SDK: a sensor (instrument) that a driver hands out.
using System;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.Connection
{
    public interface ISensor
    {
        event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        /// <summary>The settings of the current connection; null while not connected.</summary>
        ConnectionSettings ConnectionSettings { get; }

        IAsyncResult BeginConnect(ConnectionSettings settings, AsyncCallback callback);

        void EndConnect(IAsyncResult asyncResult);

        IAsyncResult BeginCancelConnect(AsyncCallback callback);

        void EndCancelConnect(IAsyncResult asyncResult);

        IAsyncResult BeginDisconnect(AsyncCallback callback);

        void EndDisconnect(IAsyncResult asyncResult);

        /// <summary>The interface of the given type; null when not connected or not offered.</summary>
        ISsiInterface GetInterface(Type interfaceType);
    }
}
