// Stand-in for the instrument SDK: the simulated receiver's antennas, the internal one with its
// fixed ID and the external one whose ID the user sets.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Gnss.Antenna;

namespace InstrumentSdk.Simulator
{
    public class SimAntenna : ISsiAntenna
    {
        private readonly SimGnssReceiver _receiver;

        public SimAntenna(SimGnssReceiver receiver)
        {
            _receiver = receiver;
        }

        public IEnumerable<AntennaType> ListSupportedAntennaTypes()
        {
            return new[] { AntennaType.Internal, AntennaType.External };
        }

        public IAsyncResult BeginGetAntenna(AntennaType antennaType, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() => antennaType == AntennaType.Internal
                ? (IAntenna)new SimAntennaInternal(SimGnssReceiver.InternalAntennaId)
                : new SimAntennaExternal(_receiver.ExternalAntennaId), callback, null, 50);
        }

        public IAntenna EndGetAntenna(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<IAntenna>(asyncResult);
        }

        public IAsyncResult BeginSetAntenna(IAntennaExternal antenna, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() => { _receiver.ExternalAntennaId = antenna.ID; }, callback, null, 50);
        }

        public void EndSetAntenna(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }
    }

    /// <summary>The internal antenna as the receiver reports it.</summary>
    public class SimAntennaInternal : IAntennaInternal
    {
        public SimAntennaInternal(int id)
        {
            ID = id;
        }

        public AntennaType Type
        {
            get { return AntennaType.Internal; }
        }

        public int ID { get; private set; }
    }

    /// <summary>The external antenna as the receiver reports it; its ID is written back with Set.</summary>
    public class SimAntennaExternal : IAntennaExternal
    {
        public SimAntennaExternal(int id)
        {
            ID = id;
        }

        public AntennaType Type
        {
            get { return AntennaType.External; }
        }

        public int ID { get; set; }
    }
}
