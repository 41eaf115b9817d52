/*
 * A base panel for camera actions, holding the camera, its data repository and the display and
 * status sinks that derived actions use. It also supplies the shared steps those actions need:
 * editing capture parameters in a dialog and reading the stored capture parameters of the current
 * camera. Derived classes override Title and UpdateParameters. Camera and CameraDataRepository
 * must be set before either helper runs.
 */
namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Trimble.Ssi.Interfaces.Vision.Camera;

    public partial class UCActionBase :
        UserControl,
        IUCAction
    {
        public UCActionBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Derived actions override this; the base returns a fixed placeholder.
        /// </summary>
        public virtual string Title
        {
            get
            {
                return "Unknown";
            }
        }

        public virtual ICameraDataRepository CameraDataRepository
        {
            get;
            set;
        }

        public virtual ICamera Camera
        {
            get;
            set;
        }

        public virtual ICaptureHandler ImageCaptureHandler
        {
            get;
            set;
        }

        public virtual IImageDisplay ImageDisplay
        {
            get;
            set;
        }

        public virtual IStatusDisplay StatusDisplay
        {
            get;
            set;
        }

        /// <summary>
        /// Only forwards to EditParameter, so both names run the same dialog flow.
        /// </summary>
        protected void EditImageCaptureParameter()
        {
            this.EditParameter();
        }

        /// <summary>
        /// Runs the parameter dialog: UpdateParameters fills the form first, and only an OK result
        /// changes anything. On OK, all stored capture parameters for Camera are cleared before
        /// each parameter from ApplyChanges is stored with AddOrReplace. Cancel leaves the
        /// repository as it was. Needs CameraDataRepository set, or the OK path throws
        /// NullReferenceException.
        /// </summary>
        protected void EditParameter()
        {
            using (var form = new FormParameters())
            {
                UpdateParameters(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.CameraDataRepository.ClearCaptureParameters(Camera);

                    foreach (var parameter in form.ApplyChanges())
                    {
                        this.CameraDataRepository.AddOrReplace(parameter, Camera);
                    }
                }
            }
        }

        /// <summary>
        /// Hook called just before the dialog is shown; the base leaves the form as it is, and
        /// derived classes load the parameters they edit.
        /// </summary>
        protected virtual void UpdateParameters(FormParameters form)
        {
        }

        /// <summary>
        /// Fixed list of parameter types to look up; its order sets the order in which
        /// GetCaptureParameters yields results.
        /// </summary>
        protected IEnumerable<Type> ListSupportedCaptureParameterTypes()
        {
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterWhiteBalance);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterSharpness);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterBrightness);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterVideoDigitalZoom);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterTransferType);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterImageFormat);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterFrame);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterImageResolution);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterVideoResolution);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterFrameRateMaximum);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterOpticalZoom);
            yield return typeof(Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterVideoStream);
        }

        /// <summary>
        /// Lazily looks up each supported type in the repository for Camera and yields only the
        /// types that have stored data, so an empty repository gives an empty sequence. Each new
        /// enumeration queries the repository again. The explicit cast throws InvalidCastException
        /// if the repository returns an object that is not a capture parameter.
        /// </summary>
        protected IEnumerable<Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameter> GetCaptureParameters()
        {
            foreach (var parameterType in ListSupportedCaptureParameterTypes())
            {
                var param = (Trimble.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameter)CameraDataRepository.GetData(parameterType, Camera);

                if (param != null)
                {
                    yield return param;
                }
            }
        }
    }
}
