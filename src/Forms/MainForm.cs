/*
 * Hosts the whole program. The driver chosen in the combo box becomes an ISensor with a UCSensor
 * panel on the left, and every connection state change rebuilds the tabs on the right. CloseSensor
 * tears down the previous sensor before a new driver loads and also when the form is disposed. The
 * form serves as the status display for every panel, so each entry point that touches controls
 * first checks InvokeRequired.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Connection;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.SampleApp.Controls;

namespace Trimble.Ssi.SampleApp.Forms
{
    /// <summary>
    /// The main window: the user picks a driver, connects its sensor in UCSensor, and gets one tab
    /// per interface panel of the "Default" configuration that the connected sensor offers.
    /// </summary>
    internal class MainForm : Form, IStatusDisplay
    {
        private readonly MyApplication _application;
        private readonly ComboBox _comboBoxDrivers = new ComboBox { Name = "_comboBoxDrivers", DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly Panel _panelSensor = new Panel { Dock = DockStyle.Left, Width = 400 };
        private readonly TabControl _tabControlInterfaces = new TabControl { Name = "_tabControlInterfaces", Dock = DockStyle.Fill };
        private readonly ToolStripStatusLabel _statusLabel = new ToolStripStatusLabel { Name = "_statusLabel" };
        private ISensor _sensor;
        private UCSensor _ucSensor;

        public MainForm(MyApplication application)
        {
            _application = application;
            Text = "SSI Sample Application";
            ClientSize = new Size(1200, 750);

            var panelDriver = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            panelDriver.Controls.Add(new Label { Text = "Driver:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            panelDriver.Controls.Add(_comboBoxDrivers);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(_statusLabel);

            // The Fill control is added first because docking lays out the last-added controls
            // first: the status strip and driver row take their edges, the sensor panel takes the
            // left, and the tabs fill what remains.
            Controls.Add(_tabControlInterfaces);
            Controls.Add(_panelSensor);
            Controls.Add(panelDriver);
            Controls.Add(statusStrip);

            _comboBoxDrivers.Items.AddRange(_application.DriverManager.ListDrivers().Cast<object>().ToArray());
            _comboBoxDrivers.SelectedIndexChanged += OnDriverChanged;
            // Set after the handler is attached so the first driver loads at once; this needs at
            // least one driver, because index 0 of an empty list throws.
            _comboBoxDrivers.SelectedIndex = 0;
        }

        #region IStatusDisplay

        public void SetOperationBegin(string operation)
        {
            ShowStatus(operation + " in progress", SystemColors.ControlText);
        }

        public void SetOperationSuccess(string operation)
        {
            ShowStatus(operation, SystemColors.ControlText);
        }

        public void SetOperationFail(string operation, Exception exception)
        {
            ShowStatus(operation + " failed: " + exception.Message, Color.Red);
        }

        public void SetStatusText(string text)
        {
            ShowStatus(text, SystemColors.ControlText);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseSensor();
            }

            base.Dispose(disposing);
        }

        private void ShowStatus(string text, Color color)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the update and returns, so an SDK thread reporting status
                // does not wait for the UI thread.
                BeginInvoke(new Action<string, Color>(ShowStatus), text, color);
                return;
            }

            _statusLabel.Text = text;
            _statusLabel.ForeColor = color;
        }

        private void OnDriverChanged(object sender, EventArgs e)
        {
            // The previous sensor and its tabs are dropped first; if the new driver fails to load,
            // the form is left with no sensor and no sensor panel.
            CloseSensor();
            try
            {
                _sensor = _application.DriverManager.CreateSensor((string)_comboBoxDrivers.SelectedItem);
            }
            catch (Exception ex)
            {
                SetOperationFail("Load driver", ex);
                return;
            }

            _sensor.ConnectionStateChanged += OnConnectionStateChanged;
            _ucSensor = new UCSensor(this, _sensor) { Dock = DockStyle.Fill };
            _panelSensor.Controls.Add(_ucSensor);
        }

        private void CloseSensor()
        {
            ClearInterfacePanels();
            if (_sensor == null)
            {
                return;
            }

            // Unhooked before disconnecting so the disconnect's state change cannot rebuild tabs
            // for a sensor being dropped.
            _sensor.ConnectionStateChanged -= OnConnectionStateChanged;
            // A non-null ConnectionSettings counts as connected, as in OnConnectionStateChanged;
            // the disconnect is started without a callback and is not awaited.
            if (_sensor.ConnectionSettings != null)
            {
                _sensor.BeginDisconnect(null);
            }

            _ucSensor.Dispose();
            _sensor = null;
        }

        private void OnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ConnectionStateChangedEventArgs>(OnConnectionStateChanged), sender, e);
                return;
            }

            // The tabs are cleared on every change so a reconnect never duplicates them; the null
            // check covers a sensor closed while this call was queued.
            ClearInterfacePanels();
            if (_sensor != null && _sensor.ConnectionSettings != null)
            {
                CreateInterfacePanels();
            }
        }

        /// <summary>
        /// Adds a tab for each entry of the "Default" configuration whose interfaces the sensor all
        /// offers; the panel gets the status display and the interfaces in the entry's order.
        /// </summary>
        private void CreateInterfacePanels()
        {
            // First throws when no configuration is named Default, and only the first such
            // configuration is used.
            InterfaceConfiguration configuration = _application.Configurations.First(c => c.Name == "Default");
            foreach (InterfaceInfo info in configuration.Interfaces)
            {
                List<ISsiInterface> interfaces = info.Interfaces.Select(t => _sensor.GetInterface(t)).ToList();
                // One missing interface skips the whole entry.
                if (interfaces.Any(i => i == null))
                {
                    continue;
                }

                try
                {
                    var arguments = new object[] { this }.Concat(interfaces).ToArray();
                    // Example: an entry listing two interface types needs a control constructor
                    // taking (IStatusDisplay, first, second). A control without one throws here,
                    // the failure is reported, and the remaining entries are still built.
                    var control = (Control)Activator.CreateInstance(info.Control, arguments);
                    control.Dock = DockStyle.Fill;
                    var page = new TabPage(info.Name) { Name = info.Name };
                    page.Controls.Add(control);
                    _tabControlInterfaces.TabPages.Add(page);
                }
                catch (Exception ex)
                {
                    SetOperationFail("Create panel " + info.Name, ex);
                }
            }
        }

        private void ClearInterfacePanels()
        {
            // Copied to a list because pages cannot be removed while the live collection is being
            // enumerated. Remove does not dispose, so each page and its panel are disposed here.
            foreach (TabPage page in _tabControlInterfaces.TabPages.Cast<TabPage>().ToList())
            {
                _tabControlInterfaces.TabPages.Remove(page);
                page.Dispose();
            }
        }
    }
}
