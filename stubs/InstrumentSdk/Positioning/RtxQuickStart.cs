// Stand-in for the instrument SDK: the RTX quick start, which initializes the RTX solution from a
// known position.
using System;

namespace Trimble.Ssi.Interfaces.Gnss.RtxQuickStart
{
    public interface ISsiRtxQuickStartBeta : ISsiInterface
    {
        RtxInitializationState CurrentState { get; }

        event EventHandler<RtxInitializationStateChangedEventArgs> RtxInitializationStateChanged;

        IAsyncResult BeginInitRtxReferencePosition(Coordinates position, AsyncCallback callback);

        void EndInitRtxReferencePosition(IAsyncResult asyncResult);

        IAsyncResult BeginCompleteInitialization(AsyncCallback callback);

        void EndCompleteInitialization(IAsyncResult asyncResult);
    }

    public enum RtxInitializationState
    {
        NotInitialized,
        Initializing,
        Completed
    }

    public class RtxInitializationStateChangedEventArgs : EventArgs
    {
        public RtxInitializationStateChangedEventArgs(RtxInitializationState state)
        {
            State = state;
        }

        public RtxInitializationState State { get; private set; }
    }
}
