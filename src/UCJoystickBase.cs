/*
 * Binds the generic UCBase control to ISsiJoystick, forwarding a status display and joystick to
 * the base constructor.
 */
using Trimble.Ssi.Interfaces.Joystick;
using Trimble.Ssi.Components.Controls;


namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCJoystickBase : UCBase<ISsiJoystick>
    {
 
        public UCJoystickBase() { }

        protected UCJoystickBase(IStatusDisplay status, ISsiJoystick joystick)
            : base(status, joystick)
        {

        }
    }
}
