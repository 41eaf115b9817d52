// Stand-in for the instrument SDK: the calibration values of a camera picture.
namespace Trimble.Contracts.SpatialImaging
{
    public interface ICameraProperty
    {
        /// <summary>Size of a sensor pixel in millimetres.</summary>
        double PixelSize { get; }
    }

    public interface IIntrinsicProperty
    {
        double WidthInPixel { get; }

        double HeightInPixel { get; }

        double PrincipalDistanceInPixel { get; }

        double PrincipalPointColumnInPixel { get; }

        double PrincipalPointRowInPixel { get; }
    }

    public interface IIntrinsicDistortionProperty
    {
        double AngularMagnification { get; }

        double AsymmetricCol { get; }

        double AsymmetricRow { get; }

        double Lens { get; }

        double Symmetric2 { get; }

        double Symmetric4 { get; }

        double Symmetric6 { get; }

        double Symmetric8 { get; }
    }

    /// <summary>The picture's size and the part of the sensor it was taken from.</summary>
    public interface IImageProperty
    {
        double ImageWidth { get; }

        double ImageHeight { get; }

        double SourceColumnInPixel { get; }

        double SourceRowInPixel { get; }

        double SourceWidthInPixel { get; }

        double SourceHeightInPixel { get; }
    }

    public interface IExtrinsicTelescopeRelativeToInstrumentProperty
    {
        double PositionX { get; }

        double PositionY { get; }

        double PositionZ { get; }

        double RotationX { get; }

        double RotationY { get; }

        double RotationZ { get; }
    }

    public interface IExtrinsicCameraRelativeToTelescopeProperty
    {
        double CameraPositionX { get; }

        double CameraPositionY { get; }

        double CameraPositionZ { get; }

        double CameraRotationX { get; }

        double CameraRotationY { get; }

        double CameraRotationZ { get; }
    }
}
