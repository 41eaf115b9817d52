/*
 * Two UI tests start the main form through UiTest. One connects a simulated sensor over IP, checks
 * the listed connection parameters and the timed status, then disconnects. The other enters an
 * empty host and expects a red refusal.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SampleApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void ConnectShowsTheConnectionAndDisconnectEndsIt()
        {
            using (UiTest test = UiTest.Connected(UiTest.TotalStation))
            {
                // Each row joins an item's text with its second column, so the expected strings
                // hold only if the labels carry their own colon.
                var rows = UiTest.Field<ListView>(test.UCSensor, "_lvParameters").Items.Cast<ListViewItem>()
                    .Select(i => i.Text + i.SubItems[1].Text).ToList();
                Assert.Equal(new[] { "Connection Type:IP", "Port:5000", "Host:localhost" }, rows);
                // The status arrives asynchronously, so messages are pumped until the connect
                // report appears. Its timing must show two decimals followed by sec.
                test.Pump(() => test.StatusText.StartsWith("Connect succeeded"));
                Assert.Matches(@"^Connect succeeded in \d+\.\d\dsec$", test.StatusText);

                test.Click(test.UCSensor, "_btnDisconnect");
                test.Pump(() => test.StatusText.StartsWith("Disconnect succeeded"));
                // Disconnect keeps the sensor object but clears its connection settings back to
                // null.
                Assert.Null(test.Sensor.ConnectionSettings);
            }
        }

        [Fact]
        public void ConnectWithAnEmptyHostIsRefusedInRed()
        {
            using (var test = new UiTest())
            {
                test.ChooseDriver(UiTest.GnssReceiver);
                test.Connect("", "5000");
                test.Pump(() => test.StatusIsRed);
                Assert.Equal("Connect sensor failed: The host must not be empty.", test.StatusText);
                Assert.Null(test.Sensor.ConnectionSettings);
            }
        }
    }
}
