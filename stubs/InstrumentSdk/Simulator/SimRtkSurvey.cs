// Stand-in for the instrument SDK: the simulated receiver's RTK survey. It receives corrections
// over the chosen link from the chosen source: a radio reference station of the simulated world
// (heard only on its frequency) or an NTRIP caster reached over TCP. The start completes when the
// first corrections arrive; the network work runs on a worker thread and its results are posted
// back to the connected caller's context, where all state is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Trimble.Ssi.Interfaces.Gnss;
using Trimble.Ssi.Interfaces.Gnss.Rtk;

namespace InstrumentSdk.Simulator
{
    internal class SimRtkSurvey : ISsiRtkSurvey
    {
        public const int EpochsToFix = 5;
        public const double MaxCorrectionAgeSeconds = 5;

        /// <summary>The frequency in MHz on which the radio reference station of the simulated world broadcasts.</summary>
        public const double RadioBaseFrequency = 438.125;

        private const int StartTimeoutMs = 10000;
        private const int EndDelayMs = 200;

        private readonly SimGnssReceiver _receiver;

        // The radio reference station of the simulated world, about 600 m north of the receiver's first position.
        private readonly ReferenceStation _radioBase = new ReferenceStation(
            new Coordinates(0.840146, 0.201900, 512.40), "RADIO BASE", 1, 1.80, new AdvancedBaseData("CP100", 41));

        private SimAsyncResult _pendingStart;
        private object _session;
        private object _attempt;
        private SimNtripClient _client;
        private ReferenceStation _station;
        private bool _xFillFeature;
        private XFillState _xFillState;

        public SimRtkSurvey(SimGnssReceiver receiver)
        {
            _receiver = receiver;
        }

        public event EventHandler<SurveyStateChangedEventArgs> SurveyStateChanged;

        public event EventHandler<ReferenceStationUpdateEventArgs> ReferenceStationUpdated;

        public event EventHandler<XFillStateChangedEventArgs> XFillStateChanged;

        public SurveyState SurveyState { get; private set; }

        public SurveySettings SurveySettings { get; private set; }

        /// <summary>When the last corrections arrived in this survey, or null.</summary>
        internal DateTime? LastCorrection { get; private set; }

        /// <summary>The epochs computed with corrections since the survey started.</summary>
        internal int CorrectionEpochs { get; private set; }

        /// <summary>Whether the solution is an RTK one: fresh corrections, or XFill bridging their loss.</summary>
        internal bool HasCorrections
        {
            get
            {
                return SurveyState == SurveyState.Surveying && LastCorrection.HasValue
                       && ((DateTime.UtcNow - LastCorrection.Value).TotalSeconds <= MaxCorrectionAgeSeconds || _xFillState == XFillState.Active);
            }
        }

        public IEnumerable<LinkParameterType> ListSupportedLinkParameterTypes()
        {
            return new[] { LinkParameterType.Radio, LinkParameterType.Internet };
        }

        public IEnumerable<CorrectionDataSourceType> ListSupportedCorrectionDataSourceTypes(LinkParameterType linkParameterType)
        {
            return linkParameterType == LinkParameterType.Radio
                ? new[] { CorrectionDataSourceType.RadioBroadcast }
                : new[] { CorrectionDataSourceType.NTRIP };
        }

        public IEnumerable<RtkFeatureType> ListSupportedRtkFeatureTypes(CorrectionDataSourceType correctionDataSourceType)
        {
            return new[] { RtkFeatureType.XFill };
        }

        public IAsyncResult BeginStartSurvey(SurveySettings surveySettings, AsyncCallback callback)
        {
            var asyncResult = new SimAsyncResult(callback, null);
            asyncResult.After(0, () => Start(surveySettings, asyncResult));
            return asyncResult;
        }

        public void EndStartSurvey(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        public void CancelStartSurvey()
        {
            if (_pendingStart == null)
            {
                throw new InvalidOperationException("No survey start is in progress.");
            }

            FailStart(new OperationCanceledException("The survey start was cancelled."));
        }

        public IAsyncResult BeginEndSurvey(AsyncCallback callback)
        {
            return SimAsyncResult.Run(() =>
            {
                if (SurveyState == SurveyState.Idle)
                {
                    throw new InvalidOperationException("No survey is running.");
                }

                if (_pendingStart != null)
                {
                    FailStart(new OperationCanceledException("The survey was ended before it started."));
                }
                else
                {
                    StopCorrections();
                    SetState(SurveyState.Idle);
                }
            }, callback, null, EndDelayMs);
        }

        public void EndEndSurvey(IAsyncResult asyncResult)
        {
            SimAsyncResult.End(asyncResult);
        }

        /// <summary>Ends whatever runs, e.g. when the receiver is disconnected.</summary>
        internal void Stop()
        {
            if (_pendingStart != null)
            {
                FailStart(new OperationCanceledException("The receiver was disconnected."));
            }
            else if (SurveyState != SurveyState.Idle)
            {
                StopCorrections();
                SetState(SurveyState.Idle);
            }
        }

        /// <summary>Called each epoch: counts the epochs with corrections and hears the radio base.</summary>
        internal void OnEpoch()
        {
            if (HasCorrections)
            {
                CorrectionEpochs++;
            }

            var radio = SurveySettings != null ? SurveySettings.LinkParameter as RadioLinkParameter : null;
            if (_session != null && radio != null && Math.Abs(radio.Frequency - RadioBaseFrequency) < 0.0001)
            {
                OnCorrections(_radioBase);
            }
        }

        private void Start(SurveySettings settings, SimAsyncResult asyncResult)
        {
            if (SurveyState != SurveyState.Idle)
            {
                asyncResult.Fail(new InvalidOperationException("A survey is running already; end it first."));
                return;
            }

            if (settings == null || settings.LinkParameter == null || settings.CorrectionDataSource == null)
            {
                asyncResult.Fail(new ArgumentException("The survey settings need a link and a correction data source."));
                return;
            }

            if (!ListSupportedCorrectionDataSourceTypes(settings.LinkParameter.Type).Contains(settings.CorrectionDataSource.Type))
            {
                asyncResult.Fail(new ArgumentException("Corrections from " + settings.CorrectionDataSource.Type + " cannot come over the "
                                                       + settings.LinkParameter.Type + " link."));
                return;
            }

            var ntrip = settings.CorrectionDataSource as NtripCorrectionDataSource;
            if (ntrip != null && (string.IsNullOrWhiteSpace(ntrip.ServerAddress) || ntrip.ServerPort <= 0 || ntrip.ServerPort > 65535))
            {
                asyncResult.Fail(new ArgumentException("The NTRIP caster needs a server address and a port between 1 and 65535."));
                return;
            }

            SurveySettings = settings;
            _pendingStart = asyncResult;
            _session = new object();
            _xFillFeature = settings.Features.OfType<RtkFeature>().Any(f => f.Type == RtkFeatureType.XFill);
            if (ntrip != null)
            {
                SetState(SurveyState.Connecting);
                Connect(_session, ntrip, ntrip.MountPoint);
            }
            else
            {
                SetState(SurveyState.WaitingForCorrections);
                ArmStartTimeout(_session);
            }
        }

        /// <summary>Fails the start when no corrections have come within the timeout of this attempt.</summary>
        private void ArmStartTimeout(object session)
        {
            var attempt = new object();
            _attempt = attempt;
            Task.Delay(StartTimeoutMs).ContinueWith(t => _receiver.Post(() =>
            {
                if (_session == session && _attempt == attempt && _pendingStart != null)
                {
                    FailStart(new TimeoutException("No corrections arrived within " + StartTimeoutMs / 1000 + " s."));
                }
            }));
        }

        private void Connect(object session, NtripCorrectionDataSource ntrip, string mountPoint)
        {
            var client = new SimNtripClient(ntrip.ServerAddress, ntrip.ServerPort, ntrip.User, ntrip.Password);
            _client = client;
            ArmStartTimeout(session);
            var worker = new Thread(() =>
            {
                try
                {
                    if (!client.OpenStream(mountPoint))
                    {
                        client.Close();
                        _receiver.Post(() => OnUnknownMountPoint(session, ntrip, mountPoint));
                        return;
                    }

                    _receiver.Post(() => OnStreamOpened(session));
                    client.ReadMessages(message => _receiver.Post(() => OnMessage(session, mountPoint, message)));
                    _receiver.Post(() => OnStreamClosed(session, new IOException("The caster closed the connection.")));
                }
                catch (Exception ex)
                {
                    _receiver.Post(() => OnStreamClosed(session, ex));
                }
            });
            worker.IsBackground = true;
            worker.Name = "NTRIP client";
            worker.Start();
        }

        private void OnUnknownMountPoint(object session, NtripCorrectionDataSource ntrip, string mountPoint)
        {
            if (session != _session)
            {
                return;
            }

            // No timeout while the handlers choose.
            _attempt = null;
            var client = new SimNtripClient(ntrip.ServerAddress, ntrip.ServerPort, ntrip.User, ntrip.Password);
            string chosen = ntrip.RequestMountPoint(client.LoadSourceTable);
            if (session != _session)
            {
                return;
            }

            if (string.IsNullOrEmpty(chosen) || chosen == mountPoint)
            {
                FailStart(new InvalidOperationException("The caster does not know the mount point '" + mountPoint + "'."));
                return;
            }

            ntrip.MountPoint = chosen;
            Connect(session, ntrip, chosen);
        }

        private void OnStreamOpened(object session)
        {
            if (session == _session && SurveyState == SurveyState.Connecting)
            {
                SetState(SurveyState.WaitingForCorrections);
            }
        }

        private void OnMessage(object session, string mountPoint, byte[] message)
        {
            if (session != _session)
            {
                return;
            }

            // Every message is a correction; station messages (1005/1006) also say where the station is.
            OnCorrections(SimRtcm.DecodeStation(message, mountPoint) ?? _station);
        }

        private void OnStreamClosed(object session, Exception error)
        {
            if (session != _session)
            {
                return;
            }

            if (_pendingStart != null)
            {
                var ntrip = (NtripCorrectionDataSource)SurveySettings.CorrectionDataSource;
                string what = SurveyState == SurveyState.Connecting ? " cannot be reached: " : " sent no corrections: ";
                FailStart(new IOException("The NTRIP caster at " + ntrip.ServerAddress + ":" + ntrip.ServerPort + what + error.Message, error));
            }
            else if (_xFillFeature)
            {
                SetXFill(XFillState.Active);
            }
            else
            {
                SetState(SurveyState.WaitingForCorrections);
            }
        }

        private void OnCorrections(ReferenceStation station)
        {
            LastCorrection = DateTime.UtcNow;
            if (SurveyState != SurveyState.Surveying)
            {
                CorrectionEpochs = 0;
                SetState(SurveyState.Surveying);
                SetXFill(_xFillFeature ? XFillState.Ready : XFillState.Disabled);
            }

            if (station != null && !SameStation(station, _station))
            {
                _station = station;
                var handler = ReferenceStationUpdated;
                if (handler != null)
                {
                    handler(this, new ReferenceStationUpdateEventArgs(station));
                }
            }

            if (_pendingStart != null)
            {
                var asyncResult = _pendingStart;
                _pendingStart = null;
                _attempt = null;
                asyncResult.Complete(null);
            }
        }

        private static bool SameStation(ReferenceStation a, ReferenceStation b)
        {
            return b != null && a.ID == b.ID && a.Name == b.Name && a.AntennaHeight == b.AntennaHeight
                   && a.Coordinates.Latitude == b.Coordinates.Latitude && a.Coordinates.Longitude == b.Coordinates.Longitude
                   && a.Coordinates.Height == b.Coordinates.Height;
        }

        private void FailStart(Exception error)
        {
            var asyncResult = _pendingStart;
            _pendingStart = null;
            StopCorrections();
            SetState(SurveyState.Idle);
            if (asyncResult != null)
            {
                asyncResult.Fail(error);
            }
        }

        private void StopCorrections()
        {
            _session = null;
            _attempt = null;
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }

            _station = null;
            LastCorrection = null;
            CorrectionEpochs = 0;
            SetXFill(XFillState.Disabled);
        }

        private void SetState(SurveyState state)
        {
            if (state == SurveyState)
            {
                return;
            }

            SurveyState = state;
            var handler = SurveyStateChanged;
            if (handler != null)
            {
                handler(this, new SurveyStateChangedEventArgs(state));
            }
        }

        private void SetXFill(XFillState state)
        {
            if (state == _xFillState)
            {
                return;
            }

            _xFillState = state;
            var handler = XFillStateChanged;
            if (handler != null)
            {
                handler(this, new XFillStateChangedEventArgs(state));
            }
        }
    }
}
