using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.Image;
using Trimble.Ssi.Interfaces.Vision.Video;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    /// <summary>
    /// The FormImageDisplay.
    /// </summary>
    public partial class FormImageDisplay : Form
    {
        #region Properties

        ICameraFeatureVideo _videoFeature;

        /// <summary>
        /// Gets or sets the video feature.
        /// </summary>
        /// <value>
        /// The video feature.
        /// </value>
        public ICameraFeatureVideo VideoFeature
        {
            get
            {
                return _videoFeature;
            }
            set
            {
                // Detaching the previous feature means a replaced feature no longer drives this
                // form. Assigning the same feature twice still leaves only one handler attached.
                if (_videoFeature != null)
                {
                    _videoFeature.VideoUpdate -= VideoFeatureOnVideoUpdate;
                }

                _videoFeature = value;
                _videoFeature.VideoUpdate += VideoFeatureOnVideoUpdate;
            }
        }

        private void VideoFeatureOnVideoUpdate(object sender, VideoStreamingUpdateEventArgs e)
        {
            DisplayImage(e.Image);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FormImageDisplay"/> class.
        /// </summary>
        public FormImageDisplay()
        {
            InitializeComponent();
            // This is set after InitializeComponent, because ucImageDisplay1 exists only from then
            // on.
            ucImageDisplay1.OnBeforeDrawImage = OnBeforeDrawImage;
        }

        private void OnBeforeDrawImage(Image image)
        {
            // The checkbox is read for every image, so toggling it takes effect from the next
            // image.
            if (checkBoxImageCenter.Checked)
            {
                DrawCrosshairAtCenter(image);
            }
        }

        private void DrawCrosshairAtCenter(Image image)
        {
            // This draws into the image itself, so the crosshair becomes part of the pixels that
            // are shown.
            using (var graphics = Graphics.FromImage(image))
            {
                // The cast truncates. A 640×480 image gives a centre of (320, 240), and a width of 641
                // also gives 320.
                var centerX = (int)(image.Width * .5);
                var centerY = (int)(image.Height * .5);

                using (var pen = new Pen(Color.Red))
                {
                    // Each arm spans 9 pixels, e.g. x from 316 to 324 for a centre of 320.
                    graphics.DrawLine(pen, centerX - 4, centerY, centerX + 4, centerY);
                    graphics.DrawLine(pen, centerX, centerY - 4, centerX, centerY + 4);
                }
            }
        }

        /// <summary>
        /// set image to display
        /// </summary>
        /// <param name="capture"></param>
        public void DisplayImage(IImagePropertyCapture capture)
        {
            ucImageDisplay1.DisplayImage(capture);
        }
        /// <summary>
        /// Clear the image from the display
        /// </summary>
        public void ClearDisplay()
        {
            ucImageDisplay1.ClearDisplay();
        }

        #region OnClosing and Dispose

        /// <summary>
        /// Closing the form
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The handler is detached on closing so that later frames are not pushed into a form
            // that is being closed.
            if (_videoFeature != null)
            {
                _videoFeature.VideoUpdate -= VideoFeatureOnVideoUpdate;
                _videoFeature = null;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
