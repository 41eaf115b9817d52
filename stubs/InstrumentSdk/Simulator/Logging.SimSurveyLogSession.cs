// Stand-in for the instrument SDK: a logging session of the simulated receiver. From its start
// time on it writes one epoch record per log interval into its log file, reports its log info
// every second, and ends when stopped or when its duration has been logged.
using System;
using System.Globalization;
using Trimble.Ssi.Interfaces.Gnss.DataLog;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;

namespace InstrumentSdk.Simulator
{
    public class SimSurveyLogSession : ISurveyLogSession
    {
        private const int UpdatePeriodMs = 1000;

        private readonly SimGnssReceiver _receiver;
        private readonly DateTime _start;
        private readonly ushort _interval;
        private readonly uint _duration;
        private readonly Action<SimSurveyLogSession> _ended;
        private readonly string _pointName;
        private readonly string _pointCode;
        private IDisposable _timer;
        private LogActivityState _state;
        private uint _loggingTime;
        private long _epochs;

        /// <param name="duration">Seconds to log, 0 to log until stopped.</param>
        public SimSurveyLogSession(SimGnssReceiver receiver, LogSettings settings, SimReceiverFile file, DateTime start,
            ushort interval, uint duration, Action<SimSurveyLogSession> ended)
        {
            _receiver = receiver;
            Settings = settings;
            File = file;
            _start = start;
            _interval = interval;
            _duration = duration;
            _ended = ended;
            _pointName = settings.HasLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName)
                ? settings.GetLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName).Name
                : string.Empty;
            _pointCode = settings.HasLogParameter<ILogPointCodeParameter>(LogParameterType.LogPointCode)
                ? settings.GetLogParameter<ILogPointCodeParameter>(LogParameterType.LogPointCode).Code
                : string.Empty;
            WriteHeader();
            Update();
            _timer = receiver.Every(UpdatePeriodMs, () =>
            {
                if (_timer != null)
                {
                    Update();
                    RaiseLogInfoUpdate();
                }
            });
        }

        public event EventHandler<LogInfoUpdateEventArgs> LogInfoUpdate;

        public SurveyLogSessionType SurveyLogSessionType
        {
            get { return Settings.LogSessionType; }
        }

        public LogSettings Settings { get; private set; }

        public SimReceiverFile File { get; private set; }

        /// <summary>Ends the session: writes the epochs due until now and closes the log file.</summary>
        public void Stop()
        {
            Update();
            Finish(LogActivityState.Stopped);
        }

        /// <summary>Brings the log file and the log info up to the present.</summary>
        private void Update()
        {
            DateTime now = DateTime.UtcNow;
            if (now < _start)
            {
                _state = LogActivityState.Waiting;
                return;
            }

            _state = LogActivityState.Logging;
            double seconds = (now - _start).TotalSeconds;
            if (_duration > 0 && seconds >= _duration)
            {
                seconds = _duration;
            }

            _loggingTime = (uint)seconds;
            long due = (long)(seconds / _interval) + 1;
            if (_duration > 0 && _loggingTime >= _duration)
            {
                due = _duration / _interval + 1;
            }

            for (; _epochs < due; _epochs++)
            {
                DateTime epochTime = _start.AddSeconds(_epochs * _interval);
                File.Append(string.Format(CultureInfo.InvariantCulture, "EPOCH {0} {1:yyyy-MM-dd HH:mm:ss} {2} {3}\n",
                    _epochs + 1, epochTime, _pointName, _pointCode));
            }

            if (_duration > 0 && _loggingTime >= _duration)
            {
                Finish(LogActivityState.Completed);
            }
        }

        private void Finish(LogActivityState state)
        {
            if (_timer == null)
            {
                return;
            }

            _timer.Dispose();
            _timer = null;
            _state = state;
            _ended(this);
            RaiseLogInfoUpdate();
        }

        private void WriteHeader()
        {
            File.Append(string.Format(CultureInfo.InvariantCulture, "SESSION {0}\nSTART {1:yyyy-MM-dd HH:mm:ss}\nINTERVAL {2}\n",
                SurveyLogSessionType, _start, _interval));
            if (_duration > 0)
            {
                File.Append(string.Format(CultureInfo.InvariantCulture, "DURATION {0}\n", _duration));
            }

            if (Settings.HasLogParameter<ILogAntennaHeightParameter>(LogParameterType.LogAntennaHeight))
            {
                AntennaHeightConfiguration height = Settings.GetLogParameter<ILogAntennaHeightParameter>(LogParameterType.LogAntennaHeight).HeightConfiguration;
                File.Append(string.Format(CultureInfo.InvariantCulture, "ANTENNA {0:F3} {1}\n", height.AntennaHeight, height.MeasurementMethod));
            }

            File.Append(string.Format(CultureInfo.InvariantCulture, "POINT {0} {1}\n", _pointName, _pointCode));
        }

        private void RaiseLogInfoUpdate()
        {
            var handler = LogInfoUpdate;
            if (handler != null)
            {
                uint? timeToGo = null;
                if (_duration > 0)
                {
                    double left = (_start - DateTime.UtcNow).TotalSeconds;
                    timeToGo = _state == LogActivityState.Waiting ? (uint)Math.Ceiling(left) + _duration
                        : _timer == null ? 0 : _duration - _loggingTime;
                }

                handler(this, new LogInfoUpdateEventArgs(new SimLogInfo(_state, File, _start, _loggingTime, timeToGo, _receiver.AvailableMemory)));
            }
        }
    }

    public class SimStaticSingleSurveyLogSession : SimSurveyLogSession, IStaticSingleSurveyLogSession
    {
        public SimStaticSingleSurveyLogSession(SimGnssReceiver receiver, LogSettings settings, SimReceiverFile file, DateTime start,
            ushort interval, uint duration, Action<SimSurveyLogSession> ended)
            : base(receiver, settings, file, start, interval, duration, ended)
        {
        }
    }

    public class SimFastStaticSurveyLogSession : SimSurveyLogSession, IFastStaticSurveyLogSession
    {
        public SimFastStaticSurveyLogSession(SimGnssReceiver receiver, LogSettings settings, SimReceiverFile file, DateTime start,
            ushort interval, uint duration, Action<SimSurveyLogSession> ended)
            : base(receiver, settings, file, start, interval, duration, ended)
        {
        }
    }

    /// <summary>The log info of one update of a session.</summary>
    public class SimLogInfo : ILogInfoContainer, ILogState, ILogFileInfo, ILogStartTime, ILogTime, ILogTimeToGo, IAvailableMemory
    {
        private readonly uint _loggingTime;
        private readonly uint? _timeToGo;

        public SimLogInfo(LogActivityState state, IReceiverFileInfo file, DateTime startTime, uint loggingTime, uint? timeToGo, long availableMemory)
        {
            LogActivityState = state;
            ReceiverFileInfo = file;
            StartTime = startTime;
            _loggingTime = loggingTime;
            _timeToGo = timeToGo;
            Bytes = availableMemory;
        }

        public LogActivityState LogActivityState { get; private set; }

        public IReceiverFileInfo ReceiverFileInfo { get; private set; }

        public DateTime StartTime { get; private set; }

        public long Bytes { get; private set; }

        uint ILogTime.Time
        {
            get { return _loggingTime; }
        }

        uint ILogTimeToGo.Time
        {
            get { return _timeToGo.Value; }
        }

        public bool HasLogInfo<T>(LoggingInfoType infoType)
        {
            switch (infoType)
            {
                case LoggingInfoType.LogState:
                case LoggingInfoType.LogFileInfo:
                case LoggingInfoType.LogStartTime:
                case LoggingInfoType.LoggingTime:
                case LoggingInfoType.AvailableMemory:
                    return this is T;
                case LoggingInfoType.LogTimeToGo:
                    return _timeToGo.HasValue && this is T;
                default:
                    return false;
            }
        }

        public T GetLogInfo<T>(LoggingInfoType infoType)
        {
            if (!HasLogInfo<T>(infoType))
            {
                throw new InvalidOperationException("This update carries no " + infoType + ".");
            }

            return (T)(object)this;
        }
    }
}
