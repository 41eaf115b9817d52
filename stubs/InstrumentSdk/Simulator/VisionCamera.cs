// Stand-in for the instrument SDK: a camera of the simulated total station. It takes each picture
// itself, drawing the scene that the instrument points at.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
using Trimble.Ssi.Interfaces.Vision.Image;

namespace InstrumentSdk.Simulator
{
    public class SimCameraInformation : ICameraInformation
    {
        public SimCameraInformation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    internal class SimCamera : ICamera
    {
        public const string Brand = "Simulator";

        private readonly Dictionary<CameraFeatureType, object> _features = new Dictionary<CameraFeatureType, object>();

        public SimCamera(SimTotalStation station, string name)
        {
            Station = station;
            Information = new SimCameraInformation(name);
        }

        public SimTotalStation Station { get; private set; }

        public SimCameraInformation Information { get; private set; }

        public string Model { get; set; }

        public string SerialNumber { get; set; }

        public int LensId { get; set; }

        public string LensModel { get; set; }

        /// <summary>Size of the sensor in pixels.</summary>
        public int SensorWidth { get; set; }

        public int SensorHeight { get; set; }

        /// <summary>Size of a sensor pixel in millimetres.</summary>
        public double PixelSize { get; set; }

        /// <summary>Focal length in millimetres, without optical zoom.</summary>
        public double FocalLength { get; set; }

        public double FocalNumber { get; set; }

        /// <summary>1 for a camera without optical zoom.</summary>
        public double MaximumOpticalZoom { get; set; }

        /// <summary>Radial distortion of the lens.</summary>
        public double Symmetric2 { get; set; }

        /// <summary>Height of the camera above the telescope axis in metres.</summary>
        public double CameraPositionZ { get; set; }

        public DateTime CalibrationDate { get; set; }

        public IDictionary<string, string> Properties
        {
            get
            {
                var culture = CultureInfo.InvariantCulture;
                double focalPixels = FocalLength / PixelSize;
                return new Dictionary<string, string>
                {
                    { "Name", Information.Name },
                    { "Brand", Brand },
                    { "Model", Model },
                    { "Serial Number", SerialNumber },
                    { "Lens", string.Format(culture, "{0} (ID {1})", LensModel, LensId) },
                    { "Sensor", string.Format(culture, "{0} x {1} pixels", SensorWidth, SensorHeight) },
                    { "Pixel Size", string.Format(culture, "{0} mm", PixelSize) },
                    { "Focal Length", string.Format(culture, "{0} mm", FocalLength) },
                    { "Focal Number", string.Format(culture, "f/{0}", FocalNumber) },
                    {
                        "Field of View", string.Format(culture, "{0:0.###}° x {1:0.###}°",
                            2 * Math.Atan(SensorWidth / 2.0 / focalPixels) * 180 / Math.PI,
                            2 * Math.Atan(SensorHeight / 2.0 / focalPixels) * 180 / Math.PI)
                    },
                    { "Optical Zoom", MaximumOpticalZoom > 1 ? string.Format(culture, "1x to {0}x", MaximumOpticalZoom) : "none" },
                    { "Calibration Date", CalibrationDate.ToString("yyyy-MM-dd", culture) },
                    { "Features", _features.Count > 0 ? string.Join(", ", _features.Keys) : "none" }
                };
            }
        }

        public void AddFeature(CameraFeatureType featureType, object feature)
        {
            _features.Add(featureType, feature);
        }

        public bool HasFeature<T>(CameraFeatureType featureType)
        {
            object feature;
            return _features.TryGetValue(featureType, out feature) && feature is T;
        }

        public T GetFeature<T>(CameraFeatureType featureType)
        {
            if (!HasFeature<T>(featureType))
            {
                throw new NotSupportedException(string.Format("The camera '{0}' has no {1} feature of type {2}.", Information.Name, featureType, typeof(T).Name));
            }

            return (T)_features[featureType];
        }

        public IEnumerable<ICaptureParameter> ListSupportedCaptureParameters()
        {
            var defaults = SimCaptureSettings.ForImage(this, Enumerable.Empty<ICaptureParameter>());
            var parameters = new List<ICaptureParameter>
            {
                new SimWhiteBalanceParameter { WhiteBalanceType = defaults.WhiteBalance },
                new SimSharpnessParameter { Sharpness = defaults.Sharpness },
                new SimBrightnessParameter { Brightness = defaults.Brightness },
                new SimTransferTypeParameter { TransferType = defaults.TransferType },
                new SimImageFormatParameter { JpegQuality = defaults.JpegQuality },
                new SimFrameParameter { Column = defaults.SourceColumn, Row = defaults.SourceRow, Width = defaults.SourceWidth, Height = defaults.SourceHeight },
                new SimImageResolutionParameter { Width = defaults.Width, Height = defaults.Height }
            };
            if (MaximumOpticalZoom > 1)
            {
                parameters.Add(new SimOpticalZoomParameter { Factor = defaults.OpticalZoom });
            }

            if (HasFeature<ICameraFeatureVideo>(CameraFeatureType.Video))
            {
                var video = SimCaptureSettings.ForVideo(this, Enumerable.Empty<IVideoCaptureParameter>());
                parameters.Add(new SimVideoDigitalZoomParameter { Factor = video.DigitalZoom });
                parameters.Add(new SimVideoResolutionParameter { Width = video.Width, Height = video.Height });
                parameters.Add(new SimFrameRateMaximumParameter { FramesPerSecond = video.FramesPerSecond });
                parameters.Add(new SimVideoStreamParameter());
            }

            return parameters;
        }

        public IAsyncResult BeginCaptureImage(IEnumerable<ICaptureParameter> parameters, AsyncCallback callback, object state)
        {
            var parameterList = parameters.ToList();
            return SimAsyncResult.Run(() => TakePicture(SimCaptureSettings.ForImage(this, parameterList)), callback, state, SimPicture.CaptureDelayMs);
        }

        public IImageCapture EndCaptureImage(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<IImageCapture>(asyncResult);
        }

        /// <summary>Takes a picture of what the instrument points at now.</summary>
        public SimImageCapture TakePicture(SimCaptureSettings settings)
        {
            return SimPicture.Take(this, settings, Station.HorizontalAngle, Station.VerticalAngle, DateTime.Now);
        }
    }
}
