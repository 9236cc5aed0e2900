/*
 * Bridges one PBX call to one ISDN connection. The ISDN connection is either passed in for an
 * incoming ISDN call, or dialled through the CAPI controller once the PBX call starts initiating
 * or ringing. The constructor wires two fixed audio chains: PBX receiver to buffer to outbound
 * enhancer to ISDN sender, and ISDN receiver to inbound enhancer to PBX sender. ConnectCalls
 * attaches their endpoints only after both sides are up, and DTMF is relayed in each direction.
 * Start must be called to subscribe to events; state handlers serialize on sync, and Cleanup runs
 * at most once, then raises Completed.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Mommosoft.Capi;
using ElraRio.AudioHandlers;
using ElraRio.Log;
using VeltaBex.Config.ISDN;
using VeltaBex.Helpers;
using GarmeNia;
using GarmeNia.Util;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.SIP;

namespace ElraRio.CallHandlers
{
    public class ISDNCallHandler : ICallHandler
    {
        private readonly IPBXCall pbxCall;
        /// <summary>
        /// Set for an incoming ISDN call, or assigned after an outgoing dial; handlers compare it
        /// with the event's connection because controller-level events arrive for every connection
        /// of the application.
        /// </summary>
        private Connection isdnConnection;
        private readonly string _isdnSourceNumber;
        private readonly ILog logger;
        private readonly Controller _capiController;
        private readonly PhoneCallAudioSender phoneCallAudioSender;
        private readonly PhoneCallAudioReceiver phoneCallAudioReceiver;
        readonly BufferedHandler bufferHandler;
        private readonly MediaConnector mediaConnector;
        private readonly ISDNAudioSender isdnAudioSender;
        private readonly BufferedISDNAudioReceiver isdnAudioReceiver;
        private readonly AudioQualityEnhancer inboundAgc;
        private readonly AudioQualityEnhancer outboundAgc;
        readonly object sync;
        /// <summary>
        /// 0 while active; Cleanup swaps it to 1 atomically, so only the first caller does the
        /// teardown.
        /// </summary>
        private int disposed;

        /// <summary>
        /// Raised once from Cleanup; the flag is true only when dialling the ISDN side threw.
        /// </summary>
        public event EventHandler<GenericEventArgs<bool>> Completed;

        /// <summary>
        /// Builds and wires the audio chains but attaches to no call and subscribes to no event;
        /// that happens in ConnectCalls and Start.
        /// </summary>
        public ISDNCallHandler(IPBXCall pbxCall, Controller capiController, ILog logger, string isdnSourceNumber, ISDNProviderInfo config, Connection isdnConnection = null)
        {
            this.isdnConnection = isdnConnection;
            _isdnSourceNumber = isdnSourceNumber;
            this.pbxCall = pbxCall;
            this.logger = logger;
            _capiController = capiController;
            sync = new object();
            bufferHandler = new BufferedHandler();
            phoneCallAudioReceiver = new PhoneCallAudioReceiver();
            isdnAudioReceiver = new BufferedISDNAudioReceiver();
            phoneCallAudioSender = new PhoneCallAudioSender();
            isdnAudioSender = new ISDNAudioSender(logger, config.CapiMaxBDataLength);
            mediaConnector = new MediaConnector();

            // Gain 0 means automatic gain control stays off; a configured value above 100 is
            // clamped, e.g. 150 gives 100 while 40 stays 40, and zero or negative gives 0.
            int inboundGain = 0, outboundGain = 0;

            if (config.InboundMaxGain > 0)
            {
                inboundGain = config.InboundMaxGain > 100 ? 100 : config.InboundMaxGain;
            }

            if (config.OutboundMaxGain > 0)
            {
                outboundGain = config.OutboundMaxGain > 100 ? 100 : config.OutboundMaxGain;
            }
            // Processes ISDN-to-PBX audio; its echo cancellation switch is taken from the
            // OutboundEchoCancellation setting, with an echo delay of 100.
            inboundAgc = new AudioQualityEnhancer
                {
                    AcousticEchoCancellation = config.OutboundEchoCancellation,
                    AutoGainControl = inboundGain == 0 ? false : true,
                    MaxGain = inboundGain,
                    EchoDelay = 100,
                    NoiseReductionLevel = NoiseReductionLevel.LOW
                };

            outboundAgc = new AudioQualityEnhancer
            {
                AcousticEchoCancellation = false,
                AutoGainControl = outboundGain == 0 ? false : true,
                MaxGain = outboundGain,
                NoiseReductionLevel = NoiseReductionLevel.LOW
            };

            // These links stay idle until ConnectCalls attaches the receivers and senders to the
            // live calls.
            mediaConnector.Connect(phoneCallAudioReceiver, bufferHandler);
            mediaConnector.Connect(bufferHandler, outboundAgc);
            mediaConnector.Connect(outboundAgc, isdnAudioSender);
            mediaConnector.Connect(isdnAudioReceiver, inboundAgc);
            mediaConnector.Connect(inboundAgc, phoneCallAudioSender);
        }

        #region PBX Call event handlers

        /// <summary>
        /// Forwards a PBX DTMF digit only while the ISDN side is Connected, setting the tone
        /// duration before each send.
        /// </summary>
        private void PBXCallDtmfStarted(object sender, VoIPEventArgs<DtmfInfo> e)
        {
            ILogEx.LogWithCode(logger, LogCodes.DebugReceiveDTMF);

            if (isdnConnection != null)
            {
                if (isdnConnection.Status == ConnectionStatus.Connected)
                {
                    var dtmfStr = DtmfNamedEventConverter.DtmfNamedEventsToString(e.Item.Signal.Signal);

                    ILogEx.LogWithCode(logger, LogCodes.DebugSendDTMFToISDNCall, dtmfStr);

                    isdnConnection.DTFMDuration = 0x140;
                    isdnConnection.SendDTFMTone(dtmfStr);
                }
            }
        }

        #endregion

        #region ISDN event handlers

        private void ISDNDtmfReceived(object sender, DTFMEventArgs e)
        {
            // Runs on a separate task, outside the sync lock, because each digit blocks for 240
            // ms; e.g. "12" gives two start/stop pairs, about 480 ms in total.
            Task.Factory.StartNew(() =>
            {
                // Ignores DTMF from other connections of the same controller application.
                if (isdnConnection != e.Connection)
                {
                    return;
                }

                if (pbxCall != null)
                {
                    if (pbxCall.CallState == CallState.InCall)
                    {
                        if (!string.IsNullOrEmpty(e.Digits))
                        {
                            foreach (var ch in e.Digits)
                            {
                                var namedEvent = DtmfNamedEventConverter.FromString(ch.ToString(CultureInfo.InvariantCulture));
                                pbxCall.StartDTMFSignal(namedEvent);
                                Thread.Sleep(240);
                                pbxCall.StopDTMFSignal(namedEvent);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Off tears everything down. Connected while the PBX call is not yet InCall is the
        /// outgoing case: the ISDN party answered, so the PBX caller is answered and audio
        /// attached.
        /// </summary>
        private void ISDNConnectionStateChanged(object sender, ConnectionEventArgs e)
        {
            lock (sync)
            {
                if (isdnConnection != e.Connection)
                {
                    return;
                }

                switch (e.Connection.Status)
                {
                    case ConnectionStatus.Off:
                        ILogEx.LogWithCode(logger, LogCodes.DebugISDNCallDisconnected);
                        Cleanup(false);
                        break;
                    case ConnectionStatus.Connected:
                        ILogEx.LogWithCode(logger, LogCodes.DebugISDNCallConnected);
                        if (pbxCall.CallState != CallState.InCall)
                        {
                            ILogEx.LogWithCode(logger, LogCodes.DebugAccpetCall);
                            pbxCall.Answer();
                            ConnectCalls();
                        }
                        else
                        {
                            ILogEx.LogWithCode(logger, LogCodes.DebugCallStateIncall);
                        }
                        break;
                }
            }
        }

        #endregion

        #region Call state handler

        /// <summary>
        /// Initiating or Ringing on a PBX-originated call dials out on ISDN; Answered on an
        /// incoming ISDN call answers the ISDN side. The ended-state check runs after the switch
        /// for every event.
        /// </summary>
        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            lock (sync)
            {
                ILogEx.LogWithCode(logger, LogCodes.DebugPBXCallStateChanged, e.State);
                switch (e.State)
                {
                    case CallState.Initiating:
                    case CallState.Ringing:
                        {
                            // Without a controller, no ISDN call can be placed, so the PBX call is
                            // rejected.
                            if (_capiController == null)
                            {
                                ILogEx.LogWithCode(logger, LogCodes.DebugISDNNotInitialized);
                                var call = sender as ICall;
                                if (call != null)
                                {
                                    call.Reject();
                                }
                            }
                            else
                            {
                                // Both Initiating and Ringing can arrive, so the null check keeps
                                // a second dial from being placed.
                                if (isdnConnection == null)
                                {
                                    try
                                    {
                                        ILogEx.LogWithCode(logger, LogCodes.DebugOutgoingISDNCall, pbxCall.Owner.ExtensionID, _isdnSourceNumber, pbxCall.DialInfo.Dialed);

                                        // The handlers are subscribed before Connect, so state
                                        // and DTMF events of the new connection reach this handler
                                        // even when the other end answers at once; they wait on
                                        // sync until isdnConnection is set. Cleanup removes them.
                                        _capiController.Application.ConnectionStatusChanged += ISDNConnectionStateChanged;
                                        _capiController.Application.DTFMIndication += ISDNDtmfReceived;
                                        var conn = _capiController.Connect(_isdnSourceNumber, pbxCall.DialInfo.Dialed, CIPServices.CF_ATT_VOICE, B1Protocol.Telephony_56000, B2Protocol.Transparent, B3Protocol.Transparent);
                                        isdnConnection = conn;
                                    }
                                    catch (Exception exception)
                                    {
                                        // A failing dial ends the handler with the error flag set
                                        // in Completed.
                                        Cleanup(true);
                                        ILogEx.LogWithCode(logger, LogCodes.WarnCAPIDeviceRemoved, exception.Message, exception.StackTrace);
                                    }
                                }
                            }
                        }
                        break;

                    case CallState.Answered:
                        // Answers the waiting ISDN connection with the same protocols used for
                        // dialling, then attaches audio; if it is already Connected, nothing is
                        // attached here.
                        if (isdnConnection.Status != ConnectionStatus.Connected)
                        {
                            ILogEx.LogWithCode(logger, LogCodes.DebugAcceptISDNCall);
                            isdnConnection.Answer(Reject.None, B1Protocol.Telephony_56000, B2Protocol.Transparent, B3Protocol.Transparent);
                            ConnectCalls();
                        }
                        else
                        {
                            ILogEx.LogWithCode(logger, LogCodes.DebugISDNCallStateIncall);
                        }
                        break;
                }

                if (CallStateEx.IsCallEnded(e.State))
                {
                    if (e.State == CallState.Error)
                    {
                        ILogEx.LogWithCode(logger, LogCodes.WarnCallError, e.Error);
                        if (isdnConnection != null)
                        {
                            // On a PBX error, the ISDN connection is answered with a called-party
                            // rejection.
                            isdnConnection.Answer(Reject.CalledPartyRejects, B1Protocol.Telephony_56000, B2Protocol.Transparent, B3Protocol.Transparent);
                        }
                    }
                    else
                    {
                        ILogEx.LogWithCode(logger, LogCodes.DebugPBXCallCompleted, e.State.ToString());
                    }

                    Cleanup(false);
                }
            }
        }

        /// <summary>
        /// Both call paths attach audio once their last party connects, guarded by the Connected or
        /// InCall checks that call this.
        /// </summary>
        private void ConnectCalls()
        {
            phoneCallAudioReceiver.AttachToCall(pbxCall);
            isdnAudioReceiver.AttachToISDNConnection(isdnConnection);
            isdnAudioSender.AttachToISDNConnection(isdnConnection);
            phoneCallAudioSender.AttachToCall(pbxCall);
        }

        #endregion

        #region Cleanup and ForceClose

        /// <summary>
        /// Hangs up the PBX call unless it is already Completed. The ISDN hang-up runs only for
        /// Connected or Connecting, on a background task whose failure is only logged, so cleanup
        /// neither waits for it nor throws.
        /// </summary>
        private void CloseCalls()
        {
            ILogEx.LogWithCode(logger, LogCodes.DebugClosingCalls);

            if (pbxCall != null)
            {
                if (pbxCall.CallState != CallState.Completed)
                {
                    ILogEx.LogWithCode(logger, LogCodes.DebugHangupPbxCall);
                    pbxCall.HangUp();
                }
            }

            if (isdnConnection != null)
            {
                if (isdnConnection.Status == ConnectionStatus.Connected || isdnConnection.Status == ConnectionStatus.Connecting)
                {
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            ILogEx.LogWithCode(logger, LogCodes.DebugHangupISDNCall);
                            isdnConnection.HangUp();
                        }
                        catch
                        {
                            ILogEx.LogWithCode(logger, LogCodes.DebugISDNCallHanngupProblem);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Reached from state handlers, Start, ForceClose or a failed dial, yet runs once. Order:
        /// hang up, unsubscribe so late events stop arriving, detach media, dispose the connector,
        /// then notify.
        /// </summary>
        private void Cleanup(bool errorOccured)
        {
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            ILogEx.LogWithCode(logger, LogCodes.DebugCleaningUp);
            CloseCalls();

            pbxCall.CallStateChanged -= CallStateChanged;
            pbxCall.DtmfStarted -= PBXCallDtmfStarted;
            if (isdnConnection != null)
            {
                isdnConnection.Controller.Application.ConnectionStatusChanged -= ISDNConnectionStateChanged;
                isdnConnection.Controller.Application.DTFMIndication -= ISDNDtmfReceived;
            }

            phoneCallAudioReceiver.Detach();
            isdnAudioReceiver.Detach();
            isdnAudioSender.Detach();
            phoneCallAudioSender.Detach();

            mediaConnector.Dispose();

            // Copies the delegate so a concurrent unsubscribe between the null check and the call
            // cannot cause a null invocation.
            var completed = Completed;
            if (completed != null)
            {
                completed(this, new GenericEventArgs<bool>((errorOccured)));
            }
        }

        public void ForceClose()
        {
            Cleanup(false);
        }

        #endregion

        /// <summary>
        /// For the matching call ID with a known ISDN connection, returns an address whose user
        /// part is the ISDN calling number, or "BLOCKED NUMBER" when it is empty; otherwise null.
        /// </summary>
        public SIPAddress SetFromAsCaller(SIPAddress callerAddress, string callerID)
        {
            if (pbxCall.CallID == callerID)
            {
                if (isdnConnection != null)
                    return new SIPAddress(null, string.IsNullOrEmpty(isdnConnection.CallingPartyNumber) ? "BLOCKED NUMBER" : isdnConnection.CallingPartyNumber,
                        DialInfoHelper.GetPBXHost());
            }
            return null;
        }

        /// <summary>
        /// Subscribes first, then checks current states, so an ISDN connection already Off or a PBX
        /// call already ended before subscription still triggers cleanup.
        /// </summary>
        public void Start()
        {
            pbxCall.CallStateChanged += CallStateChanged;
            pbxCall.DtmfStarted += PBXCallDtmfStarted;

            if (isdnConnection != null)
            {
                ILogEx.LogWithCode(logger, LogCodes.DebugIncomingISDNCallsimple);
                isdnConnection.Controller.Application.ConnectionStatusChanged += ISDNConnectionStateChanged;
                isdnConnection.Controller.Application.DTFMIndication += ISDNDtmfReceived;

                if (isdnConnection.Status == ConnectionStatus.Off)
                {
                    ILogEx.LogWithCode(logger, LogCodes.WarnClosingIsdnCall);
                    Cleanup(false);
                }
            }
            else
            {
                ILogEx.LogWithCode(logger, LogCodes.DebugIncomingPBXCall);
            }

            if (CallStateEx.IsCallEnded(pbxCall.CallState))
            {
                ILogEx.LogWithCode(logger, LogCodes.WarnClosingPBXCall);
                Cleanup(false);
            }
        }
    }
}
