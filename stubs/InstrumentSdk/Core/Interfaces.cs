// Stand-in for the instrument SDK: the base of every instrument interface and the streaming state
// that several of them report.
using System;

namespace Trimble.Ssi.Interfaces
{
    /// <summary>Marker base of every interface that a sensor offers.</summary>
    public interface ISsiInterface
    {
    }

    public enum StreamingState
    {
        Stopped,
        Started
    }

    public class StreamingStateChangedEventArgs : EventArgs
    {
        public StreamingStateChangedEventArgs(StreamingState streamingState)
        {
            StreamingState = streamingState;
        }

        public StreamingState StreamingState { get; private set; }
    }
}
