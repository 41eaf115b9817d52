// Stand-in for the instrument SDK: the simulated servo. A turn moves the pointing to the angles
// of the parameter at the speeds of the features (top speed without one); Cancel stops it.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Servo;

namespace InstrumentSdk.Simulator
{
    public class SimServo : ISsiServo
    {
        private readonly SimTotalStation _station;
        private SimAsyncResult _pendingTurn;

        public SimServo(SimTotalStation station)
        {
            _station = station;
        }

        public event EventHandler<TurnToStateChangedEventArgs> TurnToStateChanged;

        public TurnToState TurnToState { get; private set; }

        /// <summary>The distance the telescope was last focused at, metres (0: never).</summary>
        public double FocusDistance { get; private set; }

        public IEnumerable<TurnToParameterType> ListSupportedTurnToParameterTypes()
        {
            return (TurnToParameterType[])Enum.GetValues(typeof(TurnToParameterType));
        }

        public IEnumerable<TurnToFeatureType> ListSupportedTurnToFeatureTypes(TurnToParameterType parameterType)
        {
            switch (parameterType)
            {
                case TurnToParameterType.Angle:
                    return new[] { TurnToFeatureType.Speed, TurnToFeatureType.DualSpeed, TurnToFeatureType.ServoFocus };
                case TurnToParameterType.AngleWithPositionServoFocus:
                    // The parameter carries the focus distance itself.
                    return new[] { TurnToFeatureType.Speed, TurnToFeatureType.DualSpeed };
                default:
                    // One axis turns, so a second speed has no use.
                    return new[] { TurnToFeatureType.Speed };
            }
        }

        public ITurnToParameter CreateTurnToParameter(TurnToParameterType parameterType)
        {
            switch (parameterType)
            {
                case TurnToParameterType.Angle:
                    return new AngleParameter();
                case TurnToParameterType.HorizontalAngle:
                    return new HorizontalAngleParameter();
                case TurnToParameterType.VerticalAngle:
                    return new VerticalAngleParameter();
                case TurnToParameterType.AngleWithPositionServoFocus:
                    return new AngleWithPositionServoFocusParameter();
                default:
                    throw new ArgumentOutOfRangeException("parameterType", parameterType, "The turn-to parameter type is not supported.");
            }
        }

        public ITurnToFeature CreateTurnToFeature(TurnToFeatureType featureType)
        {
            switch (featureType)
            {
                case TurnToFeatureType.Speed:
                    return new SpeedFeature();
                case TurnToFeatureType.DualSpeed:
                    return new DualSpeedFeature();
                case TurnToFeatureType.ServoFocus:
                    return new ServoFocusFeature();
                default:
                    throw new ArgumentOutOfRangeException("featureType", featureType, "The turn-to feature type is not supported.");
            }
        }

        public IAsyncResult BeginTurnTo(TurnToSettings settings, AsyncCallback callback)
        {
            var asyncResult = new SimAsyncResult(callback, null);
            try
            {
                var parameter = (Parameter)settings.Parameter;
                double horizontalSpeed = SimTotalStation.MaxTurnSpeed;
                double verticalSpeed = SimTotalStation.MaxTurnSpeed;
                double focusDistance = parameter.SlopeDistance;
                foreach (ITurnToFeature feature in settings.Features)
                {
                    if (!ListSupportedTurnToFeatureTypes(parameter.Type).Contains(((Feature)feature).Type))
                    {
                        throw new ArgumentException("The feature " + ((Feature)feature).Type + " is not supported with " + parameter.Type + ".");
                    }

                    var speed = feature as SpeedFeature;
                    var dualSpeed = feature as DualSpeedFeature;
                    var servoFocus = feature as ServoFocusFeature;
                    if (speed != null)
                    {
                        horizontalSpeed = verticalSpeed = CheckSpeed(speed.Speed);
                    }
                    else if (dualSpeed != null)
                    {
                        horizontalSpeed = CheckSpeed(dualSpeed.HorizontalAngleSpeed);
                        verticalSpeed = CheckSpeed(dualSpeed.VerticalAngleSpeed);
                    }
                    else if (servoFocus != null)
                    {
                        focusDistance = CheckDistance(servoFocus.SlopeDistance, "SlopeDistance");
                    }
                }

                _station.StartTurn(parameter.HorizontalAngle ?? _station.HorizontalAngle,
                                   parameter.VerticalAngle ?? _station.VerticalAngle,
                                   horizontalSpeed,
                                   verticalSpeed,
                                   error =>
                                   {
                                       _pendingTurn = null;
                                       SetState(TurnToState.Idle);
                                       if (error != null)
                                       {
                                           asyncResult.Fail(error);
                                           return;
                                       }

                                       if (focusDistance > 0)
                                       {
                                           FocusDistance = focusDistance;
                                       }

                                       asyncResult.Complete(null);
                                   });
                _pendingTurn = asyncResult;
                SetState(TurnToState.Turning);
            }
            catch (Exception ex)
            {
                asyncResult.Fail(ex);
            }

            return asyncResult;
        }

        public void EndTurnTo(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginCancelTurnTo(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_pendingTurn == null)
                {
                    throw new InvalidOperationException("No turn is under way.");
                }

                _station.StopMotion(new OperationCanceledException("The turn was cancelled."));
            }, callback);
        }

        public void EndCancelTurnTo(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        private static double CheckSpeed(double speed)
        {
            if (speed <= 0 || speed > SimTotalStation.MaxTurnSpeed)
            {
                throw new ArgumentOutOfRangeException("speed", speed, "The speed must be above 0 and at most " + SimTotalStation.MaxTurnSpeed + " rad/s.");
            }

            return speed;
        }

        private static double CheckAngle(double angle, string name)
        {
            if (angle < 0 || angle >= 2 * Math.PI || double.IsNaN(angle))
            {
                throw new ArgumentOutOfRangeException(name, angle, "The angle must be from 0 to below 2 pi radians.");
            }

            return angle;
        }

        private static double CheckDistance(double distance, string name)
        {
            if (!(distance > 0))
            {
                throw new ArgumentOutOfRangeException(name, distance, "The slope distance must be above 0 m.");
            }

            return distance;
        }

        private void SetState(TurnToState state)
        {
            if (TurnToState == state)
            {
                return;
            }

            TurnToState = state;
            _station.Post(() =>
            {
                var handler = TurnToStateChanged;
                if (handler != null)
                {
                    handler(this, new TurnToStateChangedEventArgs(state));
                }
            });
        }

        /// <summary>The values a parameter was given; an angle left unset keeps the current pointing.</summary>
        private abstract class Parameter : ITurnToParameter
        {
            protected Parameter(TurnToParameterType type)
            {
                Type = type;
            }

            public TurnToParameterType Type { get; private set; }

            public double? HorizontalAngle { get; protected set; }

            public double? VerticalAngle { get; protected set; }

            public double SlopeDistance { get; protected set; }

            protected void SetAngles(SphericalAngles angles)
            {
                HorizontalAngle = CheckAngle(angles.HorizontalAngle, "HorizontalAngle");
                VerticalAngle = CheckAngle(angles.VerticalAngle, "VerticalAngle");
            }
        }

        private class AngleParameter : Parameter, ITurnToParameterAngle
        {
            public AngleParameter() : base(TurnToParameterType.Angle)
            {
            }

            public SphericalAngles Angles
            {
                set { SetAngles(value); }
            }
        }

        private class HorizontalAngleParameter : Parameter, ITurnToParameterHorizontalAngle
        {
            public HorizontalAngleParameter() : base(TurnToParameterType.HorizontalAngle)
            {
            }

            double ITurnToParameterHorizontalAngle.HorizontalAngle
            {
                set { HorizontalAngle = CheckAngle(value, "HorizontalAngle"); }
            }
        }

        private class VerticalAngleParameter : Parameter, ITurnToParameterVerticalAngle
        {
            public VerticalAngleParameter() : base(TurnToParameterType.VerticalAngle)
            {
            }

            double ITurnToParameterVerticalAngle.VerticalAngle
            {
                set { VerticalAngle = CheckAngle(value, "VerticalAngle"); }
            }
        }

        private class AngleWithPositionServoFocusParameter : Parameter, ITurnToParameterAngleWithPositionServoFocus
        {
            public AngleWithPositionServoFocusParameter() : base(TurnToParameterType.AngleWithPositionServoFocus)
            {
            }

            public SphericalAngles Angles
            {
                set { SetAngles(value); }
            }

            double ITurnToParameterAngleWithPositionServoFocus.SlopeDistance
            {
                set { SlopeDistance = CheckDistance(value, "SlopeDistance"); }
            }
        }

        private abstract class Feature : ITurnToFeature
        {
            protected Feature(TurnToFeatureType type)
            {
                Type = type;
            }

            public TurnToFeatureType Type { get; private set; }
        }

        private class SpeedFeature : Feature, ITurnToFeatureSpeed
        {
            public SpeedFeature() : base(TurnToFeatureType.Speed)
            {
            }

            public double Speed { get; set; }
        }

        private class DualSpeedFeature : Feature, ITurnToFeatureDualSpeed
        {
            public DualSpeedFeature() : base(TurnToFeatureType.DualSpeed)
            {
            }

            public double HorizontalAngleSpeed { get; set; }

            public double VerticalAngleSpeed { get; set; }
        }

        private class ServoFocusFeature : Feature, ITurnToFeatureServoFocus
        {
            public ServoFocusFeature() : base(TurnToFeatureType.ServoFocus)
            {
            }

            public double SlopeDistance { get; set; }
        }
    }
}
