// Stand-in for the instrument SDK: a camera of the sensor, its features, still image capture and
// the parameters it accepts.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
using Trimble.Ssi.Interfaces.Vision.Image;
using Trimble.Ssi.Interfaces.Vision.Video;

namespace Trimble.Ssi.Interfaces.Vision.Camera
{
    public interface ICameraInformation
    {
        string Name { get; }
    }

    public enum CameraFeatureType
    {
        Panoramic,
        Video
    }

    public interface ICamera
    {
        /// <summary>The camera's fixed properties, by name, as display text.</summary>
        IDictionary<string, string> Properties { get; }

        bool HasFeature<T>(CameraFeatureType featureType);

        /// <summary>Throws NotSupportedException if the camera lacks the feature.</summary>
        T GetFeature<T>(CameraFeatureType featureType);

        /// <summary>
        /// One new parameter object with its default value for each kind of parameter the camera
        /// accepts; the caller may change the values and send them with a capture.
        /// </summary>
        IEnumerable<ICaptureParameter> ListSupportedCaptureParameters();

        /// <summary>Takes a picture; video parameters among the parameters are not used.</summary>
        IAsyncResult BeginCaptureImage(IEnumerable<ICaptureParameter> parameters, AsyncCallback callback, object state);

        IImageCapture EndCaptureImage(IAsyncResult asyncResult);
    }

    public interface ICameraFeaturePanorama
    {
        /// <summary>
        /// Turns the instrument once around at its vertical angle and takes overlapping pictures,
        /// handing each to imageCaptured as it is taken; it turns back to where it started.
        /// </summary>
        IAsyncResult BeginCapturePanorama(IEnumerable<ICaptureParameter> parameters, Action<IImageCapture> imageCaptured, AsyncCallback callback, object state);

        /// <summary>Returns the unique id of the finished panorama.</summary>
        IUniqueIdCapture EndCapturePanorama(IAsyncResult asyncResult);
    }

    public interface ICameraFeatureVideo
    {
        event EventHandler<VideoStreamingUpdateEventArgs> VideoUpdate;

        IAsyncResult BeginStartVideo(IEnumerable<IVideoCaptureParameter> parameters, AsyncCallback callback, object state);

        void EndStartVideo(IAsyncResult asyncResult);

        IAsyncResult BeginStopVideo(AsyncCallback callback, object state);

        void EndStopVideo(IAsyncResult asyncResult);

        /// <summary>Replaces the parameters of the running video.</summary>
        IAsyncResult BeginChangeVideo(IEnumerable<IVideoCaptureParameter> parameters, AsyncCallback callback, object state);

        void EndChangeVideo(IAsyncResult asyncResult);
    }
}
