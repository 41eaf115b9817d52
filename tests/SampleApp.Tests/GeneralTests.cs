/*
 * Checks the sample app's general instrument panels, built by the main form on connect, against
 * the simulated total station and GNSS receiver. Each test opens a connected UiTest and finds a
 * panel by its interface key. It reads the panel's list views as name=value rows or sets its
 * boxes, clicks buttons, and checks the status strip. Several tests set a value through one panel
 * and read it back through another panel or through Get, so each pair of calls must run in the
 * order shown. Timed tests pump the message loop for a fixed time or until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.SampleApp.Controls;
using Trimble.Ssi.SampleApp.Controls.PowerSources;
using Xunit;

namespace SampleApp.Tests
{
    /// <summary>
    /// Sensor properties, service info, debug procedures, option code, power and radio configuration,
    /// through their panels as the main form builds them.
    /// </summary>
    public class GeneralTests
    {
        [Fact]
        public void SensorPropertiesListWhatTheInstrumentHasAndLeaveOutTheRest()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCSensorProperties>("ISsiSensorProperties");
                // The exact list shows that the total station gives only these five rows and no
                // row for any other property.
                Assert.Equal(new[]
                {
                    "Name=Simulated Total Station", "Model=SimStation S5", "SerialNumber=TS51000042", "Firmware=R2.4.1",
                    "FirmwareWarrantyDate=" + new DateTime(2027, 6, 30).ToShortDateString()
                }, Rows(panel, "listViewSensorProperties"));
            }

            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                var panel = test.Panel<UCSensorProperties>("ISsiSensorProperties");
                List<string> rows = Rows(panel, "listViewSensorProperties");
                // The receiver gives nine rows; three are pinned down and the rest are checked
                // only by count.
                Assert.Equal(9, rows.Count);
                Assert.Contains("ReceiverId=482913", rows);
                Assert.Contains("NumberOfChannels=336", rows);
                Assert.Contains("XFillExpirationDate=" + new DateTime(2027, 4, 15).ToShortDateString(), rows);
            }
        }

        [Fact]
        public void ServiceInfoShowsTheRowsAndUpdateReadsThemAgain()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCServiceInfo>("ISsiServiceInfo");
                Assert.Equal(new[]
                {
                    "Next Service Date=" + new DateTime(2027, 3, 1).ToShortDateString(), "Runtime Left=766 h",
                    "Runtime=1234 h", "Is Service Required=No", "Is Laser Service Required=No",
                    "Laser Low Power Runtime=310 h", "Laser High Power Runtime=45 h"
                }, Rows(panel, "listViewServiceInfo"));

                string firstUpdate = UiTest.Field<TextBox>(panel, "tbLastUpdated").Text;
                // Waits just over a second, so the second Update's time can be strictly later than
                // the first even if the text shows whole seconds.
                test.Pump(1100);
                test.Click(panel, "btnUpdate");
                string secondUpdate = UiTest.Field<TextBox>(panel, "tbLastUpdated").Text;
                Assert.True(DateTime.Parse(secondUpdate, CultureInfo.InvariantCulture) > DateTime.Parse(firstUpdate, CultureInfo.InvariantCulture));
                // Update must refresh the time and keep the same seven rows.
                Assert.Equal(7, Rows(panel, "listViewServiceInfo").Count);
                Assert.Equal("Getting service information", test.StatusText);
            }
        }

        [Fact]
        public void ServiceInfoOfTheReceiverHasNoLaserRows()
        {
            using (UiTest test = UiTest.Connected(UiTest.GnssReceiver))
            {
                var panel = test.Panel<UCServiceInfo>("ISsiServiceInfo");
                // Only the names before '=' are compared: the receiver has the first four rows and
                // no laser rows.
                Assert.Equal(new[] { "Next Service Date", "Runtime Left", "Runtime", "Is Service Required" },
                    Rows(panel, "listViewServiceInfo").Select(r => r.Split('=')[0]));
            }
        }

        [Fact]
        public void DebugProcedureRunsAndShowsTheInstrumentsReport()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var radio = test.Panel<UCRadioConfiguration>("ISsiRadioConfiguration");
                // The radio is set to channel 12 and network id 200 first, so the Report radio
                // procedure has known values to report.
                UiTest.Field<TextBox>(radio, "_textBoxChannel").Text = "12";
                UiTest.Field<TextBox>(radio, "_textBoxNetworkId").Text = "200";
                test.Click(radio, "_buttonSet");

                var panel = test.Panel<UCDebugProcedures>("ISsiDebugProcedures");
                var procedures = UiTest.Field<ListBox>(panel, "_listBoxProcedures");
                Assert.Contains("Report pointing", procedures.Items.Cast<string>());
                procedures.SelectedItem = "Report radio";
                test.Click(panel, "_buttonRun");
                // The result box is checked once the status shows that the procedure ran.
                test.Pump(() => test.StatusText == "Running debug procedure");
                Assert.Equal("Channel 12, network id 200", UiTest.Field<TextBox>(panel, "_textBoxResult").Text);
            }
        }

        [Fact]
        public void OptionCodeInstallIsRefusedEvenWhenEmpty()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCOptionCode>("ISsiOptionCode");
                UiTest.Field<TextBox>(panel, "textBoxOptionCode").Text = "ABCD-1234-EFGH";
                test.Click(panel, "buttonInstall");
                // The first refusal turns the status red, and the message quotes the refused code.
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Install option code failed: The instrument refused the option code 'ABCD-1234-EFGH'.", test.StatusText);

                UiTest.Field<TextBox>(panel, "textBoxOptionCode").Text = "";
                test.Click(panel, "buttonInstall");
                // The status is already red from the first refusal, so this waits for the message
                // ending in an empty quoted code instead.
                test.Pump(() => test.StatusText.EndsWith("''."));
                Assert.True(test.StatusIsRed);
                Assert.Equal("Install option code failed: The instrument refused the option code ''.", test.StatusText);
            }
        }

        [Fact]
        public void PowerListsTheSourcesOfTheChosenKindAndTheCurrentOne()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCPower>("ISsiPower");
                var kinds = UiTest.Field<ComboBox>(panel, "_comboBoxPowerSourceTypes");
                var list = UiTest.Field<FlowLayoutPanel>(panel, "_flowLayoutPanelPowerSourceControls");
                // Index 0 lists the external source. Describe gives each control as its group
                // title followed by its text boxes' values.
                Assert.Equal(new[] { "External power: Yes 12.6 V" }, list.Controls.Cast<Control>().Select(Describe));

                kinds.SelectedIndex = 1;
                // Index 1 lists both batteries and index 2 the radio battery; each change of kind
                // refreshes the list.
                Assert.Equal(new[] { "Battery A: 80 % Yes", "Battery B: 55 % Yes" }, list.Controls.Cast<Control>().Select(Describe));
                kinds.SelectedIndex = 2;
                Assert.Equal(new[] { "Radio battery: 90 %" }, list.Controls.Cast<Control>().Select(Describe));
                Assert.Equal("Get power sources", test.StatusText);

                test.Click(panel, "_buttonGetCurrentPowerSources");
                var current = UiTest.Field<Panel>(panel, "_panelCurrentPowerSourceControl");
                // After Get, the current source on the connected station is external power.
                Assert.IsType<ExternalPowerControl>(current.Controls[0]);
            }
        }

        [Fact]
        public void PowerShowsTheTimeAndTheNewSourceWhenTheInstrumentChangesIt()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCPower>("ISsiPower");
                var lastChange = UiTest.Field<TextBox>(panel, "_textBoxLastChange");
                var current = UiTest.Field<Panel>(panel, "_panelCurrentPowerSourceControl");
                // Empty until the station reports a change of power source.
                Assert.Equal("", lastChange.Text);

                // The simulation pulls the external power cable out on its first tick: the instrument
                // goes on to the fuller of its two batteries.
                test.Pump(() => lastChange.Text != "", 5000);
                // The time shown must lie within two seconds of now, so the change is shown when
                // it happens.
                Assert.InRange(DateTime.Now - DateTime.Parse(lastChange.Text), TimeSpan.Zero, TimeSpan.FromSeconds(2));
                // Battery A at 80 % is fuller than Battery B at 55 %, so it becomes the current
                // source.
                Assert.Equal("Battery A: 80 % No", Describe(current.Controls[0]));

                // The next tick plugs it in again.
                string firstChange = lastChange.Text;
                test.Pump(() => current.Controls[0] is ExternalPowerControl, 5000);
                Assert.Equal("External power: Yes 12.6 V", Describe(current.Controls[0]));
                // The second change gets its own, newer time.
                Assert.NotEqual(firstChange, lastChange.Text);
            }
        }

        [Fact]
        public void RadioConfigurationGetAfterSetShowsWhatWasSet()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCRadioConfiguration>("ISsiRadioConfiguration");
                var channel = UiTest.Field<TextBox>(panel, "_textBoxChannel");
                var networkId = UiTest.Field<TextBox>(panel, "_textBoxNetworkId");
                // The station starts at channel 3 and network id 17.
                Assert.Equal("3/17", channel.Text + "/" + networkId.Text);

                channel.Text = "7";
                networkId.Text = "99";
                test.Click(panel, "_buttonSet");
                Assert.Equal("Setting radio configuration", test.StatusText);
                // Both boxes are cleared so that the values after Get can only come from the
                // station.
                channel.Text = networkId.Text = "";
                test.Click(panel, "_buttonGet");
                Assert.Equal("7/99", channel.Text + "/" + networkId.Text);
            }
        }

        [Fact]
        public void RadioConfigurationRefusesValuesOutOfRangeAndSetsNeither()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                var panel = test.Panel<UCRadioConfiguration>("ISsiRadioConfiguration");
                var channel = UiTest.Field<TextBox>(panel, "_textBoxChannel");
                var networkId = UiTest.Field<TextBox>(panel, "_textBoxNetworkId");

                channel.Text = "25";
                networkId.Text = "99";
                // Channel 25 is above the range 1 to 24, so Set fails with a red status.
                test.Click(panel, "_buttonSet");
                Assert.True(test.StatusIsRed);
                Assert.Equal("Setting radio configuration failed: The channel 25 is out of range 1 to 24.", test.StatusText);

                // Channel 24 is in range, but network id 0 is below the range 1 to 255, so this
                // Set fails too.
                channel.Text = "24";
                networkId.Text = "0";
                test.Click(panel, "_buttonSet");
                Assert.Equal("Setting radio configuration failed: The network id 0 is out of range 1 to 255.", test.StatusText);

                test.Click(panel, "_buttonGet");
                // Get still shows 3/17: neither refused Set changed anything, not even the second
                // one, whose channel alone was valid.
                Assert.Equal("3/17", channel.Text + "/" + networkId.Text);
            }
        }

        private static List<string> Rows(Control panel, string listViewField)
        {
            // One row per item: its text and its second column joined by '='.
            return UiTest.Field<ListView>(panel, listViewField).Items.Cast<ListViewItem>()
                .Select(i => i.Text + "=" + i.SubItems[1].Text).ToList();
        }

        /// <summary>The source's name (the group title) and the values its control shows.</summary>
        private static string Describe(Control powerSourceControl)
        {
            // Single throws unless the control holds exactly one group box, whose title names the
            // source.
            var group = powerSourceControl.Controls.OfType<GroupBox>().Single();
            return group.Text + ": " + string.Join(" ", group.Controls.OfType<TextBox>().Select(t => t.Text));
        }
    }
}
