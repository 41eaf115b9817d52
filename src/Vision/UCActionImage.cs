/*
 * A capture tab with two buttons. Parameters opens the parameter editor that UCActionBase
 * supplies, and Capture starts an asynchronous image capture on Camera with the stored parameters.
 * When the capture finishes, the callback ends it, hands the image to ImageCaptureHandler and
 * reports the result on StatusDisplay, which was told the operation began on the click.
 */
namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Trimble.Ssi.Interfaces.Vision.Camera;

    /// <summary>Takes a picture with the stored capture parameters and shows it.</summary>
    public class UCActionImage :
        UCActionBase
    {
        private Button _btnParameters;
        private Button _btnCapture;

        public UCActionImage()
        {
            InitializeComponent();
        }

        public override string Title
        {
            get
            {
                return "Image";
            }
        }

        protected override void UpdateParameters(FormParameters form)
        {
            // Every stored parameter is handed to the form, so none is lost when the repository is
            // cleared on OK.
            form.SetParameters(GetCaptureParameters(), Camera);
        }

        private void BtnParametersClick(object sender, EventArgs e)
        {
            EditImageCaptureParameter();
        }

        private void BtnCaptureClick(object sender, EventArgs e)
        {
            StatusDisplay.SetOperationBegin("Capture image");
            // The parameters are copied into a new list. The camera goes in as async state, so the
            // callback ends the capture on the camera that started it, even if Camera is replaced
            // meanwhile.
            Camera.BeginCaptureImage(GetCaptureParameters().ToList(), OnImageCaptured, Camera);
        }

        private void OnImageCaptured(IAsyncResult ar)
        {
            var camera = (ICamera)ar.AsyncState;
            // A throw from EndCaptureImage or from the handler is reported as a failure. So
            // success is reported only after the handler has taken the image, which
            // ICaptureHandler allows to be null.
            try
            {
                var image = camera.EndCaptureImage(ar);
                ImageCaptureHandler.HandleImageCapture(camera, image);
                StatusDisplay.SetOperationSuccess("Capture image");
            }
            catch (Exception e)
            {
                StatusDisplay.SetOperationFail("Capture image", e);
            }
        }

        private void InitializeComponent()
        {
            _btnParameters = new Button();
            _btnCapture = new Button();
            SuspendLayout();
            // 
            // _btnParameters
            // 
            _btnParameters.Location = new System.Drawing.Point(11, 11);
            _btnParameters.Name = "_btnParameters";
            _btnParameters.Size = new System.Drawing.Size(84, 23);
            _btnParameters.TabIndex = 0;
            _btnParameters.Text = "Parameters ...";
            _btnParameters.UseVisualStyleBackColor = true;
            _btnParameters.Click += new EventHandler(BtnParametersClick);
            // 
            // _btnCapture
            // 
            _btnCapture.Location = new System.Drawing.Point(11, 40);
            _btnCapture.Name = "_btnCapture";
            _btnCapture.Size = new System.Drawing.Size(84, 23);
            _btnCapture.TabIndex = 1;
            _btnCapture.Text = "Capture";
            _btnCapture.UseVisualStyleBackColor = true;
            _btnCapture.Click += new EventHandler(BtnCaptureClick);
            // 
            // UCActionImage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_btnCapture);
            Controls.Add(_btnParameters);
            Name = "UCActionImage";
            Size = new System.Drawing.Size(432, 77);
            ResumeLayout(false);
        }
    }
}
