/*
 * Lets the user pick a supported target type, edit a new target of that type in a generated
 * sub-control, and apply it through BeginSetTarget, while _CurrentTarget shows the existing
 * target. Choosing a type replaces _newTarget and _targetUC together. Set checks _targetUC before
 * starting the call, and the completion callback reports the result.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Trimble.Ssi.Interfaces.TotalStation.Targets;
using Trimble.Ssi.SampleApp.Controls.Targets;

namespace Trimble.Ssi.SampleApp.Controls
{
	internal partial class UCTargets : UCTargetsBase
	{
		ITarget _newTarget;

		ITargetUC _targetUC;

		public UCTargets(IStatusDisplay status, ISsiTargets targets): base(status, targets)
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_cbTargetTypes.ValueMember = "Name";

			foreach (TargetType targetType in _Interface.ListSupportedTargetTypes())
			{
				_cbTargetTypes.Items.Add(targetType);
			}

			// Preselecting the current target's type raises SelectedIndexChanged, so an editor for
			// that type is built during load.
			if (_cbTargetTypes.Items.Count > 0 && _Interface.GetTarget() != null)
			{
				_cbTargetTypes.SelectedItem = _Interface.GetTarget().TargetType;
			}

			_CurrentTarget.SetTargets(_Interface);
		}

		private void OnTargetTypeChanged(object sender, EventArgs e)
		{
			TargetType targetType = (TargetType)_cbTargetTypes.SelectedItem;
			_newTarget = _Interface.CreateTarget(targetType);
			Control ctrl = TargetControlFactory.CreateTargetControl(_newTarget, false);
			// Disposing a control removes it from its parent, so the ToList copy keeps the loop
			// from changing the collection it walks.
			foreach (Control control in _PanelNewTarget.Controls.Cast<Control>().ToList())
				control.Dispose();
			_PanelNewTarget.Controls.Clear();
			_PanelNewTarget.Controls.Add(ctrl);
			_targetUC = (ITargetUC)ctrl;
		}

		private void OnSetTarget(object sender, EventArgs e)
		{
			if (_targetUC == null || !_targetUC.IsValid)
			{
				MessageBox.Show(this, "Target settings invalid or incomplete.", "Target Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
				

			if (_newTarget != null)
			{
				_Status.SetOperationBegin("Setting target");
				_Interface.BeginSetTarget(_newTarget, new AsyncCallback(OnSetTargetCompleted));
			}
		}

		/// <summary>
		/// Exceptions from EndSetTarget are reported as a failed "Set Target" operation instead of
		/// propagating.
		/// </summary>
		private void OnSetTargetCompleted(IAsyncResult asyncResult)
		{
			try
			{
				_Interface.EndSetTarget(asyncResult);
                _Status.SetOperationSuccess("Set Target");
			}
			catch (Exception ex)
			{
				_Status.SetOperationFail("Set Target", ex);
			}
		}
	}
}
