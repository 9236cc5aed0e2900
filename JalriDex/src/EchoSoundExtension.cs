/*
 * Represents one echo test extension registered with the PBX. Each incoming call gets its own
 * handler, chosen by the configured test type, and each text message from another extension gets
 * an echo reply. Handlers stay in a list until they raise Completed, and then they are
 * unsubscribed and dropped. A lock on _sync guards the handler list and the config copy, so Modify
 * can replace the settings while calls arrive. A record-and-play call keeps the config clone it
 * was given when it started.
 */
using System;
using System.Collections.Generic;
using Ozeki.VoIP;
using GarmeNia;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.EchoSound;

namespace JalriDex
{
    internal class EchoSoundExtension : IExtension
    {
        public const string TypeName = "EchoSoundTest";

        private List<IEchoCallHandler> callHandlers;
        private log4net.ILog logger;
        private EchoSoundConfig config;
        private object _sync;

        public EchoSoundExtension(EchoSoundConfig config)
        {
            // _sync has to exist before Modify runs, because Modify locks on it.
            _sync = new object();
            ExtensionID = config.ID;
            Modify(config);

            logger = log4net.LogManager.GetLogger(String.Format("Extension.EchoTest.{0}", ExtensionID));
            callHandlers = new List<IEchoCallHandler>();
        }

        public void OnMessageReceived(Message message)
        {
            string response = String.Format("This is an echo response sent by '{0}' echo extension. Your original message was '{1}'.", ExtensionID, message.Content);
            Message messageForSend = new Message(this, message.Sender, response);

            // A reply is only sent when the message came from a different extension, so this
            // extension never answers its own messages.
            if (message.Source.ExtensionID != this.ExtensionID)
            {
                message.Source.OnMessageReceived(messageForSend);
            }
        }

        public string ExtensionID { get; private set; }

        public string Type
        {
            get { return TypeName; }
        }

        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            IEchoCallHandler callHandler;

            lock (_sync)
            {
                ILogEx.LogWithCode(logger, Log.LogCodes.InfoIncomingCallReceived, call.DialInfo.CallerID, call.DialInfo.CallerID, config.EchoTestType);

                // Any test type other than RecordAndPlay falls through to the real-time echo
                // handler.
                if (config.EchoTestType == EchoTestType.RecordAndPlay)
                {
                    // The handler gets its own clone of the config, so a later Modify does not
                    // change a call that is already in progress.
                    callHandler = new RecordAndPlayCallHandler(call, callParams.SessionIds.SessionId, logger.Logger.Name, config.Clone());
                }
                else
                {
                    callHandler = new RealTimeEchoSoundCallHandler(call, logger.Logger.Name);
                }
                // The list holds each active handler until HandlerCompleted removes it.
                callHandlers.Add(callHandler);
                callHandler.Completed += HandlerCompleted;
            }
        }

        /// <summary>
        /// Runs on whatever thread raises Completed. It detaches itself and removes the handler
        /// under the same lock that OnCalled uses to add handlers.
        /// </summary>
        private void HandlerCompleted(object sender, EventArgs e)
        {
            IEchoCallHandler handler = (IEchoCallHandler)sender;
            lock (_sync)
            {
                handler.Completed -= HandlerCompleted;
                callHandlers.Remove(handler);
            }
        }

        /// <summary>
        /// Stores a clone, so later edits to the caller's object do not reach this extension. Only
        /// calls that arrive afterwards use the new settings.
        /// </summary>
        internal void Modify(EchoSoundConfig config)
        {
            lock (_sync)
            {
                this.config = config.Clone();
            }
        }
    }
}
