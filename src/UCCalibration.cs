/*
 * Lists the total-station calibration types that the calibration interface reports having, and
 * shows the chosen one in the embedded calibration control. On load the combo box is refilled from
 * a fixed list, filtered through HasCalibration, and the first entry is selected. That selection
 * fires the change handler, which fetches the matching calibration and hands it to the calibration
 * control.
 */
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Calibration;
using Trimble.Ssi.Interfaces.TotalStation.Calibration;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCCalibration : UCCalibrationBase
    {
		public UCCalibration(IStatusDisplay statusDisplay, ISsiCalibration calibration)
			: base(statusDisplay, calibration)
		{
			InitializeComponent();
			// calibrationControl is created inside InitializeComponent, so this call has to come
			// after it.
			calibrationControl.SetStatusDisplay(statusDisplay);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			comboBoxCalibrationTypes.Items.Clear();

		    // The order of SupportedCalibrationTypes becomes the order of the drop-down entries.
		    foreach (var calibrationType in SupportedCalibrationTypes())
			{
				if (_Interface.HasCalibration(calibrationType))
				{
					comboBoxCalibrationTypes.Items.Add(calibrationType);
				}
			}

			// If the interface has none of the types, the list stays empty and no calibration is
			// ever set.
			if (comboBoxCalibrationTypes.Items.Count > 0)
			{
				// Setting the index fires SelectedIndexChanged, which loads the first calibration.
				comboBoxCalibrationTypes.SelectedIndex = 0;
			}
		}

		private void ComboBoxCalibrationTypesOnSelectedIndexChanged(object sender, EventArgs e)
		{
			var calibrationType = (CalibrationType)comboBoxCalibrationTypes.SelectedItem;
			calibrationControl.SetCalibration(_Interface.GetCalibration(calibrationType));
		}

		private static IEnumerable<CalibrationType> SupportedCalibrationTypes()
		{
			yield return CalibrationTypeTotalStation.Compensator;
			yield return CalibrationTypeTotalStation.Autolock;
			yield return CalibrationTypeTotalStation.AutolockAutomatic;
			yield return CalibrationTypeTotalStation.GreenHighPowerLaser;
		}
	}
}
