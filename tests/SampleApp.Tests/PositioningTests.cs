/*
 * Drives the sample program's GNSS panels and a simulated receiver, checking that panel text,
 * status messages and survey states follow what the receiver does. The panel tests take the form
 * as UiTest builds it, reach controls through their private field names, click buttons and pump UI
 * messages until a condition holds. The NTRIP tests skip the form and call the receiver's
 * ISsiRtkSurvey directly, against a Caster loaded from sourcetable.txt. Every survey started here
 * is ended, cancelled or dropped by a disconnect, because a receiver accepts only one survey at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InstrumentSdk.Simulator;
using NtripCaster;
using Trimble.Ssi.Components.Controls.Rtk;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Connection;
using Trimble.Ssi.Interfaces.Gnss.Rtk;
using Trimble.Ssi.Interfaces.Gnss.Satellites;
using Trimble.Ssi.SampleApp.Controls;
using Xunit;

namespace SampleApp.Tests
{
    /// <summary>GNSS positioning, satellites, RTX quick start and RTK survey, as the main form builds them.</summary>
    public class PositioningTests
    {
        // ---- The jobs, through the panels as the main form builds them ----

        [Fact]
        public void PositioningGridShowsEachEpochComputedFromTheReceiversPosition()
        {
            using (UiTest test = ConnectedGnss())
            {
                // The simulator keeps latitude and longitude in radians, as the quick start test
                // shows by converting with 180/π. So 0.7 and -1.2 are radians, and the expected
                // text comes from the same Units.Angles formatter the grid uses.
                var receiver = (SimGnssReceiver)test.Sensor;
                var grid = Grid(test);
                receiver.Latitude = 0.7;
                receiver.Longitude = -1.2;
                receiver.Height = 123.456;

                // The test waits only for the latitude row. The other rows are read at once, so
                // they must be filled from the same epoch update.
                test.Pump(() => Row(grid, "Latitude") == Units.Angles.Format(0.7), 5000);
                Assert.Equal(Units.Angles.Format(-1.2), Row(grid, "Longitude"));
                // Height is shown in metres with the unit appended, so 123.456 becomes "123.456
                // m".
                Assert.Equal("123.456 m", Row(grid, "Height"));
                var satellites = (ISsiSatellites)test.Sensor.GetInterface(typeof(ISsiSatellites));
                Assert.Equal(satellites.ListTrackedSatellites().Count().ToString(), Row(grid, "Satellites"));
                // The condition asks for exactly epoch + 1, so the grid must count each epoch
                // rather than only show the latest one.
                long epoch = long.Parse(Row(grid, "Epochs"));
                test.Pump(() => long.Parse(Row(grid, "Epochs")) == epoch + 1, 5000);
            }
        }

        [Fact]
        public void SatellitesPanelListsTheSatellitesTheReceiverTracks()
        {
            using (UiTest test = ConnectedGnss())
            {
                // Panels are looked up by the name of the receiver interface they serve.
                var panel = test.Panel<UCSatellites>("ISsiSatellites");
                var list = UiTest.Field<ListView>(panel, "_listViewSatellites");
                // Clearing first means the items compared below can only come from this click.
                list.Items.Clear();
                test.Click(panel, "_buttonGet");

                var satellites = (ISsiSatellites)test.Sensor.GetInterface(typeof(ISsiSatellites));
                // Assert.Equal compares the sequences element by element, so the list must keep
                // the receiver's order. Column 0 must hold the system and sub-item 1 the PRN.
                Assert.Equal(satellites.ListTrackedSatellites().Select(s => s.System + " " + s.Prn),
                             list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
                // Requiring at least four entries keeps the comparison above from passing on two
                // empty lists.
                Assert.True(list.Items.Count >= 4);
                Assert.Equal("Getting tracked satellites", test.StatusText);
            }
        }

        [Fact]
        public void RtxQuickStartCopiesTheCurrentPositionInitializesFromTheBoxesAndCompletes()
        {
            using (UiTest test = ConnectedGnss())
            {
                var receiver = (SimGnssReceiver)test.Sensor;
                var panel = test.Panel<Control>("ISsiRtxQuickStartBeta");
                TextBox latitude = UiTest.Field<TextBox>(panel, "textBoxLatitude");
                TextBox state = UiTest.Field<TextBox>(panel, "textBoxRtxInitialzationState");
                // The test waits for a new epoch so the receiver holds a computed position before
                // buttonCurrent copies it.
                long epochs = receiver.Epochs;
                test.Pump(() => receiver.Epochs > epochs, 5000);

                test.Click(panel, "buttonCurrent");
                // buttonCurrent fills the boxes with the same formatters used for display: angles
                // through Units.Angles and height through Units.Distances.
                Assert.Equal(Units.Angles.Format(receiver.Latitude), latitude.Text);
                Assert.Equal(Units.Distances.Format(receiver.Height), UiTest.Field<TextBox>(panel, "textBoxHeight").Text);

                // Input may be a bare number or carry a degree sign ("8.25°"); both are read as
                // degrees, and height as plain metres.
                latitude.Text = "47.5";
                UiTest.Field<TextBox>(panel, "textBoxLongitude").Text = "8.25°";
                UiTest.Field<TextBox>(panel, "textBoxHeight").Text = "402.5";
                test.Click(panel, "buttonInit");
                test.Pump(() => test.StatusText == "Initialize Rtx position");
                Assert.Equal("Initializing", state.Text);
                // The receiver now holds 47.5° as radians, so it is converted back and compared to
                // nine decimals.
                Assert.Equal(47.5, receiver.Latitude * 180 / Math.PI, 9);
                Assert.Equal(8.25, receiver.Longitude * 180 / Math.PI, 9);
                Assert.Equal(402.5, receiver.Height);

                // Complete succeeds only after a successful initialize; the next test shows it
                // failing otherwise.
                test.Click(panel, "buttonComplete");
                test.Pump(() => test.StatusText == "Complete Rtx initialization");
                Assert.Equal("Completed", state.Text);
            }
        }

        [Fact]
        public void RtxQuickStartRefusesABadLatitudeAndACompleteBeforeInitializing()
        {
            using (UiTest test = ConnectedGnss())
            {
                var panel = test.Panel<Control>("ISsiRtxQuickStartBeta");
                UiTest.Field<TextBox>(panel, "textBoxLatitude").Text = "north";
                UiTest.Field<TextBox>(panel, "textBoxLongitude").Text = "8";
                UiTest.Field<TextBox>(panel, "textBoxHeight").Text = "400";
                // "north" cannot be parsed, so the failure status is set during the click itself
                // and is checked without pumping.
                test.Click(panel, "buttonInit");
                Assert.Equal("Parsing Coordinate values failed.", test.StatusText);

                // 95 parses, so the range check happens in the receiver's asynchronous call and
                // its error arrives later as a red status. StartsWith allows for text after the
                // message.
                UiTest.Field<TextBox>(panel, "textBoxLatitude").Text = "95";
                test.Click(panel, "buttonInit");
                test.Pump(() => test.StatusIsRed);
                Assert.StartsWith("Initialize Rtx position failed: The latitude must lie between -90° and 90°.", test.StatusText);

                // Complete is refused while no quick start is in progress, and the state box keeps
                // "NotInitialized".
                test.Click(panel, "buttonComplete");
                test.Pump(() => test.StatusText.StartsWith("Complete Rtx initialization failed"));
                Assert.Equal("Complete Rtx initialization failed: No RTX quick start is in progress.", test.StatusText);
                Assert.Equal("NotInitialized", UiTest.Field<TextBox>(panel, "textBoxRtxInitialzationState").Text);
            }
        }

        [Fact]
        public void RtkSurveyPanelStartsOverRadioShowsTheStationAndTheRtkSolutionAndEnds()
        {
            using (UiTest test = ConnectedGnss())
            {
                var grid = Grid(test);
                var panel = test.Panel<Control>("ISsiRTKSurvey");
                var settings = UiTest.Field<RtkConnectionSettingsControl>(panel, "connectionSettingsControl");
                TextBox state = UiTest.Field<TextBox>(settings, "textBoxSurveyState");
                var station = UiTest.Field<ListView>(panel, "listViewReferenceStation");

                // The panel starts the survey when it is built, with the first link (radio) and source.
                test.Pump(() => state.Text == "Surveying" && station.Items.Count == 8);
                // The station list has two columns, name and value, so Row can read it the same
                // way as the positioning grid.
                Assert.Equal(2, station.Columns.Count);
                Assert.Equal("RADIO BASE", Row(station, "Name"));
                Assert.Equal("CP100", Row(station, "Code"));
                                // Up to ten seconds are allowed for the grid to report an RtkFixed
                                // solution from the radio corrections.
                                test.Pump(() => Row(grid, "Solution type") == "RtkFixed", 10000);

                test.Click(settings, "buttonEndSurvey");
                test.Pump(() => test.StatusText == "RTK Survey end");
                Assert.Equal("Idle", state.Text);
                // Once the survey ends, the solution type falls back to Autonomous.
                test.Pump(() => Row(grid, "Solution type") == "Autonomous", 5000);

                // Closed on disconnect, the panel and its settings are no longer called back by the survey.
                object rtk = test.Sensor.GetInterface(typeof(ISsiRtkSurvey));
                test.Disconnect();
                Assert.Empty(UiTest.DisposedSubscribers(rtk));
            }
        }

        [Fact]
        public void RtkSurveyCancelStartStopsAStartOnAFrequencyNoStationUses()
        {
            using (UiTest test = ConnectedGnss())
            {
                // The panel's own radio survey is ended first, because a second start while
                // surveying is refused, as the last test shows.
                var settings = EndedRtkSettings(test);
                TextBox state = UiTest.Field<TextBox>(settings, "textBoxSurveyState");

                // Find with searchAll set to true searches the nested link parameter controls; [0]
                // takes the single frequency box.
                var frequency = (NumericUpDown)UiTest.Field<Panel>(settings, "panelLinkParameter").Controls.Find("numericUpDownFrequency", true)[0];
                // Going by the test's name, no station transmits on this frequency, so the start
                // cannot get past WaitingForCorrections.
                frequency.Value = 440.5m;
                test.Click(settings, "buttonStartSurvey");
                test.Pump(() => state.Text == "WaitingForCorrections");
                // An extra 1.5 s of pumping confirms that the state stays waiting instead of
                // advancing to Surveying.
                test.Pump(1500);
                Assert.Equal("WaitingForCorrections", state.Text);

                // Cancel makes the pending start fail with a cancellation message, and the state
                // returns to Idle.
                test.Click(settings, "buttonCancel");
                test.Pump(() => test.StatusText.StartsWith("RTK Survey start failed"));
                Assert.Equal("RTK Survey start failed: The survey start was cancelled.", test.StatusText);
                Assert.Equal("Idle", state.Text);

                // With no start pending, cancel fails at once, and the failure is reported in the
                // status.
                test.Click(settings, "buttonCancel");
                Assert.Equal("Canceling start failed: No survey start is in progress.", test.StatusText);
            }
        }

        [Fact]
        public void RtkSurveyOverNtripFailsWhenTheCasterIsNotRunning()
        {
            using (UiTest test = ConnectedGnss())
            {
                var settings = EndedRtkSettings(test);
                TextBox state = UiTest.Field<TextBox>(settings, "textBoxSurveyState");

                // Choosing the Internet link makes NTRIP the correction source, as the next line
                // checks.
                UiTest.Field<ComboBox>(settings, "comboBoxLinkParameterTypes").SelectedItem = LinkParameterType.Internet;
                Assert.Equal(CorrectionDataSourceType.NTRIP, UiTest.Field<ComboBox>(settings, "comboBoxCorrectionDataSourceType").SelectedItem);
                test.Click(settings, "buttonStartSurvey");
                // Up to eight seconds are allowed for the connection attempt to fail and turn the
                // status red.
                test.Pump(() => test.StatusIsRed, 8000);
                // The address is the program's setting; nothing listens on the port the panel asks for.
                Assert.StartsWith("RTK Survey start failed: The NTRIP caster at 127.0.0.1:2101 cannot be reached:", test.StatusText);
                Assert.Equal("Idle", state.Text);
            }
        }

        // ---- The NTRIP branches the survey rests on, against a caster on a free loopback port ----

        [Fact]
        public void NtripKnownMountPointStreamsTheStationAndAnRtkSolution()
        {
            // Here UiTest only pumps messages; the receiver is created directly and the main
            // form's panels are not involved.
            using (var test = new UiTest())
            using (Caster caster = StartCaster())
            {
                SimGnssReceiver receiver = ConnectedReceiver(test);
                var rtk = (ISsiRtkSurvey)receiver.GetInterface(typeof(ISsiRtkSurvey));
                // The lists record the order in which the survey raises its events, so the exact
                // sequence of states can be asserted.
                var states = new List<SurveyState>();
                var xFill = new List<XFillState>();
                ReferenceStation station = null;
                rtk.SurveyStateChanged += (s, e) => states.Add(e.SurveyState);
                rtk.XFillStateChanged += (s, e) => xFill.Add(e.State);
                rtk.ReferenceStationUpdated += (s, e) => station = e.ReferenceStation;

                // The third argument enables XFill, which takes over when the caster is lost later
                // in this test.
                IAsyncResult start = rtk.BeginStartSurvey(NtripSettings(rtk, caster.Port, "SIMBASE1_RTCM3", true), null);
                test.Pump(() => start.IsCompleted);
                rtk.EndStartSurvey(start);

                // The start reports Connecting, then WaitingForCorrections, then Surveying, with
                // nothing in between.
                Assert.Equal("Connecting WaitingForCorrections Surveying", string.Join(" ", states));
                // The station of the table line, sent as RTCM 1006: 48.1368 N 11.5681 E, h=515.250, ah=1.5, id=101.
                Assert.Equal("SIMBASE1_RTCM3", station.Name);
                Assert.Equal(101, station.ID);
                Assert.Equal(1.5, station.AntennaHeight, 4);
                // Station coordinates arrive in radians and are compared in degrees to seven
                // decimals; height is compared in metres to three.
                Assert.Equal(48.1368, station.Coordinates.Latitude * 180 / Math.PI, 7);
                Assert.Equal(11.5681, station.Coordinates.Longitude * 180 / Math.PI, 7);
                Assert.Equal(515.25, station.Coordinates.Height, 3);
                test.Pump(() => receiver.SolutionType.ToString().StartsWith("Rtk"), 5000);

                // The caster goes away: XFill (active) bridges the loss.
                caster.Dispose();
                test.Pump(() => xFill.LastOrDefault() == XFillState.Active);
                // XFill reports Ready when the survey starts and Active once corrections stop,
                // while the survey itself stays in Surveying.
                Assert.Equal("Ready Active", string.Join(" ", xFill));
                Assert.Equal(SurveyState.Surveying, rtk.SurveyState);
                // Disconnecting the receiver is enough to bring the survey back to Idle.
                receiver.BeginDisconnect(null);
                test.Pump(() => rtk.SurveyState == SurveyState.Idle);
            }
        }

        [Fact]
        public void NtripUnknownMountPointAsksForOneFromTheCastersSourceTable()
        {
            using (var test = new UiTest())
            using (Caster caster = StartCaster())
            {
                SimGnssReceiver receiver = ConnectedReceiver(test);
                var rtk = (ISsiRtkSurvey)receiver.GetInterface(typeof(ISsiRtkSurvey));
                var statusTexts = new List<string>();
                // listed stays null unless the dialog is actually shown, so the comparison with
                // the source table below also proves the dialog appeared.
                List<string> listed = null;

                // Chosen from the dialog as the RTK panel does: the survey goes on with that mount point.
                var settings = NtripSettings(rtk, caster.Port, "TVN_RTCM_31", false);
                ((ICorrectionDataSourceNTRIPSettings)settings.CorrectionDataSource).MountPointRequested += (s, e) =>
                {
                    Assert.Equal("TVN_RTCM_31", e.MountPoint);
                    // The dialog loads the table through the callback in the event arguments and
                    // reports its progress through statusTexts.Add.
                    var dialog = new SourceTableDialog(e.LoadMountPointSourceTable, statusTexts.Add);
                    // OnModal runs this body while the dialog is shown modally. It waits for the
                    // list to fill, records it, selects the second entry and presses OK.
                    test.OnModal<SourceTableDialog>(d =>
                    {
                        var list = (ListView)d.Controls.Find("listViewMountPoints", true)[0];
                        test.Pump(() => list.Items.Count > 0);
                        listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                        list.Items[1].Selected = true;
                        ((Button)d.Controls.Find("buttonOk", true)[0]).PerformClick();
                    });
                    // Only an OK result writes the chosen mount point back into the event
                    // arguments, and the survey then connects with that name.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        e.MountPoint = dialog.SelectedMountPoint;
                    }
                };
                ReferenceStation station = null;
                rtk.ReferenceStationUpdated += (s, e) => station = e.ReferenceStation;
                IAsyncResult start = rtk.BeginStartSurvey(settings, null);
                test.Pump(() => start.IsCompleted);
                rtk.EndStartSurvey(start);

                // The expected names are field 1 of each "STR;" line; for example,
                // "STR;SIMBASE1_RTCM3;…" gives SIMBASE1_RTCM3.
                string[] mountPoints = File.ReadAllLines(SourceTableFile()).Where(l => l.StartsWith("STR;")).Select(l => l.Split(';')[1]).ToArray();
                Assert.Equal(mountPoints, listed);
                Assert.Equal(new[] { "Loading source table", "Source table loaded: 2 mount points" }, statusTexts);
                Assert.Equal(mountPoints[1], station.Name);
                // The second source table entry streams station 102, just as the first streams 101
                // in the previous test.
                Assert.Equal(102, station.ID);
                // The survey's stored settings keep the mount point chosen in the dialog, not the
                // one requested.
                Assert.Equal(mountPoints[1], ((ICorrectionDataSourceNTRIPSettings)rtk.SurveySettings.CorrectionDataSource).MountPoint);
                EndSurvey(test, rtk);

                // No mount point chosen: the start fails.
                start = rtk.BeginStartSurvey(NtripSettings(rtk, caster.Port, "TVN_RTCM_31", false), null);
                test.Pump(() => start.IsCompleted);
                var error = Assert.Throws<InvalidOperationException>(() => rtk.EndStartSurvey(start));
                Assert.Equal("The caster does not know the mount point 'TVN_RTCM_31'.", error.Message);
                Assert.Equal(SurveyState.Idle, rtk.SurveyState);
                receiver.BeginDisconnect(null);
            }
        }

        [Fact]
        public void SurveyStatesRefuseASecondStartAnEndWhenIdleAndACancelWithoutStart()
        {
            using (var test = new UiTest())
            using (Caster caster = StartCaster())
            {
                SimGnssReceiver receiver = ConnectedReceiver(test);
                var rtk = (ISsiRtkSurvey)receiver.GetInterface(typeof(ISsiRtkSurvey));
                Assert.Equal(SurveyState.Idle, rtk.SurveyState);
                // Cancel without a start in progress throws at once rather than through an async
                // result.
                Assert.Throws<InvalidOperationException>(() => rtk.CancelStartSurvey());
                // End without a running survey completes its async call, and the error appears
                // only at EndEndSurvey.
                IAsyncResult end = rtk.BeginEndSurvey(null);
                test.Pump(() => end.IsCompleted);
                Assert.Equal("No survey is running.", Assert.Throws<InvalidOperationException>(() => rtk.EndEndSurvey(end)).Message);

                IAsyncResult start = rtk.BeginStartSurvey(NtripSettings(rtk, caster.Port, "SIMBASE2_RTCM3", false), null);
                test.Pump(() => start.IsCompleted);
                rtk.EndStartSurvey(start);
                // A second start while surveying is rejected at EndStartSurvey, and the first
                // survey carries on unaffected.
                IAsyncResult second = rtk.BeginStartSurvey(NtripSettings(rtk, caster.Port, "SIMBASE1_RTCM3", false), null);
                test.Pump(() => second.IsCompleted);
                Assert.Throws<InvalidOperationException>(() => rtk.EndStartSurvey(second));
                Assert.Equal(SurveyState.Surveying, rtk.SurveyState);

                // Without XFill the loss of the caster leaves the survey waiting for corrections.
                caster.Dispose();
                test.Pump(() => rtk.SurveyState == SurveyState.WaitingForCorrections);
                EndSurvey(test, rtk);
                receiver.BeginDisconnect(null);
            }
        }

        // ---- helpers ----

        /// <summary>
        /// The program connected to the receiver, once the RTK panel's own start (radio, as it is
        /// built) has finished, so that its status does not overwrite the one a test waits for.
        /// </summary>
        private static UiTest ConnectedGnss()
        {
            UiTest test = UiTest.Connected(UiTest.GnssReceiver);
            // Ten seconds are allowed for the RTK panel's automatic radio start to report its
            // status.
            test.Pump(() => test.StatusText == "RTK Survey start", 10000);
            return test;
        }

        /// <summary>The RTK panel's connection settings, once the survey the panel started as it was built has ended.</summary>
        private static RtkConnectionSettingsControl EndedRtkSettings(UiTest test)
        {
            var settings = UiTest.Field<RtkConnectionSettingsControl>(test.Panel<Control>("ISsiRTKSurvey"), "connectionSettingsControl");
            // Waiting for the end status keeps a later status from being overwritten by it.
            test.Click(settings, "buttonEndSurvey");
            test.Pump(() => test.StatusText == "RTK Survey end");
            return settings;
        }

        /// <summary>
        /// The grid's list view is reached through two private fields: the panel's grid control and
        /// that control's list.
        /// </summary>
        private static ListView Grid(UiTest test)
        {
            var panel = test.Panel<Control>("ISsiPositioning");
            return UiTest.Field<ListView>(UiTest.Field<UCPositioningGrid>(panel, "_positioningGrid"), "listView");
        }

        /// <summary>
        /// Row looks up the first item whose column 0 equals name and returns column 1. It returns
        /// null when no row matches, so equality checks inside Pump simply stay false.
        /// </summary>
        private static string Row(ListView list, string name)
        {
            ListViewItem item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == name);
            return item == null ? null : item.SubItems[1].Text;
        }

        private static string SourceTableFile()
        {
            // sourcetable.txt is read from the test assembly's base directory, which is where the
            // caster and the expected mount point list both get it.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sourcetable.txt");
        }

        private static Caster StartCaster()
        {
            var caster = new Caster(File.ReadAllLines(SourceTableFile()));
            // Port 0 lets the operating system pick a free port; tests read the actual port back
            // from caster.Port.
            caster.Start(0);
            return caster;
        }

        private static SimGnssReceiver ConnectedReceiver(UiTest test)
        {
            var receiver = new SimGnssReceiver();
            receiver.BeginConnect(new ConnectionSettings(ConnectionType.IP, new IConnectionParameter[] { new IPSettings { Host = "localhost", Port = 5000 } }), null);
            // A non-null ConnectionSettings is taken as the sign that the connect has finished.
            test.Pump(() => receiver.ConnectionSettings != null);
            return receiver;
        }

        /// <summary>Settings as the RTK controls make them: internet link, NTRIP source on loopback.</summary>
        private static SurveySettings NtripSettings(ISsiRtkSurvey rtk, int port, string mountPoint, bool xFill)
        {
            // The settings object comes from the same control factory the RTK panel uses, so its
            // defaults match what the panel would send.
            var source = (ICorrectionDataSourceNTRIPSettings)RtkControlFactory.CreateCorrectionDataSourceControl(CorrectionDataSourceType.NTRIP, rtk).CorrectionDataSource;
            source.ServerAddress = "127.0.0.1";
            source.ServerPort = port;
            source.MountPoint = mountPoint;
            // Without XFill the feature list is empty, so the survey has nothing to bridge a lost
            // caster.
            var features = xFill ? new[] { RtkControlFactory.CreateRtkFeatureControl(RtkFeatureType.XFill, rtk).RtkFeature } : new IRtkFeature[0];
            return new SurveySettings(RtkControlFactory.CreateLinkParameterControl(LinkParameterType.Internet, rtk).LinkParameter, source, features);
        }

        private static void EndSurvey(UiTest test, ISsiRtkSurvey rtk)
        {
            // Ending the survey waits for completion and then calls EndEndSurvey, so any error is
            // thrown to the test that called it.
            IAsyncResult end = rtk.BeginEndSurvey(null);
            test.Pump(() => end.IsCompleted);
            rtk.EndEndSurvey(end);
        }
    }
}
