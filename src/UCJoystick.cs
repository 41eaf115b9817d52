/*
 * A user control that drives the joystick interface. On load it creates one turn object per
 * supported turn type and lists them, selecting the first. A variable-speed turn shows the Speed
 * group, whose track bar (1 to 100, default 20) sets that turn's Speed. Start and Stop call the
 * interface and report begin, success or failure to the status display. The turning state box is
 * filled once on load, then kept current by the TurningStateChanged event. That handler is removed
 * again in Dispose.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.Joystick;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCJoystick : UCJoystickBase
    {
        private System.ComponentModel.IContainer components;
        private TrackBar _trackBarSpeed;
        private TextBox _textBoxSpeed;
        private GroupBox _groupBoxSpeed;
        private ListBox _listBoxTurns;
        private Button _buttonStart;
        private Button _buttonStop;
        private TextBox textBoxTurningState;
        private Label labelTurningState;

        public UCJoystick(IStatusDisplay statusDisplay, ISsiJoystick joystick)
            : base(statusDisplay, joystick)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The turn objects live as long as the list, so a speed set on one is kept when
            // another turn is selected and restored by OnTurnSelected.
            foreach (JoystickTurnType turnType in _Interface.ListSupportedTurnTypes())
            {
                IJoystickTurn turn = _Interface.CreateTurn(turnType);
                _listBoxTurns.Items.Add(turn);
            }

            // With no supported turns, Start and Stop stay disabled and nothing is selected, so
            // their handlers never see a null selection.
            bool someTurnsAvailable = _listBoxTurns.Items.Count > 0;
            _buttonStart.Enabled = someTurnsAvailable;
            _buttonStop.Enabled = someTurnsAvailable;

            if (someTurnsAvailable)
            {
                // Setting the index raises SelectedIndexChanged, so OnTurnSelected runs here and
                // loads the first turn's speed into the track bar.
                _listBoxTurns.SelectedIndex = 0;
            }

            // Show the Speed box only if the selected turn has variable speed, as OnTurnSelected
            // does; with no turns it stays hidden.
            _groupBoxSpeed.Visible = _listBoxTurns.SelectedItem is IJoystickTurnVariableSpeed;

            // Shows the track bar value even when the Speed group is hidden.
            _textBoxSpeed.Text = Units.Percentage.Format(GetSpeed());

            // Update display of turning state
            _Interface.TurningStateChanged += OnTurningStateChanged;
            // The event only reports changes, so the current state is read once here.
            textBoxTurningState.Text = _Interface.TurningState.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handler stops the interface from holding this control and calling
                // into it after disposal.
                _Interface.TurningStateChanged -= OnTurningStateChanged;

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnTurningStateChanged(object sender, TurningStateChangedEventArgs e)
        {
            // The event can arrive on a thread other than the UI thread; Invoke calls this method
            // again on the UI thread, blocking until it finishes.
            if (InvokeRequired)
            {
                this.Invoke(new Action<object, TurningStateChangedEventArgs>(OnTurningStateChanged), sender, e);
                return;
            }

            textBoxTurningState.Text = e.TurningState.ToString();
        }

        private void TrackBarSpeedOnScroll(object sender, EventArgs e)
        {
            // The track bar is only visible for a variable-speed turn, so the cast holds while the
            // user can scroll it.
            IJoystickTurnVariableSpeed turn = (IJoystickTurnVariableSpeed)_listBoxTurns.SelectedItem;
            turn.Speed = GetSpeed();
            _textBoxSpeed.Text = Units.Percentage.Format(turn.Speed);
        }

        private void ButtonStartOnClick(object sender, EventArgs e)
        {
            IJoystickTurn turn = (IJoystickTurn)_listBoxTurns.SelectedItem;

            // The speed is copied from the track bar again just before the start, so the turn
            // carries the value currently shown.
            if (turn is IJoystickTurnVariableSpeed)
            {
                ((IJoystickTurnVariableSpeed)turn).Speed = GetSpeed();
                _Status.SetOperationBegin(
                    string.Format("Turning instrument {0} with speed {1}", turn.Type, GetSpeed()));
            }
            else
            {
                _Status.SetOperationBegin(
                    string.Format("Turning instrument {0}", turn.Type));
            }

            // Exceptions from the interface go to the status display and do not leave the click
            // handler.
            try
            {                
                _Interface.StartJoystick(turn);
                _Status.SetOperationSuccess("Joystick turn start");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Joystick turn start", ex);
            }
        }

        private void ButtonStopOnClick(object sender, EventArgs e)
        {
            _Status.SetOperationBegin("Stop joystick turn");
            try
            {
                _Interface.StopJoystick();
                _Status.SetOperationSuccess("Stop joystick turn");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Stop joystick turn", ex);
            }
        }

        /// <summary>
        /// The track bar limits this to 1 to 100.
        /// </summary>
        private int GetSpeed()
        {
            return _trackBarSpeed.Value;
        }

        private void OnTurnSelected(object sender, EventArgs e)
        {
            IJoystickTurn selectedTurn = (IJoystickTurn)_listBoxTurns.SelectedItem;
            
            // A null selection is not a variable-speed turn and only hides the group.
            if (selectedTurn is IJoystickTurnVariableSpeed)
            {
                _groupBoxSpeed.Visible = true;
                // TrackBar throws if the turn's Speed lies outside 1 to 100.
                _trackBarSpeed.Value = ((IJoystickTurnVariableSpeed)selectedTurn).Speed;
                _textBoxSpeed.Text = Units.Percentage.Format(GetSpeed());
            }
            else
            {
                _groupBoxSpeed.Visible = false;
            }
        }

        private void ListBoxTurnsOnFormat(object sender, ListControlConvertEventArgs e)
        {
            // Items that are not turns keep their default text.
            IJoystickTurn turn = e.ListItem as IJoystickTurn;
            if (turn == null)
                return;

            // Lists each turn by the name of its type, not by its ToString.
            e.Value = turn.Type.ToString();
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._trackBarSpeed = new System.Windows.Forms.TrackBar();
            this._textBoxSpeed = new System.Windows.Forms.TextBox();
            this._groupBoxSpeed = new System.Windows.Forms.GroupBox();
            this._listBoxTurns = new System.Windows.Forms.ListBox();
            this._buttonStart = new System.Windows.Forms.Button();
            this._buttonStop = new System.Windows.Forms.Button();
            this.textBoxTurningState = new System.Windows.Forms.TextBox();
            this.labelTurningState = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._trackBarSpeed)).BeginInit();
            this._groupBoxSpeed.SuspendLayout();
            this.SuspendLayout();
            // 
            // trackBarSpeed
            // 
            this._trackBarSpeed.LargeChange = 10;
            this._trackBarSpeed.Location = new System.Drawing.Point(6, 45);
            this._trackBarSpeed.Maximum = 100;
            this._trackBarSpeed.Minimum = 1;
            this._trackBarSpeed.Name = "_trackBarSpeed";
            this._trackBarSpeed.Size = new System.Drawing.Size(225, 45);
            this._trackBarSpeed.TabIndex = 9;
            this._trackBarSpeed.TickFrequency = 5;
            this._trackBarSpeed.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this._trackBarSpeed.Value = 20;
            this._trackBarSpeed.Scroll += new System.EventHandler(this.TrackBarSpeedOnScroll);
            // 
            // textBoxSpeed
            // 
            this._textBoxSpeed.Location = new System.Drawing.Point(81, 19);
            this._textBoxSpeed.Name = "_textBoxSpeed";
            this._textBoxSpeed.ReadOnly = true;
            this._textBoxSpeed.Size = new System.Drawing.Size(75, 20);
            this._textBoxSpeed.TabIndex = 10;
            this._textBoxSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxSpeed
            // 
            this._groupBoxSpeed.Controls.Add(this._trackBarSpeed);
            this._groupBoxSpeed.Controls.Add(this._textBoxSpeed);
            this._groupBoxSpeed.Location = new System.Drawing.Point(8, 108);
            this._groupBoxSpeed.Name = "_groupBoxSpeed";
            this._groupBoxSpeed.Size = new System.Drawing.Size(237, 93);
            this._groupBoxSpeed.TabIndex = 11;
            this._groupBoxSpeed.TabStop = false;
            this._groupBoxSpeed.Text = "Speed";
            // 
            // listBoxTurns
            // 
            this._listBoxTurns.FormattingEnabled = true;
            this._listBoxTurns.Location = new System.Drawing.Point(14, 7);
            this._listBoxTurns.Name = "_listBoxTurns";
            this._listBoxTurns.Size = new System.Drawing.Size(120, 95);
            this._listBoxTurns.TabIndex = 12;
            this._listBoxTurns.SelectedIndexChanged += new System.EventHandler(this.OnTurnSelected);
            this._listBoxTurns.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.ListBoxTurnsOnFormat);
            // 
            // buttonStart
            // 
            this._buttonStart.Location = new System.Drawing.Point(140, 7);
            this._buttonStart.Name = "_buttonStart";
            this._buttonStart.Size = new System.Drawing.Size(105, 23);
            this._buttonStart.TabIndex = 13;
            this._buttonStart.Text = "Start";
            this._buttonStart.UseVisualStyleBackColor = true;
            this._buttonStart.Click += new System.EventHandler(this.ButtonStartOnClick);
            // 
            // buttonStop
            // 
            this._buttonStop.Location = new System.Drawing.Point(140, 36);
            this._buttonStop.Name = "_buttonStop";
            this._buttonStop.Size = new System.Drawing.Size(105, 23);
            this._buttonStop.TabIndex = 14;
            this._buttonStop.Text = "Stop";
            this._buttonStop.UseVisualStyleBackColor = true;
            this._buttonStop.Click += new System.EventHandler(this.ButtonStopOnClick);
            // 
            // textBoxTurningState
            // 
            this.textBoxTurningState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxTurningState.Location = new System.Drawing.Point(140, 78);
            this.textBoxTurningState.Name = "textBoxTurningState";
            this.textBoxTurningState.ReadOnly = true;
            this.textBoxTurningState.Size = new System.Drawing.Size(105, 20);
            this.textBoxTurningState.TabIndex = 15;
            // 
            // labelTurningState
            // 
            this.labelTurningState.AutoSize = true;
            this.labelTurningState.Location = new System.Drawing.Point(137, 62);
            this.labelTurningState.Name = "labelTurningState";
            this.labelTurningState.Size = new System.Drawing.Size(74, 13);
            this.labelTurningState.TabIndex = 16;
            this.labelTurningState.Text = "Turning State:";
            // 
            // UCJoystick
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTurningState);
            this.Controls.Add(this.textBoxTurningState);
            this.Controls.Add(this._buttonStop);
            this.Controls.Add(this._buttonStart);
            this.Controls.Add(this._listBoxTurns);
            this.Controls.Add(this._groupBoxSpeed);
            this.Name = "UCJoystick";
            this.Size = new System.Drawing.Size(281, 231);
            ((System.ComponentModel.ISupportInitialize)(this._trackBarSpeed)).EndInit();
            this._groupBoxSpeed.ResumeLayout(false);
            this._groupBoxSpeed.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
