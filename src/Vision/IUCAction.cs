using Trimble.Ssi.Interfaces.Vision.Camera;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    /// <summary>
    /// An action tab of the vision panel. The panel sets every property before Camera, which it
    /// sets last.
    /// </summary>
    public interface IUCAction
    {
        string Title { get; }

        ICameraDataRepository CameraDataRepository { get; set; }

        ICamera Camera { get; set; }

        ICaptureHandler ImageCaptureHandler { get; set; }

        IImageDisplay ImageDisplay { get; set; }

        IStatusDisplay StatusDisplay { get; set; }
    }
}
