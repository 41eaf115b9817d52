// Stand-in for the instrument SDK: the parameters sent with a capture or a video. A kind of
// parameter that is not sent keeps the camera's default.
using System;
using System.IO;
using Trimble.Ssi.Interfaces.Vision.Property;

namespace Trimble.Ssi.Interfaces.Vision.CaptureParameter
{
    public interface ICaptureParameter
    {
    }

    /// <summary>A parameter of a video.</summary>
    public interface IVideoCaptureParameter : ICaptureParameter
    {
    }

    public enum TransferType
    {
        /// <summary>The picture and its properties.</summary>
        Image,

        /// <summary>Only the properties of the picture.</summary>
        Properties
    }

    public interface ICaptureParameterWhiteBalance : ICaptureParameter
    {
        WhiteBalanceType WhiteBalanceType { get; }
    }

    public interface ICaptureParameterSharpness : ICaptureParameter
    {
        /// <summary>0 (soft) to 100 (full sharpness).</summary>
        int Sharpness { get; }
    }

    public interface ICaptureParameterBrightness : ICaptureParameter
    {
        /// <summary>-100 to 100; 0 is the normal exposure.</summary>
        int Brightness { get; }
    }

    public interface ICaptureParameterVideoDigitalZoom : IVideoCaptureParameter
    {
        double Factor { get; }
    }

    public interface ICaptureParameterTransferType : ICaptureParameter
    {
        TransferType TransferType { get; }
    }

    /// <summary>The encoding of the picture, a JPEG of the given quality.</summary>
    public interface ICaptureParameterImageFormat : ICaptureParameter
    {
        /// <summary>JPEG quality, above 0 up to 1.</summary>
        double JpegQuality { get; }
    }

    /// <summary>The part of the sensor that a picture is taken from, in sensor pixels.</summary>
    public interface ICaptureParameterFrame : ICaptureParameter
    {
        int Column { get; }

        int Row { get; }

        int Width { get; }

        int Height { get; }
    }

    public interface ICaptureParameterImageResolution : ICaptureParameter
    {
        int Width { get; }

        int Height { get; }
    }

    public interface ICaptureParameterVideoResolution : IVideoCaptureParameter
    {
        int Width { get; }

        int Height { get; }
    }

    public interface ICaptureParameterFrameRateMaximum : IVideoCaptureParameter
    {
        double FramesPerSecond { get; }
    }

    public interface ICaptureParameterOpticalZoom : ICaptureParameter
    {
        double Factor { get; }
    }

    /// <summary>
    /// Writes the video's frames to the stream that CreateStream returns when the video starts
    /// or changes; the camera closes the stream when the video stops or changes.
    /// </summary>
    public interface ICaptureParameterVideoStream : IVideoCaptureParameter
    {
        Func<Stream> CreateStream { get; set; }
    }
}
