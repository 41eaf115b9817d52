// Stand-in for the instrument SDK: a frame of a running video.
using System;
using Trimble.Ssi.Interfaces.Vision.Image;

namespace Trimble.Ssi.Interfaces.Vision.Video
{
    public class VideoStreamingUpdateEventArgs : EventArgs
    {
        public VideoStreamingUpdateEventArgs(IImagePropertyCapture image)
        {
            Image = image;
        }

        public IImagePropertyCapture Image { get; private set; }
    }
}
