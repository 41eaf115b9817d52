// Stand-in for the instrument SDK: the simulated face. Changing face turns the pointing to the
// same direction in the other face: H + pi, 2 pi - V.
using System;
using Trimble.Ssi.Interfaces.TotalStation;

namespace InstrumentSdk.Simulator
{
    public class SimFace : ISsiFace
    {
        private readonly SimTotalStation _station;

        public SimFace(SimTotalStation station)
        {
            _station = station;
        }

        /// <summary>Face one while the zenith angle is below pi, else face two.</summary>
        public Face CurrentFace
        {
            get { return _station.VerticalAngle < Math.PI ? Face.Face1 : Face.Face2; }
        }

        public IAsyncResult BeginChangeFace(AsyncCallback callback)
        {
            var asyncResult = new SimAsyncResult(callback, null);
            try
            {
                _station.StartTurn(_station.HorizontalAngle + Math.PI,
                                   SimTotalStation.NormalizeAngle(2 * Math.PI - _station.VerticalAngle),
                                   SimTotalStation.MaxTurnSpeed,
                                   SimTotalStation.MaxTurnSpeed,
                                   error => asyncResult.Finish(null, error));
            }
            catch (Exception ex)
            {
                asyncResult.Fail(ex);
            }

            return asyncResult;
        }

        public void EndChangeFace(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }
    }
}
