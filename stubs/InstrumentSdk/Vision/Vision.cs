// Stand-in for the instrument SDK: the vision interface of a sensor, which lists its cameras.
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Vision.Camera;

namespace Trimble.Ssi.Interfaces.Vision
{
    public interface ISsiVisionBeta : ISsiInterface
    {
        IEnumerable<ICameraInformation> ListAvailableCameras();

        /// <summary>The camera described by the information; the same instance on every call.</summary>
        ICamera GetCamera(ICameraInformation cameraInformation);
    }
}
