// Stand-in for the instrument SDK: idle angles, track light, face, reticle and reference circle of a total station.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Servo;

namespace Trimble.Ssi.Interfaces.TotalStation
{
    /// <summary>The angles the instrument points at while it does not measure.</summary>
    public interface ISsiIdleAngles : ISsiInterface
    {
        StreamingState CurrentStreamingState { get; }

        event EventHandler<IdleAnglesEventArgs> IdleAnglesChanged;

        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        IAsyncResult BeginStartStreamingIdleAngles(AsyncCallback callback);

        void EndStartStreamingIdleAngles(IAsyncResult asyncResult);

        IAsyncResult BeginStopStreamingIdleAngles(AsyncCallback callback);

        void EndStopStreamingIdleAngles(IAsyncResult asyncResult);

        SphericalAngles GetIdleAngles();
    }

    public class IdleAnglesEventArgs : EventArgs
    {
        public IdleAnglesEventArgs(SphericalAngles angles)
        {
            Angles = angles;
        }

        public SphericalAngles Angles { get; private set; }
    }

    public interface ISsiTrackLight : ISsiInterface
    {
        IEnumerable<TrackLightState> ListSupportedTrackLightStates();

        IAsyncResult BeginSetTrackLightState(TrackLightState state, AsyncCallback callback, object asyncState);

        void EndSetTrackLightState(IAsyncResult asyncResult);

        IAsyncResult BeginGetTrackLightState(AsyncCallback callback);

        TrackLightState EndGetTrackLightState(IAsyncResult asyncResult);
    }

    public enum TrackLightState
    {
        Off,
        On,
        Flashing
    }

    /// <summary>The face (telescope position) of the instrument and changing to the other one.</summary>
    public interface ISsiFace : ISsiInterface
    {
        Face CurrentFace { get; }

        IAsyncResult BeginChangeFace(AsyncCallback callback);

        void EndChangeFace(IAsyncResult asyncResult);
    }

    public enum Face
    {
        Face1,
        Face2
    }

    /// <summary>The illumination of the telescope's reticle.</summary>
    public interface ISsiReticle : ISsiInterface
    {
        /// <summary>The setter throws ArgumentOutOfRangeException for a level the instrument refuses.</summary>
        int IlluminationLevel { get; set; }
    }

    /// <summary>The instrument's horizontal reference circle.</summary>
    public interface ISsiReferenceCircle : ISsiInterface
    {
        /// <summary>The direction of the line of sight on the reference circle, in face one terms (radians).</summary>
        double GetOrientation();
    }
}
