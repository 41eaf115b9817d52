// Stand-in for the instrument SDK: the simulated track light, which keeps the state it was set to.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.TotalStation;

namespace InstrumentSdk.Simulator
{
    public class SimTrackLight : ISsiTrackLight
    {
        private const int DelayMs = 50;

        private TrackLightState _state = TrackLightState.Off;

        public IEnumerable<TrackLightState> ListSupportedTrackLightStates()
        {
            return (TrackLightState[])Enum.GetValues(typeof(TrackLightState));
        }

        public IAsyncResult BeginSetTrackLightState(TrackLightState state, AsyncCallback callback, object asyncState)
        {
            return SimAsyncResult.Run(() => { _state = state; }, callback, asyncState, DelayMs);
        }

        public void EndSetTrackLightState(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginGetTrackLightState(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() => (object)_state, callback, null, DelayMs);
        }

        public TrackLightState EndGetTrackLightState(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<TrackLightState>(asyncResult);
        }
    }
}
