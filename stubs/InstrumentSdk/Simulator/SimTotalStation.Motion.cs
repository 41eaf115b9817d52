// Stand-in for the instrument SDK: the motion of the simulated total station. One motion at a time
// moves the pointing (HorizontalAngle, VerticalAngle) in steps on the connected caller's context:
// a turn to given angles at given speeds, or a rotation at given rates until stopped.
using System;

namespace InstrumentSdk.Simulator
{
    public partial class SimTotalStation
    {
        /// <summary>The top turning speed, radians per second.</summary>
        public const double MaxTurnSpeed = Math.PI;

        private const int MotionPeriodMs = 20;
        private const double MotionStepSeconds = MotionPeriodMs / 1000.0;

        private IDisposable _motionTimer;
        private object _motion;
        private Action<Exception> _motionEnded;

        /// <summary>True while a turn or rotation moves the pointing.</summary>
        public bool IsTurning
        {
            get { return _motion != null; }
        }

        partial void OfferMotion()
        {
            Offer(new SimServo(this));
            Offer(new SimJoystick(this));
            Offer(new SimIdleAngles(this));
            Offer(new SimTrackLight());
            Offer(new SimFace(this));
            Offer(new SimReticle());
            Offer(new SimReferenceCircle(this));
            Offer(new SimSearch(this));
            Offer(new SimTilt(this));
        }

        /// <summary>An angle folded into 0..2pi.</summary>
        public static double NormalizeAngle(double angle)
        {
            double folded = angle % (2 * Math.PI);
            return folded < 0 ? folded + 2 * Math.PI : folded;
        }

        /// <summary>
        /// Turns the pointing to the angles at the speeds (radians per second; the horizontal angle the
        /// shorter way round). Calls ended(null) on arrival, or ended(reason) when stopped by StopMotion.
        /// Throws InvalidOperationException while another motion is under way.
        /// </summary>
        public void StartTurn(double horizontalAngle, double verticalAngle, double horizontalSpeed, double verticalSpeed, Action<Exception> ended)
        {
            double targetH = NormalizeAngle(horizontalAngle);
            StartMotion(() =>
            {
                double dh = AngleDifference(targetH, HorizontalAngle);
                double dv = verticalAngle - VerticalAngle;
                bool horizontalDone = Math.Abs(dh) <= horizontalSpeed * MotionStepSeconds;
                bool verticalDone = Math.Abs(dv) <= verticalSpeed * MotionStepSeconds;
                HorizontalAngle = horizontalDone ? targetH : NormalizeAngle(HorizontalAngle + Math.Sign(dh) * horizontalSpeed * MotionStepSeconds);
                VerticalAngle = verticalDone ? verticalAngle : VerticalAngle + Math.Sign(dv) * verticalSpeed * MotionStepSeconds;
                if (horizontalDone && verticalDone)
                {
                    StopMotion(null);
                }
            }, ended);
        }

        /// <summary>Rotates the pointing at the rates (radians per second) until StopMotion.</summary>
        public void StartRotation(double horizontalRate, double verticalRate, Action<Exception> ended)
        {
            StartMotion(() =>
            {
                HorizontalAngle = NormalizeAngle(HorizontalAngle + horizontalRate * MotionStepSeconds);
                VerticalAngle = NormalizeAngle(VerticalAngle + verticalRate * MotionStepSeconds);
            }, ended);
        }

        /// <summary>Stops the motion under way, if any; its ended action gets the reason (null: arrived or stopped).</summary>
        public void StopMotion(Exception reason)
        {
            if (_motion == null)
            {
                return;
            }

            _motionTimer.Dispose();
            _motionTimer = null;
            _motion = null;
            Action<Exception> ended = _motionEnded;
            _motionEnded = null;
            ended(reason);
        }

        private void StartMotion(Action step, Action<Exception> ended)
        {
            if (_motion != null)
            {
                throw new InvalidOperationException("The instrument is already turning.");
            }

            // A step already posted by the timer when the motion stops must not move the pointing.
            var motion = new object();
            _motion = motion;
            _motionEnded = ended;
            _motionTimer = Every(MotionPeriodMs, () =>
            {
                if (_motion == motion)
                {
                    step();
                }
            });
        }
    }
}
