/*
 * A video action panel that starts, changes and stops streaming through the camera's video feature
 * and shows each frame on the image display. Setting Camera fetches that feature and subscribes to
 * its frame updates, so Camera must be set before any button is used. Start and Change read the
 * stored capture parameters, pass on the video ones, and hook any stream parameter to a callback
 * that asks the user for an output file. Each operation uses a Begin/End pair whose completion
 * callback reports success or failure to the status display.
 */
namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Trimble.Ssi.Interfaces.Vision.Camera;
    using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
    using Trimble.Ssi.Interfaces.Vision.Video;

    public partial class UCActionVideo :
        UCActionBase
    {
        /// <summary>
        /// Static, so every instance shares one display form; it is created again once it is null
        /// or disposed.
        /// </summary>
        private static FormImageDisplay _formImageDisplay;
        /// <summary>
        /// Stream parameter found by the latest Start or Change; its CreateStream is pointed at
        /// CreateStreamToFile.
        /// </summary>
        private ICaptureParameterVideoStream _streamParameter;
        /// <summary>
        /// Set only by the Camera setter; null until a camera is assigned.
        /// </summary>
        private ICameraFeatureVideo Video;

        public UCActionVideo()
        {
            InitializeComponent();
        }

        public override string Title
        {
            get
            {
                return "Video";
            }
        }

        public override ICamera Camera
        {
            get
            {
                return base.Camera;
            }

            // The handler is detached from the previous feature first, so the old camera's frames
            // stop reaching this panel and setting the same camera twice leaves one subscription.
            // A null value makes Camera.GetFeature throw.
            set
            {
                if (Video != null)
                {
                    Video.VideoUpdate -= CameraOnVideoUpdate;
                }

                base.Camera = value;

                Video = Camera.GetFeature<ICameraFeatureVideo>(CameraFeatureType.Video);
                Video.VideoUpdate += CameraOnVideoUpdate;
            }
        }

        /// <summary>
        /// Detaches the frame handler so the video feature no longer holds a reference to this
        /// disposed panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Video != null)
                {
                    Video.VideoUpdate -= CameraOnVideoUpdate;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Frames can arrive after the panel is disposed; those are dropped instead of being drawn.
        /// </summary>
        private void CameraOnVideoUpdate(object sender, VideoStreamingUpdateEventArgs e)
        {
            if (!this.IsDisposed)
            {
                ImageDisplay.DisplayImage(e.Image);
            }
        }

        private void BtnParametersClick(object sender, EventArgs e)
        {
            EditVideoParameter();
        }

        private void BtnStartClick(object sender, EventArgs e)
        {
            // Materialised once so both type filters below see the same objects from one
            // repository query. SingleOrDefault throws if more than one item is a stream
            // parameter.
            var paramList = GetCaptureParameters().ToList();
            _streamParameter = paramList.OfType<ICaptureParameterVideoStream>().SingleOrDefault();

            if (_streamParameter != null)
            {
                _streamParameter.CreateStream = CreateStreamToFile;
            }

            StatusDisplay.SetOperationBegin("Start video");
            // Only parameters that are IVideoCaptureParameter are passed; OnVideoStarted receives
            // the result.
            Video.BeginStartVideo(paramList.OfType<IVideoCaptureParameter>(), OnVideoStarted, null);
        }

        /// <summary>
        /// Errors raised by EndStartVideo are reported as a failed operation instead of propagating
        /// out of the callback.
        /// </summary>
        private void OnVideoStarted(IAsyncResult ar)
        {
            try
            {
                Video.EndStartVideo(ar);
                StatusDisplay.SetOperationSuccess("Start video");
            }
            catch (Exception e)
            {
                StatusDisplay.SetOperationFail("Start video", e);
            }
        }

        private void BtnStopClick(object sender, EventArgs e)
        {
            StatusDisplay.SetOperationBegin("Stop video");
            Video.BeginStopVideo(OnVideoStopped, null);
        }

        private void OnVideoStopped(IAsyncResult ar)
        {
            // The display is cleared, so the callback is re-posted to the UI thread with the same
            // async result and this call returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AsyncCallback(this.OnVideoStopped), new object[] { ar });
                return;
            }

            try
            {
                Video.EndStopVideo(ar);
                ImageDisplay.ClearDisplay();
                StatusDisplay.SetOperationSuccess("Stop video");
            }
            catch (Exception err)
            {
                StatusDisplay.SetOperationFail("Stop video", err);
            }
        }

        /// <summary>
        /// Same steps as Start, but applies the parameters through BeginChangeVideo.
        /// </summary>
        private void BtnChangeClick(object sender, EventArgs e)
        {
            var paramList = GetCaptureParameters().ToArray();
            _streamParameter = paramList.OfType<ICaptureParameterVideoStream>().SingleOrDefault();

            if (_streamParameter != null)
            {
                _streamParameter.CreateStream = CreateStreamToFile;
            }

            StatusDisplay.SetOperationBegin("Change video");
            Video.BeginChangeVideo(paramList.OfType<IVideoCaptureParameter>(), OnVideoChanged, null);
        }

        private void OnVideoChanged(IAsyncResult ar)
        {
            try
            {
                Video.EndChangeVideo(ar);
                StatusDisplay.SetOperationSuccess("Change video");
            }
            catch (Exception e)
            {
                StatusDisplay.SetOperationFail("Change video", e);
            }
        }

        private void EditVideoParameter()
        {
            this.EditParameter();
        }

        /// <summary>
        /// Called by the stream parameter when it needs an output stream. Invoke runs the dialog on
        /// the UI thread and blocks the caller until it closes. Returns null on cancel;
        /// FileMode.Create overwrites an existing file, and the caller owns the returned stream.
        /// </summary>
        private Stream CreateStreamToFile()
        {
            if (this.InvokeRequired)
            {
                return (Stream)Invoke(new Func<Stream>(CreateStreamToFile));
            }

            using (var saveFileDialog = new SaveFileDialog
            {
                Filter = "Video H264 files (*.h264)|*.h264|All files (*.*)|*.*",
                InitialDirectory = Path.GetTempPath()
            })
            {
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    return new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write, FileShare.Write);
                }

                return null;
            }
        }

        protected override void UpdateParameters(FormParameters form)
        {
            // Loads only the video parameters, so the dialog edits the same set that Start and
            // Change send.
            form.SetParameters(GetCaptureParameters().OfType<IVideoCaptureParameter>(), Camera);
        }

        private void ButtonVideoFormOnClick(object sender, EventArgs e)
        {
            if (_formImageDisplay == null || _formImageDisplay.IsDisposed)
            {
                _formImageDisplay = new FormImageDisplay();
            }

            // The feature is assigned after Show, on the reused form or a new one.
            _formImageDisplay.Show();
            _formImageDisplay.VideoFeature = Video;
        }
    }
}
