using Trimble.Ssi.Interfaces.Gnss.ElectronicBubble;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Base class for electronic bubble user controls.
    /// Provides a common base for application specific electronic bubble user controls. 
    /// Derive from this class to add any action monitoring that is specific to the 
    /// electronic bubble user controls during connect and live update mode.
    /// </summary>
    class UCElectronicBubbleBase : UCBase<ISsiElectronicBubbleBeta>
    {
        /// <summary>
        ///  Constructs an electronic bubble user control.
        /// </summary>
        public UCElectronicBubbleBase() { }

        /// <summary>
        /// Constructs the electronic bubble user control.
        /// </summary>
        /// <param name="status">The instance of IStatusDisplay to show status updates.</param>
        /// <param name="electronicBubble">Is the electronic bubble instance that is created in the electronic bubble user control.</param>
        protected UCElectronicBubbleBase(IStatusDisplay status, ISsiElectronicBubbleBeta electronicBubble)
            : base(status, electronicBubble) 
        {
        }
    }
}
