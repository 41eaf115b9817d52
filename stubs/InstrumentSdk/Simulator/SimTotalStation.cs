// Stand-in for the instrument SDK: the simulated total station. Each area of interfaces is
// offered from its own file through the partial methods below.
using System;
using System.Collections.Generic;
using System.Linq;

namespace InstrumentSdk.Simulator
{
    public partial class SimTotalStation : SimSensor
    {
        public const string DriverName = "Simulated Total Station";

        private const double LineOfSightTolerance = 0.0005;

        public SimTotalStation()
        {
            OfferMotion();
            OfferMeasurement();
            OfferCorrections();
            OfferGeneral();
            OfferVision();
        }

        /// <summary>Where the instrument points: horizontal angle in radians.</summary>
        public double HorizontalAngle { get; set; }

        /// <summary>Where the instrument points: vertical (zenith) angle in radians.</summary>
        public double VerticalAngle { get; set; } = Math.PI / 2;

        /// <summary>The simulated scene: prisms at known directions and distances from the instrument.</summary>
        public List<SimPrism> Prisms { get; } = new List<SimPrism>
        {
            new SimPrism(0.5, 1.5, 25.0),
            new SimPrism(2.0, 1.6, 120.5)
        };

        /// <summary>The prism the instrument points at (within half a milliradian), or null.</summary>
        public SimPrism PrismInLineOfSight()
        {
            return Prisms.FirstOrDefault(p => Math.Abs(AngleDifference(p.HorizontalAngle, HorizontalAngle)) < LineOfSightTolerance
                                              && Math.Abs(p.VerticalAngle - VerticalAngle) < LineOfSightTolerance);
        }

        /// <summary>The difference of two horizontal angles, folded into -pi..pi.</summary>
        public static double AngleDifference(double a, double b)
        {
            double d = (a - b) % (2 * Math.PI);
            return d > Math.PI ? d - 2 * Math.PI : d < -Math.PI ? d + 2 * Math.PI : d;
        }

        partial void OfferMotion();

        partial void OfferMeasurement();

        partial void OfferCorrections();

        partial void OfferGeneral();

        partial void OfferVision();
    }
}

namespace InstrumentSdk.Simulator
{
    /// <summary>A prism of the simulated scene, seen from the instrument.</summary>
    public class SimPrism
    {
        public SimPrism(double horizontalAngle, double verticalAngle, double slopeDistance)
        {
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
            SlopeDistance = slopeDistance;
        }

        public double HorizontalAngle { get; private set; }

        public double VerticalAngle { get; private set; }

        public double SlopeDistance { get; private set; }
    }
}
