/*
 * Shows instrument correction (error) values as name/value rows, with each angle rendered through
 * the shared angle formatter. The base class fixes the control's interface type to the
 * correction-values interface and forwards status and interface to the shared base. The derived
 * control builds its list and fills it once, from its constructor, with no refresh path here.
 */
using System;
using System.Windows.Forms;

using Trimble.Ssi.Components.Core.Formats;
using Trimble.Ssi.Interfaces.TotalStation.Corrections;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal class UCTotalStationCorrectionsBase : UCBase<ISsiCorrectionValues>
    {
        public UCTotalStationCorrectionsBase()
        {
            
        }

        /// <summary>
        /// Protected, so only derived controls can pass in a status display and interface.
        /// </summary>
        protected UCTotalStationCorrectionsBase( IStatusDisplay status, ISsiCorrectionValues correctionValues ) :
            base (status, correctionValues)
        {
           
        }       
    }

    internal partial class UCTotalStationCorrections : UCTotalStationCorrectionsBase
    {
        public UCTotalStationCorrections( IStatusDisplay status, ISsiCorrectionValues correctionValues ) :
            base (status, correctionValues)
        {
            InitializeComponent();
 
            // Runs at construction only, so the values shown reflect the moment the control was
            // created.
            UpdateErrorList();
        }

        private void UpdateErrorList()
        {
            // Suspends redrawing while rows are cleared and added; the matching EndUpdate sits in
            // the finally block so painting resumes even if a query throws.
            listViewErrors.BeginUpdate();
            listViewErrors.Items.Clear();

            _Status.SetOperationBegin("Getting error values");
            try
            {
                // A null result means the error type is skipped; collimation errors yield two
                // rows, one horizontal and one vertical.
                var opticalCollimationError = _Interface.GetError<IOpticalCollimationError>();
                if (opticalCollimationError != null)
                {
                    listViewErrors.Items.Add(new ListViewItem(new [] {
                        "Optical Collimation HA", Units.Angles.Format(opticalCollimationError.HorizontalAngle)
                        }));
                    listViewErrors.Items.Add(new ListViewItem(new [] {
                        "Optical Collimation VA", Units.Angles.Format(opticalCollimationError.VerticalAngle)
                        }));
                }

                // The trunnion axis error has a single angle and so a single row.
                var trunnionAxisError = _Interface.GetError<ITrunnionAxisError>();
                if (trunnionAxisError != null)
                {
                    listViewErrors.Items.Add(new ListViewItem(new [] {
                        "Trunnion Axis", Units.Angles.Format(trunnionAxisError.Angle)
                        }));
                }

                var trackerCollimationError = _Interface.GetError<ITrackerCollimationError>();
                if (trackerCollimationError != null)
                {
                    listViewErrors.Items.Add(new ListViewItem(new [] {
                        "Tracker Collimation HA", Units.Angles.Format(trackerCollimationError.HorizontalAngle)
                        }));
                    listViewErrors.Items.Add(new ListViewItem(new [] {
                        "Tracker Collimation VA", Units.Angles.Format(trackerCollimationError.VerticalAngle)
                        }));
                }

                var greenHighPowerLaserCollimationError = _Interface.GetError<IGreenHighPowerLaserCollimationError>();
                if (greenHighPowerLaserCollimationError != null)
                {
                    listViewErrors.Items.Add(new ListViewItem(new [] {
                        "Green High Power Laser Collimation HA", Units.Angles.Format(greenHighPowerLaserCollimationError.HorizontalAngle)
                        }));
                    listViewErrors.Items.Add(new ListViewItem( new [] {
                        "Green High Power Laser Collimation VA", Units.Angles.Format(greenHighPowerLaserCollimationError.VerticalAngle)
                        }));
                }

                // Reported only after all four error types were queried without an exception.
                _Status.SetOperationSuccess("Getting error values");
            }
            catch (Exception ex)
            {
                // Rows added before the exception remain visible.
                _Status.SetOperationFail("Getting error values", ex);
            }
            finally
            {
                listViewErrors.EndUpdate();
            }
        }
    }
}
