// Stand-in for the instrument SDK: logging survey data into a file on a GNSS receiver.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;

namespace Trimble.Ssi.Interfaces.Gnss.DataLog
{
    public interface ISsiDataLogSurveyBeta : ISsiInterface
    {
        IEnumerable<SurveyLogSessionType> ListSupportedSessionTypes();

        /// <summary>Whether a session of the given type takes the given parameter.</summary>
        bool IsSupported(SurveyLogSessionType sessionType, LogParameterType parameterType);

        /// <summary>Creates an empty parameter of the given type; T is its interface.</summary>
        T CreateLogParameter<T>(LogParameterType parameterType);

        /// <summary>The settings of the running session, or null.</summary>
        LogSettings CurrentLogSettings { get; }

        /// <summary>The running session, or null.</summary>
        ISurveyLogSession RunningSurveyLogSession { get; }

        IAsyncResult BeginStartSurvey(LogSettings settings, AsyncCallback callback);

        ISurveyLogSession EndStartSurvey(IAsyncResult asyncResult);

        IAsyncResult BeginEndSurvey(AsyncCallback callback);

        void EndEndSurvey(IAsyncResult asyncResult);
    }

    public enum SurveyLogSessionType
    {
        StaticMeasurementUntilStopped,
        StaticMeasurementForDuration,
        FastStaticMeasurement,
        ContinuousKinematicMeasurement,
        KinematicMeasurement
    }

    public enum LogParameterType
    {
        LogInterval,
        LogAntennaHeight,
        LogDuration,
        LogStartTime,
        LogPointName,
        LogPointCode
    }

    /// <summary>The settings a session is started with: its type and its parameters, one per parameter type.</summary>
    public class LogSettings
    {
        private readonly Dictionary<LogParameterType, ILogParameter> _parameters = new Dictionary<LogParameterType, ILogParameter>();

        public LogSettings(ILogIntervalParameter interval)
        {
            Add(interval);
        }

        public SurveyLogSessionType LogSessionType { get; set; }

        /// <summary>Adds the parameter, replacing one of the same type.</summary>
        public void Add(ILogParameter parameter)
        {
            _parameters[parameter.Type] = parameter;
        }

        public bool HasLogParameter<T>(LogParameterType parameterType)
        {
            ILogParameter parameter;
            return _parameters.TryGetValue(parameterType, out parameter) && parameter is T;
        }

        public T GetLogParameter<T>(LogParameterType parameterType)
        {
            return (T)_parameters[parameterType];
        }
    }

    public interface ILogParameter
    {
        LogParameterType Type { get; }
    }

    public interface ILogIntervalParameter : ILogParameter
    {
        /// <summary>Seconds between two logged epochs.</summary>
        ushort Interval { get; set; }
    }

    public interface ILogAntennaHeightParameter : ILogParameter
    {
        AntennaHeightConfiguration HeightConfiguration { get; set; }
    }

    public interface ILogDurationParameter : ILogParameter
    {
        /// <summary>Seconds to log.</summary>
        uint Duration { get; set; }
    }

    public interface ILogStartTimeParameter : ILogParameter
    {
        /// <summary>When logging starts (UTC).</summary>
        DateTime StartTime { get; set; }
    }

    public interface ILogPointNameParameter : ILogParameter
    {
        string Name { get; set; }
    }

    public interface ILogPointCodeParameter : ILogParameter
    {
        string Code { get; set; }
    }

    public class AntennaHeightConfiguration
    {
        public AntennaHeightConfiguration(double antennaHeight, MeasurementMethod measurementMethod)
        {
            AntennaHeight = antennaHeight;
            MeasurementMethod = measurementMethod;
        }

        /// <summary>The height in metres, measured as MeasurementMethod says.</summary>
        public double AntennaHeight { get; private set; }

        public MeasurementMethod MeasurementMethod { get; private set; }
    }

    public enum MeasurementMethod
    {
        MeasuredToAntennaReferencePoint,
        MeasuredToBottomOfMount
    }

    public interface ISurveyLogSession
    {
        SurveyLogSessionType SurveyLogSessionType { get; }

        /// <summary>Raised while the session runs, and once when it ends.</summary>
        event EventHandler<LogInfoUpdateEventArgs> LogInfoUpdate;
    }

    /// <summary>A session that logs one static occupation (until stopped or for a duration).</summary>
    public interface IStaticSingleSurveyLogSession : ISurveyLogSession
    {
    }

    /// <summary>A session that logs a fast static occupation.</summary>
    public interface IFastStaticSurveyLogSession : ISurveyLogSession
    {
    }

    public class LogInfoUpdateEventArgs : EventArgs
    {
        public LogInfoUpdateEventArgs(ILogInfoContainer logInfoContainer)
        {
            LogInfoContainer = logInfoContainer;
        }

        public ILogInfoContainer LogInfoContainer { get; private set; }
    }

    /// <summary>The log info of one update; not every update carries every info type.</summary>
    public interface ILogInfoContainer
    {
        bool HasLogInfo<T>(LoggingInfoType infoType);

        T GetLogInfo<T>(LoggingInfoType infoType);
    }

    public enum LoggingInfoType
    {
        LogState,
        SessionState,
        SurveyMode,
        SurveyType,
        LogFileInfo,
        LogStartTime,
        LoggingTime,
        LogTimeToGo,
        SurveyMotionState,
        AvailableMemory
    }

    public enum LogActivityState
    {
        Waiting,
        Logging,
        Stopped,
        Completed
    }

    public enum SessionState
    {
        Open,
        Closed
    }

    public enum SurveyMode
    {
        Static,
        Kinematic
    }

    public enum SurveyType
    {
        Single,
        FastStatic,
        Continuous
    }

    public enum SurveyMotionState
    {
        Stationary,
        Moving
    }

    public interface ILogState
    {
        LogActivityState LogActivityState { get; }
    }

    public interface ILogSessionState
    {
        SessionState SessionState { get; }
    }

    public interface ILogSurveyMode
    {
        SurveyMode SurveyMode { get; }
    }

    public interface ILogSurveyType
    {
        SurveyType SurveyType { get; }
    }

    public interface ILogSurveyMotionState
    {
        SurveyMotionState SurveyMotionState { get; }
    }

    public interface ILogFileInfo
    {
        IReceiverFileInfo ReceiverFileInfo { get; }
    }

    public interface ILogStartTime
    {
        DateTime StartTime { get; }
    }

    public interface ILogTime
    {
        /// <summary>Seconds logged so far.</summary>
        uint Time { get; }
    }

    public interface ILogTimeToGo
    {
        /// <summary>Seconds until the session ends by itself.</summary>
        uint Time { get; }
    }

    public interface IAvailableMemory
    {
        long Bytes { get; }
    }
}
