/*
 * These tests drive the sample app's target, measurement and tracking panels against a simulated
 * total station. They work through the UiTest helper: Panel fetches a panel by interface name,
 * Field reads private controls by reflection, Click presses a button and Pump runs the message
 * loop until a condition holds. Each test opens its own UiTest in a using block, so nothing
 * carries over between tests. The helpers at the bottom set the simulator's pointing directly, run
 * one measurement, read a panel's list rows, and raise protected Control events through
 * reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InstrumentSdk.Simulator;
using Moq;
using Trimble.Ssi.Interfaces.Tilt;
using Trimble.Ssi.Interfaces.TotalStation.Observations;
using Trimble.Ssi.Interfaces.TotalStation.Targets;
using Trimble.Ssi.SampleApp.Controls;
using Xunit;

namespace SampleApp.Tests
{
    /// <summary>
    /// Targets, measurement and tracking of the simulated total station, through the panels the
    /// main form builds. The scene holds a prism at H 0.5 V 1.5 rad, 25 m away, and one at
    /// H 2.0 V 1.6 rad, 120.5 m away; the instrument starts pointing at H 0 V pi/2, at no prism.
    /// </summary>
    public class MeasurementTests
    {
        /// <summary>
        /// Sets a 360 prism with an ID and a check mode through the target panel. It then checks
        /// the result twice: on the sensor itself, and in the current-target display of the
        /// targets, measurement and tracking panels.
        /// </summary>
        [Fact]
        public void SetTargetShowsItInTheCurrentTargetPanels()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                Control targets = test.Panel<Control>("ISsiTargets");
                var types = UiTest.Field<ComboBox>(targets, "_cbTargetTypes");
                Assert.Equal(new[] { "Prism", "Direct Reflex", "Prism with ID", "360 Prism" }, types.Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal("Prism", types.Text);

                // Index 3 is "360 Prism" in the list asserted above. Changing the selection swaps
                // the editor held in _PanelNewTarget, so the editor is fetched only after this
                // line.
                types.SelectedIndex = 3;
                Control editor = UiTest.Field<Panel>(targets, "_PanelNewTarget").Controls[0];
                Assert.Equal("UCTarget360", editor.GetType().Name);
                UiTest.Field<TextBox>(editor, "_textBoxPrismId").Text = "5";
                // The test expects index 2 of the check-ID mode list to reach the sensor as the
                // mode named "Continuous".
                UiTest.Field<ComboBox>(editor, "_cbCheckIdMode").SelectedIndex = 2;
                test.Click(targets, "_btnSetTarget");
                // The set completes asynchronously. Pumping until the status reads "Set Target"
                // lets the completion run before the sensor is queried.
                test.Pump(() => test.StatusText == "Set Target");

                // The cast holds only if the sensor now has the 360 target; if the set had not
                // gone through, it would throw and fail the test.
                var target = (ITrimble360Target)Targets(test).GetTarget();
                Assert.Equal(5, target.PrismId);
                Assert.Equal("Continuous", target.CheckIdMode.Name);
                AssertShowsCurrentTarget(test, targets);
                AssertShowsCurrentTarget(test, test.Panel<Control>("ISsiMeasurement"));
                AssertShowsCurrentTarget(test, test.Panel<Control>("ISsiTracking"));
            }
        }

        /// <summary>
        /// Each of "9" and "x" in a prism-ID target must be turned away with the same message box.
        /// Afterwards the sensor must still hold its starting "Prism" target.
        /// </summary>
        [Fact]
        public void SetWithAPrismIdTheTargetRefusesSaysTheSettingsAreInvalid()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                Control targets = test.Panel<Control>("ISsiTargets");
                UiTest.Field<ComboBox>(targets, "_cbTargetTypes").SelectedIndex = 2;
                Control editor = UiTest.Field<Panel>(targets, "_PanelNewTarget").Controls[0];
                Assert.Equal("UCTargetPrismId", editor.GetType().Name);

                foreach (string prismId in new[] { "9", "x" })
                {
                    UiTest.Field<TextBox>(editor, "_textBoxPrismId").Text = prismId;
                    string message = null;
                    // The handler is registered before the click. The assertion right after the
                    // click relies on the handler having read and closed the box during that
                    // click. The text is taken from the box's private msgbox_text field.
                    test.OnModal<Form>(box => { message = UiTest.Field<string>(box, "msgbox_text"); box.Close(); });
                    test.Click(targets, "_btnSetTarget");
                    Assert.Equal("Target settings invalid or incomplete.", message);
                }

                // Pumping for a while gives any set that slipped through time to complete, so the
                // check on the sensor's target is meaningful.
                test.Pump(300);
                Assert.Equal("Prism", Targets(test).GetTarget().TargetType.Name);
            }
        }

        [Fact]
        public void MeasureAfterTurningToAPrismShowsItsDistance()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                Control servo = test.Panel<Control>("ISsiServo");
                // 114.5916° is 2.0 rad and 91.6732° is 1.6 rad (2.0 × 180/π ≈ 114.5916). That is
                // the direction of the 120.5 m prism, so the measurement below hits it.
                UiTest.Field<TextBox>(servo, "_tbHAngle").Text = "114.5916";
                UiTest.Field<TextBox>(servo, "_tbVAngle").Text = "91.6732";
                test.Click(servo, "_btnTurnTo");
                test.Pump(() => test.StatusText == "Turn to");

                Control measurement = test.Panel<Control>("ISsiMeasurement");
                var types = UiTest.Field<ComboBox>(measurement, "_cbMeasurementType");
                Assert.Equal(new[] { "Distance and Angles", "Angles Only" }, types.Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal(new[] { "Standard", "Fast", "Precise" }, UiTest.Field<ComboBox>(measurement, "comboBoxMode").Items.Cast<object>().Select(i => i.ToString()));
                Measure(test, measurement);

                Assert.Equal("Measurement", test.StatusText);
                Assert.Equal("Idle", UiTest.Field<TextBox>(measurement, "textBoxMeasurementState").Text);
                var rows = Rows(measurement);
                Assert.Equal(new[] { "HA", "VA", "Slope Distance", "HA Precision", "VA Precision", "Slope Distance Precision", "Trunnion", "Sighting", "UTC Time" }, rows.Select(r => r[0]));
                // The angles come back as turned to, and the distance as the scene's 120.5 m with
                // three decimals. Only the first six rows are compared exactly.
                Assert.Equal(new[] { "114.5916°", "91.6732°", "120.500 m", "0.0003°", "0.0003°", "0.002 m" }, rows.Take(6).Select(r => r[1]));
                // Row 6 is Trunnion. It is only required to be nonzero, so the exact tilt value is
                // left open.
                Assert.NotEqual("0.0000°", rows[6][1]);
            }
        }

        [Fact]
        public void MeasurePointedAtNoPrismShowsTheFailure()
        {
            // No turn is made here, so the starting pointing from the summary sees no prism. The
            // measurement must then fail with a red status and leave the list empty.
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                Control measurement = test.Panel<Control>("ISsiMeasurement");
                Measure(test, measurement);

                Assert.True(test.StatusIsRed);
                Assert.Equal("Measurement failed: No target in the line of sight: no distance could be measured.", test.StatusText);
                Assert.Empty(Rows(measurement));
            }
        }

        [Fact]
        public void StopCancelsAMeasurementUnderWay()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                // PointAt writes the simulator's angles in radians directly. Unlike the servo
                // panel, it adds no turn and no status of its own.
                PointAt(test, 0.5, 1.5);
                Control measurement = test.Panel<Control>("ISsiMeasurement");
                var state = UiTest.Field<TextBox>(measurement, "textBoxMeasurementState");
                test.Click(measurement, "_btnMeasure");
                // This is checked with no pumping after the click, so the "Measuring" state is
                // shown by the click itself.
                Assert.Equal("Measuring", state.Text);
                test.Click(measurement, "_btnStop");
                test.Pump(() => test.StatusText == "Cancel measurement");

                // A further second of pumping gives a measurement that had not really been
                // cancelled the chance to finish and change the status or fill the list.
                test.Pump(1000);
                Assert.Equal("Cancel measurement", test.StatusText);
                Assert.Equal("Idle", state.Text);
                Assert.Empty(Rows(measurement));

                // A second Stop has no measurement left to cancel, so it must fail with a red
                // status.
                test.Click(measurement, "_btnStop");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Cancel measurement failed: No measurement is in progress.", test.StatusText);
            }
        }

        [Fact]
        public void StandardDeviationOutsideItsLimitsIsRefusedAndWithinThemIsReached()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                PointAt(test, 0.5, 1.5);
                Control measurement = test.Panel<Control>("ISsiMeasurement");
                // Once the box is checked, the target deviation shows its default with a unit,
                // "0.0020 m".
                UiTest.Field<CheckBox>(measurement, "_checkBoxStdDev").Checked = true;
                var stdDev = UiTest.Field<TextBox>(measurement, "_textBoxStdDev");
                Assert.Equal("0.0020 m", stdDev.Text);

                // 0.0004 and 0.06 lie outside the accepted range, and "abc" does not parse.
                // Leaving the box with any of them puts back the previous text.
                foreach (string refused in new[] { "0.0004", "0.06", "abc" })
                {
                    Leave(stdDev, refused);
                    Assert.Equal("0.0020 m", stdDev.Text);
                }

                Leave(stdDev, "0.0010");
                // An accepted value stays exactly as typed, without the " m" that the default
                // carries.
                Assert.Equal("0.0010", stdDev.Text);
                Measure(test, measurement);
                Assert.Equal("Measurement", test.StatusText);
                // A single shot at 25 m reaches 2.05 mm; five shots bring it to 0.92 mm.
                Assert.Equal("0.001 m", Rows(measurement).Single(r => r[0] == "Slope Distance Precision")[1]);
            }
        }

        [Fact]
        public void InvalidMeasurementShowsItsReasonsWithItsObservations()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                PointAt(test, 0.5, 1.5);
                Control measurement = test.Panel<Control>("ISsiMeasurement");

                // Fast shots (5 mm) cannot reach 0.5 mm within the eight shots allowed.
                UiTest.Field<CheckBox>(measurement, "_checkBoxStdDev").Checked = true;
                Leave(UiTest.Field<TextBox>(measurement, "_textBoxStdDev"), "0.0005");
                // checkBoxMode turns on the mode choice; index 1 of comboBoxMode is "Fast", in the
                // list asserted in the distance test.
                UiTest.Field<CheckBox>(measurement, "checkBoxMode").Checked = true;
                UiTest.Field<ComboBox>(measurement, "comboBoxMode").SelectedIndex = 1;
                Measure(test, measurement);
                Assert.Equal("Measurement is invalid (Standard deviation not reached)", test.StatusText);
                // Even an invalid measurement fills the list. Here the slope distance is the 25 m
                // of the prism at H 0.5 V 1.5.
                Assert.Equal("25.000 m", Rows(measurement).Single(r => r[0] == "Slope Distance")[1]);

                // A tilt beyond the compensator's range invalidates the measurement while it is on.
                UiTest.Field<CheckBox>(measurement, "_checkBoxStdDev").Checked = false;
                ((SimTilt)test.Sensor.GetInterface(typeof(ISsiTilt))).StandingAxisTiltY = 0.003;
                // The deviation check is now off, so the tilt of 0.003 set above is the only thing
                // left that can invalidate the shot.
                Measure(test, measurement);
                Assert.Equal("Measurement is invalid (Tilt out of range)", test.StatusText);

                ((SimTotalStation)test.Sensor).CompensatorEnabled = false;
                // With the compensator off, the same tilt no longer invalidates the shot, and the
                // plain "Measurement" status comes back.
                Measure(test, measurement);
                Assert.Equal("Measurement", test.StatusText);
            }
        }

        [Fact]
        public void CtrlCCopiesTheRows()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                Control measurement = test.Panel<Control>("ISsiMeasurement");
                // Index 1 is "Angles Only". Choosing it hides the distance precision settings and
                // drops the three distance rows from the result.
                UiTest.Field<ComboBox>(measurement, "_cbMeasurementType").SelectedIndex = 1;
                Assert.False(UiTest.Field<Panel>(measurement, "_panelDistancePrecisionSettings").Visible);
                Measure(test, measurement);
                Assert.Equal(new[] { "HA", "VA", "HA Precision", "VA Precision", "Trunnion", "Sighting", "UTC Time" }, Rows(measurement).Select(r => r[0]));

                // Clearing first means the comparison cannot pass on clipboard text left over from
                // before.
                Clipboard.Clear();
                ListView list = UiTest.Field<ListView>(UiTest.Field<Control>(measurement, "_ucMeasurement"), "listView");
                // OnKeyDown is protected on Control, so Ctrl+C is delivered through reflection,
                // the way a key press would reach the list.
                Invoke(list, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
                // The assertion fixes the copied format: one "name = value" line per row, joined
                // by Environment.NewLine. A trailing newline would add an empty entry and fail the
                // test.
                string[] lines = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(Rows(measurement).Select(r => r[0] + " = " + r[1]), lines);
            }
        }

        [Fact]
        public void TrackingStreamsObservationsUntilStopped()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                // H 2.0 V 1.6 points at the 120.5 m prism, so the first update carries that
                // distance.
                PointAt(test, 2.0, 1.6);
                Control tracking = test.Panel<Control>("ISsiTracking");
                var modes = UiTest.Field<ComboBox>(tracking, "comboBoxTrackingMode");
                Assert.Equal(new[] { "Standard", "Fast" }, modes.Items.Cast<object>().Select(i => i.ToString()));
                UiTest.Field<CheckBox>(tracking, "checkBoxTrackingMode").Checked = true;
                modes.SelectedIndex = 1;
                var state = UiTest.Field<TextBox>(tracking, "textBoxTrackingState");

                test.Click(tracking, "_btnStartTracking");
                // Rows appear only once a tracking update has arrived, so the wait ends at the
                // first update.
                test.Pump(() => Rows(tracking).Count > 0);
                Assert.Equal("Tracking", state.Text);
                Assert.Equal("120.500 m", Rows(tracking).Single(r => r[0] == "Slope Distance")[1]);

                // Turned away from the prism, the updates report the lost target.
                PointAt(test, 1.0, 1.6);
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Tracking update event failed: Target lost: no prism in the line of sight.", test.StatusText);
                PointAt(test, 0.5, 1.5);
                // Waiting until the rows read 25.000 m shows that tracking picks up the other
                // prism again after the lost-target error, without a restart.
                test.Pump(() => Rows(tracking).Count > 0 && Rows(tracking).Single(r => r[0] == "Slope Distance")[1] == "25.000 m");

                test.Click(tracking, "_btnStopTracking");
                test.Pump(() => test.StatusText == "Stop tracking");
                // Extra pumping after the stop status lets the panel settle before the state and
                // the emptied list are checked.
                test.Pump(600);
                Assert.Equal("Stopped", state.Text);
                Assert.Empty(Rows(tracking));
            }
        }

        [Fact]
        public void TrackingAnUnsupportedTargetAsksBeforeItGoesOn()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                ISsiTargets targets = Targets(test);
                // The Direct Reflex target is set straight through the sensor interface, not the
                // panel. The wait on the IAsyncResult makes sure the set is done before tracking
                // starts.
                IAsyncResult set = targets.BeginSetTarget(targets.CreateTarget(new TargetType("Direct Reflex")), null);
                test.Pump(() => set.IsCompleted);
                Control tracking = test.Panel<Control>("ISsiTracking");

                string question = null;
                // Setting DialogResult on a modal form closes it. Answering No must keep tracking
                // from starting, which the "Stopped" state below confirms.
                test.OnModal<Form>(box => { question = UiTest.Field<string>(box, "msgbox_text"); box.DialogResult = DialogResult.No; });
                test.Click(tracking, "_btnStartTracking");
                Assert.Equal("The current target is not supported. Do you want to proceed?", question);
                test.Pump(600);
                Assert.Equal("Stopped", UiTest.Field<TextBox>(tracking, "textBoxTrackingState").Text);

                // Going on anyway, the instrument tracks but cannot follow the target.
                test.OnModal<Form>(box => box.DialogResult = DialogResult.Yes);
                // Answering Yes lets tracking start with the unsupported target. The failure then
                // shows up in the update events rather than at the start.
                test.Click(tracking, "_btnStartTracking");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Tracking update event failed: Tracking cannot follow the current target.", test.StatusText);
                test.Click(tracking, "_btnStopTracking");
                test.Pump(() => test.StatusText == "Stop tracking");
            }
        }

        [Fact]
        public void AnInstrumentWithNoTrackingModeLeavesNoModeToChoose()
        {
            // A mock lists no tracking modes.
            var tracking = new Mock<ISsiTracking>();
            // Here the panel is hosted on its own, with no sensor connected, and built from mocks.
            using (var test = new UiTest())
            {
                // A loose Moq mock returns empty arrays for calls it was not set up for, so the
                // panel finds no tracking modes and leaves the mode box empty and the checkbox
                // disabled.
                UCTrackingBasic panel = test.Show(status => new UCTrackingBasic(status, tracking.Object, new Mock<ISsiTargets>().Object));
                Assert.Empty(UiTest.Field<ComboBox>(panel, "comboBoxTrackingMode").Items);
                Assert.False(UiTest.Field<CheckBox>(panel, "checkBoxTrackingMode").Enabled);
            }
        }

        /// <summary>
        /// Fetches the targets interface of the connected simulator, so tests can read or set the
        /// target without going through the panels.
        /// </summary>
        private static ISsiTargets Targets(UiTest test)
        {
            return (ISsiTargets)test.Sensor.GetInterface(typeof(ISsiTargets));
        }

        /// <summary>
        /// Takes angles in radians, as in the scene the summary describes, and sets them on the
        /// simulator at once with no turning.
        /// </summary>
        private static void PointAt(UiTest test, double horizontalAngle, double verticalAngle)
        {
            var station = (SimTotalStation)test.Sensor;
            station.HorizontalAngle = horizontalAngle;
            station.VerticalAngle = verticalAngle;
        }

        /// <summary>
        /// Waits on the status rather than a fixed time, because a measurement repeated for a
        /// standard deviation can take several shots. 10000 is passed as the limit for that wait.
        /// </summary>
        private static void Measure(UiTest test, Control measurement)
        {
            test.Click(measurement, "_btnMeasure");
            test.Pump(() => !test.StatusText.EndsWith("in progress"), 10000);
        }

        /// <summary>The rows of the measurement list of a measurement or tracking panel.</summary>
        private static System.Collections.Generic.List<string[]> Rows(Control panel)
        {
            // The measurement panel holds its list control in _ucMeasurement and the tracking
            // panel in ucMeasurement. Checking which field exists lets the same helper read both.
            Control list = panel.GetType().GetField("_ucMeasurement", BindingFlags.Instance | BindingFlags.NonPublic) != null
                ? UiTest.Field<Control>(panel, "_ucMeasurement")
                : UiTest.Field<Control>(panel, "ucMeasurement");
            // Each row keeps only its first two sub-items, the name and the value, which is what
            // the tests compare.
            return UiTest.Field<ListView>(list, "listView").Items.Cast<ListViewItem>()
                .Select(i => new[] { i.SubItems[0].Text, i.SubItems[1].Text }).ToList();
        }

        /// <summary>
        /// Raises Leave by hand after setting the text, as a user tabbing out would, so that any
        /// check hooked to leaving the box runs.
        /// </summary>
        private static void Leave(TextBox box, string text)
        {
            box.Text = text;
            Invoke(box, "OnLeave", EventArgs.Empty);
        }

        private static void Invoke(Control control, string method, EventArgs e)
        {
            // Looks up a protected instance method of Control by name and calls it with one
            // argument, so the method must take a single EventArgs-derived parameter.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        private static void AssertShowsCurrentTarget(UiTest test, Control panel)
        {
            // The current-target display updates after the set, so the label is waited on for up
            // to 2000 before the editor is read.
            Control current = UiTest.Field<Control>(panel, "_CurrentTarget");
            test.Pump(() => UiTest.Field<Label>(current, "_labelTargetType").Text == "360 Prism", 2000);
            Control editor = UiTest.Field<Panel>(current, "_panelTarget").Controls[0];
            var prismId = UiTest.Field<TextBox>(editor, "_textBoxPrismId");
            Assert.Equal("5", prismId.Text);
            // In the current-target display the editor shows the target without allowing edits, so
            // the prism ID box must be read-only.
            Assert.True(prismId.ReadOnly);
            Assert.Equal("Continuous", UiTest.Field<ComboBox>(editor, "_cbCheckIdMode").Text);
        }
    }
}
