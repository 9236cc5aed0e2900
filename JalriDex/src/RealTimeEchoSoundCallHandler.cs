/*
 * Handles one call in real-time echo mode: audio and video received from the caller are connected
 * straight back to the senders on the same call, and DTMF tones are mirrored back as they start
 * and stop. The call is answered when it rings. When the call ends, CleanUp unhooks the call
 * events, disposes the media objects and raises Completed, so the owning extension drops the
 * handler.
 */
using System;
using log4net;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX;
using GarmeNia;
using Ozeki.VoIP;
using JalriDex.Log;

namespace JalriDex
{
    internal class RealTimeEchoSoundCallHandler : IEchoCallHandler
    {
        private IPBXCall _pbxCall;
        private PhoneCallAudioSender _audioSender;
        private PhoneCallAudioReceiver _audioReceiver;
        private MediaConnector _mediaConnector;
        private ILog _logger;
        private PhoneCallVideoSender _videoSender;
        private PhoneCallVideoReceiver _videoReceiver;

        public event EventHandler Completed;

        public RealTimeEchoSoundCallHandler(IPBXCall pbxCall, string loggerName)
        {
            _pbxCall = pbxCall;
            _pbxCall.CallStateChanged += call_CallStateChanged;

            _pbxCall.DtmfStarted += call_DtmfStarted;
            _pbxCall.DtmfReceived += call_DtmfReceived;

            _logger = LogManager.GetLogger(loggerName);

            _audioReceiver = new PhoneCallAudioReceiver();
            _audioSender = new PhoneCallAudioSender();
            _videoReceiver = new PhoneCallVideoReceiver();
            _videoSender = new PhoneCallVideoSender();
            _mediaConnector = new MediaConnector();

            // The sender and receiver for each media type are attached to the same call.
            _audioSender.AttachToCall(_pbxCall);
            _audioReceiver.AttachToCall(_pbxCall);
            _videoSender.AttachToCall(_pbxCall);
            _videoReceiver.AttachToCall(_pbxCall);

            // Connecting each receiver to its sender plays whatever the caller sends straight back
            // to the caller.
            _mediaConnector.Connect(_audioReceiver, _audioSender);
            _mediaConnector.Connect(_videoReceiver, _videoSender);
        }

        private void call_DtmfStarted(object sender, VoIPEventArgs<DtmfInfo> e)
        {
            // Starts the same DTMF signal, with the same signalling mode, back to the caller.
            // call_DtmfReceived stops it once the tone is complete.
            _pbxCall.StartDTMFSignal((DtmfNamedEvents)e.Item.Signal.Signal, e.Item.SignallingMode);
        }

        private void call_DtmfReceived(object sender, VoIPEventArgs<DtmfInfo> e)
        {
            _pbxCall.StopDTMFSignal((DtmfNamedEvents)e.Item.Signal.Signal);
        }

        private void call_CallStateChanged(object sender, CallStateChangedArgs e)
        {
            if (CallStateEx.IsRinging(e.State))
            {
                // Answered as an audio-video call, which matches the video loop set up in the
                // constructor.
                _pbxCall.Answer(CallType.AudioVideo);
                return;
            }

            if (CallStateEx.IsCallEnded(e.State))
                CleanUp();
        }

        /// <summary>
        /// The steps run in order inside a single try block, so an exception skips every step after
        /// it, including raising Completed, and only the error is logged.
        /// </summary>
        private void CleanUp()
        {
            try
            {
                _pbxCall.CallStateChanged -= call_CallStateChanged;
                _pbxCall.DtmfStarted -= call_DtmfStarted;
                _pbxCall.DtmfReceived -= call_DtmfReceived;

                _audioReceiver.Dispose();
                _audioSender.Dispose();
                _videoReceiver.Dispose();
                _videoSender.Dispose();
                _mediaConnector.Dispose();
                OnCompleted();
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorWhileCleanUp, ex.Message);
            }
        }

        private void OnCompleted()
        {
            // Copies the delegate to a local, so an unsubscribe from another thread between the
            // null check and the call cannot cause a null invocation.
            var handler = Completed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
