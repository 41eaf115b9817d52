// Stand-in for the instrument SDK: the simulated total station's corrections, PPM parameters,
// air temperature and pressure, calibrations and tilt compensator. The state lives here; each
// interface is offered by a class of its own (Corrections*.cs).
namespace InstrumentSdk.Simulator
{
    public partial class SimTotalStation
    {
        // How the tracker's axis and the compensator's zero really lie in this instrument
        // (radians). A calibration determines them; until then the instrument holds older values.
        private const double TrackerMisalignmentHorizontal = 0.00012;
        private const double TrackerMisalignmentVertical = -0.00008;
        private const double CompensatorZeroLongitudinal = 0.00003;
        private const double CompensatorZeroTransversal = -0.00002;

        /// <summary>Optical collimation error held by the instrument, horizontal (radians).</summary>
        public double OpticalCollimationHorizontal { get; set; } = 0.00021;

        /// <summary>Optical collimation error held by the instrument, vertical (radians).</summary>
        public double OpticalCollimationVertical { get; set; } = -0.00015;

        /// <summary>Trunnion axis error held by the instrument (radians).</summary>
        public double TrunnionAxis { get; set; } = 0.00009;

        /// <summary>Tracker collimation error held by the instrument, horizontal (radians).</summary>
        public double TrackerCollimationHorizontal { get; set; } = 0.0005;

        /// <summary>Tracker collimation error held by the instrument, vertical (radians).</summary>
        public double TrackerCollimationVertical { get; set; } = 0.0004;

        /// <summary>Compensator index held by the instrument, along the line of sight (radians).</summary>
        public double CompensatorIndexLongitudinal { get; set; }

        /// <summary>Compensator index held by the instrument, across the line of sight (radians).</summary>
        public double CompensatorIndexTransversal { get; set; }

        /// <summary>Carrier wave length of the distance meter (nanometres).</summary>
        public double CarrierWaveLength { get; set; } = 658.0;

        /// <summary>Refractive index of the air that distances are reduced with.</summary>
        public double RefractiveIndex { get; set; } = 1.000286;

        /// <summary>Air temperature (degrees Celsius).</summary>
        public double Temperature { get; set; } = 20.0;

        /// <summary>Air pressure (hectopascals).</summary>
        public double Pressure { get; set; } = 1013.25;

        public bool CompensatorEnabled { get; set; } = true;

        partial void OfferCorrections()
        {
            Offer(new CorrectionsSimCorrectionValues(this));
            Offer(new CorrectionsSimPpmCorrectionParameter(this));
            Offer(new CorrectionsSimTemperature(this));
            Offer(new CorrectionsSimPressure(this));
            Offer(new CorrectionsSimCalibration(this));
            Offer(new CorrectionsSimTiltCompensator(this));
        }

        /// <summary>
        /// The compensator calibration: the instrument reads its compensator in two faces and
        /// keeps the mean as the index.
        /// </summary>
        internal void CalibrateCompensator()
        {
            CompensatorIndexLongitudinal = CompensatorZeroLongitudinal;
            CompensatorIndexTransversal = CompensatorZeroTransversal;
        }

        /// <summary>
        /// The autolock calibration: the user has aimed the crosshair at a prism; the tracker's
        /// offset to that prism becomes the tracker collimation, so an aiming error is kept in it.
        /// </summary>
        internal void CalibrateAutolock()
        {
            SimPrism prism = PrismInLineOfSightOrFail();
            TrackerCollimationHorizontal = AngleDifference(prism.HorizontalAngle, HorizontalAngle) + TrackerMisalignmentHorizontal;
            TrackerCollimationVertical = prism.VerticalAngle - VerticalAngle + TrackerMisalignmentVertical;
        }

        /// <summary>
        /// The automatic autolock calibration: the instrument centres itself on the prism in view,
        /// so the tracker collimation comes out as the tracker's own misalignment.
        /// </summary>
        internal void CalibrateAutolockAutomatic()
        {
            SimPrism prism = PrismInLineOfSightOrFail();
            HorizontalAngle = prism.HorizontalAngle;
            VerticalAngle = prism.VerticalAngle;
            TrackerCollimationHorizontal = TrackerMisalignmentHorizontal;
            TrackerCollimationVertical = TrackerMisalignmentVertical;
        }

        private SimPrism PrismInLineOfSightOrFail()
        {
            SimPrism prism = PrismInLineOfSight();
            if (prism == null)
            {
                throw new System.InvalidOperationException("No prism in the line of sight.");
            }

            return prism;
        }
    }
}
