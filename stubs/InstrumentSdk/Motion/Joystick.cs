// Stand-in for the instrument SDK: turning the instrument by joystick until stopped.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.Interfaces.Joystick
{
    public interface ISsiJoystick : ISsiInterface
    {
        TurningState TurningState { get; }

        event EventHandler<TurningStateChangedEventArgs> TurningStateChanged;

        IEnumerable<JoystickTurnType> ListSupportedTurnTypes();

        IJoystickTurn CreateTurn(JoystickTurnType turnType);

        void StartJoystick(IJoystickTurn turn);

        void StopJoystick();
    }

    public enum JoystickTurnType
    {
        Left,
        Right,
        Up,
        Down
    }

    public enum TurningState
    {
        Stopped,
        Turning
    }

    public class TurningStateChangedEventArgs : EventArgs
    {
        public TurningStateChangedEventArgs(TurningState turningState)
        {
            TurningState = turningState;
        }

        public TurningState TurningState { get; private set; }
    }

    public interface IJoystickTurn
    {
        JoystickTurnType Type { get; }
    }

    public interface IJoystickTurnVariableSpeed : IJoystickTurn
    {
        /// <summary>Percent of the instrument's top speed, 1 to 100.</summary>
        int Speed { get; set; }
    }
}
