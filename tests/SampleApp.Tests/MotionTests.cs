/*
 * These tests drive the motion panels of the sample app against the simulated total station: servo
 * turn-to, joystick, idle angles, track light, reticle, face, reference circle, tilt and search.
 * Two tests instead host a single panel built from Moq mocks. Most results are read back through
 * GetIdleAngles, GetOrientation and GetTilt. Each of these selects its panel with test.Panel,
 * clicks that panel's Get button and returns the text boxes it fills. Degrees turns that text back
 * into numbers. Calls to test.Panel whose result is discarded select a panel again after a helper
 * has switched to another one, before its buttons are clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Moq;
using Trimble.Ssi.Interfaces.Joystick;
using Trimble.Ssi.Interfaces.Servo;
using Trimble.Ssi.SampleApp.Controls;
using Xunit;

namespace SampleApp.Tests
{
    /// <summary>The total station motion panels against the simulated total station.</summary>
    public class MotionTests
    {
        /// <summary>
        /// Interface names used to pick the servo and idle-angle panels, both of which several
        /// tests return to.
        /// </summary>
        private const string Servo = "ISsiServo";
        private const string IdleAngles = "ISsiIdleAngles";

        // Servo: turn to, cancel, refused angle, parameter types and their features.

        [Fact]
        public void TurnToMovesThePointingThroughTurningAndIdleAndGetShowsTheAnglesTurnedTo()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var servo = test.Panel<Control>(Servo);
                var states = new List<string>();
                // Recording every change of the state box captures the whole sequence the turn
                // goes through, not just its final value.
                UiTest.Field<TextBox>(servo, "textBoxTurnToState").TextChanged += (s, e) => states.Add(((TextBox)s).Text);
                SetText(servo, "_tbHAngle", "30");
                SetText(servo, "_tbVAngle", "80");
                test.Click(servo, "_btnTurnTo");
                test.Pump(() => test.StatusText == "Turn to");
                // Waits separately until "Idle" has been recorded, so the sequence is complete
                // before it is compared.
                test.Pump(() => states.LastOrDefault() == "Idle");
                Assert.Equal(new[] { "Turning", "Idle" }, states);

                // Angles typed in degrees come back as degrees with four decimals.
                Assert.Equal(new[] { "30.0000°", "80.0000°" }, GetIdleAngles(test));
            }
        }

        [Fact]
        public void CancelStopsASlowTurnOnTheWayAndCancelWithoutTurnIsRefused()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var statuses = test.Statuses;
                var servo = test.Panel<Control>(Servo);
                SetText(servo, "_tbHAngle", "90");
                UiTest.Field<CheckBox>(servo, "checkBoxSpeed").Checked = true;
                // A low speed keeps the 90° turn under way long enough for the cancel, clicked
                // after 300 of pumping, to catch it partway.
                SetText(servo, "_tbSpeed", "20");
                test.Click(servo, "_btnTurnTo");
                test.Pump(300);
                test.Click(servo, "buttonCancelTurnTo");
                test.Pump(() => test.StatusText == "Cancel turn to");
                // By now the status has moved on to "Cancel turn to", so the failed turn is looked
                // for in the status history instead.
                Assert.Contains("Turn to failed: The turn was cancelled.", statuses);
                Assert.Equal("Idle", UiTest.Field<TextBox>(servo, "textBoxTurnToState").Text);
                double h = Degrees(GetIdleAngles(test)[0]);
                // A horizontal angle between 1 and 60 shows that the turn had started and stopped
                // well short of 90.
                Assert.InRange(h, 1, 60);

                test.Panel<Control>(Servo);
                test.Click(servo, "buttonCancelTurnTo");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Cancel turn to failed: No turn is under way.", test.StatusText);
                // The refused cancel must leave the pointing exactly where the cancelled turn
                // stopped.
                Assert.Equal(h, Degrees(GetIdleAngles(test)[0]));
            }
        }

        [Fact]
        public void AnAngleOutOfRangeOrFeatureTextThatDoesNotParseIsRefusedAndNothingTurns()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var servo = test.Panel<Control>(Servo);
                // 400° is beyond a full turn, so the panel refuses it with a message that states
                // the range in radians.
                SetText(servo, "_tbHAngle", "400");
                string message = null;
                // The message box of the runtime (Mono) keeps its text in a field.
                test.OnModal<Form>(box => { message = box.Text + ": " + UiTest.Field<string>(box, "msgbox_text"); box.Close(); });
                test.Click(servo, "_btnTurnTo");
                Assert.Contains("Invalid Values", message);
                Assert.Contains("The angle must be from 0 to below 2 pi radians.", message);
                test.Pump(300);
                Assert.Equal("Idle", UiTest.Field<TextBox>(servo, "textBoxTurnToState").Text);
                // 0° and 90° are the starting pointing, H 0 and V π/2, so nothing turned.
                Assert.Equal(new[] { "0.0000°", "90.0000°" }, GetIdleAngles(test));

                test.Panel<Control>(Servo);
                SetText(servo, "_tbHAngle", "45");
                SetText(servo, "_tbVAngle", "80");
                UiTest.Field<CheckBox>(servo, "checkBoxSpeed").Checked = true;
                // The speed text does not parse, so the turn is refused while the parameters are
                // being read, before any turn starts.
                SetText(servo, "_tbSpeed", "fast");
                message = null;
                test.OnModal<Form>(box => { message = box.Text + ": " + UiTest.Field<string>(box, "msgbox_text"); box.Close(); });
                test.Click(servo, "_btnTurnTo");
                Assert.Equal("Error while parsing parameter values.: 'fast' is not a valid value.", message);
                test.Pump(300);
                Assert.DoesNotContain("Turning instrument in progress", test.Statuses);
                Assert.True(test.Form.Visible);
                Assert.Equal(new[] { "0.0000°", "90.0000°" }, GetIdleAngles(test));
            }
        }

        [Fact]
        public void EachParameterTypeShowsItsAnglesAndFeaturesAndTurnsOnlyItsAxes()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var servo = test.Panel<Control>(Servo);
                var types = UiTest.Field<ComboBox>(servo, "_cbTurnToParameterType");
                Assert.Equal(
                    new object[] { TurnToParameterType.Angle, TurnToParameterType.HorizontalAngle, TurnToParameterType.VerticalAngle, TurnToParameterType.AngleWithPositionServoFocus },
                    types.Items.Cast<object>());

                // Panels shown per type: H, V, obsolete slope distance, speed, dual speed, servo focus.
                var expected = new Dictionary<TurnToParameterType, string>
                {
                    { TurnToParameterType.Angle, "HV-SDF" },
                    { TurnToParameterType.HorizontalAngle, "H--S--" },
                    { TurnToParameterType.VerticalAngle, "-V-S--" },
                    { TurnToParameterType.AngleWithPositionServoFocus, "HVOSD-" }
                };
                foreach (var pair in expected)
                {
                    types.SelectedItem = pair.Key;
                    // Builds one character per panel: the panel's letter if it is visible, "-" if
                    // not. For HorizontalAngle, only the H and speed panels show, giving "H--S--".
                    string shown = string.Concat(
                        new[] { "_panelHAngle:H", "_panelVAngle:V", "_panelSlopeDistanceObsolete:O", "_panelSpeed:S", "_panelDualSpeed:D", "_panelSlopeDistance:F" }
                            .Select(p => p.Split(':'))
                            .Select(p => UiTest.Field<Panel>(servo, p[0]).Visible ? p[1] : "-"));
                    Assert.Equal(pair.Value, shown);
                }

                types.SelectedItem = TurnToParameterType.VerticalAngle;
                // With VerticalAngle chosen, the 45 in the H box is ignored. Only V turns, to 100,
                // and H stays at 0.
                SetText(servo, "_tbHAngle", "45");
                SetText(servo, "_tbVAngle", "100");
                test.Click(servo, "_btnTurnTo");
                test.Pump(() => test.StatusText == "Turn to");
                Assert.Equal(new[] { "0.0000°", "100.0000°" }, GetIdleAngles(test));

                test.Panel<Control>(Servo);
                types.SelectedItem = TurnToParameterType.AngleWithPositionServoFocus;
                UiTest.Field<CheckBox>(servo, "checkBoxDualSpeed").Checked = true;
                // A horizontal speed of 0 passes the panel but is refused by the instrument, so
                // the status goes red and the pointing stays at 0 and 100.
                SetText(servo, "_tbHSpeed", "0");
                test.Click(servo, "_btnTurnTo");
                test.Pump(() => test.StatusIsRed);
                Assert.StartsWith("Turn to failed: The speed must be above 0", test.StatusText);
                Assert.Equal(new[] { "0.0000°", "100.0000°" }, GetIdleAngles(test));
            }
        }

        // Joystick: turns at the chosen speed until Stop.

        [Fact]
        public void JoystickTurnsThePointingItsWayUntilStopAndStopWhenStillIsRefused()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var joystick = test.Panel<Control>("ISsiJoystick");
                var turns = UiTest.Field<ListBox>(joystick, "_listBoxTurns");
                Assert.Equal(new[] { "Left", "Right", "Up", "Down" }, turns.Items.Cast<object>().Select(t => turns.GetItemText(t)));
                var state = UiTest.Field<TextBox>(joystick, "textBoxTurningState");
                Assert.Equal("Stopped", state.Text);

                // Index 1 is "Right", so the horizontal angle grows from 0 while the vertical one
                // stays put.
                turns.SelectedIndex = 1;
                UiTest.Field<TrackBar>(joystick, "_trackBarSpeed").Value = 10;
                test.Click(joystick, "_buttonStart");
                test.Pump(() => state.Text == "Turning");
                test.Pump(500);
                test.Click(joystick, "_buttonStop");
                test.Pump(() => state.Text == "Stopped");
                Assert.Equal("Stop joystick turn", test.StatusText);

                // 10 % of the top speed (180°/s) is 18°/s.
                string[] angles = GetIdleAngles(test);
                // About half a second at 18°/s gives roughly 9°. The bounds of 3 to 36 leave room
                // for the pumping time around the clicks.
                Assert.InRange(Degrees(angles[0]), 3, 18 * 2);
                Assert.Equal("90.0000°", angles[1]);

                test.Panel<Control>("ISsiJoystick");
                // Index 2 is "Up", which lowers the vertical angle below 90.
                turns.SelectedIndex = 2;
                test.Click(joystick, "_buttonStart");
                test.Pump(300);
                test.Click(joystick, "_buttonStop");
                Assert.True(Degrees(GetIdleAngles(test)[1]) < 90);

                test.Panel<Control>("ISsiJoystick");
                // This is asserted right after the click with no pumping, so the refusal is
                // reported at once.
                test.Click(joystick, "_buttonStop");
                Assert.True(test.StatusIsRed);
                Assert.Equal("Stop joystick turn failed: The joystick is not turning the instrument.", test.StatusText);
            }
        }

        [Fact]
        public void TheSpeedShowsOnlyForTheSelectedTurnWithVariableSpeed()
        {
            var joystick = new Mock<ISsiJoystick>();
            joystick.Setup(j => j.ListSupportedTurnTypes()).Returns(new[] { JoystickTurnType.Left, JoystickTurnType.Right });
            joystick.Setup(j => j.CreateTurn(JoystickTurnType.Left)).Returns(Mock.Of<IJoystickTurn>(t => t.Type == JoystickTurnType.Left));
            // Only the Right turn is a variable-speed turn, and it carries its own speed of 35.
            joystick.Setup(j => j.CreateTurn(JoystickTurnType.Right)).Returns(Mock.Of<IJoystickTurnVariableSpeed>(t => t.Type == JoystickTurnType.Right && t.Speed == 35));
            using (var test = new UiTest())
            {
                UCJoystick panel = test.Show(status => new UCJoystick(status, joystick.Object));
                var speed = UiTest.Field<GroupBox>(panel, "_groupBoxSpeed");
                // No turn is selected yet, so the speed group stays hidden.
                Assert.False(speed.Visible);

                UiTest.Field<ListBox>(panel, "_listBoxTurns").SelectedIndex = 1;
                Assert.True(speed.Visible);
                // Selecting the variable-speed turn shows the group and loads the track bar with
                // that turn's own speed.
                Assert.Equal(35, UiTest.Field<TrackBar>(panel, "_trackBarSpeed").Value);
            }
        }

        // Idle angles: streaming start and stop.

        [Fact]
        public void StreamingShowsThePointingUntilStopAndASecondStartIsRefused()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var idle = test.Panel<Control>(IdleAngles);
                var state = UiTest.Field<TextBox>(idle, "textBoxStreamingState");
                var ha = UiTest.Field<TextBox>(idle, "tbHa");
                var va = UiTest.Field<TextBox>(idle, "tbVa");
                Assert.Equal("Stopped", state.Text);

                test.Click(idle, "_btnStartStreaming");
                // Waits for the first streamed value to land in the H box.
                test.Pump(() => ha.Text != string.Empty);
                Assert.Equal("Started", state.Text);
                Assert.Equal("Start streaming idle angles", test.StatusText);
                // The streamed angles are the starting pointing, H 0 and V π/2.
                Assert.Equal(new[] { "0.0000°", "90.0000°" }, new[] { ha.Text, va.Text });

                test.Click(idle, "_btnStartStreaming");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Start streaming idle angles failed: The idle angles are already streaming.", test.StatusText);

                test.Click(idle, "_btnStopStreaming");
                test.Pump(() => state.Text == "Stopped");
                test.Pump(300);
                // After stopping, the boxes are cleared. The extra 300 of pumping shows that no
                // late update fills them again.
                Assert.Equal(new[] { "", "" }, new[] { ha.Text, va.Text });
                Assert.Equal("Stop streaming idle angles", test.StatusText);
            }
        }

        // Track light and reticle: what was set is read back; a refused level fails.

        [Fact]
        public void TrackLightGetShowsTheStateThatWasSet()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var light = test.Panel<Control>("ISsiTrackLight");
                var states = UiTest.Field<ListBox>(light, "_listBoxTrackLightStates");
                Assert.Equal(new[] { "Off", "On", "Flashing" }, states.Items.Cast<object>().Select(s => s.ToString()));

                states.SelectedIndex = 2;
                test.Click(light, "_buttonSetTrackLight");
                test.Pump(() => test.StatusText == "Setting track light to Flashing");
                // Resetting the selection to Off makes it visible that Get moves it back to
                // Flashing, index 2, from the instrument's state.
                states.SelectedIndex = 0;
                test.Click(light, "_buttonGetTrackLight");
                test.Pump(() => test.StatusText == "Getting track light state");
                Assert.Equal("Flashing", UiTest.Field<TextBox>(light, "_textBoxTrackLightState").Text);
                Assert.Equal(2, states.SelectedIndex);
            }
        }

        [Fact]
        public void ReticleGetShowsTheLevelSetAndALevelOutOfRangeIsRefused()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var reticle = test.Panel<Control>("ISsiReticle");
                var level = UiTest.Field<TextBox>(reticle, "_textBoxIllumination");
                level.Text = "7";
                test.Click(reticle, "_buttonSet");
                // Checked with no pumping, so setting the illumination reports its status at once.
                Assert.Equal("Setting reticle illumination", test.StatusText);

                level.Text = "11";
                test.Click(reticle, "_buttonSet");
                Assert.True(test.StatusIsRed);
                // 11 lies outside the 0 to 10 range, so it is refused.
                Assert.StartsWith("Setting reticle illumination failed: The illumination level must be from 0 to 10.", test.StatusText);

                test.Click(reticle, "_buttonGet");
                // Get returns 7, so the refused 11 left the level unchanged.
                Assert.Equal("7", level.Text);
                Assert.Equal("Getting reticle illumination", test.StatusText);
            }
        }

        // Face, reference circle and tilt: computed from the pointing.

        [Fact]
        public void ChangeFaceTurnsToTheOtherFaceWhileOrientationStaysAndTiltFollows()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var servo = test.Panel<Control>(Servo);
                SetText(servo, "_tbHAngle", "30");
                SetText(servo, "_tbVAngle", "80");
                test.Click(servo, "_btnTurnTo");
                test.Pump(() => test.StatusText == "Turn to");
                Assert.Equal("30.0000°", GetOrientation(test));
                string[] tilt = GetTilt(test);

                var face = test.Panel<Control>("ISsiFace");
                var current = UiTest.Field<TextBox>(face, "_textBoxFace");
                Assert.Equal("Face1", current.Text);
                test.Click(face, "_buttonChangeFace");
                test.Pump(() => test.StatusText == "Changing face");
                Assert.Equal("Face2", current.Text);

                // The face change takes H 30 to 210 (30 + 180) and V 80 to 280 (360 − 80). The
                // orientation stays at 30.
                Assert.Equal(new[] { "210.0000°", "280.0000°" }, GetIdleAngles(test));
                Assert.Equal("30.0000°", GetOrientation(test));
                // The tilt sensor turns with the alidade: half a turn changes both signs.
                Assert.Equal(tilt.Select(Degrees).Select(t => -t), GetTilt(test).Select(Degrees));
                // The original tilt must be nonzero, because a zero tilt would equal its own
                // negation and the sign check above would pass trivially.
                Assert.NotEqual(0, Degrees(tilt[0]));
            }
        }

        [Fact]
        public void FaceChangeAndTiltAreRefusedWhileTheInstrumentTurns()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var joystick = test.Panel<Control>("ISsiJoystick");
                // The joystick is started with the panel's default turn and left running until the
                // end of the test, so the face and tilt requests below arrive while it turns.
                test.Click(joystick, "_buttonStart");

                var face = test.Panel<Control>("ISsiFace");
                test.Click(face, "_buttonChangeFace");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Changing face failed: The instrument is already turning.", test.StatusText);
                Assert.Equal("Face1", UiTest.Field<TextBox>(face, "_textBoxFace").Text);

                var tilt = test.Panel<Control>("ISsiTilt");
                test.Click(tilt, "_buttonGet");
                Assert.Equal("Getting tilt failed: The tilt cannot be read while the instrument is turning.", test.StatusText);
                // The refused tilt read leaves the trunnion box empty.
                Assert.Equal("", UiTest.Field<TextBox>(tilt, "_textBoxTrunnion").Text);

                test.Panel<Control>("ISsiJoystick");
                // Stops the joystick before the test ends.
                test.Click(joystick, "_buttonStop");
            }
        }

        // Search: turns to the prism in the window, fails where there is none.

        [Fact]
        public void SearchTurnsToThePrismNearbyAndFailsWhereThereIsNone()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var search = test.Panel<Control>("ISsiSearch");
                Assert.Equal("Prism", UiTest.Field<TextBox>(search, "_textBoxTarget").Text);
                test.Click(search, "_buttonSearch");
                test.Pump(() => test.StatusText == "Searching for prism");
                // The scene's prism at 0.5 rad, 1.5 rad.
                var found = new[] { UiTest.Field<TextBox>(search, "_textBoxHa").Text, UiTest.Field<TextBox>(search, "_textBoxVa").Text };
                // 28.6479° is 0.5 rad and 85.9437° is 1.5 rad: the prism at 25 m in the
                // measurement tests' scene.
                Assert.Equal(new[] { "28.6479°", "85.9437°" }, found);
                // After the search, the instrument is left pointing at the prism it found.
                Assert.Equal(found, GetIdleAngles(test));

                var servo = test.Panel<Control>(Servo);
                // H 200° lies away from both prisms, about 28.6° and 114.6°, so the next search
                // finds nothing.
                SetText(servo, "_tbHAngle", "200");
                test.Click(servo, "_btnTurnTo");
                test.Pump(() => test.StatusText == "Turn to");
                test.Panel<Control>("ISsiSearch");
                test.Click(search, "_buttonSearch");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Searching for prism failed: No prism was found in the search window.", test.StatusText);
                // A failed search clears the found angles and leaves the pointing where the turn
                // put it.
                Assert.Equal("", UiTest.Field<TextBox>(search, "_textBoxHa").Text);
                Assert.Equal(new[] { "200.0000°", "90.0000°" }, GetIdleAngles(test));
            }
        }

        private static void SetText(Control owner, string field, string text)
        {
            UiTest.Field<TextBox>(owner, field).Text = text;
        }

        /// <summary>
        /// Strips the trailing degree sign and parses with the invariant culture, so a dot decimal
        /// such as "30.0000" reads the same under any system culture.
        /// </summary>
        private static double Degrees(string text)
        {
            return double.Parse(text.TrimEnd('°'), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Reads the idle angles once through their panel's Get.</summary>
        private static string[] GetIdleAngles(UiTest test)
        {
            // The status is asserted right after the click, so Get answers at once. The values
            // come from the manual boxes tbHaManual and tbVaManual, not from the streaming ones.
            var idle = test.Panel<Control>(IdleAngles);
            test.Click(idle, "_btnGetIdleAngles");
            Assert.Equal("Getting idle angles", test.StatusText);
            return new[] { UiTest.Field<TextBox>(idle, "tbHaManual").Text, UiTest.Field<TextBox>(idle, "tbVaManual").Text };
        }

        private static string GetOrientation(UiTest test)
        {
            // Returns the orientation shown by the reference circle panel after its Get.
            var circle = test.Panel<Control>("ISsiReferenceCircle");
            test.Click(circle, "_buttonGet");
            return UiTest.Field<TextBox>(circle, "_textBoxOrientation").Text;
        }

        private static string[] GetTilt(UiTest test)
        {
            // Returns the trunnion and sighting tilt as text with a degree sign, in that order,
            // ready for Degrees.
            var tilt = test.Panel<Control>("ISsiTilt");
            test.Click(tilt, "_buttonGet");
            Assert.Equal("Getting tilt", test.StatusText);
            return new[] { UiTest.Field<TextBox>(tilt, "_textBoxTrunnion").Text, UiTest.Field<TextBox>(tilt, "_textBoxSighting").Text };
        }
    }
}
