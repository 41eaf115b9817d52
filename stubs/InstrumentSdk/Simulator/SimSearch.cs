// Stand-in for the instrument SDK: the simulated prism search. It looks for the prism of the
// scene nearest the current pointing within the search window and turns to it, or fails.
using System;
using System.Linq;
using Trimble.Ssi.Interfaces.Servo;
using Trimble.Ssi.Interfaces.TotalStation.Search;

namespace InstrumentSdk.Simulator
{
    public class SimSearch : ISsiSearch
    {
        /// <summary>Half the width of the search window, radians.</summary>
        public const double HorizontalWindow = Math.PI / 6;

        /// <summary>Half the height of the search window, radians.</summary>
        public const double VerticalWindow = Math.PI / 12;

        private readonly SimTotalStation _station;

        public SimSearch(SimTotalStation station)
        {
            _station = station;
        }

        public IAsyncResult BeginSearch(AsyncCallback callback)
        {
            var asyncResult = new SimAsyncResult(callback, null);
            try
            {
                SimPrism prism = _station.Prisms
                    .Where(p => Math.Abs(SimTotalStation.AngleDifference(p.HorizontalAngle, _station.HorizontalAngle)) <= HorizontalWindow
                                && Math.Abs(p.VerticalAngle - _station.VerticalAngle) <= VerticalWindow)
                    .OrderBy(p => Math.Pow(SimTotalStation.AngleDifference(p.HorizontalAngle, _station.HorizontalAngle), 2)
                                  + Math.Pow(p.VerticalAngle - _station.VerticalAngle, 2))
                    .FirstOrDefault();
                if (prism == null)
                {
                    throw new InvalidOperationException("No prism was found in the search window.");
                }

                _station.StartTurn(prism.HorizontalAngle,
                                   prism.VerticalAngle,
                                   SimTotalStation.MaxTurnSpeed,
                                   SimTotalStation.MaxTurnSpeed,
                                   error => asyncResult.Finish(new SphericalAngles(prism.HorizontalAngle, prism.VerticalAngle), error));
            }
            catch (Exception ex)
            {
                asyncResult.Fail(ex);
            }

            return asyncResult;
        }

        public SphericalAngles EndSearch(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<SphericalAngles>(asyncResult);
        }
    }
}
