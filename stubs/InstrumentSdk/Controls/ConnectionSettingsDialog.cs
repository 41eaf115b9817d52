// Stand-in for the instrument SDK: the dialog in which the user chooses how to reach a sensor,
// a connection type and the parameters of that type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Trimble.Ssi.Connection;

namespace Trimble.Ssi.Components.Controls.Connection
{
    public class ConnectionSettingsDialog : Form
    {
        private readonly ComboBox _comboBoxConnectionType = new ComboBox { Name = "_comboBoxConnectionType", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _textBoxHost = new TextBox { Name = "_textBoxHost" };
        private readonly TextBox _textBoxPort = new TextBox { Name = "_textBoxPort", Text = "5000" };
        private readonly TextBox _textBoxAddress = new TextBox { Name = "_textBoxAddress" };
        private readonly TextBox _textBoxChannel = new TextBox { Name = "_textBoxChannel", Text = "1" };
        private readonly TextBox _textBoxNetworkId = new TextBox { Name = "_textBoxNetworkId", Text = "1" };
        private readonly Button _buttonOk = new Button { Name = "_buttonOk", Text = "OK" };

        public ConnectionSettingsDialog(ISensor sensor)
        {
            Text = "Connection Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 260;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 7 };
            AddRow(layout, "Connection Type:", _comboBoxConnectionType);
            AddRow(layout, "Host:", _textBoxHost);
            AddRow(layout, "Port:", _textBoxPort);
            AddRow(layout, "Address:", _textBoxAddress);
            AddRow(layout, "Channel:", _textBoxChannel);
            AddRow(layout, "Network ID:", _textBoxNetworkId);
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(_buttonOk);
            layout.Controls.Add(buttonCancel);
            Controls.Add(layout);
            AcceptButton = _buttonOk;
            CancelButton = buttonCancel;

            foreach (ConnectionType type in Enum.GetValues(typeof(ConnectionType)))
            {
                _comboBoxConnectionType.Items.Add(type);
            }

            _comboBoxConnectionType.SelectedIndexChanged += (s, e) => UpdateFields();
            _comboBoxConnectionType.SelectedItem = sensor != null && sensor.ConnectionSettings != null
                ? sensor.ConnectionSettings.ConnectionType
                : ConnectionType.IP;
            _buttonOk.Click += OnOk;
        }

        public ConnectionType ConnectionType
        {
            get { return (ConnectionType)_comboBoxConnectionType.SelectedItem; }
        }

        /// <summary>The parameters entered for the chosen connection type.</summary>
        public IEnumerable<IConnectionParameter> ConnectionParameters
        {
            get
            {
                IConnectionParameter parameter;
                switch (ConnectionType)
                {
                    case ConnectionType.IP:
                        parameter = new IPSettings { Host = _textBoxHost.Text.Trim(), Port = ParseInt(_textBoxPort) };
                        break;
                    case ConnectionType.BluetoothSocket:
                        parameter = new BluetoothSocketSettings { Address = _textBoxAddress.Text.Trim() };
                        break;
                    case ConnectionType.Radio:
                        parameter = new RadioSettings
                        {
                            Channel = ParseInt(_textBoxChannel),
                            NetworkId = ParseInt(_textBoxNetworkId),
                            Port = ParseInt(_textBoxPort)
                        };
                        break;
                    case ConnectionType.Bluetooth:
                        parameter = new BluetoothSettings { Port = ParseInt(_textBoxPort) };
                        break;
                    default:
                        parameter = new SerialSettings { Port = ParseInt(_textBoxPort) };
                        break;
                }

                return new IConnectionParameter[] { parameter };
            }
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            layout.Controls.Add(new Label { Text = label, AutoSize = true });
            control.Dock = DockStyle.Fill;
            layout.Controls.Add(control);
        }

        private static int ParseInt(TextBox textBox)
        {
            return int.Parse(textBox.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private void UpdateFields()
        {
            _textBoxHost.Enabled = ConnectionType == ConnectionType.IP;
            _textBoxAddress.Enabled = ConnectionType == ConnectionType.BluetoothSocket;
            _textBoxPort.Enabled = ConnectionType != ConnectionType.BluetoothSocket;
            _textBoxChannel.Enabled = _textBoxNetworkId.Enabled = ConnectionType == ConnectionType.Radio;
        }

        private void OnOk(object sender, EventArgs e)
        {
            try
            {
                GC.KeepAlive(ConnectionParameters);
            }
            catch (FormatException)
            {
                MessageBox.Show(this, "Please enter whole numbers for port, channel and network ID.", Text);
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
