// Stand-in for the instrument SDK: offers the simulated total station's targets, measurement and
// tracking, and builds the observations that both measure where the instrument points.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Servo;
using Trimble.Ssi.Interfaces.Tilt;
using Trimble.Ssi.Interfaces.TotalStation.Observations;

namespace InstrumentSdk.Simulator
{
    public partial class SimTotalStation
    {
        /// <summary>Standard deviation of the measured angles: one arc second, in radians.</summary>
        internal const double AnglePrecision = Math.PI / 648000;

        /// <summary>Part of the distance standard deviation that grows with the distance (2 ppm).</summary>
        internal const double DistancePrecisionPpm = 2e-6;

        /// <summary>The largest tilt, in radians, that the compensator can correct.</summary>
        internal const double CompensatorRange = 0.0015;

        partial void OfferMeasurement()
        {
            var targets = new SimTargets();
            Offer(targets);
            Offer(new SimMeasurement(this));
            Offer(new SimTracking(this, targets));
        }

        /// <summary>
        /// The observations of the current pointing: the angles, their precision, the tilt and the
        /// time; with the slope distance and its precision where one was measured.
        /// </summary>
        internal IObservationContainer Observe(double? slopeDistance, double slopeDistancePrecision)
        {
            var tiltSensor = GetInterface(typeof(ISsiTilt)) as SimTilt;
            if (tiltSensor == null)
            {
                throw new InvalidOperationException("The instrument is not connected.");
            }

            InstrumentTilt tilt = tiltSensor.CurrentTilt();
            var observations = new List<object>
            {
                new SimAngleObservation(new SphericalAngles(HorizontalAngle, VerticalAngle)),
                new SimAnglePrecisionObservation(AnglePrecision, AnglePrecision),
                new SimTiltObservation(tilt.Trunnion, tilt.Sighting),
                new SimTimeObservation(DateTime.UtcNow)
            };
            if (slopeDistance.HasValue)
            {
                observations.Add(new SimDistanceObservation(slopeDistance.Value));
                observations.Add(new SimDistancePrecisionObservation(slopeDistancePrecision));
            }

            return new SimObservationContainer(observations);
        }

        /// <summary>Whether the compensator is on and the measurement's tilt is beyond its range.</summary>
        internal bool IsTiltOutOfRange(IObservationContainer measurement)
        {
            var tilt = measurement.GetObservation<ITiltObservation>();
            return CompensatorEnabled && (Math.Abs(tilt.Trunnion) > CompensatorRange || Math.Abs(tilt.Sighting) > CompensatorRange);
        }
    }
}
