/*
 * UI tests for the vision panel of a connected simulated total station, plus one direct test of
 * CameraDataRepository. Each UI test opens the panel through UiTest and picks a camera by name
 * with Vision. It selects an action tab with Action, fills the parameter form through
 * EditParameters and Use, then clicks buttons and pumps messages until the status strip or picture
 * box shows the result. Picture and PropertiesText read the shown image and its property text from
 * private fields, so the tests depend on those field names. A modal form is handled by arming an
 * OnModal handler before the click that opens it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InstrumentSdk.Simulator;
using Trimble.Ssi.Components.Controls;
using Trimble.Ssi.Interfaces.Vision.Camera;
using Trimble.Ssi.Interfaces.Vision.CaptureParameter;
using Trimble.Ssi.SampleApp.Controls.Vision;
using Xunit;

namespace SampleApp.Tests
{
    public class VisionTests
    {
        /// <summary>
        /// These are the names the simulator gives its two cameras. Only the overview camera offers
        /// the Panoramic action, as the first test checks, so the panorama test uses it.
        /// </summary>
        private const string Overview = "Overview Camera";
        private const string Telescope = "Telescope Camera";

        [Fact]
        public void CamerasAreListedWithTheirActionTabsAndProperties()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                // The order matters: selecting index 1 below relies on it being the telescope
                // camera.
                UCVision vision = Vision(test, Overview);
                var cameras = UiTest.Field<ComboBox>(vision, "_cbCameraIds");
                Assert.Equal(new[] { Overview, Telescope }, cameras.Items.Cast<ICameraInformation>().Select(c => c.Name));
                Assert.Equal(new[] { "Image", "Panoramic", "Video" }, TabTitles(vision));

                // No pumping follows, so the action tabs must be rebuilt synchronously when the
                // selection changes.
                cameras.SelectedIndex = 1;
                Assert.Equal(new[] { "Image", "Video" }, TabTitles(vision));

                List<string> rows = null;
                // The handler is armed before the click so its timer finds the properties form
                // once it opens. It fills rows inside the modal loop, which is why rows can be
                // checked after Click returns.
                test.OnModal<FormProperties>(form =>
                {
                    rows = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                        .Select(i => i.Text + ": " + i.SubItems[1].Text).ToList();
                    form.Close();
                });
                test.Click(vision, "_btnProperties");
                Assert.Contains("Name: " + Telescope, rows);
                Assert.Contains("Model: TC-3", rows);
                Assert.Contains("Optical Zoom: 1x to 4x", rows);
            }
        }

        [Fact]
        public void CaptureShowsThePictureOfWhereTheInstrumentPointsInTheChosenResolution()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var station = (SimTotalStation)test.Sensor;
                UCVision vision = Vision(test, Telescope);
                var image = Action<UCActionImage>(test, vision, "Image");
                // A 200 x 150 resolution puts the middle pixel at (100, 75), which the colour
                // checks below read.
                EditParameters(test, image, form => Use(form, "ImageResolution", "Width", 200, "Height", 150));

                // Pointing at the first prism it fills the middle of the picture; a little to the side
                // the middle shows the sky.
                station.HorizontalAngle = 0.5;
                station.VerticalAngle = 1.5;
                Bitmap onPrism = Capture(test, vision, image);
                Assert.Equal(new Size(200, 150), onPrism.Size);
                // Only bounds are checked for the prism: strong red and green with little blue,
                // not an exact colour.
                Color middle = onPrism.GetPixel(100, 75);
                Assert.True(middle.R > 200 && middle.G > 150 && middle.B < 100, "prism expected, got " + middle);
                Assert.Contains("Dimensions: 200 x 150", PropertiesText(vision));
                // The rotation text lists vertical angle, zero, then horizontal angle, so it
                // follows the station's angles set above.
                Assert.Contains("Rotation: 1.5 x 0 x 0.5", PropertiesText(vision));

                // Turning 0.01 further is enough to move the prism off the middle pixel. Sky is
                // taken as blue above 200 with red below 180.
                station.HorizontalAngle = 0.51;
                middle = Capture(test, vision, image).GetPixel(100, 75);
                Assert.True(middle.B > 200 && middle.R < 180, "sky expected, got " + middle);
                Assert.Contains("Rotation: 1.5 x 0 x 0.51", PropertiesText(vision));
            }
        }

        [Fact]
        public void PanoramaTurnsOnceAroundShowsItsPicturesAndKeepsItsUniqueId()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var station = (SimTotalStation)test.Sensor;
                UCVision vision = Vision(test, Overview);
                var panorama = Action<UCActionPanoramic>(test, vision, "Panoramic");
                var repository = UiTest.Field<ICameraDataRepository>(vision, "_cameraDataRepository");

                // A second panorama while one is being taken is refused.
                test.Click(panorama, "_btnCapture");
                // The second click comes before any message is pumped, so the first panorama is
                // still running.
                test.Click(panorama, "_btnCapture");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Capture panorama failed: A panorama is already being taken.", test.StatusText);
                // The timeout is raised to ten seconds because the plain status only returns after
                // all twelve pictures are taken.
                test.Pump(() => test.StatusText == "Capture panorama", 10000);

                // 12 pictures 30 degrees apart; the last one is shown and the instrument turns back.
                Assert.Contains(string.Format("Rotation: {0} x 0 x {1}", Math.PI / 2, 11 * (2 * Math.PI / 12)), PropertiesText(vision));
                Assert.NotNull(Picture(vision));
                // The instrument must be back at exactly zero, compared as a double.
                Assert.Equal(0, station.HorizontalAngle);
                // One panorama stores a single id in the camera's id list.
                Assert.Single(repository.GetData<List<Guid>>(panorama.Camera));

                test.Click(panorama, "_btnCapture");
                test.Pump(() => test.StatusText == "Capture panorama", 10000);
                // The second panorama adds a new id rather than reusing the first, so two distinct
                // ids are stored.
                Assert.Equal(2, repository.GetData<List<Guid>>(panorama.Camera).Distinct().Count());
            }
        }

        [Fact]
        public void VideoStreamsFramesUntilStopAndChangeAppliesNewParameters()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                UCVision vision = Vision(test, Overview);
                var video = Action<UCActionVideo>(test, vision, "Video");

                test.Click(video, "_btnStart");
                test.Pump(() => test.StatusText == "Start video");
                Image first = null;
                // first holds the first frame seen, and the wait ends when a different frame
                // object is shown. This means at least two frames must arrive, compared by
                // reference.
                test.Pump(() => Picture(vision) != null && (first = first ?? Picture(vision)) != Picture(vision));
                // 160 x 120 is the frame size with no resolution parameter chosen.
                Assert.Equal(new Size(160, 120), Picture(vision).Size);

                EditParameters(test, video, form => Use(form, "VideoResolution", "Width", 320, "Height", 240));
                // Change applies the edited parameters to the running video. The width check then
                // waits for a frame at the new size.
                test.Click(video, "_btnChange");
                test.Pump(() => test.StatusText == "Change video");
                test.Pump(() => Picture(vision).Width == 320);
                Assert.Contains("Dimensions: 320 x 240", PropertiesText(vision));

                test.Click(video, "_btnStop");
                test.Pump(() => test.StatusText == "Stop video");
                // The extra pumping lets any queued frame arrive, so the checks show that Stop
                // clears both the picture and its text.
                test.Pump(300);
                Assert.Null(Picture(vision));
                Assert.Equal(string.Empty, PropertiesText(vision));
            }
        }

        [Fact]
        public void SwitchingCameraWhileVideoRunsDisposesEveryOldPageAndNoFrameFollows()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                UCVision vision = Vision(test, Telescope);
                var video = Action<UCActionVideo>(test, vision, "Video");
                test.Click(video, "_btnStart");
                test.Pump(() => test.StatusText == "Start video" && Picture(vision) != null);
                // Each action tab page is collected with its direct child controls. The telescope
                // camera has two tabs, Image and Video, each holding one action control, which
                // makes the four counted below.
                var old = UiTest.Field<TabControl>(vision, "_tcActions").TabPages.Cast<TabPage>()
                    .SelectMany(p => new Control[] { p }.Concat(p.Controls.Cast<Control>())).ToList();

                // Selecting the overview camera must dispose these old pages and controls
                // synchronously, before any pumping.
                UiTest.Field<ComboBox>(vision, "_cbCameraIds").SelectedIndex = 0;
                Assert.Equal(4, old.Count);
                Assert.All(old, c => Assert.True(c.IsDisposed));
                // During 1.5 seconds of pumping, no frame from the stopped telescope stream may
                // reach the picture box.
                test.Pump(1500);
                Assert.Null(Picture(vision));
            }
        }

        [Fact]
        public void StopOrChangeWithNoVideoRunningFailsInRed()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var video = Action<UCActionVideo>(test, Vision(test, Telescope), "Video");

                // With no video running, both buttons are still enabled, as Click asserts, and
                // each reports its own red failure.
                test.Click(video, "_btnStop");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Stop video failed: No video is running.", test.StatusText);

                test.Click(video, "_btnChange");
                // The status is already red from Stop, so the wait is on the new prefix rather
                // than on the colour.
                test.Pump(() => test.StatusText.StartsWith("Change video failed"));
                Assert.True(test.StatusIsRed);
                Assert.Equal("Change video failed: No video is running to change.", test.StatusText);
            }
        }

        [Fact]
        public void VideoFormShowsTheFramesWithTheImageCentreCrosshair()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var video = Action<UCActionVideo>(test, Vision(test, Overview), "Video");
                // The video form opens without a modal loop, so it is found among the open forms
                // right after the click.
                test.Click(video, "buttonVideoForm");
                FormImageDisplay form = Application.OpenForms.OfType<FormImageDisplay>().Single();
                try
                {
                    // Ticking the image-centre box before starting draws a crosshair on the
                    // frames. In a 160 x 120 frame its centre is (80, 60).
                    UiTest.Field<CheckBox>(form, "checkBoxImageCenter").Checked = true;
                    test.Click(video, "_btnStart");
                    var display = UiTest.Field<UCImageDisplay>(form, "ucImageDisplay1");
                    test.Pump(() => Picture(display) != null);
                    var frame = (Bitmap)Picture(display);
                    // The horizontal arm is red at x 80 and x 84 but not at x 86, so it ends
                    // between x 84 and x 86.
                    Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(80, 60).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(84, 60).ToArgb());
                    Assert.NotEqual(Color.Red.ToArgb(), frame.GetPixel(86, 60).ToArgb());

                    test.Click(video, "_btnStop");
                    test.Pump(() => test.StatusText == "Stop video");
                }
                finally
                {
                    // Closing in finally keeps a failed assertion from leaving this non-modal form
                    // open for the next test.
                    form.Close();
                }
            }
        }

        [Fact]
        public void VideoWithAStreamParameterWritesItsFramesToTheChosenFile()
        {
            // A unique temp name keeps runs apart, and the finally block deletes the file even
            // when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), "VisionTests-" + Guid.NewGuid().ToString("N") + ".h264");
            try
            {
                using (UiTest test = UiTest.Connected(UiTest.TotalStation))
                {
                    UCVision vision = Vision(test, Overview);
                    var video = Action<UCActionVideo>(test, vision, "Video");
                    // With VideoStream ticked, Start opens a save dialog, which the handler below
                    // fills with the temp path.
                    EditParameters(test, video, form => Use(form, "VideoStream"));

                    test.OnModal<Form>(dialog =>
                    {
                        // The file name box is the one combo box of the save dialog that takes text.
                        All(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                        // The Save text may carry an ampersand for its access key, so it is
                        // stripped before comparing.
                        All(dialog).OfType<Button>().First(b => b.Text.Replace("&", string.Empty) == "Save").PerformClick();
                    });
                    test.Click(video, "_btnStart");
                    test.Pump(() => test.StatusText == "Start video");
                    // One second of streaming leaves time for at least two frames to be written.
                    test.Pump(1000);
                    test.Click(video, "_btnStop");
                    test.Pump(() => test.StatusText == "Stop video");
                }

                // The file is read only after the using block has disposed the form and the stream
                // has stopped.
                byte[] bytes = File.ReadAllBytes(file);
                // This counts the positions where a three-byte marker starts, taken as one per
                // written frame. The range stops two short of the end so that i + 2 stays inside
                // the array.
                int frames = Enumerable.Range(0, bytes.Length - 2).Count(i => bytes[i] == 0xFF && bytes[i + 1] == 0xD8 && bytes[i + 2] == 0xFF);
                Assert.True(frames >= 2, frames + " frames written");
                // The file must begin with that marker, so nothing precedes the first frame.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ParametersReachTheCaptureAndOnlyOkStoresTheTickedOnes()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                UCVision vision = Vision(test, Overview);
                var image = Action<UCActionImage>(test, vision, "Image");
                EditParameters(test, image, form =>
                {
                    Use(form, "ImageResolution", "Width", 64, "Height", 48);
                    Use(form, "WhiteBalance", "WhiteBalanceType", Trimble.Ssi.Interfaces.Vision.Property.WhiteBalanceType.Tungsten);
                    // A brightness of 50 shows up below as an exposure compensation of 1.
                    Use(form, "Brightness", "Brightness", 50);
                });
                Assert.Equal(new Size(64, 48), Capture(test, vision, image).Size);
                Assert.Contains("White Balance: Tungsten", PropertiesText(vision));
                Assert.Contains("Exposure Compensation: 1", PropertiesText(vision));

                // The form shows the stored values; unticking and cancelling changes nothing.
                EditParameters(test, image, form =>
                {
                    var list = UiTest.Field<CheckedListBox>(form, "_clbParameters");
                    // Ticked items come in the form's order, not in the order Use ticked them.
                    Assert.Equal(new[] { "WhiteBalance", "Brightness", "ImageResolution" }, list.CheckedItems.Cast<string>());
                    list.SelectedItem = "ImageResolution";
                    // Selecting an item shows its stored parameter in the property grid, here
                    // still 64 wide.
                    Assert.Equal(64, ((ICaptureParameterImageResolution)UiTest.Field<PropertyGrid>(form, "_pgParameter").SelectedObject).Width);
                    list.SetItemChecked(list.Items.IndexOf("ImageResolution"), false);
                }, ok: false);
                // Cancel discarded the untick, so the capture is still 64 x 48.
                Assert.Equal(new Size(64, 48), Capture(test, vision, image).Size);

                // OK keeps only what is ticked; the rest falls back to the camera's defaults.
                EditParameters(test, image, form =>
                {
                    var list = UiTest.Field<CheckedListBox>(form, "_clbParameters");
                    list.SetItemChecked(list.Items.IndexOf("ImageResolution"), false);
                });
                // With no stored resolution, the camera default of 320 x 240 applies, while the
                // ticked white balance stays stored.
                Assert.Equal(new Size(320, 240), Capture(test, vision, image).Size);
                Assert.Contains("White Balance: Tungsten", PropertiesText(vision));

                // Properties only: the text is replaced, the picture is kept.
                Image before = Picture(vision);
                EditParameters(test, image, form => Use(form, "TransferType", "TransferType", TransferType.Properties));
                test.Click(image, "_btnCapture");
                // Nothing new is drawn here, so the wait ends when the text loses its Image
                // Details section. The picture must remain the same object.
                test.Pump(() => test.StatusText == "Capture image" && !PropertiesText(vision).Contains("Image Details"));
                Assert.Same(before, Picture(vision));
                Assert.Contains("White Balance: Tungsten", PropertiesText(vision));
            }
        }

        [Fact]
        public void CaptureWithAValueTheCameraCannotTakeFailsInRed()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                UCVision vision = Vision(test, Overview);
                var image = Action<UCActionImage>(test, vision, "Image");
                // An 8 x 8 resolution is below the lower bound of 16 named in the error.
                EditParameters(test, image, form => Use(form, "ImageResolution", "Width", 8, "Height", 8));
                test.Click(image, "_btnCapture");
                test.Pump(() => test.StatusIsRed);
                Assert.StartsWith("Capture image failed: Image width must be between 16 and 2592.", test.StatusText);
                // A failed capture leaves no picture shown.
                Assert.Null(Picture(vision));
            }
        }

        [Fact]
        public void RepositoryKeepsOneEntryPerTypeAndCameraAndClearsOnlyCaptureParameters()
        {
            // The repository is used directly here, with fake cameras serving only as keys.
            var repository = new CameraDataRepository();
            ICamera first = new FakeCamera(), second = new FakeCamera();
            var anchors = new List<Guid>();
            repository.AddData<List<Guid>>(anchors, first);
            // AddData refuses a second entry of the same type for the same camera, while
            // AddOrReplace below swaps the entry.
            Assert.Throws<ArgumentException>(() => repository.AddData<List<Guid>>(new List<Guid>(), first));
            repository.AddData<List<Guid>>(new List<Guid>(), second);

            var small = new SimImageResolutionParameter { Width = 16 };
            var large = new SimImageResolutionParameter { Width = 640 };
            repository.AddOrReplace(small, first);
            repository.AddOrReplace(large, first);
            repository.AddOrReplace(small, second);
            // Only the last replacement counts for the first camera, and the second camera keeps
            // its own entry.
            Assert.Same(large, repository.GetData<ICaptureParameterImageResolution>(first));
            // The Type-based lookup must return the same entry as the generic one.
            Assert.Same(large, repository.GetData(typeof(ICaptureParameterImageResolution), first));

            // Only capture parameters of this camera are removed: its id list and the second
            // camera's resolution remain.
            repository.ClearCaptureParameters(first);
            Assert.Null(repository.GetData<ICaptureParameterImageResolution>(first));
            Assert.Same(anchors, repository.GetData<List<Guid>>(first));
            Assert.Same(small, repository.GetData<ICaptureParameterImageResolution>(second));
            // An unknown camera yields null rather than an exception.
            Assert.Null(repository.GetData<List<Guid>>(new FakeCamera()));
        }

        /// <summary>
        /// Waits until the vision panel has listed its cameras, then selects one by name. Single
        /// fails if the name is missing or appears twice.
        /// </summary>
        private static UCVision Vision(UiTest test, string camera)
        {
            var vision = test.Panel<UCVision>("ISsiVisionBeta");
            var cameras = UiTest.Field<ComboBox>(vision, "_cbCameraIds");
            test.Pump(() => cameras.Items.Count > 0);
            cameras.SelectedItem = cameras.Items.Cast<ICameraInformation>().Single(c => c.Name == camera);
            return vision;
        }

        private static IEnumerable<string> TabTitles(UCVision vision)
        {
            return UiTest.Field<TabControl>(vision, "_tcActions").TabPages.Cast<TabPage>().Select(p => p.Text);
        }

        /// <summary>
        /// Selects the tab with the given title and waits until its first control is visible. The
        /// cast fails if that control is another action type.
        /// </summary>
        private static T Action<T>(UiTest test, UCVision vision, string title) where T : Control
        {
            var tabs = UiTest.Field<TabControl>(vision, "_tcActions");
            TabPage page = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == title);
            tabs.SelectedTab = page;
            test.Pump(() => page.Controls[0].Visible);
            return (T)page.Controls[0];
        }

        /// <summary>
        /// Arms the modal handler before clicking Parameters, so the form is edited and closed with
        /// OK or Cancel inside its modal loop. OK is the default.
        /// </summary>
        private static void EditParameters(UiTest test, Control action, Action<FormParameters> edit, bool ok = true)
        {
            test.OnModal<FormParameters>(form =>
            {
                edit(form);
                UiTest.Field<Button>(form, ok ? "_btnOk" : "_btnCancel").PerformClick();
            });
            test.Click(action, "_btnParameters");
        }

        /// <summary>Ticks the kind of parameter and sets its values, given as name, value pairs.</summary>
        private static void Use(FormParameters form, string kind, params object[] values)
        {
            var list = UiTest.Field<CheckedListBox>(form, "_clbParameters");
            // IndexOf gives -1 for an unknown kind, and SetItemChecked then throws, so a misspelt
            // kind fails the test.
            list.SetItemChecked(list.Items.IndexOf(kind), true);
            // Selecting the item makes the property grid show its parameter object, which the loop
            // then sets by reflection.
            list.SelectedItem = kind;
            object parameter = UiTest.Field<PropertyGrid>(form, "_pgParameter").SelectedObject;
            // values holds name, value pairs: for Width 200, Height 150 the loop sets Width at i =
            // 0 and Height at i = 2.
            for (int i = 0; i < values.Length; i += 2)
            {
                parameter.GetType().GetProperty((string)values[i]).SetValue(parameter, values[i + 1], null);
            }
        }

        /// <summary>
        /// Remembers the current picture and waits until the status reports the capture and a
        /// different picture object is shown. This way a repeat of the same scene is still
        /// detected.
        /// </summary>
        private static Bitmap Capture(UiTest test, UCVision vision, UCActionImage image)
        {
            Image before = Picture(vision);
            test.Click(image, "_btnCapture");
            test.Pump(() => test.StatusText == "Capture image" && Picture(vision) != before);
            return (Bitmap)Picture(vision);
        }

        /// <summary>
        /// Takes either an image display itself or a control holding one in its ucImageDisplay1
        /// field, such as the vision panel or the video form.
        /// </summary>
        private static Image Picture(Control display)
        {
            var imageDisplay = display as UCImageDisplay ?? UiTest.Field<UCImageDisplay>(display, "ucImageDisplay1");
            return UiTest.Field<PictureBox>(imageDisplay, "_pbPicture").Image;
        }

        private static string PropertiesText(UCVision vision)
        {
            return UiTest.Field<TextBox>(UiTest.Field<UCImageDisplay>(vision, "ucImageDisplay1"), "_tbImageProperties").Text;
        }

        /// <summary>
        /// Walks the control tree depth first, each control followed by its descendants, so
        /// controls nested inside the save dialog's panels are found.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Every member throws, so the repository test fails if the repository uses a camera for
        /// anything beyond its identity.
        /// </summary>
        private class FakeCamera : ICamera
        {
            public IDictionary<string, string> Properties { get { throw new NotSupportedException(); } }

            public bool HasFeature<T>(CameraFeatureType featureType) { throw new NotSupportedException(); }

            public T GetFeature<T>(CameraFeatureType featureType) { throw new NotSupportedException(); }

            public IEnumerable<ICaptureParameter> ListSupportedCaptureParameters() { throw new NotSupportedException(); }

            public IAsyncResult BeginCaptureImage(IEnumerable<ICaptureParameter> parameters, AsyncCallback callback, object state) { throw new NotSupportedException(); }

            public Trimble.Ssi.Interfaces.Vision.Image.IImageCapture EndCaptureImage(IAsyncResult asyncResult) { throw new NotSupportedException(); }
        }
    }
}
