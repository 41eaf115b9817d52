// Stand-in for the instrument SDK: what the simulated cameras deliver, a picture with its
// properties, and the unique id of a panorama.
using System;
using System.Collections.Generic;
using System.IO;
using Trimble.Ssi.Interfaces.Vision.Image;
using Trimble.Ssi.Interfaces.Vision.Property;

namespace InstrumentSdk.Simulator
{
    internal class SimImageCapture : IImageCapture
    {
        private readonly Dictionary<ImagePropertyType, object> _properties;

        public SimImageCapture(CaptureType captureType, DateTime timeStamp, byte[] jpeg, int width, int height, Dictionary<ImagePropertyType, object> properties)
        {
            CaptureType = captureType;
            TimeStamp = timeStamp;
            Jpeg = jpeg;
            Width = width;
            Height = height;
            _properties = properties;
        }

        public CaptureType CaptureType { get; private set; }

        public DateTime TimeStamp { get; private set; }

        /// <summary>The encoded picture, or null without one.</summary>
        public byte[] Jpeg { get; private set; }

        /// <summary>
        /// A new stream over the picture on each call, so that every reader (e.g. each display of
        /// a video frame) decodes it from its start.
        /// </summary>
        public Stream Stream
        {
            get { return Jpeg == null ? null : new MemoryStream(Jpeg, false); }
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public string Format
        {
            get { return "JPEG"; }
        }

        public bool HasProperty<T>(ImagePropertyType propertyType)
        {
            object property;
            return _properties.TryGetValue(propertyType, out property) && property is T;
        }

        public T GetProperty<T>(ImagePropertyType propertyType)
        {
            if (!HasProperty<T>(propertyType))
            {
                throw new ArgumentException(string.Format("The capture has no property {0} of type {1}.", propertyType, typeof(T).Name), "propertyType");
            }

            return (T)_properties[propertyType];
        }
    }

    internal class SimUniqueIdCapture : IUniqueIdCapture
    {
        public SimUniqueIdCapture(Guid uniqueId)
        {
            UniqueId = uniqueId;
        }

        public Guid UniqueId { get; private set; }
    }

    internal class SimJpegSettings : IImagePropertyJpegSettings
    {
        public double Quality { get; set; }
    }

    internal class SimAperture : IImagePropertyAperture
    {
        public double FocalNumber { get; set; }
    }

    internal class SimExposure : IExposure
    {
        public ExposureType ExposureType { get; set; }
    }

    internal class SimExposureProperty : IImagePropertyExposure
    {
        public IExposure Exposure { get; set; }
    }

    internal class SimWhiteBalanceProperty : IImagePropertyWhiteBalance
    {
        public WhiteBalanceType WhiteBalanceType { get; set; }
    }

    internal class SimExposureCompensation : IImagePropertyExposureCompensation
    {
        public double ExposureValue { get; set; }
    }

    internal class SimBrand : ICameraImagePropertyBrand
    {
        public string Brand { get; set; }
    }

    internal class SimModel : ICameraImagePropertyModel
    {
        public string Model { get; set; }
    }

    internal class SimSerialNumber : ICameraImagePropertySerialNumber
    {
        public string SerialNumber { get; set; }
    }

    internal class SimOrientation : ICameraImagePropertyOrientation
    {
        public int Orientation { get; set; }
    }

    internal class SimCalibrationDate : ICameraImagePropertyCalibrationDate
    {
        public DateTime CalibrationDate { get; set; }
    }

    internal class SimLens : ICameraImagePropertyLens
    {
        public int LensId { get; set; }

        public string LensModel { get; set; }
    }

    internal class SimCameraSpecs : IImagePropertyCameraSpecs
    {
        public double PixelSize { get; set; }
    }

    internal class SimIntrinsic : IImagePropertyIntrinsic
    {
        public double WidthInPixel { get; set; }

        public double HeightInPixel { get; set; }

        public double PrincipalDistanceInPixel { get; set; }

        public double PrincipalPointColumnInPixel { get; set; }

        public double PrincipalPointRowInPixel { get; set; }
    }

    internal class SimDistortion : IImagePropertyIntrinsicDistortion
    {
        public double AngularMagnification { get; set; }

        public double AsymmetricCol { get; set; }

        public double AsymmetricRow { get; set; }

        public double Lens { get; set; }

        public double Symmetric2 { get; set; }

        public double Symmetric4 { get; set; }

        public double Symmetric6 { get; set; }

        public double Symmetric8 { get; set; }
    }

    internal class SimIntrinsicImage : IImagePropertyIntrinsicImage
    {
        public double ImageWidth { get; set; }

        public double ImageHeight { get; set; }

        public double SourceColumnInPixel { get; set; }

        public double SourceRowInPixel { get; set; }

        public double SourceWidthInPixel { get; set; }

        public double SourceHeightInPixel { get; set; }
    }

    internal class SimTelescopeToInstrument : IImagePropertyExtrinsicTelescopeRelativeToInstrument
    {
        public double PositionX { get; set; }

        public double PositionY { get; set; }

        public double PositionZ { get; set; }

        public double RotationX { get; set; }

        public double RotationY { get; set; }

        public double RotationZ { get; set; }
    }

    internal class SimCameraToTelescope : IImagePropertyExtrinsicCameraRelativeToTelescope
    {
        public double CameraPositionX { get; set; }

        public double CameraPositionY { get; set; }

        public double CameraPositionZ { get; set; }

        public double CameraRotationX { get; set; }

        public double CameraRotationY { get; set; }

        public double CameraRotationZ { get; set; }
    }
}
