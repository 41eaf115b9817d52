/*
 * Shows a captured camera image and a text summary of its properties side by side. DisplayImage
 * and ClearDisplay may be called from any thread; each re-runs itself on the UI thread through
 * Invoke before touching the picture box or text box. For image captures, the stream is decoded
 * into a drawable image, handed to the optional OnBeforeDrawImage callback, then shown in place of
 * the old picture, which is disposed; other captures only refresh the text.
 * CreateImagePropertiesString builds that text from whichever properties the capture reports.
 */
namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    using Trimble.Ssi.Interfaces.Vision.Image;
    using Trimble.Ssi.Interfaces.Vision.Property;
    using Trimble.Contracts.SpatialImaging;

    public partial class UCImageDisplay : UserControl, IImageDisplay
    {
        /// <summary>
        /// delegate that is called in this class with the generated image before it is displayed
        /// </summary>
        /// <param name="image"></param>
        public delegate void ImageActionDelegate(System.Drawing.Image image);
        
        /// <summary>
        /// reference to the delegate that is called in this class before the image is displayed
        /// </summary>
        public ImageActionDelegate OnBeforeDrawImage = null;

        /// <summary>
        /// Only builds the designer layout; OnBeforeDrawImage stays null until a caller assigns it,
        /// and from then on it runs on the UI thread for every image shown.
        /// </summary>
        public UCImageDisplay()
        {
            InitializeComponent();
        }

        public void ClearDisplay()
        {
            // Off the UI thread the call is repeated synchronously on it through Invoke, and any
            // exception from that marshalled call, including one raised by the clear itself, is
            // dropped.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new System.Action(ClearDisplay));
                }
                catch (Exception)
                {
                    //ignore
                }
                return;
            }
            // The picture box is emptied before the old image is disposed, so it never holds a
            // reference to an image that has already been disposed.
            System.Drawing.Image previous = _pbPicture.Image;
            _pbPicture.Image = null;
            if (previous != null)
            {
                previous.Dispose();
            }
            _tbImageProperties.Text = string.Empty;
        }

        public void DisplayImage(IImagePropertyCapture image)
        {
            try
            {
                // Image captures and other captures marshal separately because only image captures
                // need decoding; a non-image capture keeps whatever picture is already shown and
                // replaces only the text.
                if (image.CaptureType == CaptureType.Image)
                {
                    if (this.InvokeRequired)
                    {
                        // Invoke blocks until the UI thread has run DisplayImage with the same
                        // capture; a failure of the Invoke call itself is caught by the handler
                        // below.
                        this.Invoke(new System.Action<IImageCapture>(DisplayImage), new object[] { image });
                        return;
                    }
                    //convert the captured stream into a drawable image
                    System.Drawing.Image imageDrawn = IImageToDrawingImage((IImageCapture)image);

                    // The callback gets the decoded image before the picture box does, so whatever
                    // it draws on it is visible from the first paint; an exception from it skips
                    // the rest and leaves the old picture in place.
                    if (OnBeforeDrawImage != null)
                    {
                        OnBeforeDrawImage(imageDrawn);
                    }

                    // The replaced picture is disposed once the box no longer shows it.
                    System.Drawing.Image previous = _pbPicture.Image;
                    _pbPicture.Image = imageDrawn;
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                    // The text is built after the picture is swapped, so if building it throws,
                    // the new picture is shown next to the old text.
                    _tbImageProperties.Text = CreateImagePropertiesString(image);
                }
                else
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new System.Action<IImagePropertyCapture>(DisplayImage), new object[] { image });
                        return;
                    }
                    _tbImageProperties.Text = CreateImagePropertiesString(image);
                }
            }
            catch (Exception ex)
            {
                // Each failure, whether from decoding, the callback or building the text, is only
                // written to the trace output; callers of this method never see an exception.
                System.Diagnostics.Trace.WriteLine("DisplayImage failed:" + ex.Message);
            }
        }

        /// <summary>
        /// The capture's stream must stay readable for as long as the returned image is used, since
        /// the decoded image can read from it again.
        /// </summary>
        private System.Drawing.Image IImageToDrawingImage(IImageCapture image)
        {
           // this is the native image and contains all infos about the dimensions
            return System.Drawing.Image.FromStream(image.Stream);
        }

        private string CreateImagePropertiesString(IImagePropertyCapture image)
        {
            //time to show some image details (if it is an image...)
            StringBuilder sb = new StringBuilder();
            // The && order means the cast runs only once CaptureType is confirmed as Image, and
            // the details block is skipped when there is no stream.
            if (image.CaptureType == CaptureType.Image && ((IImageCapture)image).Stream != null)
            {   
                sb.AppendLine("=== Image Details ===");
                sb.AppendLine(string.Format("Dimensions: {0} x {1}", ((IImageCapture)image).Width, ((IImageCapture)image).Height));
                sb.AppendLine(string.Format("Format: {0}", ((IImageCapture)image).Format));
            }

            // The timestamp is always printed, and every section header below is appended even
            // when none of its properties exist, so a capture without properties still yields all
            // headers with empty sections.
            sb.AppendLine(string.Format("Time: {0}", image.TimeStamp));

            sb.AppendLine("=== Exif ===");
            // Each property is fetched only after HasProperty confirms it, so an absent property
            // just drops its line.
            if (image.HasProperty<IImagePropertyJpegSettings>(ImagePropertyType.JpegSettings))
            {
                IImagePropertyJpegSettings jpegSettings = image.GetProperty<IImagePropertyJpegSettings>(ImagePropertyType.JpegSettings);
                // Quality is multiplied by 100 for display, so a Quality of 0.85 prints as "Jpeg
                // Quality: 85 %".
                sb.AppendLine(string.Format("Jpeg Quality: {0} %", jpegSettings.Quality * 100));
            }
            if (image.HasProperty<IImagePropertyAperture>(ImagePropertyType.Aperture))
            {
                sb.AppendLine(string.Format("Aperture Focal Number: {0}", image.GetProperty<IImagePropertyAperture>(ImagePropertyType.Aperture).FocalNumber));
            }
            if (image.HasProperty<IImagePropertyExposure>(ImagePropertyType.Exposure))
            {
                IExposure exposure = image.GetProperty<IImagePropertyExposure>(ImagePropertyType.Exposure).Exposure;
                // Any exposure type other than Automatic is cast to IExposureManual to read its
                // milliseconds.
                if (exposure.ExposureType == ExposureType.Automatic)
                {
                    sb.AppendLine("Automatic Exposure: Enabled");
                }
                else
                {
                    sb.AppendLine(string.Format("Exposure Time: {0} ms", ((IExposureManual)exposure).Milliseconds));
                }
            }
            if (image.HasProperty<IImagePropertyWhiteBalance>(ImagePropertyType.WhiteBalance))
            {
                sb.AppendLine(string.Format("White Balance: {0}", image.GetProperty<IImagePropertyWhiteBalance>(ImagePropertyType.WhiteBalance).WhiteBalanceType));
            }
            if (image.HasProperty<IImagePropertyExposureCompensation>(ImagePropertyType.ExposureCompensation))
            {
                sb.AppendLine(string.Format("Exposure Compensation: {0}", image.GetProperty<IImagePropertyExposureCompensation>(ImagePropertyType.ExposureCompensation).ExposureValue));
            }

            sb.AppendLine("=== Camera Properties ===");
            if (image.HasProperty<ICameraImagePropertyBrand>(ImagePropertyType.Brand))
            {
                sb.AppendLine(string.Format("Brand: {0}", image.GetProperty<ICameraImagePropertyBrand>(ImagePropertyType.Brand).Brand));
            }
            if (image.HasProperty<ICameraImagePropertyModel>(ImagePropertyType.Model))
            {
                sb.AppendLine(string.Format("Model: {0}", image.GetProperty<ICameraImagePropertyModel>(ImagePropertyType.Model).Model));
            }
            if (image.HasProperty<ICameraImagePropertySerialNumber>(ImagePropertyType.SerialNumber))
            {
                sb.AppendLine(string.Format("Serial Number: {0}", image.GetProperty<ICameraImagePropertySerialNumber>(ImagePropertyType.SerialNumber).SerialNumber));
            }
            if (image.HasProperty<ICameraImagePropertyOrientation>(ImagePropertyType.Orientation))
            {
                sb.AppendLine(string.Format("Orientation: {0}", image.GetProperty<ICameraImagePropertyOrientation>(ImagePropertyType.Orientation).Orientation));
            }
            if (image.HasProperty<ICameraImagePropertyCalibrationDate>(ImagePropertyType.CalibrationDate))
            {
                ICameraImagePropertyCalibrationDate prop = image.GetProperty<ICameraImagePropertyCalibrationDate>(ImagePropertyType.CalibrationDate);
                sb.AppendLine(string.Format("Calibration Date: {0}", prop.CalibrationDate));
            }
            if (image.HasProperty<ICameraImagePropertyLens>(ImagePropertyType.Lens))
            {
                // A lens property adds two lines, ID then model.
                ICameraImagePropertyLens lens = image.GetProperty<ICameraImagePropertyLens>(ImagePropertyType.Lens);
                sb.AppendLine(string.Format("Lens ID: {0}", lens.LensId));
                sb.AppendLine(string.Format("Lens Model: {0}", lens.LensModel));
            }

            sb.AppendLine("=== Image Calibration Properties ===");
            sb.AppendLine("= Camera =");

            if (image.HasProperty<IImagePropertyCameraSpecs>(ImagePropertyType.CameraSpecs))
            {
                // The camera-specs property is read through its ICameraProperty view, which
                // supplies PixelSize.
                ICameraProperty prop = image.GetProperty<IImagePropertyCameraSpecs>(ImagePropertyType.CameraSpecs);
                sb.AppendLine(string.Format("PixelSize: {0}", prop.PixelSize));
            }

            if (image.HasProperty<IImagePropertyIntrinsic>(ImagePropertyType.Intrinsic))
            {
                IIntrinsicProperty prop = image.GetProperty<IImagePropertyIntrinsic>(ImagePropertyType.Intrinsic);
                sb.AppendLine(string.Format("Resolution: {0} x {1}", prop.WidthInPixel, prop.HeightInPixel));
                sb.AppendLine(string.Format("PrincipalDistance [Pixel]: {0}", prop.PrincipalDistanceInPixel));
                // The principal point prints column first, then row, matching the
                // width-then-height order of Resolution.
                sb.AppendLine(string.Format("PrincipalPoint: {0} x {1}", prop.PrincipalPointColumnInPixel, prop.PrincipalPointRowInPixel));
            }

            if (image.HasProperty<IImagePropertyIntrinsicDistortion>(ImagePropertyType.Distortion))
            {
                IIntrinsicDistortionProperty prop = image.GetProperty<IImagePropertyIntrinsicDistortion>(ImagePropertyType.Distortion);
                sb.AppendLine(string.Format("Angular Magnification: {0}", prop.AngularMagnification));
                sb.AppendLine(string.Format("Asymetric distortion: {0} x {1}", prop.AsymmetricCol, prop.AsymmetricRow));
                sb.AppendLine(string.Format("Lens: {0}", prop.Lens));
                // The four symmetric coefficients print space-separated in the order 2, 4, 6, 8.
                sb.AppendLine(string.Format("Symmetric : {0} {1} {2} {3}", prop.Symmetric2, prop.Symmetric4, prop.Symmetric6, prop.Symmetric8));
            }

            sb.AppendLine("= Image =");
            if (image.HasProperty<IImagePropertyIntrinsicImage>(ImagePropertyType.IntrinsicImage))
            {
                IImageProperty prop = image.GetProperty<IImagePropertyIntrinsicImage>(ImagePropertyType.IntrinsicImage);
                sb.AppendLine(string.Format("Size : {0} x {1}", prop.ImageWidth, prop.ImageHeight));
                // Source location and size print column or width first, then row or height.
                sb.AppendLine(string.Format("Source Location: {0} x {1}", prop.SourceColumnInPixel, prop.SourceRowInPixel));
                sb.AppendLine(string.Format("Source Size: {0} x {1}", prop.SourceWidthInPixel, prop.SourceHeightInPixel));
            }


            sb.AppendLine("= Telescope2Instrument =");
            if (image.HasProperty<IImagePropertyExtrinsicTelescopeRelativeToInstrument>(ImagePropertyType.TelescopeRelativeToInstrument))
            {
                IExtrinsicTelescopeRelativeToInstrumentProperty prop = image.GetProperty<IImagePropertyExtrinsicTelescopeRelativeToInstrument>(ImagePropertyType.TelescopeRelativeToInstrument);
                // The telescope pose relative to the instrument prints translation then rotation,
                // each as X x Y x Z.
                sb.AppendLine(string.Format("Translation : {0} x {1} x {2}", prop.PositionX, prop.PositionY, prop.PositionZ));
                sb.AppendLine(string.Format("Rotation: {0} x {1} x {2}", prop.RotationX, prop.RotationY, prop.RotationZ));
            }


            sb.AppendLine("= Camera2Telescope =");

            if (image.HasProperty<IImagePropertyExtrinsicCameraRelativeToTelescope>(ImagePropertyType.CameraRelativeToTelescope))
            {
                // Same layout as the section above, read from the camera-prefixed members.
                IExtrinsicCameraRelativeToTelescopeProperty prop = image.GetProperty<IImagePropertyExtrinsicCameraRelativeToTelescope>(ImagePropertyType.CameraRelativeToTelescope);
                sb.AppendLine(string.Format("Translation : {0} x {1} x {2}", prop.CameraPositionX, prop.CameraPositionY, prop.CameraPositionZ));
                sb.AppendLine(string.Format("Rotation: {0} x {1} x {2}", prop.CameraRotationX, prop.CameraRotationY, prop.CameraRotationZ));
            }

            // AppendLine ends each entry with the environment newline, which the multiline text
            // box shows as separate rows.
            return sb.ToString();
        }
    }
}
