/*
 * SetTargets shows the target at once and starts the timer, and each tick runs the same
 * ShowCurrentTarget. That method throws away the previous editor and asks TargetControlFactory for
 * a new one. The timer belongs to components, so disposing the control disposes it too.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.TotalStation.Targets;
using Trimble.Ssi.SampleApp.Controls.Targets;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Shows the instrument's current target with a read-only editor. No event tells of a newly
    /// set target, so a timer asks the instrument again; the editor is rebuilt when it returns a
    /// different target object.
    /// </summary>
    internal class UCCurrentTarget : UserControl
    {
        private IContainer components;
        private GroupBox _groupBoxCurrentTarget;
        private Label _labelTargetType;
        private Panel _panelTarget;
        private Timer _timerRefresh;

        private ISsiTargets _targets;
        private ITarget _shownTarget;

        public UCCurrentTarget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the current target of this interface and keeps it up to date.
        /// </summary>
        public void SetTargets(ISsiTargets targets)
        {
            _targets = targets;
            ShowCurrentTarget();
            // Until SetTargets is called the timer is stopped and nothing is polled; once started,
            // it ticks every 500 ms.
            _timerRefresh.Start();
        }

        private void TimerRefreshOnTick(object sender, EventArgs e)
        {
            ShowCurrentTarget();
        }

        private void ShowCurrentTarget()
        {
            if (_targets == null)
                return;

            ITarget target = _targets.GetTarget();
            // Compared by reference: the same object returned again keeps the current editor,
            // while a separate but equal object still causes a rebuild. Null returned twice in a
            // row also returns here.
            if (ReferenceEquals(target, _shownTarget))
                return;

            _shownTarget = target;
            // Copied before Clear because Clear removes the editors from the panel without
            // disposing them.
            Control[] oldEditors = _panelTarget.Controls.Cast<Control>().ToArray();
            _panelTarget.Controls.Clear();
            foreach (Control editor in oldEditors)
            {
                editor.Dispose();
            }
            if (target == null)
            {
                _labelTargetType.Text = "No target";
                return;
            }

            _labelTargetType.Text = target.TargetType.ToString();
            // Editors are built read-only because this view only shows the target.
            _panelTarget.Controls.Add(TargetControlFactory.CreateTargetControl(target, true));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._groupBoxCurrentTarget = new System.Windows.Forms.GroupBox();
            this._labelTargetType = new System.Windows.Forms.Label();
            this._panelTarget = new System.Windows.Forms.Panel();
            this._timerRefresh = new System.Windows.Forms.Timer(this.components);
            this._groupBoxCurrentTarget.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBoxCurrentTarget
            // 
            this._groupBoxCurrentTarget.Controls.Add(this._panelTarget);
            this._groupBoxCurrentTarget.Controls.Add(this._labelTargetType);
            this._groupBoxCurrentTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBoxCurrentTarget.Location = new System.Drawing.Point(0, 0);
            this._groupBoxCurrentTarget.Name = "_groupBoxCurrentTarget";
            this._groupBoxCurrentTarget.Size = new System.Drawing.Size(275, 200);
            this._groupBoxCurrentTarget.TabIndex = 0;
            this._groupBoxCurrentTarget.TabStop = false;
            this._groupBoxCurrentTarget.Text = "Current Target";
            // 
            // _labelTargetType
            // 
            this._labelTargetType.Dock = System.Windows.Forms.DockStyle.Top;
            this._labelTargetType.Location = new System.Drawing.Point(3, 16);
            this._labelTargetType.Name = "_labelTargetType";
            this._labelTargetType.Size = new System.Drawing.Size(269, 20);
            this._labelTargetType.TabIndex = 0;
            this._labelTargetType.Text = "No target";
            // 
            // _panelTarget
            // 
            this._panelTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelTarget.Location = new System.Drawing.Point(3, 36);
            this._panelTarget.Name = "_panelTarget";
            this._panelTarget.Size = new System.Drawing.Size(269, 161);
            this._panelTarget.TabIndex = 1;
            // 
            // _timerRefresh
            // 
            this._timerRefresh.Interval = 500;
            this._timerRefresh.Tick += new System.EventHandler(this.TimerRefreshOnTick);
            // 
            // UCCurrentTarget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBoxCurrentTarget);
            this.Name = "UCCurrentTarget";
            this.Size = new System.Drawing.Size(275, 200);
            this._groupBoxCurrentTarget.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
