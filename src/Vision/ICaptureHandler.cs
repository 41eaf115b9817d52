using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.Image;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    /// <summary>Receives what the action tabs capture.</summary>
    public interface ICaptureHandler
    {
        /// <summary>A null image means the capture succeeded without an image to show.</summary>
        void HandleImageCapture(ICamera camera, IImageCapture imageCapture);

        void HandleUniqueIdCapture(ICamera camera, IUniqueIdCapture guidCapture);
    }
}
