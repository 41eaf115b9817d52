// Stand-in for the instrument SDK: the simulated receiver's survey data log. It knows which
// parameters each session type takes, starts one logging session at a time with the settings it
// was sent, and writes the session's log file among the receiver's files.
using System;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Interfaces.Gnss.DataLog;

namespace InstrumentSdk.Simulator
{
    public class SimDataLogSurvey : ISsiDataLogSurveyBeta
    {
        /// <summary>The parameters each session type takes.</summary>
        private static readonly Dictionary<SurveyLogSessionType, LogParameterType[]> SupportedParameters =
            new Dictionary<SurveyLogSessionType, LogParameterType[]>
            {
                {
                    SurveyLogSessionType.StaticMeasurementUntilStopped,
                    new[] { LogParameterType.LogInterval, LogParameterType.LogAntennaHeight, LogParameterType.LogStartTime, LogParameterType.LogPointName, LogParameterType.LogPointCode }
                },
                {
                    SurveyLogSessionType.StaticMeasurementForDuration,
                    new[] { LogParameterType.LogInterval, LogParameterType.LogAntennaHeight, LogParameterType.LogDuration, LogParameterType.LogStartTime, LogParameterType.LogPointName, LogParameterType.LogPointCode }
                },
                {
                    SurveyLogSessionType.FastStaticMeasurement,
                    new[] { LogParameterType.LogInterval, LogParameterType.LogAntennaHeight, LogParameterType.LogDuration, LogParameterType.LogPointName, LogParameterType.LogPointCode }
                },
                {
                    SurveyLogSessionType.ContinuousKinematicMeasurement,
                    new[] { LogParameterType.LogInterval, LogParameterType.LogAntennaHeight }
                },
                {
                    SurveyLogSessionType.KinematicMeasurement,
                    new[] { LogParameterType.LogInterval, LogParameterType.LogAntennaHeight, LogParameterType.LogPointName, LogParameterType.LogPointCode }
                }
            };

        private readonly SimGnssReceiver _receiver;
        private SimSurveyLogSession _running;
        private int _sessionCount;

        public SimDataLogSurvey(SimGnssReceiver receiver)
        {
            _receiver = receiver;
        }

        public LogSettings CurrentLogSettings
        {
            get { return _running == null ? null : _running.Settings; }
        }

        public ISurveyLogSession RunningSurveyLogSession
        {
            get { return _running; }
        }

        public IEnumerable<SurveyLogSessionType> ListSupportedSessionTypes()
        {
            return SupportedParameters.Keys.ToList();
        }

        public bool IsSupported(SurveyLogSessionType sessionType, LogParameterType parameterType)
        {
            LogParameterType[] parameters;
            return SupportedParameters.TryGetValue(sessionType, out parameters) && parameters.Contains(parameterType);
        }

        public T CreateLogParameter<T>(LogParameterType parameterType)
        {
            switch (parameterType)
            {
                case LogParameterType.LogInterval:
                    return (T)(object)new SimLogIntervalParameter();
                case LogParameterType.LogAntennaHeight:
                    return (T)(object)new SimLogAntennaHeightParameter();
                case LogParameterType.LogDuration:
                    return (T)(object)new SimLogDurationParameter();
                case LogParameterType.LogStartTime:
                    return (T)(object)new SimLogStartTimeParameter();
                case LogParameterType.LogPointName:
                    return (T)(object)new SimLogPointNameParameter();
                default:
                    return (T)(object)new SimLogPointCodeParameter();
            }
        }

        public IAsyncResult BeginStartSurvey(LogSettings settings, AsyncCallback callback)
        {
            return SimAsyncResult.Run(() => (object)StartSurvey(settings), callback, null, 100);
        }

        public ISurveyLogSession EndStartSurvey(IAsyncResult asyncResult)
        {
            return SimAsyncResult.End<ISurveyLogSession>(asyncResult);
        }

        public IAsyncResult BeginEndSurvey(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (_running == null)
                {
                    throw new InvalidOperationException("No logging session is running.");
                }

                _running.Stop();
            }, callback, null, 100);
        }

        public void EndEndSurvey(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        private SimSurveyLogSession StartSurvey(LogSettings settings)
        {
            if (_running != null)
            {
                throw new InvalidOperationException("A logging session is already running (" + _running.File.FileName + ").");
            }

            SurveyLogSessionType type = settings.LogSessionType;
            if (!SupportedParameters.ContainsKey(type))
            {
                throw new NotSupportedException("The session type " + type + " is not supported.");
            }

            foreach (LogParameterType parameterType in Enum.GetValues(typeof(LogParameterType)))
            {
                if (settings.HasLogParameter<ILogParameter>(parameterType) && !IsSupported(type, parameterType))
                {
                    throw new NotSupportedException("A " + type + " session does not take the parameter " + parameterType + ".");
                }
            }

            ushort interval = settings.GetLogParameter<ILogIntervalParameter>(LogParameterType.LogInterval).Interval;
            if (interval < 1)
            {
                throw new ArgumentException("The log interval must be at least 1 second.");
            }

            uint duration = 0;
            if (IsSupported(type, LogParameterType.LogDuration))
            {
                duration = settings.HasLogParameter<ILogDurationParameter>(LogParameterType.LogDuration)
                    ? settings.GetLogParameter<ILogDurationParameter>(LogParameterType.LogDuration).Duration
                    : 0;
                if (duration < interval)
                {
                    throw new ArgumentException("A " + type + " session needs a duration of at least one log interval (" + interval + " s).");
                }
            }

            DateTime now = DateTime.UtcNow;
            DateTime start = settings.HasLogParameter<ILogStartTimeParameter>(LogParameterType.LogStartTime)
                ? new DateTime(Math.Max(now.Ticks, settings.GetLogParameter<ILogStartTimeParameter>(LogParameterType.LogStartTime).StartTime.Ticks), DateTimeKind.Utc)
                : now;
            string pointName = settings.HasLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName)
                ? settings.GetLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName).Name
                : string.Empty;
            string prefix = new string(pointName.Where(char.IsLetterOrDigit).ToArray());
            string fileName = string.Format("{0}{1:0000}.dat", prefix.Length > 0 ? prefix : "LOG", ++_sessionCount);

            var file = new SimReceiverFile(fileName, now);
            _receiver.Files.Add(file);
            SimSurveyLogSession session;
            switch (type)
            {
                case SurveyLogSessionType.StaticMeasurementUntilStopped:
                case SurveyLogSessionType.StaticMeasurementForDuration:
                    session = new SimStaticSingleSurveyLogSession(_receiver, settings, file, start, interval, duration, Ended);
                    break;
                case SurveyLogSessionType.FastStaticMeasurement:
                    session = new SimFastStaticSurveyLogSession(_receiver, settings, file, start, interval, duration, Ended);
                    break;
                default:
                    session = new SimSurveyLogSession(_receiver, settings, file, start, interval, duration, Ended);
                    break;
            }

            _running = session;
            return session;
        }

        private void Ended(SimSurveyLogSession session)
        {
            if (_running == session)
            {
                _running = null;
            }
        }
    }
}
