/*
 * A capture tab whose one button starts a panorama through the camera's panorama feature, using
 * the stored capture parameters. Each picture the feature delivers goes straight to
 * ImageCaptureHandler. When the panorama completes, the completion callback ends it, hands its
 * unique id to the same handler and reports success or failure on StatusDisplay.
 */
namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Trimble.Ssi.Interfaces.Vision.Camera;

    /// <summary>
    /// Takes a panorama with the stored capture parameters. Each picture is shown as it is taken;
    /// the panorama's unique id is handed to the capture handler at the end.
    /// </summary>
    public class UCActionPanoramic :
        UCActionBase
    {
        private Button _btnCapture;

        public UCActionPanoramic()
        {
            InitializeComponent();
        }

        public override string Title
        {
            get
            {
                return "Panoramic";
            }
        }

        private void BtnCaptureClick(object sender, EventArgs e)
        {
            // Camera is read once into a local that both lambdas capture, so every picture and the
            // unique id go to the camera the panorama began on.
            var camera = Camera;
            var panorama = camera.GetFeature<ICameraFeaturePanorama>(CameraFeatureType.Panoramic);

            StatusDisplay.SetOperationBegin("Capture panorama");
            // The async state is null because the lambdas already hold camera and panorama. A
            // throw from EndCapturePanorama or from the unique-id handler is reported as a
            // failure.
            panorama.BeginCapturePanorama(
                GetCaptureParameters().ToList(),
                image => ImageCaptureHandler.HandleImageCapture(camera, image),
                ar =>
                {
                    try
                    {
                        var uniqueId = panorama.EndCapturePanorama(ar);
                        ImageCaptureHandler.HandleUniqueIdCapture(camera, uniqueId);
                        StatusDisplay.SetOperationSuccess("Capture panorama");
                    }
                    catch (Exception ex)
                    {
                        StatusDisplay.SetOperationFail("Capture panorama", ex);
                    }
                },
                null);
        }

        private void InitializeComponent()
        {
            _btnCapture = new Button();
            SuspendLayout();
            // 
            // _btnCapture
            // 
            _btnCapture.Location = new System.Drawing.Point(11, 11);
            _btnCapture.Name = "_btnCapture";
            _btnCapture.Size = new System.Drawing.Size(84, 23);
            _btnCapture.TabIndex = 0;
            _btnCapture.Text = "Capture";
            _btnCapture.UseVisualStyleBackColor = true;
            _btnCapture.Click += new EventHandler(BtnCaptureClick);
            // 
            // UCActionPanoramic
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_btnCapture);
            Name = "UCActionPanoramic";
            Size = new System.Drawing.Size(432, 77);
            ResumeLayout(false);
        }
    }
}
