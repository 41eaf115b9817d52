/*
 * Binds the shared control base to the debug-procedures interface, with a parameterless
 * constructor and one forwarding the status display and interface.
 */
using Trimble.Ssi.Interfaces.Debug;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCDebugProceduresBase : UCBase<ISsiDebugProcedures>
    {
        public UCDebugProceduresBase()
        {
            
        }

        public UCDebugProceduresBase( IStatusDisplay status, ISsiDebugProcedures debugProcedures ) :
            base (status, debugProcedures)
        {

        }
    }
}
