/*
 * Drives the sample app's correction-related panels through UiTest against a simulated total
 * station, and checks what the panels show and what the station holds afterwards. Most tests open
 * a connected UiTest, fetch a panel by its interface key and read or set its controls by field
 * name. They then click buttons and pump the message loop until the expected state text or status
 * appears. The calibration tests act on the CalibrationControl inside the calibration panel. Its
 * Run and Cancel buttons start and stop a run, and its state box ends at Completed, Cancelled or
 * Failed.
 */
using System.Linq;
using System.Windows.Forms;
using InstrumentSdk.Simulator;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.SampleApp.Controls;
using Trimble.Ssi.SampleApp.Controls.Calibration;
using Xunit;

namespace SampleApp.Tests
{
    /// <summary>
    /// The corrections, PPM, temperature, pressure, calibration and tilt compensator panels, driven
    /// through the main form against the simulated total station.
    /// </summary>
    public class CorrectionsTests
    {
        // --- Jobs ---

        [Fact]
        public void CorrectionsPanelShowsTheErrorsTheInstrumentHolds()
        {
            // Built unconnected so the error values can be set on the station before Connect,
            // since the corrections panel reads them only when it is made on connect.
            using (var test = new UiTest())
            {
                test.ChooseDriver(UiTest.TotalStation);
                Station(test).OpticalCollimationHorizontal = 0.0003;
                Station(test).TrunnionAxis = -0.0001;
                test.Connect("localhost", "5000");

                // Rows come in the panel's order as name=angle, formatted with Units.Angles. The
                // three values not set here are taken from the station, so only the two set ones
                // are pinned to known numbers.
                Assert.Equal(new[]
                {
                    "Optical Collimation HA=" + Units.Angles.Format(0.0003),
                    "Optical Collimation VA=" + Units.Angles.Format(Station(test).OpticalCollimationVertical),
                    "Trunnion Axis=" + Units.Angles.Format(-0.0001),
                    "Tracker Collimation HA=" + Units.Angles.Format(Station(test).TrackerCollimationHorizontal),
                    "Tracker Collimation VA=" + Units.Angles.Format(Station(test).TrackerCollimationVertical)
                }, ErrorRows(test));
            }
        }

        [Fact]
        public void PpmPanelShowsTheParametersAndUpdateReadsThemAgain()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                // The first values are what the station reports on connect.
                var panel = test.Panel<UCPpmCorrectionParameter>("ISsiPpmCorrectionParameter");
                Assert.Equal("658", UiTest.Field<TextBox>(panel, "tbCarrier").Text);
                Assert.Equal("1.000286", UiTest.Field<TextBox>(panel, "tbRefractive").Text);

                // Changing the station after the panel is built shows nothing until Update reads
                // the parameters again.
                Station(test).RefractiveIndex = 1.0003;
                test.Click(panel, "btnUpdate");
                Assert.Equal("1.0003", UiTest.Field<TextBox>(panel, "tbRefractive").Text);
            }
        }

        [Fact]
        public void TemperaturePanelShowsTheTemperatureAndUpdateReadsItAgain()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCTemperature>("ISsiTemperature");
                // Temperature is shown with one decimal and the unit, so -5.5 after Update reads
                // back as "-5.5 °C".
                Assert.Equal("20.0 °C", UiTest.Field<TextBox>(panel, "_textBoxTemperature").Text);

                Station(test).Temperature = -5.5;
                test.Click(panel, "btnUpdate");
                Assert.Equal("-5.5 °C", UiTest.Field<TextBox>(panel, "_textBoxTemperature").Text);
                // The status strip names the last operation, here the read made by Update.
                Assert.Equal("Getting temperature", test.StatusText);
            }
        }

        [Fact]
        public void PressurePanelShowsThePressureAndUpdateReadsItAgain()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCPressure>("ISsiPressure");
                // Pressure is shown with two decimals, so 850.5 becomes "850.50 hPa".
                Assert.Equal("1013.25 hPa", UiTest.Field<TextBox>(panel, "_textBoxPressure").Text);

                Station(test).Pressure = 850.5;
                test.Click(panel, "btnUpdate");
                Assert.Equal("850.50 hPa", UiTest.Field<TextBox>(panel, "_textBoxPressure").Text);
            }
        }

        [Fact]
        public void CalibrationPanelListsTheInstrumentsCalibrationsAndShowsTheChosenOne()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCCalibration>("ISsiCalibration");
                var types = UiTest.Field<ComboBox>(panel, "comboBoxCalibrationTypes");
                // The list holds exactly these three types in this order, and the first is shown
                // when the panel opens.
                Assert.Equal(new[] { "Compensator", "Autolock", "Autolock Automatic" },
                    types.Items.Cast<object>().Select(t => t.ToString()));
                Assert.Equal("Compensator", Shown(panel, "_textBoxCalibration"));

                // Changing the selection alone updates the calibration text box; no click is
                // needed.
                types.SelectedIndex = 2;
                Assert.Equal("Autolock Automatic", Shown(panel, "_textBoxCalibration"));
            }
        }

        [Fact]
        public void AutolockCalibrationUpdatesTheTrackerCollimationTheCorrectionsPanelShows()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                // Aiming the station exactly at the first prism gives the Autolock run a target in
                // the line of sight.
                SimTotalStation station = Station(test);
                SimPrism prism = station.Prisms[0];
                station.HorizontalAngle = prism.HorizontalAngle;
                station.VerticalAngle = prism.VerticalAngle;
                // Kept to show that the run writes a new tracker collimation into the station.
                double before = station.TrackerCollimationHorizontal;

                var panel = test.Panel<UCCalibration>("ISsiCalibration");
                Run(test, panel, "Autolock");
                // Pump returns once the state text reads Completed; the status then names the
                // finished operation.
                test.Pump(() => Shown(panel, "_textBoxState") == "Completed");
                Assert.Equal("Calibration Autolock", test.StatusText);
                Assert.NotEqual(before, station.TrackerCollimationHorizontal);

                // The corrections panel reads the errors when it is made, i.e. on connect.
                test.Disconnect();
                test.Connect("localhost", "5000");
                // Reconnecting builds a new corrections panel, whose row must show the value the
                // run stored.
                Assert.Contains("Tracker Collimation HA=" + Units.Angles.Format(station.TrackerCollimationHorizontal), ErrorRows(test));
            }
        }

        [Fact]
        public void CancelEndsTheRunAndShowsInTheStatusStrip()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCCalibration>("ISsiCalibration");
                // Cancel is clicked right after Run, while the Compensator run is under way.
                Run(test, panel, "Compensator");
                test.Click(Control(panel), "_buttonCancel");

                test.Pump(() => Shown(panel, "_textBoxState") == "Cancelled");
                Assert.True(test.StatusIsRed);
                Assert.Equal("Calibration Compensator failed: The Compensator calibration was cancelled.", test.StatusText);
                // Waiting two more seconds shows the cancelled run writes no compensator index
                // later. The last test shows that a completed run makes it non-zero.
                test.Pump(2000);
                Assert.Equal(0.0, Station(test).CompensatorIndexLongitudinal);
            }
        }

        [Fact]
        public void TiltCompensatorGetShowsTheStateDisableAndEnableSet()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCTiltCompensator>("ISsiTiltCompensator");
                var active = UiTest.Field<TextBox>(panel, "_textBoxActive");
                // Starts as True. Disable and Enable act on the station, and only Get refreshes
                // the text box.
                Assert.Equal("True", active.Text);

                test.Click(panel, "_buttonDisable");
                test.Click(panel, "_buttonGet");
                Assert.Equal("False", active.Text);

                test.Click(panel, "_buttonEnable");
                test.Click(panel, "_buttonGet");
                Assert.Equal("True", active.Text);
            }
        }

        // --- Rules the calibrations rest on ---

        [Fact]
        public void AutolockKeepsTheAimingErrorWhileTheAutomaticOneCentresOnThePrism()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                SimTotalStation station = Station(test);
                SimPrism prism = station.Prisms[1];
                // The station is turned 0.0002 short of the second prism in horizontal angle, a
                // known aiming error.
                const double aimingError = 0.0002;
                station.HorizontalAngle = prism.HorizontalAngle - aimingError;
                station.VerticalAngle = prism.VerticalAngle;
                var panel = test.Panel<UCCalibration>("ISsiCalibration");

                // The automatic run turns the station onto the prism, so the horizontal angle then
                // equals the prism's and the stored collimation is the misalignment alone.
                Run(test, panel, "Autolock Automatic");
                test.Pump(() => Shown(panel, "_textBoxState") == "Completed");
                Assert.Equal(prism.HorizontalAngle, station.HorizontalAngle);
                double misalignment = station.TrackerCollimationHorizontal;

                station.HorizontalAngle = prism.HorizontalAngle - aimingError;
                // The plain run keeps the 0.0002 aiming error in its result: a misalignment m
                // becomes m + 0.0002, compared to 12 decimal places.
                Run(test, panel, "Autolock");
                test.Pump(() => Shown(panel, "_textBoxState") == "Completed");
                Assert.Equal(misalignment + aimingError, station.TrackerCollimationHorizontal, 12);
            }
        }

        [Fact]
        public void AutolockWithNoPrismInSightFailsAndKeepsTheHeldValues()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                // A horizontal angle of 1.0 leaves no prism in sight, as the expected failure
                // message shows.
                Station(test).HorizontalAngle = 1.0;
                double before = Station(test).TrackerCollimationHorizontal;
                var panel = test.Panel<UCCalibration>("ISsiCalibration");

                Run(test, panel, "Autolock");
                test.Pump(() => Shown(panel, "_textBoxState") == "Failed");
                Assert.Equal("Calibration Autolock failed: No prism in the line of sight.", test.StatusText);
                // A failed run leaves the held collimation as it was.
                Assert.Equal(before, Station(test).TrackerCollimationHorizontal);
            }
        }

        [Fact]
        public void OneCalibrationRunsAtATimeAndCancelNeedsARun()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCCalibration>("ISsiCalibration");
                // Cancel with nothing running is refused. The test waits for the red status rather
                // than a state text, since no run exists.
                test.Click(Control(panel), "_buttonCancel");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Cancel calibration Compensator failed: No Compensator calibration is running.", test.StatusText);

                Run(test, panel, "Compensator");
                // The second Run comes while the Compensator run is still going, and fails with
                // its own message.
                Run(test, panel, "Autolock");
                test.Pump(() => Shown(panel, "_textBoxState") == "Failed");
                Assert.Equal("Calibration Autolock failed: A calibration is already running.", test.StatusText);

                // The first run goes on and completes.
                test.Pump(() => test.StatusText == "Calibration Compensator");
                // The index becomes non-zero once the first run completes.
                Assert.NotEqual(0.0, Station(test).CompensatorIndexLongitudinal);
            }
        }

        private static SimTotalStation Station(UiTest test)
        {
            // The UiTest sensor is the simulator object itself, so tests set and read its values
            // directly.
            return (SimTotalStation)test.Sensor;
        }

        private static string[] ErrorRows(UiTest test)
        {
            var panel = test.Panel<UCTotalStationCorrections>("ISsiCorrectionValues");
            // Each row is the item's first column, the error's name, joined by '=' to its second
            // column, the formatted value.
            return UiTest.Field<ListView>(panel, "listViewErrors").Items.Cast<ListViewItem>()
                .Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
        }

        private static CalibrationControl Control(UCCalibration panel)
        {
            // Run, Cancel and the state and calibration text boxes belong to this nested control,
            // not to the panel itself.
            return UiTest.Field<CalibrationControl>(panel, "calibrationControl");
        }

        private static string Shown(UCCalibration panel, string textBox)
        {
            return UiTest.Field<TextBox>(Control(panel), textBox).Text;
        }

        /// <summary>Chooses the calibration type in the panel and clicks Run.</summary>
        private static void Run(UiTest test, UCCalibration panel, string type)
        {
            var types = UiTest.Field<ComboBox>(panel, "comboBoxCalibrationTypes");
            // Single throws unless exactly one item's text matches, so a misspelled type fails the
            // test instead of running whatever was selected.
            types.SelectedItem = types.Items.Cast<object>().Single(t => t.ToString() == type);
            test.Click(Control(panel), "_buttonRun");
        }
    }
}
