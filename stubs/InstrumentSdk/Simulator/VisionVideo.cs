// Stand-in for the instrument SDK: the video of a simulated camera. While it runs, the camera
// takes a picture at the frame rate and hands it out as a frame; with a video stream parameter the
// frames are also written, one JPEG after another, to the stream the parameter creates.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
using Trimble.Ssi.Interfaces.Vision.Video;

namespace InstrumentSdk.Simulator
{
    internal class SimCameraVideo : ICameraFeatureVideo
    {
        private readonly SimTotalStation _station;
        private readonly SimCamera _camera;
        private IDisposable _timer;
        private SimCaptureSettings _settings;
        private Stream _stream;

        public SimCameraVideo(SimTotalStation station, SimCamera camera)
        {
            _station = station;
            _camera = camera;

            // A disconnected instrument stops its video.
            station.ConnectionStateChanged += (sender, e) =>
            {
                if (station.ConnectionSettings == null)
                {
                    Halt();
                }
            };
        }

        public event EventHandler<VideoStreamingUpdateEventArgs> VideoUpdate;

        public IAsyncResult BeginStartVideo(IEnumerable<IVideoCaptureParameter> parameters, AsyncCallback callback, object state)
        {
            var parameterList = parameters.ToList();
            return SimAsyncResult.Run(() =>
            {
                if (_timer != null)
                {
                    throw new InvalidOperationException("The video is already running.");
                }

                Run(parameterList);
            }, callback, state);
        }

        public void EndStartVideo(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginStopVideo(AsyncCallback callback, object state)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_timer == null)
                {
                    throw new InvalidOperationException("No video is running.");
                }

                Halt();
            }, callback, state);
        }

        public void EndStopVideo(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public IAsyncResult BeginChangeVideo(IEnumerable<IVideoCaptureParameter> parameters, AsyncCallback callback, object state)
        {
            var parameterList = parameters.ToList();
            return SimAsyncResult.Run(() =>
            {
                if (_timer == null)
                {
                    throw new InvalidOperationException("No video is running to change.");
                }

                Run(parameterList);
            }, callback, state);
        }

        public void EndChangeVideo(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        /// <summary>
        /// Runs the video with the parameters, in place of a running one. Nothing changes if the
        /// parameters are refused or no stream is created.
        /// </summary>
        private void Run(List<IVideoCaptureParameter> parameters)
        {
            SimCaptureSettings settings = SimCaptureSettings.ForVideo(_camera, parameters);

            Stream stream = null;
            var streamParameter = parameters.OfType<ICaptureParameterVideoStream>().SingleOrDefault();
            if (streamParameter != null)
            {
                if (streamParameter.CreateStream == null)
                {
                    throw new InvalidOperationException("The video stream parameter has no CreateStream.");
                }

                stream = streamParameter.CreateStream();
                if (stream == null)
                {
                    throw new InvalidOperationException("No stream was given to write the video to.");
                }
            }

            Halt();
            _settings = settings;
            _stream = stream;
            _timer = _station.Every((int)Math.Round(1000 / settings.FramesPerSecond), Frame);
        }

        private void Halt()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
        }

        private void Frame()
        {
            if (_timer == null)
            {
                return;
            }

            SimImageCapture frame = _camera.TakePicture(_settings);
            if (_stream != null)
            {
                _stream.Write(frame.Jpeg, 0, frame.Jpeg.Length);
                _stream.Flush();
            }

            var handler = VideoUpdate;
            if (handler != null)
            {
                handler(this, new VideoStreamingUpdateEventArgs(frame));
            }
        }
    }
}
