/*
 * Base for receiver-files controls, fixing UCBase's interface type and forwarding the status
 * display and interface unchanged.
 */
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal class UCReceiverFilesBase : UCBase<ISsiReceiverFilesBeta>
	{
		protected UCReceiverFilesBase()
		{		
		}

		protected UCReceiverFilesBase(IStatusDisplay status, ISsiReceiverFilesBeta receiverFilesBeta) : base(status, receiverFilesBeta)
		{			
		}
	}
}
