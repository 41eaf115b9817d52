// Stand-in for the instrument SDK: how a simulated camera takes a picture. It draws the scene
// that the instrument points at (sky, ground, a grid of horizontal angles and the prisms), writes
// the pointing angles and the time on it and encodes it as a JPEG; the picture's properties are
// worked out from the camera and the capture settings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
using Trimble.Ssi.Interfaces.Vision.Image;
using Trimble.Ssi.Interfaces.Vision.Property;

namespace InstrumentSdk.Simulator
{
    internal static class SimPicture
    {
        /// <summary>How long the camera takes for a picture.</summary>
        public const int CaptureDelayMs = 150;

        /// <summary>A prism is drawn as large as a disc of this diameter in metres.</summary>
        private const double PrismSize = 0.1;

        private static readonly double[] GridStepsDegrees = { 0.001, 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 45 };

        /// <summary>The horizontal field of view of a picture with these settings, in radians.</summary>
        public static double HorizontalFieldOfView(SimCamera camera, SimCaptureSettings settings)
        {
            return 2 * Math.Atan(settings.SourceWidth / 2.0 / FocalPixels(camera, settings));
        }

        public static SimImageCapture Take(SimCamera camera, SimCaptureSettings settings, double horizontalAngle, double verticalAngle, DateTime time)
        {
            // In face two the telescope looks the other way and the picture is upside down.
            bool faceTwo = verticalAngle > Math.PI;
            double viewH = faceTwo ? horizontalAngle + Math.PI : horizontalAngle;
            double viewV = faceTwo ? 2 * Math.PI - verticalAngle : verticalAngle;

            double focal = FocalPixels(camera, settings);
            double scaleX = settings.Width / (double)settings.SourceWidth;
            double scaleY = settings.Height / (double)settings.SourceHeight;

            var properties = new Dictionary<ImagePropertyType, object>
            {
                { ImagePropertyType.Aperture, new SimAperture { FocalNumber = camera.FocalNumber } },
                { ImagePropertyType.Exposure, new SimExposureProperty { Exposure = new SimExposure { ExposureType = ExposureType.Automatic } } },
                { ImagePropertyType.WhiteBalance, new SimWhiteBalanceProperty { WhiteBalanceType = settings.WhiteBalance } },
                { ImagePropertyType.ExposureCompensation, new SimExposureCompensation { ExposureValue = settings.Brightness / 50.0 } },
                { ImagePropertyType.Brand, new SimBrand { Brand = SimCamera.Brand } },
                { ImagePropertyType.Model, new SimModel { Model = camera.Model } },
                { ImagePropertyType.SerialNumber, new SimSerialNumber { SerialNumber = camera.SerialNumber } },
                { ImagePropertyType.Orientation, new SimOrientation { Orientation = faceTwo ? 180 : 0 } },
                { ImagePropertyType.CalibrationDate, new SimCalibrationDate { CalibrationDate = camera.CalibrationDate } },
                { ImagePropertyType.Lens, new SimLens { LensId = camera.LensId, LensModel = camera.LensModel } },
                { ImagePropertyType.CameraSpecs, new SimCameraSpecs { PixelSize = camera.PixelSize } },
                {
                    ImagePropertyType.Intrinsic, new SimIntrinsic
                    {
                        WidthInPixel = settings.Width,
                        HeightInPixel = settings.Height,
                        PrincipalDistanceInPixel = focal * scaleX,
                        PrincipalPointColumnInPixel = (camera.SensorWidth / 2.0 - settings.SourceColumn) * scaleX,
                        PrincipalPointRowInPixel = (camera.SensorHeight / 2.0 - settings.SourceRow) * scaleY
                    }
                },
                {
                    ImagePropertyType.Distortion, new SimDistortion
                    {
                        AngularMagnification = settings.OpticalZoom,
                        Lens = camera.FocalLength * settings.OpticalZoom,
                        Symmetric2 = camera.Symmetric2
                    }
                },
                {
                    ImagePropertyType.IntrinsicImage, new SimIntrinsicImage
                    {
                        ImageWidth = settings.Width,
                        ImageHeight = settings.Height,
                        SourceColumnInPixel = settings.SourceColumn,
                        SourceRowInPixel = settings.SourceRow,
                        SourceWidthInPixel = settings.SourceWidth,
                        SourceHeightInPixel = settings.SourceHeight
                    }
                },
                { ImagePropertyType.TelescopeRelativeToInstrument, new SimTelescopeToInstrument { RotationX = verticalAngle, RotationZ = horizontalAngle } },
                { ImagePropertyType.CameraRelativeToTelescope, new SimCameraToTelescope { CameraPositionZ = camera.CameraPositionZ } }
            };

            if (settings.TransferType == TransferType.Properties)
            {
                return new SimImageCapture(CaptureType.Properties, time, null, settings.Width, settings.Height, properties);
            }

            properties.Add(ImagePropertyType.JpegSettings, new SimJpegSettings { Quality = settings.JpegQuality });
            byte[] jpeg = Draw(camera, settings, focal, viewH, viewV, faceTwo, horizontalAngle, verticalAngle, time);
            return new SimImageCapture(CaptureType.Image, time, jpeg, settings.Width, settings.Height, properties);
        }

        /// <summary>The focal length in sensor pixels.</summary>
        private static double FocalPixels(SimCamera camera, SimCaptureSettings settings)
        {
            return camera.FocalLength / camera.PixelSize * settings.OpticalZoom;
        }

        private static byte[] Draw(SimCamera camera, SimCaptureSettings settings, double focal, double viewH, double viewV, bool faceTwo,
            double horizontalAngle, double verticalAngle, DateTime time)
        {
            int width = settings.Width;
            int height = settings.Height;
            double scaleX = width / (double)settings.SourceWidth;
            double scaleY = height / (double)settings.SourceHeight;

            // Where a direction, given as angles from the line of sight, appears in the picture.
            Func<double, double, PointF> toPixel = (dh, dv) => new PointF(
                (float)Limit((camera.SensorWidth / 2.0 + Math.Tan(dh) * focal - settings.SourceColumn) * scaleX),
                (float)Limit((camera.SensorHeight / 2.0 + Math.Tan(dv) * focal - settings.SourceRow) * scaleY));

            // A soft picture is drawn smaller and then enlarged.
            double detail = 0.25 + 0.75 * settings.Sharpness / 100.0;
            using (var scene = new Bitmap(Math.Max(1, (int)(width * detail)), Math.Max(1, (int)(height * detail))))
            using (var picture = new Bitmap(width, height))
            {
                using (var graphics = Graphics.FromImage(scene))
                {
                    graphics.ScaleTransform(scene.Width / (float)width, scene.Height / (float)height);
                    graphics.Clear(Adjust(Color.FromArgb(135, 190, 235), settings));

                    float horizon = toPixel(0, Math.PI / 2 - viewV).Y;
                    using (var ground = new SolidBrush(Adjust(Color.FromArgb(105, 135, 85), settings)))
                    {
                        graphics.FillRectangle(ground, 0, Math.Max(0, horizon), width, height);
                    }

                    DrawGrid(graphics, settings, focal, viewH, toPixel, width, height);

                    using (var fill = new SolidBrush(Adjust(Color.Gold, settings)))
                    using (var outline = new Pen(Adjust(Color.Red, settings), 2))
                    {
                        foreach (SimPrism prism in camera.Station.Prisms)
                        {
                            double dh = SimTotalStation.AngleDifference(prism.HorizontalAngle, viewH);
                            double dv = prism.VerticalAngle - viewV;
                            if (Math.Abs(dh) < Math.PI / 2 && Math.Abs(dv) < Math.PI / 2)
                            {
                                PointF centre = toPixel(dh, dv);
                                float radius = (float)Math.Max(3, PrismSize / 2 / prism.SlopeDistance * focal * scaleX);
                                graphics.FillEllipse(fill, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
                                graphics.DrawEllipse(outline, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
                            }
                        }
                    }
                }

                using (var graphics = Graphics.FromImage(picture))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    graphics.DrawImage(scene, 0, 0, width, height);
                }

                if (faceTwo)
                {
                    picture.RotateFlip(RotateFlipType.Rotate180FlipNone);
                }

                using (var graphics = Graphics.FromImage(picture))
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(6, height / 14f), GraphicsUnit.Pixel))
                {
                    string text = string.Format(CultureInfo.InvariantCulture, "Hz {0:0.0000}°  V {1:0.0000}°\n{2:yyyy-MM-dd HH:mm:ss.fff}",
                        horizontalAngle * 180 / Math.PI, verticalAngle * 180 / Math.PI, time);
                    graphics.DrawString(text, font, Brushes.Black, 3, 3);
                    graphics.DrawString(text, font, Brushes.White, 2, 2);
                }

                using (var stream = new MemoryStream())
                {
                    var quality = new EncoderParameters(1);
                    quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Round(settings.JpegQuality * 100));
                    picture.Save(stream, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), quality);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>Vertical lines at round horizontal angles, about four across the picture.</summary>
        private static void DrawGrid(Graphics graphics, SimCaptureSettings settings, double focal, double viewH,
            Func<double, double, PointF> toPixel, int width, int height)
        {
            double fieldOfView = 2 * Math.Atan(settings.SourceWidth / 2.0 / focal);
            double stepDegrees = GridStepsDegrees.FirstOrDefault(s => s * Math.PI / 180 >= fieldOfView / 4);
            if (stepDegrees == 0)
            {
                stepDegrees = GridStepsDegrees.Last();
            }

            double step = stepDegrees * Math.PI / 180;
            using (var pen = new Pen(Color.FromArgb(160, Color.White)))
            using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(6, height / 20f), GraphicsUnit.Pixel))
            {
                for (long k = (long)Math.Floor((viewH - fieldOfView) / step); k <= (long)Math.Ceiling((viewH + fieldOfView) / step); k++)
                {
                    double dh = SimTotalStation.AngleDifference(k * step, viewH);
                    if (Math.Abs(dh) >= Math.PI / 2)
                    {
                        continue;
                    }

                    float x = toPixel(dh, 0).X;
                    if (x < 0 || x > width)
                    {
                        continue;
                    }

                    double degrees = ((k * stepDegrees) % 360 + 360) % 360;
                    graphics.DrawLine(pen, x, 0, x, height);
                    graphics.DrawString(degrees.ToString("0.###°", CultureInfo.InvariantCulture), font, Brushes.White, x + 1, height - font.Height - 1);
                }
            }
        }

        /// <summary>The colour as the camera records it with its brightness and white balance.</summary>
        private static Color Adjust(Color color, SimCaptureSettings settings)
        {
            double gain = Math.Pow(2, settings.Brightness / 50.0);
            double red = 1, green = 1, blue = 1;
            switch (settings.WhiteBalance)
            {
                case WhiteBalanceType.Cloudy:
                    red = 1.1;
                    blue = 0.9;
                    break;
                case WhiteBalanceType.Tungsten:
                    red = 0.8;
                    blue = 1.25;
                    break;
                case WhiteBalanceType.Fluorescent:
                    red = 1.05;
                    green = 0.9;
                    blue = 1.05;
                    break;
            }

            return Color.FromArgb(color.A, Channel(color.R * red * gain), Channel(color.G * green * gain), Channel(color.B * blue * gain));
        }

        private static int Channel(double value)
        {
            return (int)Math.Max(0, Math.Min(255, Math.Round(value)));
        }

        private static double Limit(double value)
        {
            return Math.Max(-1e6, Math.Min(1e6, value));
        }
    }
}
