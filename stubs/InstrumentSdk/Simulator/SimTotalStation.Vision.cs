// Stand-in for the instrument SDK: the simulated total station's cameras, a wide overview camera
// and a camera that looks through the telescope.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Vision;
using Trimble.Ssi.Interfaces.Vision.Camera;

namespace InstrumentSdk.Simulator
{
    public partial class SimTotalStation
    {
        partial void OfferVision()
        {
            Offer(new SimVision(this));
        }
    }

    internal class SimVision : ISsiVisionBeta
    {
        private readonly List<SimCamera> _cameras = new List<SimCamera>();

        public SimVision(SimTotalStation station)
        {
            var overview = new SimCamera(station, "Overview Camera")
            {
                Model = "OV-5",
                SerialNumber = "OV5-20417",
                LensId = 1,
                LensModel = "Wide angle 7.8 mm",
                SensorWidth = 2592,
                SensorHeight = 1944,
                PixelSize = 0.0022,
                FocalLength = 7.8,
                FocalNumber = 2.8,
                MaximumOpticalZoom = 1,
                Symmetric2 = -2.1e-8,
                CameraPositionZ = -0.045,
                CalibrationDate = new DateTime(2026, 3, 2)
            };
            overview.AddFeature(CameraFeatureType.Panoramic, new SimCameraPanorama(station, overview));
            overview.AddFeature(CameraFeatureType.Video, new SimCameraVideo(station, overview));

            var telescope = new SimCamera(station, "Telescope Camera")
            {
                Model = "TC-3",
                SerialNumber = "TC3-11853",
                LensId = 2,
                LensModel = "Telescope 250 mm",
                SensorWidth = 2048,
                SensorHeight = 1536,
                PixelSize = 0.0022,
                FocalLength = 250,
                FocalNumber = 8,
                MaximumOpticalZoom = 4,
                Symmetric2 = 0,
                CameraPositionZ = 0,
                CalibrationDate = new DateTime(2026, 3, 2)
            };
            telescope.AddFeature(CameraFeatureType.Video, new SimCameraVideo(station, telescope));

            _cameras.Add(overview);
            _cameras.Add(telescope);
        }

        public IEnumerable<ICameraInformation> ListAvailableCameras()
        {
            return _cameras.Select(c => (ICameraInformation)c.Information).ToList();
        }

        public ICamera GetCamera(ICameraInformation cameraInformation)
        {
            var camera = _cameras.FirstOrDefault(c => c.Information == cameraInformation);
            if (camera == null)
            {
                throw new ArgumentException("The instrument has no such camera.", "cameraInformation");
            }

            return camera;
        }
    }
}
