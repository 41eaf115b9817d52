// Stand-in for the instrument SDK: the properties that a camera capture carries.
using System;
using Trimble.Contracts.SpatialImaging;

namespace Trimble.Ssi.Interfaces.Vision.Property
{
    public enum ImagePropertyType
    {
        JpegSettings,
        Aperture,
        Exposure,
        WhiteBalance,
        ExposureCompensation,
        Brand,
        Model,
        SerialNumber,
        Orientation,
        CalibrationDate,
        Lens,
        CameraSpecs,
        Intrinsic,
        Distortion,
        IntrinsicImage,
        TelescopeRelativeToInstrument,
        CameraRelativeToTelescope
    }

    public enum ExposureType
    {
        Automatic,
        Manual
    }

    public enum WhiteBalanceType
    {
        Automatic,
        Daylight,
        Cloudy,
        Tungsten,
        Fluorescent
    }

    public interface IImagePropertyJpegSettings
    {
        /// <summary>JPEG quality, 0 to 1.</summary>
        double Quality { get; }
    }

    public interface IImagePropertyAperture
    {
        double FocalNumber { get; }
    }

    public interface IExposure
    {
        ExposureType ExposureType { get; }
    }

    public interface IExposureManual : IExposure
    {
        double Milliseconds { get; }
    }

    public interface IImagePropertyExposure
    {
        IExposure Exposure { get; }
    }

    public interface IImagePropertyWhiteBalance
    {
        WhiteBalanceType WhiteBalanceType { get; }
    }

    public interface IImagePropertyExposureCompensation
    {
        /// <summary>Exposure compensation in EV.</summary>
        double ExposureValue { get; }
    }

    public interface ICameraImagePropertyBrand
    {
        string Brand { get; }
    }

    public interface ICameraImagePropertyModel
    {
        string Model { get; }
    }

    public interface ICameraImagePropertySerialNumber
    {
        string SerialNumber { get; }
    }

    public interface ICameraImagePropertyOrientation
    {
        /// <summary>Rotation of the picture in degrees, clockwise.</summary>
        int Orientation { get; }
    }

    public interface ICameraImagePropertyCalibrationDate
    {
        DateTime CalibrationDate { get; }
    }

    public interface ICameraImagePropertyLens
    {
        int LensId { get; }

        string LensModel { get; }
    }

    public interface IImagePropertyCameraSpecs : ICameraProperty
    {
    }

    public interface IImagePropertyIntrinsic : IIntrinsicProperty
    {
    }

    public interface IImagePropertyIntrinsicDistortion : IIntrinsicDistortionProperty
    {
    }

    public interface IImagePropertyIntrinsicImage : IImageProperty
    {
    }

    public interface IImagePropertyExtrinsicTelescopeRelativeToInstrument : IExtrinsicTelescopeRelativeToInstrumentProperty
    {
    }

    public interface IImagePropertyExtrinsicCameraRelativeToTelescope : IExtrinsicCameraRelativeToTelescopeProperty
    {
    }
}
