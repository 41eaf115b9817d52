// Stand-in for the instrument SDK: turning the instrument to given angles (servo).
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.Interfaces.Servo
{
    public interface ISsiServo : ISsiInterface
    {
        TurnToState TurnToState { get; }

        event EventHandler<TurnToStateChangedEventArgs> TurnToStateChanged;

        IEnumerable<TurnToParameterType> ListSupportedTurnToParameterTypes();

        IEnumerable<TurnToFeatureType> ListSupportedTurnToFeatureTypes(TurnToParameterType parameterType);

        ITurnToParameter CreateTurnToParameter(TurnToParameterType parameterType);

        ITurnToFeature CreateTurnToFeature(TurnToFeatureType featureType);

        IAsyncResult BeginTurnTo(TurnToSettings settings, AsyncCallback callback);

        void EndTurnTo(IAsyncResult asyncResult);

        IAsyncResult BeginCancelTurnTo(AsyncCallback callback);

        void EndCancelTurnTo(IAsyncResult asyncResult);
    }

    public enum TurnToParameterType
    {
        Angle,
        HorizontalAngle,
        VerticalAngle,
        AngleWithPositionServoFocus
    }

    public enum TurnToFeatureType
    {
        Speed,
        DualSpeed,
        ServoFocus
    }

    public enum TurnToState
    {
        Idle,
        Turning
    }

    public class TurnToStateChangedEventArgs : EventArgs
    {
        public TurnToStateChangedEventArgs(TurnToState turnToState)
        {
            TurnToState = turnToState;
        }

        public TurnToState TurnToState { get; private set; }
    }

    /// <summary>Where to turn to. The setters throw ArgumentOutOfRangeException for a value the instrument refuses.</summary>
    public interface ITurnToParameter
    {
        TurnToParameterType Type { get; }
    }

    public interface ITurnToParameterAngle : ITurnToParameter
    {
        SphericalAngles Angles { set; }
    }

    public interface ITurnToParameterHorizontalAngle : ITurnToParameter
    {
        double HorizontalAngle { set; }
    }

    public interface ITurnToParameterVerticalAngle : ITurnToParameter
    {
        double VerticalAngle { set; }
    }

    public interface ITurnToParameterAngleWithPositionServoFocus : ITurnToParameterAngle
    {
        double SlopeDistance { set; }
    }

    /// <summary>How to turn: an optional feature of a turn.</summary>
    public interface ITurnToFeature
    {
    }

    public interface ITurnToFeatureSpeed : ITurnToFeature
    {
        /// <summary>Radians per second on both axes.</summary>
        double Speed { set; }
    }

    public interface ITurnToFeatureDualSpeed : ITurnToFeature
    {
        double HorizontalAngleSpeed { set; }

        double VerticalAngleSpeed { set; }
    }

    public interface ITurnToFeatureServoFocus : ITurnToFeature
    {
        double SlopeDistance { set; }
    }

    public class TurnToSettings
    {
        /// <summary>The features are read here, on the caller's thread.</summary>
        public TurnToSettings(ITurnToParameter parameter, IEnumerable<ITurnToFeature> features)
        {
            Parameter = parameter;
            Features = features.ToList();
        }

        public ITurnToParameter Parameter { get; private set; }

        public IList<ITurnToFeature> Features { get; private set; }
    }
}
