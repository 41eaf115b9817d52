// Stand-in for the instrument SDK: what a camera capture delivers.
using System;
using System.IO;
using Trimble.Ssi.Interfaces.Vision.Property;

namespace Trimble.Ssi.Interfaces.Vision.Image
{
    public enum CaptureType
    {
        /// <summary>The picture and its properties.</summary>
        Image,

        /// <summary>Only the properties of the picture; there is no stream.</summary>
        Properties
    }

    public interface IImagePropertyCapture
    {
        CaptureType CaptureType { get; }

        DateTime TimeStamp { get; }

        bool HasProperty<T>(ImagePropertyType propertyType);

        /// <summary>Throws ArgumentException if the capture lacks the property.</summary>
        T GetProperty<T>(ImagePropertyType propertyType);
    }

    public interface IImageCapture : IImagePropertyCapture
    {
        /// <summary>The encoded picture, positioned at its start; null without a picture.</summary>
        Stream Stream { get; }

        int Width { get; }

        int Height { get; }

        string Format { get; }
    }

    public interface IUniqueIdCapture
    {
        Guid UniqueId { get; }
    }
}
