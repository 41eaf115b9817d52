/*
 * Lets the user connect a sensor, cancel a connect in progress or disconnect it, and lists the
 * sensor's current connection settings. Each button starts an asynchronous Begin call whose
 * callback returns to the UI thread with BeginInvoke, calls the matching End and reports the
 * result to the status display. The list is rebuilt on every ConnectionStateChanged event. Connect
 * and disconnect share _startTime so the elapsed time can be reported.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Trimble.Ssi.Connection;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.SampleApp.Controls
{
	public partial class UCSensor : UserControl
	{
		private readonly ISensor _sensor;
		private readonly IStatusDisplay _status;

	    /// <summary>
	    /// Written just before BeginConnect or BeginDisconnect and read in their completion
	    /// handlers; with one field, the most recent start wins.
	    /// </summary>
	    private DateTime _startTime;

		public UCSensor(IStatusDisplay status, ISensor sensor)
		{
			_sensor = sensor;
            _status = status;

            // Dispose removes this handler, so the sensor does not keep a reference to this
            // control after disposal.
            _sensor.ConnectionStateChanged += OnConnectionStateChanged;

            InitializeComponent();
            // Shows whatever settings the sensor already holds when the control is created.
            UpdateControls();
        }

		private void UpdateControls()
		{
			_lvParameters.Enabled = _sensor.ConnectionSettings != null;
			UpdateConnectionParameters();
		}

        private void UpdateConnectionParameters()
        {
			// Rows are rebuilt from scratch on every refresh; with no settings the list stays
			// empty and disabled.
			_lvParameters.Items.Clear();
            ConnectionSettings connectionSettings = _sensor.ConnectionSettings;

            if (connectionSettings == null)
            {
                _lvParameters.Enabled = false;
                return;
            }

            _lvParameters.Enabled = true;
            // Each GetParameter lookup below is independent, so every parameter kind present adds
            // its own rows and labels such as "Port:" can repeat; for example, IP settings plus a
            // PIN give the rows Connection Type, Port, Host, PIN.
            _lvParameters.Items.Add(new ListViewItem(new[] { "Connection Type:", connectionSettings.ConnectionType.ToString() }));

			var bluetooth = connectionSettings.GetParameter<IConnectionParameterBluetoothSettings>();
			if (bluetooth != null)
			{
				_lvParameters.Items.Add(new ListViewItem(new[] { "Port:", bluetooth.Port.ToString(CultureInfo.InvariantCulture) }));
			}

			var bluetoothSocket = connectionSettings.GetParameter<IConnectionParameterBluetoothSocketSettings>();
			if (bluetoothSocket != null)
			{
				_lvParameters.Items.Add(new ListViewItem(new[] { "Address:", bluetoothSocket.Address }));
			}

			var ip = connectionSettings.GetParameter<IConnectionParameterIPSettings>();
			if (ip != null)
			{
				_lvParameters.Items.Add(new ListViewItem(new[] { "Port:", ip.Port.ToString(CultureInfo.InvariantCulture) }));
				_lvParameters.Items.Add(new ListViewItem(new[] { "Host:", ip.Host.ToString(CultureInfo.InvariantCulture) }));
			}

			var radio = connectionSettings.GetParameter<IConnectionParameterRadioSettings>();
			if (radio != null)
			{
				_lvParameters.Items.Add(new ListViewItem(new[] { "Channel:", radio.Channel.ToString(CultureInfo.InvariantCulture) }));
				_lvParameters.Items.Add(new ListViewItem(new[] { "NetworkId:", radio.NetworkId.ToString(CultureInfo.InvariantCulture) }));
				_lvParameters.Items.Add(new ListViewItem(new[] { "Port:", radio.Port.ToString(CultureInfo.InvariantCulture) }));
			}

			var serial = connectionSettings.GetParameter<IConnectionParameterSerialSettings>();
			if (serial != null)
			{
				_lvParameters.Items.Add(new ListViewItem(new[] { "Port:", serial.Port.ToString(CultureInfo.InvariantCulture) }));
			}

			var pin = connectionSettings.GetParameter<IConnectionParameterPin>();
			if (pin != null)
			{
				_lvParameters.Items.Add(new ListViewItem(new[] { "PIN:", pin.Pin}));
			}

			var serialNumber = connectionSettings.GetParameter<IConnectionParameterSerialNumber>();
			if (serialNumber != null)
			{
				_lvParameters.Items.Add(new ListViewItem(new[] { "Serial Number:", serialNumber.SerialNumber }));
			}
		}

		/// <summary>
		/// Called when the current connection state of a sensor interface changes.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ConnectionStateChangedEventArgs"/> instance containing the event data.</param>
		private void OnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
		{
			// Invoke runs the refresh on the UI thread and blocks the raising thread until the
			// list is rebuilt.
			if (InvokeRequired)
			{
				Invoke(new Action<object, ConnectionStateChangedEventArgs>(OnConnectionStateChanged), sender, e);
                return;
			}

			UpdateControls();
		}

        private void OnConnect(object sender, EventArgs e)
        {
			// The using block disposes the dialog once the connect has been started, not once it
			// has finished.
			using (var dialog = new Trimble.Ssi.Components.Controls.Connection.ConnectionSettingsDialog(_sensor))
			{
				// Cancelling the dialog leaves the status display untouched.
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;

                _status.SetOperationBegin("Connect Sensor");

                try
                {
				    // Exceptions thrown here or by BeginConnect are reported at once; failures
				    // that happen later surface in OnConnectCompleted through EndConnect.
				    var connectionSettings = new ConnectionSettings(dialog.ConnectionType, dialog.ConnectionParameters);

					// Taken after the dialog closes, so the elapsed time covers only the connect
					// itself.
					_startTime = DateTime.UtcNow;
					_sensor.BeginConnect(connectionSettings, OnConnectCompleted);
				}
				catch (Exception ex)
				{
					_status.SetOperationFail("Connect sensor", ex);
				}
			}
		}

		private void OnConnectCompleted(IAsyncResult asyncResult)
		{
			if (InvokeRequired)
			{
				// BeginInvoke queues the re-entry and does not block the completing thread.
				BeginInvoke(new AsyncCallback(OnConnectCompleted), asyncResult);
				return;
			}

			try
			{
				_sensor.EndConnect(asyncResult);
				
				var elapsed = DateTime.UtcNow - _startTime;

				// "F2" keeps two decimals in the current culture, so a connect of 1.234 s shows
				// "Connect succeeded in 1.23sec".
				_status.SetStatusText("Connect succeeded in " + elapsed.TotalSeconds.ToString("F2") + "sec");
			}
			catch (Exception ex)
		    {
		        _status.SetOperationFail("Connect sensor", ex);
		    }
		}

		private void OnStopConnect(object sender, EventArgs e)
		{
			_status.SetOperationBegin("Cancel connect");
			// Cancelling is not timed, so _startTime is left as it is.
			_sensor.BeginCancelConnect(OnStopConnectCompleted);
		}

		private void OnStopConnectCompleted(IAsyncResult asyncResult)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new AsyncCallback(OnStopConnectCompleted), asyncResult);
				return;
			}

			try
			{
				_sensor.EndCancelConnect(asyncResult);
				_status.SetOperationSuccess("Cancel connect");
			}
			catch (Exception ex)
			{
				_status.SetOperationFail("Cancel Connection", ex);
			}
		}

		private void OnDisconnect(object sender, EventArgs e)
		{
			// Reset here so the disconnect time is not measured from the last connect.
			_startTime = DateTime.UtcNow;
			_status.SetOperationBegin("Disconnect Sensor");
			_sensor.BeginDisconnect(OnDisconnectCompleted);
		}

		private void OnDisconnectCompleted(IAsyncResult asyncResult)
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new AsyncCallback(OnDisconnectCompleted), asyncResult);
				return;
			}

			try
			{
				_sensor.EndDisconnect(asyncResult);
				var elapsed = DateTime.UtcNow - _startTime;
				// The same "F2" format as for connect applies here; failures are reported through
				// SetOperationFail.
				_status.SetStatusText("Disconnect succeeded in " + elapsed.TotalSeconds.ToString("F2") + "sec");
			}
			catch (Exception ex)
			{
                _status.SetOperationFail("Disconnect sensor", ex);
			}
		}
	}
}
