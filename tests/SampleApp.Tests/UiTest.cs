using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Trimble.Ssi.Components.Controls.Connection;
using Trimble.Ssi.Connection;
using Trimble.Ssi.SampleApp;
using Trimble.Ssi.SampleApp.Controls;
using Trimble.Ssi.SampleApp.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SampleApp.Tests
{
    /// <summary>
    /// Drives the program as a user does: the main form shown, a driver chosen, the sensor connected
    /// through the connection dialog, and the panels reached through their tabs.
    /// </summary>
    internal sealed class UiTest : IDisposable
    {
        public const string TotalStation = "Simulated Total Station";
        public const string GnssReceiver = "Simulated GNSS Receiver";

        private readonly SynchronizationContext _previousContext = SynchronizationContext.Current;

        public UiTest()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new MainForm(new MyApplication());
            var label = Field<ToolStripStatusLabel>(Form, "_statusLabel");
            label.TextChanged += (s, e) => Statuses.Add(label.Text);
            Form.Show();
        }

        /// <summary>Every text the status strip has shown, in order: panels report at any time.</summary>
        public List<string> Statuses { get; } = new List<string>();

        public MainForm Form { get; private set; }

        public ISensor Sensor
        {
            get { return Field<ISensor>(Form, "_sensor"); }
        }

        public string StatusText
        {
            get { return Field<ToolStripStatusLabel>(Form, "_statusLabel").Text; }
        }

        public bool StatusIsRed
        {
            get { return Field<ToolStripStatusLabel>(Form, "_statusLabel").ForeColor == System.Drawing.Color.Red; }
        }

        /// <summary>Starts the program, chooses the driver and connects its sensor over IP.</summary>
        public static UiTest Connected(string driver)
        {
            var test = new UiTest();
            test.ChooseDriver(driver);
            test.Connect("localhost", "5000");
            test.Pump(() => test.Sensor.ConnectionSettings != null && Field<TabControl>(test.Form, "_tabControlInterfaces").TabPages.Count > 0);
            return test;
        }

        public void ChooseDriver(string driver)
        {
            Field<ComboBox>(Form, "_comboBoxDrivers").SelectedItem = driver;
            Pump(() => UCSensor != null);
        }

        public UCSensor UCSensor
        {
            get { return Field<UCSensor>(Form, "_ucSensor"); }
        }

        /// <summary>Clicks Connect... and fills the connection dialog with an IP host and port.</summary>
        public void Connect(string host, string port)
        {
            OnModal<ConnectionSettingsDialog>(dialog =>
            {
                Field<ComboBox>(dialog, "_comboBoxConnectionType").SelectedItem = ConnectionType.IP;
                Field<TextBox>(dialog, "_textBoxHost").Text = host;
                Field<TextBox>(dialog, "_textBoxPort").Text = port;
                Field<Button>(dialog, "_buttonOk").PerformClick();
            });
            Click(UCSensor, "_btnConnect");
        }

        /// <summary>Selects the tab of the interface and returns its panel once it is loaded.</summary>
        public T Panel<T>(string interfaceName) where T : Control
        {
            var tabs = Field<TabControl>(Form, "_tabControlInterfaces");
            Pump(() => tabs.TabPages.ContainsKey(interfaceName));
            TabPage page = tabs.TabPages[interfaceName];
            tabs.SelectedTab = page;
            Pump(() => page.Controls.Count > 0 && page.Controls[0].Visible);
            Pump(100);
            return (T)page.Controls[0];
        }

        /// <summary>
        /// Shows a panel built on an instrument double in a tab of its own, as the main form shows
        /// the sensor's panels, and returns it once it is loaded.
        /// </summary>
        public T Show<T>(Func<IStatusDisplay, T> create) where T : Control
        {
            T panel = create(Form);
            panel.Dock = DockStyle.Fill;
            var page = new TabPage(typeof(T).Name) { Name = typeof(T).Name };
            page.Controls.Add(panel);
            Field<TabControl>(Form, "_tabControlInterfaces").TabPages.Add(page);
            return Panel<T>(page.Name);
        }

        /// <summary>Clicks Disconnect and waits until the main form has closed every panel.</summary>
        public void Disconnect()
        {
            Click(UCSensor, "_btnDisconnect");
            Pump(() => Field<TabControl>(Form, "_tabControlInterfaces").TabPages.Count == 0);
        }

        /// <summary>The disposed controls that the events of the source would still call back.</summary>
        public static IEnumerable<Control> DisposedSubscribers(object source)
        {
            var subscribers = new List<Control>();
            for (Type type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var handlers = field.GetValue(source) as Delegate;
                    if (handlers != null)
                    {
                        subscribers.AddRange(handlers.GetInvocationList().Select(h => h.Target).OfType<Control>().Where(c => c.IsDisposed));
                    }
                }
            }

            return subscribers;
        }

        public bool HasTab(string interfaceName)
        {
            return Field<TabControl>(Form, "_tabControlInterfaces").TabPages.ContainsKey(interfaceName);
        }

        /// <summary>Clicks the button held in the named field of the owner.</summary>
        public void Click(object owner, string buttonField)
        {
            var button = Field<Button>(owner, buttonField);
            Assert.True(button.Enabled && button.Visible, buttonField + " cannot be clicked");
            button.PerformClick();
        }

        /// <summary>
        /// Handles the next modal form of the given type while a modal loop runs (a dialog or a
        /// message box): the handler must close it.
        /// </summary>
        public void OnModal<TForm>(Action<TForm> handle) where TForm : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f != Form && f.Visible);
                if (form != null)
                {
                    timer.Dispose();
                    handle(form);
                }
            };
            timer.Start();
        }

        /// <summary>Processes messages until the condition holds; fails after the timeout.</summary>
        public void Pump(Func<bool> condition, int timeoutMs = 5000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    throw new TimeoutException("Condition not met; status: " + StatusText);
                }

                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Processes messages for the given time.</summary>
        public void Pump(int milliseconds)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Reads a private field of the owner or of its base classes.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }

            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public void Dispose()
        {
            Form.Dispose();
            Pump(200);
            SynchronizationContext.SetSynchronizationContext(_previousContext);
        }
    }
}
