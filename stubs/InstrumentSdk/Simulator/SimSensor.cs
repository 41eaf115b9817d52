// Stand-in for the instrument SDK: the part of a simulated instrument that both drivers share,
// its connection and the interfaces it offers while connected. The instrument is a device: it
// keeps its state in memory and computes its answers from what it was sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Trimble.Ssi.Connection;
using Trimble.Ssi.Interfaces;

namespace InstrumentSdk.Simulator
{
    public abstract class SimSensor : ISensor
    {
        private const int ConnectDelayMs = 200;

        private readonly Dictionary<Type, ISsiInterface> _interfaces = new Dictionary<Type, ISsiInterface>();
        private readonly List<Timer> _timers = new List<Timer>();
        private SimAsyncResult _pendingConnect;

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public ConnectionSettings ConnectionSettings { get; private set; }

        /// <summary>The context of the caller that connected; events are raised there.</summary>
        protected SynchronizationContext Context { get; private set; }

        public IAsyncResult BeginConnect(ConnectionSettings settings, AsyncCallback callback)
        {
            Validate(settings);
            Context = SynchronizationContext.Current;
            var asyncResult = new SimAsyncResult(callback, null);
            _pendingConnect = asyncResult;
            asyncResult.After(ConnectDelayMs, () =>
            {
                if (_pendingConnect != asyncResult)
                {
                    return;
                }

                _pendingConnect = null;
                ConnectionSettings = settings;
                asyncResult.Complete(null);
                OnConnectionStateChanged();
            });
            return asyncResult;
        }

        public void EndConnect(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginCancelConnect(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_pendingConnect == null)
                {
                    throw new InvalidOperationException("No connect is in progress.");
                }

                _pendingConnect.Fail(new OperationCanceledException("The connect was cancelled."));
                _pendingConnect = null;
            }, callback);
        }

        public void EndCancelConnect(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginDisconnect(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (ConnectionSettings == null)
                {
                    throw new InvalidOperationException("The sensor is not connected.");
                }

                ConnectionSettings = null;
                _timers.ForEach(t => t.Dispose());
                _timers.Clear();
                OnConnectionStateChanged();
            }, callback);
        }

        public void EndDisconnect(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public ISsiInterface GetInterface(Type interfaceType)
        {
            ISsiInterface ssiInterface;
            return ConnectionSettings != null && _interfaces.TryGetValue(interfaceType, out ssiInterface) ? ssiInterface : null;
        }

        /// <summary>Offers the implementation under each instrument interface that it implements.</summary>
        protected void Offer(ISsiInterface implementation)
        {
            foreach (Type type in implementation.GetType().GetInterfaces()
                         .Where(t => t != typeof(ISsiInterface) && typeof(ISsiInterface).IsAssignableFrom(t)))
            {
                _interfaces[type] = implementation;
            }
        }

        /// <summary>Runs the action on the connected caller's context.</summary>
        public void Post(Action action)
        {
            SimAsyncResult.Post(Context, action);
        }

        /// <summary>
        /// Calls the action on the connected caller's context every period until disposed or
        /// until the sensor disconnects.
        /// </summary>
        public IDisposable Every(int periodMs, Action action)
        {
            var timer = new Timer(_ => Post(action), null, periodMs, periodMs);
            _timers.Add(timer);
            return timer;
        }

        private static void Validate(ConnectionSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            var ip = settings.GetParameter<IConnectionParameterIPSettings>();
            if (settings.ConnectionType == ConnectionType.IP)
            {
                if (ip == null || string.IsNullOrWhiteSpace(ip.Host))
                {
                    throw new ArgumentException("The host must not be empty.");
                }

                if (ip.Port <= 0 || ip.Port > 65535)
                {
                    throw new ArgumentOutOfRangeException("settings", ip.Port, "The port must be between 1 and 65535.");
                }
            }
        }

        private void OnConnectionStateChanged()
        {
            var handler = ConnectionStateChanged;
            if (handler != null)
            {
                handler(this, new ConnectionStateChangedEventArgs());
            }
        }
    }
}
