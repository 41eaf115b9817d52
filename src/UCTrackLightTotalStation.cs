/*
 * Windows Forms control that reads and sets a total station's track light through the
 * ISsiTrackLight interface held in the inherited _Interface. On load it fills a list box with the
 * supported states. The Set button sends the selected state, and the Get button queries the
 * current one. Both calls use the Begin/End asynchronous pattern, and their completion callbacks
 * move back to the UI thread before calling End and reporting begin, success or failure through
 * _Status.
 */
#region

using System;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation;

#endregion

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCTrackLightTotalStation : UCTrackLightTotalStationBase
    {
        #region Constants
        /// <summary>
        /// Label for the get operation, reused on success or failure because
        /// BeginGetTrackLightState is called without a state object.
        /// </summary>
        private const string GetTrackLightOperation = "Getting track light state";
        #endregion

        #region Non Public Instance Fields
        #endregion

        #region Constructors
        public UCTrackLightTotalStation(IStatusDisplay statusDisplay,
                                        ISsiTrackLight trackLight)
            : base(statusDisplay, trackLight)
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The list holds boxed TrackLightState values, which the Set handler casts back and
            // the Get callback selects.
            foreach (TrackLightState state in _Interface.ListSupportedTrackLightStates())
            {
                _listBoxTrackLightStates.Items.Add(state);
            }
        }

        private void ButtonSetTrackLightOnClick(object sender, EventArgs e)
        {
            if (_listBoxTrackLightStates.SelectedItem != null)
            {
                // The as-cast to a nullable gives null when the item is not a TrackLightState, and
                // in that case nothing is sent.
                var state = _listBoxTrackLightStates.SelectedItem as TrackLightState?;
                if (state == null)
                    return;

                var operation = string.Format("Setting track light to {0}", state);
                _Status.SetOperationBegin(operation);
                // The operation text is passed as the async state so the completion callback
                // reports against the same label.
                _Interface.BeginSetTrackLightState(state.Value,
                                                    SetTrackLightStateCompleted,
                                                    operation);
            }
        }

        private void SetTrackLightStateCompleted(IAsyncResult ar)
        {
            // The callback may run off the UI thread, so Invoke re-enters this method on the UI
            // thread, where controls and status may be touched.
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(SetTrackLightStateCompleted),
                       new object[] { ar });
            }
            else
            {
                var operation = (string)ar.AsyncState;
                try
                {
                    // Any exception from End is reported as a failed operation rather than
                    // escaping the callback.
                    _Interface.EndSetTrackLightState(ar);
                    _Status.SetOperationSuccess(operation);
                }
                catch (Exception ex)
                {
                    _Status.SetOperationFail(operation,
                                              ex);
                }
            }
        }


        private void ButtonGetTrackLightOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin(GetTrackLightOperation);
            _Interface.BeginGetTrackLightState(GetTrackLightStateCompleted);
        }


        private void GetTrackLightStateCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(GetTrackLightStateCompleted),
                       new object[] { ar });
            }
            else
            {
                try
                {
                    var state = _Interface.EndGetTrackLightState(ar);
                    _textBoxTrackLightState.Text = state.ToString();
                    // Selecting the returned state highlights it in the list, so pressing Set next
                    // would send that same state.
                    _listBoxTrackLightStates.SelectedItem = state;
                    _Status.SetOperationSuccess(GetTrackLightOperation);
                }
                catch (Exception ex)
                {
                    _Status.SetOperationFail(GetTrackLightOperation,
                                              ex);
                }
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _labelTrackLightState = new System.Windows.Forms.Label();
            _listBoxTrackLightStates = new System.Windows.Forms.ListBox();
            _buttonSetTrackLight = new System.Windows.Forms.Button();
            _textBoxTrackLightState = new System.Windows.Forms.TextBox();
            _buttonGetTrackLight = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // _labelTrackLightState
            // 
            _labelTrackLightState.AutoSize = true;
            _labelTrackLightState.Location = new System.Drawing.Point(12, 11);
            _labelTrackLightState.Name = "_labelTrackLightState";
            _labelTrackLightState.Size = new System.Drawing.Size(85, 13);
            _labelTrackLightState.TabIndex = 0;
            _labelTrackLightState.Text = "Tracklight State:";
            // 
            // _listBoxTrackLightStates
            // 
            _listBoxTrackLightStates.FormattingEnabled = true;
            _listBoxTrackLightStates.Location = new System.Drawing.Point(15, 34);
            _listBoxTrackLightStates.Name = "_listBoxTrackLightStates";
            _listBoxTrackLightStates.Size = new System.Drawing.Size(120, 95);
            _listBoxTrackLightStates.TabIndex = 2;
            // 
            // _buttonSetTrackLight
            // 
            _buttonSetTrackLight.Location = new System.Drawing.Point(60, 138);
            _buttonSetTrackLight.Name = "_buttonSetTrackLight";
            _buttonSetTrackLight.Size = new System.Drawing.Size(75, 23);
            _buttonSetTrackLight.TabIndex = 3;
            _buttonSetTrackLight.Text = "Set";
            _buttonSetTrackLight.UseVisualStyleBackColor = true;
            _buttonSetTrackLight.Click += ButtonSetTrackLightOnClick;
            // 
            // _textBoxTrackLightState
            // 
            _textBoxTrackLightState.Location = new System.Drawing.Point(103, 8);
            _textBoxTrackLightState.Name = "_textBoxTrackLightState";
            _textBoxTrackLightState.ReadOnly = true;
            _textBoxTrackLightState.Size = new System.Drawing.Size(100, 20);
            _textBoxTrackLightState.TabIndex = 4;
            // 
            // _buttonGetTrackLight
            // 
            _buttonGetTrackLight.Location = new System.Drawing.Point(209, 6);
            _buttonGetTrackLight.Name = "_buttonGetTrackLight";
            _buttonGetTrackLight.Size = new System.Drawing.Size(75, 23);
            _buttonGetTrackLight.TabIndex = 5;
            _buttonGetTrackLight.Text = "Get";
            _buttonGetTrackLight.UseVisualStyleBackColor = true;
            _buttonGetTrackLight.Click += ButtonGetTrackLightOnClick;
            // 
            // UCTrackLightTotalStation
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_buttonGetTrackLight);
            Controls.Add(_textBoxTrackLightState);
            Controls.Add(_buttonSetTrackLight);
            Controls.Add(_listBoxTrackLightStates);
            Controls.Add(_labelTrackLightState);
            Name = "UCTrackLightTotalStation";
            Size = new System.Drawing.Size(334, 170);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Non Public Instance Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _labelTrackLightState;
        private System.Windows.Forms.ListBox _listBoxTrackLightStates;
        private System.Windows.Forms.Button _buttonSetTrackLight;
        private System.Windows.Forms.TextBox _textBoxTrackLightState;
        private System.Windows.Forms.Button _buttonGetTrackLight;

        #endregion
    }
}
