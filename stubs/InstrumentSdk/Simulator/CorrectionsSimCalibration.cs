// Stand-in for the instrument SDK: the calibrations of the simulated total station. It has the
// compensator and the two autolock calibrations (no green high power laser). One calibration runs
// at a time; it takes a short while and then stores its result in the instrument.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Calibration;
using Trimble.Ssi.Interfaces.TotalStation.Calibration;

namespace InstrumentSdk.Simulator
{
    internal class CorrectionsSimCalibration : ISsiCalibration
    {
        private readonly Dictionary<CalibrationType, ICalibration> _calibrations;

        public CorrectionsSimCalibration(SimTotalStation station)
        {
            _calibrations = new Dictionary<CalibrationType, ICalibration>
            {
                { CalibrationTypeTotalStation.Compensator, new Procedure(this, CalibrationTypeTotalStation.Compensator, station.CalibrateCompensator) },
                { CalibrationTypeTotalStation.Autolock, new Procedure(this, CalibrationTypeTotalStation.Autolock, station.CalibrateAutolock) },
                { CalibrationTypeTotalStation.AutolockAutomatic, new Procedure(this, CalibrationTypeTotalStation.AutolockAutomatic, station.CalibrateAutolockAutomatic) }
            };
        }

        /// <summary>The run under way, of whichever calibration, or null.</summary>
        private SimAsyncResult Running { get; set; }

        public bool HasCalibration(CalibrationType type)
        {
            return _calibrations.ContainsKey(type);
        }

        public ICalibration GetCalibration(CalibrationType type)
        {
            ICalibration calibration;
            return _calibrations.TryGetValue(type, out calibration) ? calibration : null;
        }

        private class Procedure : ICalibration
        {
            private const int DurationMs = 1500;

            private readonly CorrectionsSimCalibration _owner;
            private readonly Action _calibrate;
            private SimAsyncResult _run;

            public Procedure(CorrectionsSimCalibration owner, CalibrationType type, Action calibrate)
            {
                _owner = owner;
                Type = type;
                _calibrate = calibrate;
            }

            public CalibrationType Type { get; private set; }

            public IAsyncResult BeginCalibrate(AsyncCallback callback)
            {
                var run = new SimAsyncResult(callback, null);
                if (_owner.Running != null)
                {
                    run.Fail(new InvalidOperationException("A calibration is already running."));
                    return run;
                }

                _owner.Running = run;
                _run = run;
                run.After(DurationMs, () =>
                {
                    if (_run != run)
                    {
                        return;
                    }

                    _run = null;
                    _owner.Running = null;
                    try
                    {
                        _calibrate();
                    }
                    catch (Exception ex)
                    {
                        run.Fail(ex);
                        return;
                    }

                    run.Complete(null);
                });
                return run;
            }

            public void EndCalibrate(IAsyncResult asyncResult)
            {
                SimAsyncResult.End(asyncResult);
            }

            public IAsyncResult BeginCancelCalibration(AsyncCallback callback)
            {
                return SimAsyncResult.Run(() =>
                {
                    if (_run == null)
                    {
                        throw new InvalidOperationException("No " + Type + " calibration is running.");
                    }

                    // The run ends after the cancel has been acknowledged.
                    SimAsyncResult run = _run;
                    _run = null;
                    _owner.Running = null;
                    run.After(0, () => run.Fail(new OperationCanceledException("The " + Type + " calibration was cancelled.")));
                }, callback);
            }

            public void EndCancelCalibration(IAsyncResult asyncResult)
            {
                SimAsyncResult.End(asyncResult);
            }
        }
    }
}
