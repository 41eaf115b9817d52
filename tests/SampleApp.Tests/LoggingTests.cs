/*
 * Tests the sample app's GNSS receiver panels for survey data logging, receiver files, antenna and
 * electronic bubble against the simulated receiver. Most steps go through Do, which clears the
 * recorded status texts, clicks a button and pumps until a status reports that operation's success
 * or failure. A survey session starts from the parameters filled into the data log panel and puts
 * a session panel of the matching type into the session group box. Its log info list and the
 * receiver's files show what was logged. Two tests check that Disconnect leaves no disposed panel
 * subscribed to the receiver's objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using InstrumentSdk.Simulator;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.Gnss.DataLog;
using Trimble.Ssi.Interfaces.Gnss.ElectronicBubble;
using Trimble.Ssi.SampleApp;
using Trimble.Ssi.SampleApp.Controls.DataLog;
using Xunit;

namespace SampleApp.Tests
{
    /// <summary>The receiver's data log, files, antenna and electronic bubble panels, as the main form builds them.</summary>
    public class LoggingTests
    {
        /// <summary>
        /// Keys of the panels the main form builds for the receiver, passed to test.Panel.
        /// </summary>
        private const string DataLogTab = "ISsiDataLogSurveyBeta";
        private const string FilesTab = "ISsiReceiverFilesBeta";
        private const string AntennaTab = "ISsiAntenna";
        private const string BubbleTab = "ISsiElectronicBubbleBeta";

        /// <summary>The status texts shown since the last operation began.</summary>

        [Fact]
        public void StartSurveyLogsWithTheGivenParametersAndEndSurveyLeavesTheGrownFile()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                var receiver = (SimGnssReceiver)test.Sensor;
                Control panel = test.Panel<Control>(DataLogTab);
                // Static until stopped, a one-second interval, point "PT 7" coded FENCE, antenna
                // height 1.25.
                Fill(panel, SurveyLogSessionType.StaticMeasurementUntilStopped, interval: 1, name: "PT 7", code: "FENCE", height: 1.25m);

                Assert.Equal("Start Survey", Do(test, panel, "buttonStartSurvey", "Start Survey"));
                // Start puts a session panel into the session group. For this type it is the
                // static single session panel, which shows the mode.
                var session = (UCSurveyLogSession)Session(panel);
                Assert.IsType<UCStaticSingleSession>(session);
                Assert.Equal("StaticMeasurementUntilStopped", UiTest.Field<TextBox>(session, "textBoxSurveyMode").Text);

                // Waits until the session has logged at least two seconds, so the file holds
                // several epochs.
                test.Pump(() => LogInfo(session).ContainsKey("Logging Time") && int.Parse(LogInfo(session)["Logging Time"]) >= 2);
                Dictionary<string, string> info = LogInfo(session);
                Assert.Equal("Logging", info["Log State"]);
                // The file name is built from the point name: "PT 7" gives PT70001.dat.
                Assert.Equal("PT70001.dat", info["Log File"]);
                // An open-ended session has no Time To Go row, and the memory row matches the
                // receiver's available memory.
                Assert.False(info.ContainsKey("Time To Go"));
                Assert.Equal(receiver.AvailableMemory.ToString(), info["Avaiable Memory"]);

                // A second start while the session runs is refused and leaves it running.
                Assert.Equal("Start Survey failed: A logging session is already running (PT70001.dat).", Do(test, panel, "buttonStartSurvey", "Start Survey"));

                // End Survey succeeds, and the file stays on the receiver.
                Assert.Equal("End Survey", Do(test, panel, "buttonEndSurvey", "End Survey"));

                // The file holds the header written from the parameters and one epoch per second logged.
                string content = Encoding.ASCII.GetString(receiver.Files.Single(f => f.FileName == "PT70001.dat").Content.ToArray());
                // The header holds the interval, the antenna height to three decimals with its
                // measure method, and the point name and code.
                Assert.Contains("INTERVAL 1\nANTENNA 1.250 MeasuredToAntennaReferencePoint\nPOINT PT 7 FENCE\n", content);
                // Roughly one epoch per second: the two seconds waited, plus the refused start and
                // the end, allow 3 to 5 epochs.
                Assert.InRange(content.Split('\n').Count(l => l.StartsWith("EPOCH ")), 3, 5);
                Control files = test.Panel<Control>(FilesTab);
                // The files panel must list the new file with a size equal to the content length,
                // which for ASCII text is its byte count.
                Assert.Equal("List files", Do(test, files, "_buttonRefresh", "List files"));
                Assert.Contains(Rows(UiTest.Field<ListView>(files, "_listViewFiles")), r => r.StartsWith("PT70001.dat|") && r.EndsWith("|" + content.Length));

                test.Panel<Control>(DataLogTab);
                // A further End Survey with no session running is refused.
                Assert.Equal("End Survey failed: No logging session is running.", Do(test, panel, "buttonEndSurvey", "End Survey"));
            }
        }

        [Fact]
        public void ParameterBoxesFollowTheSessionTypeAndEachTypeGetsItsSessionPanel()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                Control panel = test.Panel<Control>(DataLogTab);
                var types = UiTest.Field<ComboBox>(panel, "comboBoxSessionTypes");
                // The session type list holds every enum value, in the order Enum.GetValues gives.
                Assert.Equal(Enum.GetValues(typeof(SurveyLogSessionType)).Cast<object>(), types.Items.Cast<object>());

                // Visible groups: interval, antenna, duration, point, start time.
                var expected = new Dictionary<SurveyLogSessionType, string>
                {
                    { SurveyLogSessionType.StaticMeasurementUntilStopped, "11011" },
                    { SurveyLogSessionType.StaticMeasurementForDuration, "11111" },
                    { SurveyLogSessionType.FastStaticMeasurement, "11110" },
                    { SurveyLogSessionType.ContinuousKinematicMeasurement, "11000" },
                    { SurveyLogSessionType.KinematicMeasurement, "11010" }
                };
                // Each string has one digit per group, in the order of the comment above: 1 for
                // visible, 0 for hidden. For example, "11011" hides only the duration and "11110"
                // hides only the start time.
                foreach (var pair in expected)
                {
                    types.SelectedItem = pair.Key;
                    string shown = string.Concat(new[] { "groupBoxlogInterval", "groupBoxAntenna", "groupBoxLogginDuration", "groupBoxPoint", "groupBoxLogStartTime" }
                        .Select(g => UiTest.Field<GroupBox>(panel, g).Visible ? "1" : "0"));
                    // The message names the type and the visibility found, so a failure shows
                    // which group differs.
                    Assert.True(pair.Value == shown, pair.Key + ": " + shown);
                }

                Fill(panel, SurveyLogSessionType.FastStaticMeasurement, interval: 2, name: "", code: "", height: 0m);
                Assert.Equal("Start Survey", Do(test, panel, "buttonStartSurvey", "Start Survey"));
                // Fast static gets its own session panel type.
                Assert.IsType<UCFastStaticSession>(Session(panel));
                Assert.Equal("End Survey", Do(test, panel, "buttonEndSurvey", "End Survey"));

                Fill(panel, SurveyLogSessionType.ContinuousKinematicMeasurement, interval: 1, name: "", code: "", height: 0m);
                Assert.Equal("Start Survey", Do(test, panel, "buttonStartSurvey", "Start Survey"));
                Assert.IsType<UCSurveyLogSession>(Session(panel));
                // With an empty point name the file is named LOG, and this second unnamed
                // session's file is LOG0002.dat.
                Assert.Equal("LOG0002.dat", ((SimGnssReceiver)test.Sensor).Files.Last().FileName);
                Assert.Equal("End Survey", Do(test, panel, "buttonEndSurvey", "End Survey"));

                // A session still logging when the panel is closed no longer calls it back.
                Assert.Equal("Start Survey", Do(test, panel, "buttonStartSurvey", "Start Survey"));
                // The session object is read from the panel's field before Disconnect closes the
                // panel.
                object session = UiTest.Field<object>(panel, "_surveyLogSession");
                test.Disconnect();
                // After Disconnect, no disposed control may still be subscribed to the session, so
                // the session cannot call a closed panel back.
                Assert.Empty(UiTest.DisposedSubscribers(session));
            }
        }

        [Fact]
        public void ADurationSessionCompletesByItselfAndAFutureStartWaits()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                Control panel = test.Panel<Control>(DataLogTab);
                Fill(panel, SurveyLogSessionType.StaticMeasurementForDuration, interval: 1, name: "D", code: "", height: 0m);
                // A two-second duration at a one-second interval.
                UiTest.Field<NumericUpDown>(panel, "numericUpDownDuration").Value = 2;
                Assert.Equal("Start Survey", Do(test, panel, "buttonStartSurvey", "Start Survey"));
                Control session = Session(panel);
                // The session completes by itself, with no End Survey.
                test.Pump(() => LogInfo(session).ContainsKey("Log State") && LogInfo(session)["Log State"] == "Completed");
                Assert.Equal("2", LogInfo(session)["Logging Time"]);
                Assert.Equal("0", LogInfo(session)["Time To Go"]);
                string content = Encoding.ASCII.GetString(((SimGnssReceiver)test.Sensor).Files.Single(f => f.FileName == "D0001.dat").Content.ToArray());
                // Two seconds at a one-second interval give 3 epochs.
                Assert.Equal(3, content.Split('\n').Count(l => l.StartsWith("EPOCH ")));

                // Ended by itself, so a new session may start; this one waits for its start time.
                UiTest.Field<NumericUpDown>(panel, "numericUpDownDuration").Value = 10;
                // Start time 30 s ahead, with a 10 s duration.
                UiTest.Field<DateTimePicker>(panel, "dateTimePickerLogStart").Value = DateTime.UtcNow.AddSeconds(30);
                Assert.Equal("Start Survey", Do(test, panel, "buttonStartSurvey", "Start Survey"));
                session = Session(panel);
                test.Pump(() => LogInfo(session).ContainsKey("Log State"));
                Assert.Equal("Waiting", LogInfo(session)["Log State"]);
                // Time To Go counts to the end of logging. 30 s of waiting plus the 10 s duration
                // is 40, less the second or two spent before the read, hence 38 to 40.
                Assert.InRange(int.Parse(LogInfo(session)["Time To Go"]), 38, 40);
                // Nothing has been logged while waiting.
                Assert.Equal("0", LogInfo(session)["Logging Time"]);
                Assert.Equal("End Survey", Do(test, panel, "buttonEndSurvey", "End Survey"));
            }
        }

        [Fact]
        public void TheReceiverRefusesAZeroIntervalAndTooShortADuration()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                Control panel = test.Panel<Control>(DataLogTab);
                // The receiver refuses an interval of 0.
                Fill(panel, SurveyLogSessionType.KinematicMeasurement, interval: 0, name: "", code: "", height: 0m);
                Assert.Equal("Start Survey failed: The log interval must be at least 1 second.", Do(test, panel, "buttonStartSurvey", "Start Survey"));

                Fill(panel, SurveyLogSessionType.FastStaticMeasurement, interval: 5, name: "", code: "", height: 0m);
                // A 4 s duration is shorter than one 5 s interval, so the fast static session is
                // refused.
                UiTest.Field<NumericUpDown>(panel, "numericUpDownDuration").Value = 4;
                Assert.Equal("Start Survey failed: A FastStaticMeasurement session needs a duration of at least one log interval (5 s).",
                    Do(test, panel, "buttonStartSurvey", "Start Survey"));
                // Neither refused start made a session panel or a file; the receiver still holds
                // its three starting files.
                Assert.Empty(UiTest.Field<GroupBox>(panel, "groupBoxSession").Controls);
                Assert.Equal(3, ((SimGnssReceiver)test.Sensor).Files.Count);
            }
        }

        [Fact]
        public void FilesAreListedAndSortedByTheClickedColumn()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                Control panel = test.Panel<Control>(FilesTab);
                var list = UiTest.Field<ListView>(panel, "_listViewFiles");
                // The list fills after the panel opens, so the test waits for the receiver's three
                // files.
                test.Pump(() => list.Items.Count == 3);
                // Rows are name|date|size, with the day first in each date.
                Assert.Equal(new[] { "BASE0001.dat|05.03.2026 10:00:00|900", "PT0002.dat|24.12.2025 08:15:30|12000", "ROVER003.dat|10.01.2026 17:45:05|45" }, Rows(list));

                // Raises ColumnClick by calling the ListView's protected OnColumnClick through
                // reflection, as a header click would.
                Action<int> click = column => typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(list, new object[] { new ColumnClickEventArgs(column) });
                // Column 1 sorts by date, not by text. As text, the day-first strings would put
                // BASE0001 first, but by date PT0002 is the earliest.
                click(1);
                Assert.Equal(new[] { "PT0002.dat", "ROVER003.dat", "BASE0001.dat" }, Names(list));
                // A second click on the same column reverses the order.
                click(1);
                Assert.Equal(new[] { "BASE0001.dat", "ROVER003.dat", "PT0002.dat" }, Names(list));
                // Column 2 sorts sizes as numbers, 45 < 900 < 12000; as text, "12000" would come
                // first.
                click(2);
                Assert.Equal(new[] { "ROVER003.dat", "BASE0001.dat", "PT0002.dat" }, Names(list));
                // Column 0 sorts by name, ascending.
                click(0);
                Assert.Equal(new[] { "BASE0001.dat", "PT0002.dat", "ROVER003.dat" }, Names(list));
            }
        }

        [Fact]
        public void DownloadWritesTheChosenFileIntoTheLocalDataFolder()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                var receiver = (SimGnssReceiver)test.Sensor;
                Control panel = test.Panel<Control>(FilesTab);
                var list = UiTest.Field<ListView>(panel, "_listViewFiles");
                test.Pump(() => list.Items.Count == 3);
                // A new file is added to the receiver; the list shows it only after Refresh.
                receiver.Files.Add(SimReceiverFile.Filled("NEW0004.dat", DateTime.UtcNow, 321));
                test.Click(panel, "_buttonRefresh");
                test.Pump(() => list.Items.Count == 4);
                string target = Path.Combine(new MyApplication().LocalDataFolder, "NEW0004.dat");
                // Deleting the target first means the later read proves this download wrote it.
                // File.Delete does nothing when the file is absent.
                File.Delete(target);

                // With no file selected, Download only asks for a selection, and that text is
                // matched as the operation's outcome.
                Assert.Equal("Select the file to download.", Do(test, panel, "_buttonDownload", "Select the file to download."));

                list.Items.Cast<ListViewItem>().Single(i => i.Text == "NEW0004.dat").Selected = true;
                Assert.Equal("Download file", Do(test, panel, "_buttonDownload", "Download file"));
                // The downloaded bytes must equal the receiver's copy.
                Assert.Equal(receiver.Files.Last().Content.ToArray(), File.ReadAllBytes(target));

                // A file the receiver no longer holds cannot be downloaded.
                receiver.Files.RemoveAt(3);
                // RemoveAt(3) removed the file added fourth, which is still selected in the list,
                // so Download fails.
                Assert.Equal("Download file failed: The receiver holds no file named NEW0004.dat.", Do(test, panel, "_buttonDownload", "Download file"));
            }
        }

        [Fact]
        public void GetShowsTheAntennaIdsAndSetChangesTheExternalOne()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                Control panel = test.Panel<Control>(AntennaTab);
                var types = UiTest.Field<ComboBox>(panel, "comboBoxAntennaTypes");
                // Items are compared by their text: Internal, then External.
                Assert.Equal(new object[] { "Internal", "External" }, types.Items.Cast<object>().Select(t => (object)t.ToString()));

                Assert.Equal("Get antenna", Do(test, panel, "buttonGet", "Get antenna"));
                // Get with Internal selected shows the receiver's internal antenna id.
                Assert.Equal(SimGnssReceiver.InternalAntennaId, UiTest.Field<NumericUpDown>(panel, "textBoxIdInternal").Value);

                types.SelectedIndex = 1;
                Assert.Equal("Get antenna", Do(test, panel, "buttonGet", "Get antenna"));
                // Selecting External shows its group, and Get fills it with 55.
                Assert.True(UiTest.Field<GroupBox>(panel, "groupBoxAntennaExternal").Visible);
                var external = UiTest.Field<NumericUpDown>(panel, "textBoxIdExternal");
                Assert.Equal(55, external.Value);

                external.Value = 4711;
                Assert.Equal("Set antenna", Do(test, panel, "buttonSet", "Set antenna"));
                // The box is zeroed so that 4711 after Get must come from the receiver, which also
                // holds it in ExternalAntennaId.
                external.Value = 0;
                Assert.Equal("Get antenna", Do(test, panel, "buttonGet", "Get antenna"));
                Assert.Equal(4711, external.Value);
                Assert.Equal(4711, ((SimGnssReceiver)test.Sensor).ExternalAntennaId);
            }
        }

        [Fact]
        public void StreamingShowsTheTiltUntilStoppedAndGetReadsItOnce()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                var receiver = (SimGnssReceiver)test.Sensor;
                Control panel = test.Panel<Control>(BubbleTab);
                var x = UiTest.Field<TextBox>(panel, "tbXStream");
                var y = UiTest.Field<TextBox>(panel, "tbYStream");

                test.Click(panel, "buttonStartLeveling");
                // Streaming fills the stream boxes with the receiver's tilt, 0.0125 and -0.004 at
                // start.
                test.Pump(() => x.Text == Units.Angles.Format(0.0125));
                Assert.Equal(Units.Angles.Format(-0.004), y.Text);
                Assert.Equal("Started", UiTest.Field<TextBox>(panel, "textBoxStreamingState").Text);
                receiver.TiltX = 0.02;
                // A new TiltX reaches the box while streaming runs.
                test.Pump(() => x.Text == Units.Angles.Format(0.02));

                Assert.Equal("Stop streaming", Do(test, panel, "buttonStopLeveling", "Stop streaming"));
                Assert.Equal("Stopped", UiTest.Field<TextBox>(panel, "textBoxStreamingState").Text);
                receiver.TiltX = -0.01;
                // After the stop, a change of TiltX must not reach the stream box within half a
                // second.
                test.Pump(500);
                Assert.Equal(Units.Angles.Format(0.02), x.Text);

                // Stopping again is refused.
                Assert.Equal("Stop streaming failed: Tilt values are not streaming.", Do(test, panel, "buttonStopLeveling", "Stop streaming"));

                // Get reads the current tilt once into the manual boxes: the new X of -0.01 and
                // the unchanged Y.
                Assert.Equal("Get tilt values", Do(test, panel, "buttonGetLeveling", "Get tilt values"));
                Assert.Equal(Units.Angles.Format(-0.01), UiTest.Field<TextBox>(panel, "tbXManual").Text);
                Assert.Equal(Units.Angles.Format(-0.004), UiTest.Field<TextBox>(panel, "tbYManual").Text);

                // Closed on disconnect, the panel is no longer called back by the receiver.
                object bubble = receiver.GetInterface(typeof(ISsiElectronicBubbleBeta));
                test.Disconnect();
                Assert.Empty(UiTest.DisposedSubscribers(bubble));
            }
        }

        [Fact]
        public void CalibrationRunsFromZeroToHundredAndIsValidForTheHoursLimit()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                Control panel = test.Panel<Control>(BubbleTab);
                var state = UiTest.Field<TextBox>(panel, "tbTiltCalibrationState");
                var bar = UiTest.Field<ProgressBar>(panel, "calibProgressBar");
                Assert.Equal("NotCalibrated", state.Text);
                UiTest.Field<NumericUpDown>(panel, "numericUpDownHoursLimit").Value = 6;

                // Each pump round records the bar, so the progress can be checked after the run.
                var progress = new List<int>();
                // Cleared here because the click bypasses Do, so only this run's status ends the
                // wait.
                test.Statuses.Clear();
                test.Click(panel, "buttonCalibrate");
                test.Pump(() =>
                {
                    progress.Add(bar.Value);
                    return test.Statuses.Contains("Run Tilt Calibration");
                });
                // At least one value between 0 and 100 shows that progress was reported along the
                // way.
                Assert.Contains(progress, p => p > 0 && p < 100);
                // Non-zero values must come in rising order. Zeros are left out because the bar is
                // back at 0 when the run ends.
                Assert.Equal(progress.Where(p => p > 0).OrderBy(p => p), progress.Where(p => p > 0));
                Assert.Equal("Calibrated", state.Text);
                Assert.Equal(0, bar.Value);

                Assert.Equal("Get Calibration age", Do(test, panel, "button1", "Get Calibration age"));
                // A fresh calibration is valid for the whole 6 hour limit.
                Assert.Equal("6", UiTest.Field<TextBox>(panel, "tbHoursLeft").Text);

                // A valid calibration is kept unless the calibration is forced.
                Assert.Equal("Run Tilt Calibration failed: The tilt calibration is still valid for 6 h; force the calibration to replace it.", Do(test, panel, "buttonCalibrate", "Run Tilt Calibration"));
                // The refused run leaves the calibration in place.
                Assert.Equal("Calibrated", state.Text);
            }
        }

        [Fact]
        public void CancelStopsACalibrationUnderWayAndLeavesNoValidCalibration()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                Control panel = test.Panel<Control>(BubbleTab);
                var state = UiTest.Field<TextBox>(panel, "tbTiltCalibrationState");

                // With nothing running, Cancel is refused.
                Assert.Equal("Cancel Tilt Calibration failed: No tilt calibration is running.", Do(test, panel, "buttonCancelCalibration", "Cancel Tilt Calibration"));

                // Force is set, so a still-valid calibration cannot make the run be refused.
                UiTest.Field<CheckBox>(panel, "checkBoxForceCalib").Checked = true;
                test.Click(panel, "buttonCalibrate");
                // Waits until the run is well under way, at 20 or more on the bar.
                test.Pump(() => state.Text == "Calibrating" && UiTest.Field<ProgressBar>(panel, "calibProgressBar").Value >= 20);
                Assert.Equal("Cancel Tilt Calibration", Do(test, panel, "buttonCancelCalibration", "Cancel Tilt Calibration"));
                // Cancel succeeds, and the run itself ends with a failure naming the cancel.
                Assert.Contains("Run Tilt Calibration failed: The tilt calibration was cancelled.", test.Statuses);
                Assert.Equal("Canceled", state.Text);
                test.Pump(1500);
                // The state stays Canceled after a further 1.5 s, so the run neither resumes nor
                // completes.
                Assert.Equal("Canceled", state.Text);
                Assert.Equal(0, UiTest.Field<ProgressBar>(panel, "calibProgressBar").Value);

                Assert.Equal("Get Calibration age", Do(test, panel, "button1", "Get Calibration age"));
                // A cancelled run leaves no valid hours.
                Assert.Equal("0", UiTest.Field<TextBox>(panel, "tbHoursLeft").Text);
            }
        }

        /// <summary>Clicks the button and returns the outcome of the operation that the status strip shows.</summary>
        private static string Do(UiTest test, Control owner, string button, string operation)
        {
            // Clearing first keeps an earlier status of the same operation from ending the wait at
            // once.
            test.Statuses.Clear();
            test.Click(owner, button);
            // The outcome is either the operation name alone, shown on success, or that name
            // followed by " failed: " and the reason.
            Func<string, bool> outcome = t => t == operation || t.StartsWith(operation + " failed: ");
            test.Pump(() => test.Statuses.Any(outcome));
            // Last returns the newest matching status, in case several arrived while pumping.
            return test.Statuses.Last(outcome);
        }

        private static void Fill(Control panel, SurveyLogSessionType type, int interval, string name, string code, decimal height)
        {
            // Sets only the parameters the tests vary; duration and start time keep whatever the
            // panel holds.
            UiTest.Field<ComboBox>(panel, "comboBoxSessionTypes").SelectedItem = type;
            UiTest.Field<NumericUpDown>(panel, "numericUpDownInerval").Value = interval;
            UiTest.Field<TextBox>(panel, "textBoxPointName").Text = name;
            UiTest.Field<TextBox>(panel, "textBoxPointCode").Text = code;
            UiTest.Field<NumericUpDown>(panel, "numericAntennaHeight").Value = height;
        }

        private static Control Session(Control panel)
        {
            // Single fails unless exactly one session panel is in the group.
            return UiTest.Field<GroupBox>(panel, "groupBoxSession").Controls.Cast<Control>().Single();
        }

        private static Dictionary<string, string> LogInfo(Control session)
        {
            // Keys are the first column; ToDictionary throws on a repeated name.
            return UiTest.Field<ListView>(session, "listViewLogInfo").Items.Cast<ListViewItem>()
                .ToDictionary(i => i.Text, i => i.SubItems[1].Text);
        }

        private static string[] Rows(ListView list)
        {
            // Each row joins all its columns with '|', for example name|date|size in the files
            // list.
            return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        private static string[] Names(ListView list)
        {
            // Only the item texts, which are the file names in the files list.
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }
    }
}
