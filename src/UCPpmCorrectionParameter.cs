/*
 * Shows a PPM correction parameter's carrier wavelength and refractive index in two read-only text
 * boxes, filling them each time UpdateData runs, after the base class's own update.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Trimble.Ssi.SampleApp.Controls
{
    internal partial class UCPpmCorrectionParameter : UCUpdate
    {
        public UCPpmCorrectionParameter(IStatusDisplay status, 
            Interfaces.ISsiPpmCorrectionParameter correctionParameter)
            : base(status, correctionParameter)
        {
            InitializeComponent();
        }

        public Interfaces.ISsiPpmCorrectionParameter CorrectionParameter
        {
            get
            {
                // The cast assumes _Interface holds an ISsiPpmCorrectionParameter; any other
                // object throws InvalidCastException here.
                return (Interfaces.ISsiPpmCorrectionParameter)_Interface;
            }
        }

        protected override void UpdateData()
        {
            base.UpdateData();

            try
            {
                // Invariant culture keeps the decimal separator fixed whatever the user's regional
                // settings. If the second read fails, tbCarrier already shows its new value while
                // tbRefractive keeps its old one.
                tbCarrier.Text = CorrectionParameter.CarrierWaveLength.ToString(CultureInfo.InvariantCulture);
                tbRefractive.Text = CorrectionParameter.RefractiveIndex.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Getting PPM correction paramaters", ex);
            }
        }
    }
}
