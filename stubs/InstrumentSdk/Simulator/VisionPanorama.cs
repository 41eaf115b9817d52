// Stand-in for the instrument SDK: the panorama of a simulated camera. The instrument turns once
// around at its vertical angle, taking overlapping pictures, and then turns back.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
using Trimble.Ssi.Interfaces.Vision.Image;

namespace InstrumentSdk.Simulator
{
    internal class SimCameraPanorama : ICameraFeaturePanorama
    {
        /// <summary>How long a turn to the next picture and the picture take.</summary>
        public const int StepMs = 250;

        /// <summary>The part of a picture that the next one covers again.</summary>
        private const double Overlap = 0.2;

        private readonly SimTotalStation _station;
        private readonly SimCamera _camera;
        private SimAsyncResult _running;
        private IDisposable _timer;

        public SimCameraPanorama(SimTotalStation station, SimCamera camera)
        {
            _station = station;
            _camera = camera;

            station.ConnectionStateChanged += (sender, e) =>
            {
                if (station.ConnectionSettings == null && _running != null)
                {
                    Finish().Fail(new InvalidOperationException("The instrument was disconnected during the panorama."));
                }
            };
        }

        public IAsyncResult BeginCapturePanorama(IEnumerable<ICaptureParameter> parameters, Action<IImageCapture> imageCaptured, AsyncCallback callback, object state)
        {
            var parameterList = parameters.ToList();
            var asyncResult = new SimAsyncResult(callback, state);
            asyncResult.After(0, () =>
            {
                SimCaptureSettings settings;
                try
                {
                    if (_running != null)
                    {
                        throw new InvalidOperationException("A panorama is already being taken.");
                    }

                    settings = SimCaptureSettings.ForImage(_camera, parameterList);
                }
                catch (Exception ex)
                {
                    asyncResult.Fail(ex);
                    return;
                }

                _running = asyncResult;
                double start = _station.HorizontalAngle;
                double fieldOfView = SimPicture.HorizontalFieldOfView(_camera, settings);
                int count = (int)Math.Ceiling(2 * Math.PI / (fieldOfView * (1 - Overlap)));
                double step = 2 * Math.PI / count;
                int taken = 0;
                _timer = _station.Every(StepMs, () =>
                {
                    // A tick may still be queued after the panorama has ended.
                    if (_running != asyncResult)
                    {
                        return;
                    }

                    _station.HorizontalAngle = (start + taken * step) % (2 * Math.PI);
                    SimImageCapture image = _camera.TakePicture(settings);
                    taken++;
                    if (taken == count)
                    {
                        _station.HorizontalAngle = start;
                        Finish().Complete(new SimUniqueIdCapture(Guid.NewGuid()));
                    }

                    if (imageCaptured != null)
                    {
                        imageCaptured(image);
                    }
                });
            });
            return asyncResult;
        }

        public IUniqueIdCapture EndCapturePanorama(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<IUniqueIdCapture>(asyncResult);
        }

        /// <summary>Ends the running panorama and returns its result, to be completed or failed.</summary>
        private SimAsyncResult Finish()
        {
            SimAsyncResult running = _running;
            _running = null;
            _timer.Dispose();
            return running;
        }
    }
}
