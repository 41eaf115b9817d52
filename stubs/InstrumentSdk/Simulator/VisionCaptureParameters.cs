// Stand-in for the instrument SDK: the capture parameters that the simulated cameras hand out,
// and the settings of a capture worked out from the parameters sent with it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
using Trimble.Ssi.Interfaces.Vision.Property;

namespace InstrumentSdk.Simulator
{
    public class SimWhiteBalanceParameter : ICaptureParameterWhiteBalance
    {
        public WhiteBalanceType WhiteBalanceType { get; set; }
    }

    public class SimSharpnessParameter : ICaptureParameterSharpness
    {
        public int Sharpness { get; set; }
    }

    public class SimBrightnessParameter : ICaptureParameterBrightness
    {
        public int Brightness { get; set; }
    }

    public class SimVideoDigitalZoomParameter : ICaptureParameterVideoDigitalZoom
    {
        public double Factor { get; set; }
    }

    public class SimTransferTypeParameter : ICaptureParameterTransferType
    {
        public TransferType TransferType { get; set; }
    }

    public class SimImageFormatParameter : ICaptureParameterImageFormat
    {
        public double JpegQuality { get; set; }
    }

    public class SimFrameParameter : ICaptureParameterFrame
    {
        public int Column { get; set; }

        public int Row { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }

    public class SimImageResolutionParameter : ICaptureParameterImageResolution
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }

    public class SimVideoResolutionParameter : ICaptureParameterVideoResolution
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }

    public class SimFrameRateMaximumParameter : ICaptureParameterFrameRateMaximum
    {
        public double FramesPerSecond { get; set; }
    }

    public class SimOpticalZoomParameter : ICaptureParameterOpticalZoom
    {
        public double Factor { get; set; }
    }

    public class SimVideoStreamParameter : ICaptureParameterVideoStream
    {
        [Browsable(false)]
        public Func<Stream> CreateStream { get; set; }
    }

    /// <summary>
    /// The settings of a picture or of a video: the camera's defaults, replaced by the value of
    /// each parameter sent. A value the camera cannot take is refused.
    /// </summary>
    internal class SimCaptureSettings
    {
        private const int MinimumSize = 16;
        private const int MaximumVideoWidth = 640;
        private const int MaximumVideoHeight = 480;
        private const double MaximumDigitalZoom = 4;
        private const double MaximumFramesPerSecond = 15;

        private SimCaptureSettings(SimCamera camera)
        {
            SourceWidth = camera.SensorWidth;
            SourceHeight = camera.SensorHeight;
        }

        public WhiteBalanceType WhiteBalance { get; private set; }

        /// <summary>0 (soft) to 100 (sharp).</summary>
        public int Sharpness { get; private set; } = 100;

        /// <summary>-100 to 100.</summary>
        public int Brightness { get; private set; }

        public TransferType TransferType { get; private set; }

        public double JpegQuality { get; private set; } = 0.85;

        /// <summary>The part of the sensor the picture is taken from, in sensor pixels.</summary>
        public int SourceColumn { get; private set; }

        public int SourceRow { get; private set; }

        public int SourceWidth { get; private set; }

        public int SourceHeight { get; private set; }

        /// <summary>Size of the picture in pixels.</summary>
        public int Width { get; private set; } = 320;

        public int Height { get; private set; } = 240;

        public double OpticalZoom { get; private set; } = 1;

        public double DigitalZoom { get; private set; } = 1;

        public double FramesPerSecond { get; private set; } = 4;

        /// <summary>Settings of a picture; video parameters are not used.</summary>
        public static SimCaptureSettings ForImage(SimCamera camera, IEnumerable<ICaptureParameter> parameters)
        {
            var settings = new SimCaptureSettings(camera);
            foreach (ICaptureParameter parameter in parameters)
            {
                if (parameter is IVideoCaptureParameter)
                {
                    continue;
                }

                if (parameter is ICaptureParameterWhiteBalance)
                {
                    settings.WhiteBalance = ((ICaptureParameterWhiteBalance)parameter).WhiteBalanceType;
                }
                else if (parameter is ICaptureParameterSharpness)
                {
                    settings.Sharpness = (int)Check(((ICaptureParameterSharpness)parameter).Sharpness, 0, 100, "Sharpness");
                }
                else if (parameter is ICaptureParameterBrightness)
                {
                    settings.Brightness = (int)Check(((ICaptureParameterBrightness)parameter).Brightness, -100, 100, "Brightness");
                }
                else if (parameter is ICaptureParameterTransferType)
                {
                    settings.TransferType = ((ICaptureParameterTransferType)parameter).TransferType;
                }
                else if (parameter is ICaptureParameterImageFormat)
                {
                    settings.JpegQuality = CheckAboveZero(((ICaptureParameterImageFormat)parameter).JpegQuality, 1, "JPEG quality");
                }
                else if (parameter is ICaptureParameterFrame)
                {
                    var frame = (ICaptureParameterFrame)parameter;
                    settings.SourceColumn = (int)Check(frame.Column, 0, camera.SensorWidth - MinimumSize, "Frame column");
                    settings.SourceRow = (int)Check(frame.Row, 0, camera.SensorHeight - MinimumSize, "Frame row");
                    settings.SourceWidth = (int)Check(frame.Width, MinimumSize, camera.SensorWidth - frame.Column, "Frame width");
                    settings.SourceHeight = (int)Check(frame.Height, MinimumSize, camera.SensorHeight - frame.Row, "Frame height");
                }
                else if (parameter is ICaptureParameterImageResolution)
                {
                    var resolution = (ICaptureParameterImageResolution)parameter;
                    settings.Width = (int)Check(resolution.Width, MinimumSize, camera.SensorWidth, "Image width");
                    settings.Height = (int)Check(resolution.Height, MinimumSize, camera.SensorHeight, "Image height");
                }
                else if (parameter is ICaptureParameterOpticalZoom)
                {
                    if (camera.MaximumOpticalZoom <= 1)
                    {
                        throw new NotSupportedException(string.Format("The camera '{0}' has no optical zoom.", camera.Information.Name));
                    }

                    settings.OpticalZoom = Check(((ICaptureParameterOpticalZoom)parameter).Factor, 1, camera.MaximumOpticalZoom, "Optical zoom");
                }
                else
                {
                    throw new NotSupportedException(string.Format("The camera does not know the parameter {0}.", parameter.GetType().Name));
                }
            }

            return settings;
        }

        /// <summary>Settings of a video; the video stream parameter is handled by the video.</summary>
        public static SimCaptureSettings ForVideo(SimCamera camera, IEnumerable<IVideoCaptureParameter> parameters)
        {
            var settings = new SimCaptureSettings(camera) { Width = 160, Height = 120 };
            foreach (IVideoCaptureParameter parameter in parameters)
            {
                if (parameter is ICaptureParameterVideoDigitalZoom)
                {
                    settings.DigitalZoom = Check(((ICaptureParameterVideoDigitalZoom)parameter).Factor, 1, MaximumDigitalZoom, "Digital zoom");
                }
                else if (parameter is ICaptureParameterVideoResolution)
                {
                    var resolution = (ICaptureParameterVideoResolution)parameter;
                    settings.Width = (int)Check(resolution.Width, MinimumSize, MaximumVideoWidth, "Video width");
                    settings.Height = (int)Check(resolution.Height, MinimumSize, MaximumVideoHeight, "Video height");
                }
                else if (parameter is ICaptureParameterFrameRateMaximum)
                {
                    settings.FramesPerSecond = CheckAboveZero(((ICaptureParameterFrameRateMaximum)parameter).FramesPerSecond, MaximumFramesPerSecond, "Frame rate");
                }
                else if (!(parameter is ICaptureParameterVideoStream))
                {
                    throw new NotSupportedException(string.Format("The camera does not know the video parameter {0}.", parameter.GetType().Name));
                }
            }

            // The digital zoom takes the middle part of the sensor.
            settings.SourceWidth = (int)Math.Round(camera.SensorWidth / settings.DigitalZoom);
            settings.SourceHeight = (int)Math.Round(camera.SensorHeight / settings.DigitalZoom);
            settings.SourceColumn = (camera.SensorWidth - settings.SourceWidth) / 2;
            settings.SourceRow = (camera.SensorHeight - settings.SourceHeight) / 2;
            return settings;
        }

        private static double Check(double value, double minimum, double maximum, string name)
        {
            if (double.IsNaN(value) || value < minimum || value > maximum)
            {
                throw new ArgumentException(string.Format("{0} must be between {1} and {2}.", name, minimum, maximum));
            }

            return value;
        }

        private static double CheckAboveZero(double value, double maximum, string name)
        {
            if (double.IsNaN(value) || value <= 0 || value > maximum)
            {
                throw new ArgumentException(string.Format("{0} must be above 0 and at most {1}.", name, maximum));
            }

            return value;
        }
    }
}
