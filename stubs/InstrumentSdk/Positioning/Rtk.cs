// Stand-in for the instrument SDK: the RTK survey, its settings (link, correction data source,
// features), its states and the reference station it receives corrections from.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Gnss.Rtk
{
    public interface ISsiRtkSurvey : ISsiInterface
    {
        SurveyState SurveyState { get; }

        /// <summary>The settings of the last survey started, or null before the first.</summary>
        SurveySettings SurveySettings { get; }

        event EventHandler<SurveyStateChangedEventArgs> SurveyStateChanged;

        event EventHandler<ReferenceStationUpdateEventArgs> ReferenceStationUpdated;

        event EventHandler<XFillStateChangedEventArgs> XFillStateChanged;

        IEnumerable<LinkParameterType> ListSupportedLinkParameterTypes();

        IEnumerable<CorrectionDataSourceType> ListSupportedCorrectionDataSourceTypes(LinkParameterType linkParameterType);

        IEnumerable<RtkFeatureType> ListSupportedRtkFeatureTypes(CorrectionDataSourceType correctionDataSourceType);

        /// <summary>Starts the survey; it completes once the first corrections have arrived.</summary>
        IAsyncResult BeginStartSurvey(SurveySettings surveySettings, AsyncCallback callback);

        void EndStartSurvey(IAsyncResult asyncResult);

        /// <summary>Cancels a start that has not completed yet.</summary>
        void CancelStartSurvey();

        IAsyncResult BeginEndSurvey(AsyncCallback callback);

        void EndEndSurvey(IAsyncResult asyncResult);
    }

    public enum SurveyState
    {
        Idle,
        Connecting,
        WaitingForCorrections,
        Surveying
    }

    public enum XFillState
    {
        Disabled,
        Ready,
        Active
    }

    /// <summary>How the corrections reach the receiver.</summary>
    public enum LinkParameterType
    {
        Radio,
        Internet
    }

    /// <summary>Where the corrections come from.</summary>
    public enum CorrectionDataSourceType
    {
        RadioBroadcast,
        NTRIP
    }

    public enum RtkFeatureType
    {
        XFill
    }

    public interface ILinkParameter
    {
        LinkParameterType Type { get; }
    }

    public interface ICorrectionDataSource
    {
        CorrectionDataSourceType Type { get; }
    }

    public interface IRtkFeature
    {
    }

    /// <summary>An NTRIP caster as correction data source.</summary>
    public interface ICorrectionDataSourceNTRIPSettings : ICorrectionDataSource
    {
        /// <summary>Raised when the caster does not know MountPoint; the handler may choose another.</summary>
        event EventHandler<MountPointRequestedEventArgs> MountPointRequested;

        string ServerAddress { get; set; }

        int ServerPort { get; set; }

        string MountPoint { get; set; }

        string User { get; set; }

        string Password { get; set; }
    }

    public class MountPointRequestedEventArgs : EventArgs
    {
        internal MountPointRequestedEventArgs(string mountPoint, Func<IEnumerable<string>> loadMountPointSourceTable)
        {
            MountPoint = mountPoint;
            LoadMountPointSourceTable = loadMountPointSourceTable;
        }

        /// <summary>Requests the caster's source table and returns its lines (throws when the caster cannot be reached).</summary>
        public Func<IEnumerable<string>> LoadMountPointSourceTable { get; private set; }

        /// <summary>The mount point asked for; set it to the one to use instead.</summary>
        public string MountPoint { get; set; }
    }

    public class SurveySettings
    {
        private readonly List<IRtkFeature> _features;

        public SurveySettings(ILinkParameter linkParameter, ICorrectionDataSource correctionDataSource, IEnumerable<IRtkFeature> features)
        {
            LinkParameter = linkParameter;
            CorrectionDataSource = correctionDataSource;
            _features = new List<IRtkFeature>(features ?? new IRtkFeature[0]);
        }

        public ILinkParameter LinkParameter { get; private set; }

        public ICorrectionDataSource CorrectionDataSource { get; private set; }

        internal IEnumerable<IRtkFeature> Features { get { return _features; } }
    }

    public class SurveyStateChangedEventArgs : EventArgs
    {
        internal SurveyStateChangedEventArgs(SurveyState surveyState)
        {
            SurveyState = surveyState;
        }

        public SurveyState SurveyState { get; private set; }
    }

    public class XFillStateChangedEventArgs : EventArgs
    {
        internal XFillStateChangedEventArgs(XFillState state)
        {
            State = state;
        }

        public XFillState State { get; private set; }
    }

    public class ReferenceStationUpdateEventArgs : EventArgs
    {
        internal ReferenceStationUpdateEventArgs(ReferenceStation referenceStation)
        {
            ReferenceStation = referenceStation;
        }

        public ReferenceStation ReferenceStation { get; private set; }
    }

    /// <summary>The reference station the corrections come from.</summary>
    public class ReferenceStation
    {
        internal ReferenceStation(Coordinates coordinates, string name, int id, double antennaHeight, AdvancedBaseData advancedBaseData)
        {
            Coordinates = coordinates;
            Name = name;
            ID = id;
            AntennaHeight = antennaHeight;
            AdvancedBaseData = advancedBaseData;
        }

        public Coordinates Coordinates { get; private set; }

        public string Name { get; private set; }

        public int ID { get; private set; }

        /// <summary>Antenna height in metres.</summary>
        public double AntennaHeight { get; private set; }

        /// <summary>Sent only by some reference stations, else null.</summary>
        public AdvancedBaseData AdvancedBaseData { get; private set; }
    }

    public class AdvancedBaseData
    {
        internal AdvancedBaseData(string code, int antennaId)
        {
            Code = code;
            AntennaId = antennaId;
        }

        public string Code { get; private set; }

        public int AntennaId { get; private set; }
    }

    // The settings objects the RTK controls hand out; the receiver reads them.

    internal class RadioLinkParameter : ILinkParameter
    {
        public LinkParameterType Type { get { return LinkParameterType.Radio; } }

        /// <summary>Radio frequency in MHz.</summary>
        public double Frequency { get; set; }
    }

    internal class InternetLinkParameter : ILinkParameter
    {
        public LinkParameterType Type { get { return LinkParameterType.Internet; } }
    }

    internal class RadioBroadcastCorrectionDataSource : ICorrectionDataSource
    {
        public CorrectionDataSourceType Type { get { return CorrectionDataSourceType.RadioBroadcast; } }
    }

    internal class NtripCorrectionDataSource : ICorrectionDataSourceNTRIPSettings
    {
        public event EventHandler<MountPointRequestedEventArgs> MountPointRequested;

        public CorrectionDataSourceType Type { get { return CorrectionDataSourceType.NTRIP; } }

        public string ServerAddress { get; set; }

        public int ServerPort { get; set; }

        public string MountPoint { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        /// <summary>Asks the handlers for a mount point; returns the one they chose (unchanged if none).</summary>
        internal string RequestMountPoint(Func<IEnumerable<string>> loadMountPointSourceTable)
        {
            var args = new MountPointRequestedEventArgs(MountPoint, loadMountPointSourceTable);
            var handler = MountPointRequested;
            if (handler != null)
            {
                handler(this, args);
            }

            return args.MountPoint;
        }
    }

    internal class RtkFeature : IRtkFeature
    {
        public RtkFeature(RtkFeatureType type)
        {
            Type = type;
        }

        public RtkFeatureType Type { get; private set; }
    }
}
