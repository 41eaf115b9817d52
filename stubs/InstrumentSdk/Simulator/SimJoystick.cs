// Stand-in for the instrument SDK: the simulated joystick. A turn rotates the pointing in its
// direction at its share of the top speed until stopped.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Joystick;

namespace InstrumentSdk.Simulator
{
    public class SimJoystick : ISsiJoystick
    {
        private const int DefaultSpeed = 50;

        private readonly SimTotalStation _station;

        public SimJoystick(SimTotalStation station)
        {
            _station = station;
        }

        public event EventHandler<TurningStateChangedEventArgs> TurningStateChanged;

        public TurningState TurningState { get; private set; }

        public IEnumerable<JoystickTurnType> ListSupportedTurnTypes()
        {
            return (JoystickTurnType[])Enum.GetValues(typeof(JoystickTurnType));
        }

        public IJoystickTurn CreateTurn(JoystickTurnType turnType)
        {
            return new Turn(turnType);
        }

        /// <summary>Starts the turn; a turn of the joystick under way is replaced by it.</summary>
        public void StartJoystick(IJoystickTurn turn)
        {
            var joystickTurn = (Turn)turn;
            double rate = joystickTurn.Speed / 100.0 * SimTotalStation.MaxTurnSpeed;
            double horizontalRate = 0;
            double verticalRate = 0;
            switch (joystickTurn.Type)
            {
                case JoystickTurnType.Left:
                    horizontalRate = -rate;
                    break;
                case JoystickTurnType.Right:
                    horizontalRate = rate;
                    break;
                case JoystickTurnType.Up:
                    // The vertical angle is a zenith angle: up makes it smaller.
                    verticalRate = -rate;
                    break;
                case JoystickTurnType.Down:
                    verticalRate = rate;
                    break;
            }

            if (TurningState == TurningState.Turning)
            {
                _station.StopMotion(null);
            }

            _station.StartRotation(horizontalRate, verticalRate, error => SetState(TurningState.Stopped));
            SetState(TurningState.Turning);
        }

        public void StopJoystick()
        {
            if (TurningState != TurningState.Turning)
            {
                throw new InvalidOperationException("The joystick is not turning the instrument.");
            }

            _station.StopMotion(null);
        }

        private void SetState(TurningState state)
        {
            if (TurningState == state)
            {
                return;
            }

            TurningState = state;
            _station.Post(() =>
            {
                var handler = TurningStateChanged;
                if (handler != null)
                {
                    handler(this, new TurningStateChangedEventArgs(state));
                }
            });
        }

        private class Turn : IJoystickTurnVariableSpeed
        {
            private int _speed = DefaultSpeed;

            public Turn(JoystickTurnType type)
            {
                Type = type;
            }

            public JoystickTurnType Type { get; private set; }

            public int Speed
            {
                get
                {
                    return _speed;
                }

                set
                {
                    if (value < 1 || value > 100)
                    {
                        throw new ArgumentOutOfRangeException("value", value, "The speed must be from 1 to 100 percent.");
                    }

                    _speed = value;
                }
            }
        }
    }
}
