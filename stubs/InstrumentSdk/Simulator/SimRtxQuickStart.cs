// Stand-in for the instrument SDK: the simulated receiver's RTX quick start. Initializing takes the
// given position as the receiver's own and starts RTX from it; Complete finishes the quick start.
using System;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.RtxQuickStart;

namespace InstrumentSdk.Simulator
{
    internal class SimRtxQuickStart : ISsiRtxQuickStartBeta
    {
        private const int OperationDelayMs = 300;

        private readonly SimGnssReceiver _receiver;

        public SimRtxQuickStart(SimGnssReceiver receiver)
        {
            _receiver = receiver;
        }

        public event EventHandler<RtxInitializationStateChangedEventArgs> RtxInitializationStateChanged;

        public RtxInitializationState CurrentState { get; private set; }

        public IAsyncResult BeginInitRtxReferencePosition(Coordinates position, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (position == null)
                {
                    throw new ArgumentNullException("position");
                }

                if (Math.Abs(position.Latitude) > Math.PI / 2)
                {
                    throw new ArgumentOutOfRangeException("position", "The latitude must lie between -90° and 90°.");
                }

                if (Math.Abs(position.Longitude) > Math.PI)
                {
                    throw new ArgumentOutOfRangeException("position", "The longitude must lie between -180° and 180°.");
                }

                if (position.Height < -1000 || position.Height > 10000)
                {
                    throw new ArgumentOutOfRangeException("position", "The height must lie between -1000 m and 10000 m.");
                }

                _receiver.Latitude = position.Latitude;
                _receiver.Longitude = position.Longitude;
                _receiver.Height = position.Height;
                SetState(RtxInitializationState.Initializing);
            }, callback, null, OperationDelayMs);
        }

        public void EndInitRtxReferencePosition(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginCompleteInitialization(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (CurrentState != RtxInitializationState.Initializing)
                {
                    throw new InvalidOperationException("No RTX quick start is in progress.");
                }

                SetState(RtxInitializationState.Completed);
            }, callback, null, OperationDelayMs);
        }

        public void EndCompleteInitialization(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        private void SetState(RtxInitializationState state)
        {
            CurrentState = state;
            var handler = RtxInitializationStateChanged;
            if (handler != null)
            {
                handler(this, new RtxInitializationStateChangedEventArgs(state));
            }
        }
    }
}
