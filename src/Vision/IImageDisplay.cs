using Trimble.Ssi.Interfaces.Vision.Image;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    /// <summary>Shows captures. Implementations may be called from any thread.</summary>
    public interface IImageDisplay
    {
        void ClearDisplay();

        void DisplayImage(IImagePropertyCapture image);
    }
}
