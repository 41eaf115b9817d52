// Stand-in for the instrument SDK: the antennas of a GNSS receiver and their IDs.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Gnss.Antenna
{
    public interface ISsiAntenna : ISsiInterface
    {
        IEnumerable<AntennaType> ListSupportedAntennaTypes();

        IAsyncResult BeginGetAntenna(AntennaType antennaType, AsyncCallback callback);

        IAntenna EndGetAntenna(IAsyncResult asyncResult);

        IAsyncResult BeginSetAntenna(IAntennaExternal antenna, AsyncCallback callback);

        void EndSetAntenna(IAsyncResult asyncResult);
    }

    public enum AntennaType
    {
        Internal,
        External
    }

    public interface IAntenna
    {
        AntennaType Type { get; }
    }

    public interface IAntennaInternal : IAntenna
    {
        int ID { get; }
    }

    public interface IAntennaExternal : IAntenna
    {
        int ID { get; set; }
    }
}
