/*
 * Shows a total station's idle angles in two ways. Starting the stream makes IdleAnglesChanged
 * push horizontal and vertical angles into the left boxes, and Get reads them synchronously into
 * the right boxes. The event handlers are attached in OnLoad and detached in Dispose, and each
 * handler moves to the UI thread before it touches controls. Start and stop are asynchronous
 * begin/end pairs that report to the status display; a successful stop clears the streamed boxes.
 * The streaming-state box is filled from CurrentStreamingState at load and then updated by
 * StreamingStateChanged.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.TotalStation;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCIdleAnglesTotalStation : UCIdleAnglesTotalStationBase
    {
        public UCIdleAnglesTotalStation(IStatusDisplay status, ISsiIdleAngles idleAngles)
            : base(status, idleAngles)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // These subscriptions pair with the removals in Dispose. Until then the interface
            // holds references to this control's handlers.
            _Interface.IdleAnglesChanged += OnIdleAnglesChanged;
            _Interface.StreamingStateChanged += OnStreamingStateChanged;
            // Reads the state once, so the box is filled before any StreamingStateChanged event
            // arrives.
            textBoxStreamingState.Text = _Interface.CurrentStreamingState.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Interface != null)
                {
                    // Detaching stops the interface from calling handlers on a disposed control.
                    _Interface.IdleAnglesChanged -= OnIdleAnglesChanged;
                    _Interface.StreamingStateChanged -= OnStreamingStateChanged;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void OnIdleAnglesChanged(object sender, IdleAnglesEventArgs e)
        {
            // Event may come from non-ui thread
            if (InvokeRequired)
            {
                // The array is inferred as object[] because sender is object and e converts to
                // object, which matches what Invoke expects.
                Invoke(new EventHandler<IdleAnglesEventArgs>(OnIdleAnglesChanged), new[] { sender, e });
                return;
            }

            // Both values come from the same event args, so HA and VA always show the same sample.
            tbHa.Text = Units.Angles.Format(e.Angles.HorizontalAngle);
            tbVa.Text = Units.Angles.Format(e.Angles.VerticalAngle);                
        }

        private void BtnStartStreamingOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Start streaming idle angles");

            _Interface.BeginStartStreamingIdleAngles(OnStartStreamingIdleAnglesCompleted);
        }

        private void OnStreamingStateChanged(object sender, StreamingStateChangedEventArgs e)
        {
            // Event may come from non-ui thread
            if (InvokeRequired)
            {
                Invoke(new Action<object, StreamingStateChangedEventArgs>(OnStreamingStateChanged), new[] { sender, e });
                return;
            }

            textBoxStreamingState.Text = e.StreamingState.ToString();
        }

        private void OnStartStreamingIdleAnglesCompleted(IAsyncResult asyncResult)
        {
            try
            {
                // Any failure of the start request is raised here and reported as a failed
                // operation.
                _Interface.EndStartStreamingIdleAngles(asyncResult);
                _Status.SetOperationSuccess("Start streaming idle angles");
            }
            catch (Exception exception)
            {
                _Status.SetOperationFail("Start streaming idle angles", exception);
            }
        }

        private void BtnStopStreamingOnClick(object sender, EventArgs e)
        {
            // Starts with SetStatusText instead of SetOperationBegin, but the completion still
            // reports success or failure under the same operation name.
            _Status.SetStatusText("Stop streaming idle angles ...");
            _Interface.BeginStopStreamingIdleAngles(OnStopStreamingIdleAnglesCompleted);
        }

        private void OnStopStreamingIdleAnglesCompleted(IAsyncResult asyncResult)
        {
            // This method may be called from non gui thread.
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnStopStreamingIdleAnglesCompleted), new object[] {asyncResult});
                return;
            }

            try
            {
                _Interface.EndStopStreamingIdleAngles(asyncResult);
                _Status.SetOperationSuccess("Stop streaming idle angles");
                // Only the streamed boxes are cleared after streaming stops; the manual readings
                // stay as they were.
                tbHa.Text = string.Empty;
                tbVa.Text = string.Empty;
            }
            catch (Exception exception)
            {
                _Status.SetOperationFail("Stop streaming idle angles", exception);
            }
        }

        private void BtnGetIdleAnglesOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Getting idle angles");
            try
            {
                // This call is synchronous, so the UI thread waits here until the angles return or
                // an exception is thrown.
                var angles = _Interface.GetIdleAngles();
                _Status.SetOperationSuccess("Getting idle angles");
                tbHaManual.Text = Units.Angles.Format(angles.HorizontalAngle);
                tbVaManual.Text = Units.Angles.Format(angles.VerticalAngle);
            }
            catch (Exception exception)
            {
                _Status.SetOperationFail("Getting idle angles", exception);
                // Clearing on failure keeps an earlier reading from being taken as the result of
                // this failed read.
                tbHaManual.Text = string.Empty;
                tbVaManual.Text = string.Empty;
            }
        }
    }
}
