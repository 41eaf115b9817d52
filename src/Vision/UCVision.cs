/*
 * A WinForms control that lists the cameras the vision interface offers and, for the selected
 * camera, builds one tab per action: image always, plus panoramic and video when the camera
 * reports those features. Each action control receives the shared camera data repository, the
 * status display, the image display and this control as its capture handler. Captures therefore
 * flow back here. Image captures update or clear the shared display, and unique-id captures are
 * appended to a Guid list stored per camera. Choosing another camera disposes the old tabs and
 * rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Components.Controls;
using Trimble.Ssi.Interfaces.Vision;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.Image;

namespace Trimble.Ssi.SampleApp.Controls.Vision
{
    /// <summary>
    /// Binds UCBase to ISsiVisionBeta, so derived controls call vision methods such as
    /// ListAvailableCameras through _Interface.
    /// </summary>
    internal class UCVisionBase : UCBase<ISsiVisionBeta>
    {
        public UCVisionBase()
        {
        }

        protected UCVisionBase(IStatusDisplay status, ISsiVisionBeta vision)
            : base(status, vision)
        {
        }
    }

    internal class UCVision : UCVisionBase, ICaptureHandler
    {
        private IContainer components;
        private TabControl _tcActions;
        private ComboBox _cbCameraIds;
        private Label label1;
        private Button _btnProperties;
        private UCImageDisplay ucImageDisplay1;

        /// <summary>
        /// Created once and handed to every action tab, so data stored per camera stays here when
        /// the selection changes and the tabs are rebuilt.
        /// </summary>
        private readonly ICameraDataRepository _cameraDataRepository = new CameraDataRepository();
        private readonly IImageDisplay _imageDisplay;

        public UCVision(IStatusDisplay status, ISsiVisionBeta vision)
            : base(status, vision)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ucImageDisplay1 is still null before the
            // designer code runs.
            _imageDisplay = ucImageDisplay1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _tcActions = new TabControl();
            _cbCameraIds = new ComboBox();
            label1 = new Label();
            _btnProperties = new Button();
            ucImageDisplay1 = new UCImageDisplay();
            SuspendLayout();
            // 
            // _tcActions
            // 
            _tcActions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _tcActions.Location = new Point(11, 240);
            _tcActions.Name = "_tcActions";
            _tcActions.SelectedIndex = 0;
            _tcActions.Size = new Size(530, 165);
            _tcActions.TabIndex = 9;
            // 
            // _cbCameraIds
            // 
            _cbCameraIds.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _cbCameraIds.DisplayMember = "Name";
            _cbCameraIds.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbCameraIds.FormattingEnabled = true;
            _cbCameraIds.Location = new Point(69, 3);
            _cbCameraIds.Name = "_cbCameraIds";
            _cbCameraIds.Size = new Size(391, 21);
            _cbCameraIds.TabIndex = 8;
            _cbCameraIds.SelectedIndexChanged += new EventHandler(_cbCameraIds_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 6);
            label1.Name = "label1";
            label1.Size = new Size(51, 13);
            label1.TabIndex = 7;
            label1.Text = "Cameras:";
            // 
            // _btnProperties
            // 
            _btnProperties.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnProperties.Enabled = true;
            _btnProperties.Location = new Point(466, 1);
            _btnProperties.Name = "_btnProperties";
            _btnProperties.Size = new Size(75, 23);
            _btnProperties.TabIndex = 13;
            _btnProperties.Text = "Properties ...";
            _btnProperties.UseVisualStyleBackColor = true;
            _btnProperties.Click += new EventHandler(_btnProperties_Click);
            // 
            // ucImageDisplay1
            // 
            ucImageDisplay1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ucImageDisplay1.Location = new Point(11, 30);
            ucImageDisplay1.Name = "ucImageDisplay1";
            ucImageDisplay1.Size = new Size(530, 204);
            ucImageDisplay1.TabIndex = 14;
            // 
            // UCVision
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ucImageDisplay1);
            Controls.Add(_btnProperties);
            Controls.Add(_tcActions);
            Controls.Add(_cbCameraIds);
            Controls.Add(label1);
            Name = "UCVision";
            Size = new Size(544, 408);
            Load += new EventHandler(UCVision_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        #region ICaptureHandler Members

        /// <summary>
        /// Handles the capture report for camera captures with images
        /// </summary>
        /// <param name="camera">Origin of the capture report</param>
        /// <param name="imageCapture">Image captured. If null, indicates camera capture successful and the image should be cleared from UI.</param>
        public void HandleImageCapture(ICamera camera, IImageCapture imageCapture)
        {
            // A null capture is the signal to clear the display instead of drawing an image.
            if (imageCapture == null)
                _imageDisplay.ClearDisplay();
            else
                _imageDisplay.DisplayImage(imageCapture);
        }

        /// <summary>
        /// Handles anchor change report
        /// </summary>
        /// <param name="camera">Origin of the capture report</param>
        /// <param name="guidCapture">Unique id captured</param>
        public void HandleUniqueIdCapture(ICamera camera, IUniqueIdCapture guidCapture)
        {
            // The list is created and stored on the first capture for a camera. Later captures
            // append to that same list object, so it is never re-added. Duplicate ids are not
            // filtered.
            var anchors = _cameraDataRepository.GetData<List<Guid>>(camera);
            if (anchors == null)
            {
                anchors = new List<Guid>();
                _cameraDataRepository.AddData<List<Guid>>(anchors, camera);
            }
            anchors.Add(guidCapture.UniqueId);
        }

        #endregion

        #region Event Handlers

        private void UCVision_Load(object sender, EventArgs e)
        {
            // Setting SelectedIndex to 0 raises SelectedIndexChanged, which builds the tabs for
            // the first camera. With no cameras, no tabs are created.
            var cameras = _Interface.ListAvailableCameras();
            foreach (var camera in cameras)
            {
                _cbCameraIds.Items.Add(camera);
            }
            if (_cbCameraIds.Items.Count > 0)
            {
                _cbCameraIds.SelectedIndex = 0;
            }
        }

        private void _btnProperties_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click does nothing.
            var cameraInformation = _cbCameraIds.SelectedItem as ICameraInformation;
            if (cameraInformation == null)
                return;
            var camera = _Interface.GetCamera(cameraInformation);

            // The using block disposes the dialog once the modal ShowDialog call returns.
            using (var fp = new FormProperties(camera))
            {
                fp.ShowDialog();
            }
        }

        private void _cbCameraIds_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cameraInformation = _cbCameraIds.SelectedItem as ICameraInformation;

            #region Dispose existing ones

            // Dispose of all actions before initializing new ones
            foreach (TabPage page in _tcActions.TabPages.Cast<TabPage>().ToList())
            {
                // The pages were copied with ToList, so this loop does not enumerate TabPages
                // while they are being disposed.
                foreach (Control control in page.Controls)
                {
                    control.Dispose();
                }
                page.Dispose();

            }

            #endregion

            // Runs even when the selection is null, which leaves the control with no action tabs.
            _tcActions.TabPages.Clear();

            if (cameraInformation == null)
                return;

            var camera = _Interface.GetCamera(cameraInformation);

            // Clears the previous camera's image before the new camera's tabs are built.
            _imageDisplay.ClearDisplay();

            // Tabs appear in call order, so the image tab is always first.
            InitializeAndAddActionTab(camera, new UCActionImage());

            if (camera.HasFeature<ICameraFeaturePanorama>(CameraFeatureType.Panoramic))
                InitializeAndAddActionTab(camera, new UCActionPanoramic());

            if (camera.HasFeature<ICameraFeatureVideo>(CameraFeatureType.Video))
                InitializeAndAddActionTab(camera, new UCActionVideo());
        }

        #endregion

        private void InitializeAndAddActionTab(ICamera camera, IUCAction ucAction)
        {
            // Each IUCAction must also be a Control. Otherwise the method throws before assigning
            // any dependency.
            var control = ucAction as Control;
            if (control == null)
                throw new InvalidOperationException("ucAction must be a control.");

            control.Dock = DockStyle.Fill;

            ucAction.CameraDataRepository = _cameraDataRepository;
            ucAction.StatusDisplay = _Status;
            ucAction.ImageCaptureHandler = this;
            ucAction.ImageDisplay = _imageDisplay;
            ucAction.Camera = camera;

            // The tab caption comes from the action's Title.
            var page = new TabPage(ucAction.Title);
            page.Controls.Add(control);

            _tcActions.TabPages.Add(page);
        }
    }
}
