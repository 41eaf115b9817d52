// Stand-in for the instrument SDK: the simulated receiver's position, solution and epoch. While
// connected it computes one set of positioning observations a second from that state.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.Positioning;
using Trimble.Ssi.Interfaces.Gnss.RtxQuickStart;

namespace InstrumentSdk.Simulator
{
    public partial class SimGnssReceiver
    {
        private const int EpochPeriodMs = 1000;

        private SimPositioning _positioning;
        private SimSatellites _satellites;
        private SimRtxQuickStart _rtxQuickStart;
        private SimRtkSurvey _rtkSurvey;
        private IDisposable _epochTimer;

        /// <summary>Where the antenna is: latitude in radians.</summary>
        public double Latitude { get; set; } = 0.840052;

        /// <summary>Where the antenna is: longitude in radians.</summary>
        public double Longitude { get; set; } = 0.201900;

        /// <summary>Where the antenna is: ellipsoidal height in metres.</summary>
        public double Height { get; set; } = 519.75;

        /// <summary>The number of epochs computed since the receiver was connected.</summary>
        public long Epochs { get; private set; }

        /// <summary>The solution the receiver computes from its corrections and initialization.</summary>
        public SolutionType SolutionType
        {
            get
            {
                if (_satellites.Tracked().Count < 4)
                {
                    return SolutionType.NoSolution;
                }

                if (_rtkSurvey.HasCorrections)
                {
                    return _rtkSurvey.CorrectionEpochs >= SimRtkSurvey.EpochsToFix ? SolutionType.RtkFixed : SolutionType.RtkFloat;
                }

                return _rtxQuickStart.CurrentState == RtxInitializationState.NotInitialized ? SolutionType.Autonomous : SolutionType.Rtx;
            }
        }

        partial void OfferPositioning()
        {
            _positioning = new SimPositioning();
            _satellites = new SimSatellites(this);
            _rtxQuickStart = new SimRtxQuickStart(this);
            _rtkSurvey = new SimRtkSurvey(this);
            Offer(_positioning);
            Offer(_satellites);
            Offer(_rtxQuickStart);
            Offer(_rtkSurvey);
            ConnectionStateChanged += (sender, e) =>
            {
                if (ConnectionSettings != null && _epochTimer == null)
                {
                    Epochs = 0;
                    _epochTimer = Every(EpochPeriodMs, OnEpoch);
                }
                else if (ConnectionSettings == null && _epochTimer != null)
                {
                    _epochTimer.Dispose();
                    _epochTimer = null;
                    _rtkSurvey.Stop();
                }
            };
        }

        private void OnEpoch()
        {
            if (ConnectionSettings == null)
            {
                return;
            }

            Epochs++;
            _rtkSurvey.OnEpoch();
            _positioning.Raise(ComputeObservations());
        }

        /// <summary>The observations of this epoch, computed from position, solution and satellites.</summary>
        internal SimObservations ComputeObservations()
        {
            var satellites = _satellites.Tracked();
            var solutionType = SolutionType;
            var observations = new SimObservations
            {
                SolutionType = solutionType,
                GpsTime = DateTime.UtcNow.AddSeconds(SimSatellites.GpsLeapSeconds),
                Epoch = Epochs,
                NumberOfSatellites = satellites.Count,
                ReferenceSystem = solutionType == SolutionType.Rtx ? "ITRF2014" : "WGS84"
            };
            observations.Add(ObservationType.SolutionType, ObservationType.GpsTime, ObservationType.Epoch,
                             ObservationType.Satellites, ObservationType.ReferenceSystem);

            if (solutionType != SolutionType.NoSolution)
            {
                double[] dops = Dops(satellites);
                double sigma = Sigma(solutionType);
                observations.HDOP = dops[0];
                observations.VDOP = dops[1];
                observations.PDOP = dops[2];
                observations.TDOP = dops[3];
                observations.GDOP = dops[4];
                observations.HorizontalPrecision = sigma * dops[0];
                observations.VerticalPrecision = sigma * dops[1];
                observations.Rms = sigma * dops[2];
                // The reported coordinates are the settable Latitude, Longitude and Height exactly
                // as they stand, with no noise added, so they stay the same from epoch to epoch; a
                // real receiver reports a position solved from the ranges it measures, which
                // scatters slightly from one epoch to the next.
                observations.Coordinates = new Coordinates(Latitude, Longitude, Height);
                observations.Add(ObservationType.Coordinate, ObservationType.Precision, ObservationType.Rms,
                                 ObservationType.DilutionOfPrecision, ObservationType.ExtendedDilutionOfPrecision);
            }

            if (_rtkSurvey.LastCorrection.HasValue)
            {
                observations.Age = (DateTime.UtcNow - _rtkSurvey.LastCorrection.Value).TotalSeconds;
                observations.RTKErrorStatus = observations.Age > SimRtkSurvey.MaxCorrectionAgeSeconds
                    ? RtkErrorStatus.CorrectionsTooOld
                    : RtkErrorStatus.None;
                observations.Add(ObservationType.CorrectionAge, ObservationType.RtkStatus);
            }

            return observations;
        }

        /// <summary>Standard deviation of a range for the solution type, in metres.</summary>
        private static double Sigma(SolutionType solutionType)
        {
            // The range error here is a fixed figure for each solution type, so the reported
            // precisions change only with the satellite geometry through the DOPs; a real receiver
            // estimates its precision from its own measurements.
            switch (solutionType)
            {
                case SolutionType.RtkFixed:
                    return 0.008;
                case SolutionType.RtkFloat:
                    return 0.25;
                case SolutionType.Rtx:
                    return 0.02;
                default:
                    return 1.5;
            }
        }

        /// <summary>HDOP, VDOP, PDOP, TDOP and GDOP of the satellite geometry (at least four satellites).</summary>
        internal static double[] Dops(IList<SimSatellite> satellites)
        {
            // Normal matrix of the design matrix rows (cos e sin a, cos e cos a, sin e, 1).
            var n = new double[4, 4];
            foreach (var s in satellites)
            {
                double[] row = { Math.Cos(s.Elevation) * Math.Sin(s.Azimuth), Math.Cos(s.Elevation) * Math.Cos(s.Azimuth), Math.Sin(s.Elevation), 1.0 };
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        n[i, j] += row[i] * row[j];
                    }
                }
            }

            var q = Invert(n);
            double h = q[0, 0] + q[1, 1];
            return new[]
            {
                Math.Sqrt(h),
                Math.Sqrt(q[2, 2]),
                Math.Sqrt(h + q[2, 2]),
                Math.Sqrt(q[3, 3]),
                Math.Sqrt(h + q[2, 2] + q[3, 3])
            };
        }

        private static double[,] Invert(double[,] a)
        {
            int size = a.GetLength(0);
            var m = (double[,])a.Clone();
            var inv = new double[size, size];
            for (int i = 0; i < size; i++)
            {
                inv[i, i] = 1.0;
            }

            for (int col = 0; col < size; col++)
            {
                int pivot = Enumerable.Range(col, size - col).OrderByDescending(r => Math.Abs(m[r, col])).First();
                for (int k = 0; k < size; k++)
                {
                    double t = m[col, k]; m[col, k] = m[pivot, k]; m[pivot, k] = t;
                    t = inv[col, k]; inv[col, k] = inv[pivot, k]; inv[pivot, k] = t;
                }

                double d = m[col, col];
                for (int k = 0; k < size; k++)
                {
                    m[col, k] /= d;
                    inv[col, k] /= d;
                }

                for (int r = 0; r < size; r++)
                {
                    if (r == col)
                    {
                        continue;
                    }

                    double f = m[r, col];
                    for (int k = 0; k < size; k++)
                    {
                        m[r, k] -= f * m[col, k];
                        inv[r, k] -= f * inv[col, k];
                    }
                }
            }

            return inv;
        }
    }
}
