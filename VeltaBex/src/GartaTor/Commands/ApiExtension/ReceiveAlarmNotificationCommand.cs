/*
 * Listens on the current call for contact-ID alarm notifications. For each new notification it
 * runs the nested commands given at construction in a separate engine. OnStarted wires the call's
 * received audio into a ContactIdHandler, and the handler's output back to the call's sender, but
 * only when the call is in a call state. It then returns Ok right away. Nothing in this class
 * calls OnCompleted, so listening goes on until the command is cancelled, and the base class then
 * runs OnCleanUp to unhook and dispose the media objects.
 */
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VeltaBex.GartaTor.Responses;
using GarmeNia.ServiceLocator;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    public class ReceiveAlarmNotificationCommand : AbstractCommand
    {
        private IPBXCall call;
        private readonly ICallManager _callManager;
        private XElement receivedCommandsXML;

        private PhoneCallAudioSender phoneCallAudioSender = null;
        private PhoneCallAudioReceiver phoneCallAudioReceiver = null;
        private MediaConnector mediaConnector = null;
        private ContactIdHandler contactIdHandler = null;
        private ContactIdNotificationEventArg lastContactIdNotification = null;

        public override string Name
        {
            get { return "ReceiveAlarmNotification"; }
        }

        public override string Description
        {
            get { return "Received an alarm notification from an alarm system."; }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return true; }
        }

        /// <summary>
        /// A new list is built on every read.
        /// </summary>
        public override List<ResponseCodes> Responses
        {
            get
            {
                return new List<ResponseCodes>()
                {
                    ResponseCodes.CallConnectFailed,
                    ResponseCodes.ApiExtensionUnavailable
                };
            }
        }

        public override CommandCategory Category
        {
            get
            {
                return CommandCategory.ApiExtension;
            }
        }

        public ReceiveAlarmNotificationCommand()
        {
            _callManager = ServiceLocator.GetService<ICallManager>();
        }

        public ReceiveAlarmNotificationCommand(XElement receivedCommands)
            : this()
        {
            // The element's child nodes are the commands run for each alarm notification.
            receivedCommandsXML = receivedCommands;
        }

        /// <summary>
        /// All media objects are created on each start, even when the call is not in a call state.
        /// In that case nothing is attached and no notification will arrive.
        /// </summary>
        public override CommandResult OnStarted(CommandContext context)
        {
            // initialize event handling classes
            phoneCallAudioSender = new PhoneCallAudioSender();
            phoneCallAudioReceiver = new PhoneCallAudioReceiver();
            mediaConnector = new MediaConnector();
            contactIdHandler = new ContactIdHandler();

            // capture the current call - to be used for answering
            call = context.Call;

            // prepare the objects and the media connections
            if (CallStateEx.IsInCall(call.CallState))
            {
                // first attach to the call
                phoneCallAudioReceiver.AttachToCall(call);
                phoneCallAudioSender.AttachToCall(call);

                // then create the connections
                mediaConnector.Connect(contactIdHandler, phoneCallAudioSender);
                // Audio flows from the call, to the contact-ID handler, and then on to the call's
                // sender.
                mediaConnector.Connect(phoneCallAudioReceiver, contactIdHandler);

                // start the nofitication system
                contactIdHandler.ReceivedNotification += contactIdHandler_ReceivedNotification;
                contactIdHandler.Start();
            }

            // return a normal result
            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Each alarm is compared by Equals with the one before it only. The sequence A, A, B, A
        /// therefore runs the commands for A, B and A.
        /// </summary>
        private void contactIdHandler_ReceivedNotification(object sender, ContactIdNotificationEventArg e)
        {
            // create the new gartator with the values of the contact id
            string accountNumber = e.AccountNumber.ToString();
            string eventQualifier = e.EventQualifier.ToString();
            string eventCode = e.EventCode.ToString();
            string eventName = e.EventName;
            string partition = e.PartitionNumber.ToString();
            string zone = e.ZoneNumber.ToString();

            // block the alarm notification if it repeats the last one
            if (lastContactIdNotification != null && lastContactIdNotification.Equals(e))
                return;
            else
                lastContactIdNotification = e;

            // create the new ozmlengine with vars
            GartaTorEngine gartaTorEngine = new GartaTorEngine(new CommandContext((ISession)null));
            // Each engine uses its own context with no session. It is registered in the shared
            // container while it runs and removed again when it completes.
            AsyncGartatorEngineContainer.Instance.TryAdd(gartaTorEngine);
            gartaTorEngine.SetVar("account", accountNumber);
            gartaTorEngine.SetVar("eventqualifier", eventQualifier);
            gartaTorEngine.SetVar("eventcode", eventCode);
            gartaTorEngine.SetVar("eventname", eventName);
            gartaTorEngine.SetVar("partition", partition);
            gartaTorEngine.SetVar("zone", zone);

            gartaTorEngine.Completed += gartaTorEngine_Completed;

            // execute the commands
            string commands = string.Join("", receivedCommandsXML.Nodes()).Trim();

            gartaTorEngine.RunBatch("<gartator>" + commands + "</gartator>");
        }

        private void gartaTorEngine_Completed(object sender, EventArgs e)
        {
            GartaTorEngine gartaTorEngine = (GartaTorEngine)sender;
            // Unsubscribing and removing here drops both this command's handler on the engine and
            // the engine's place in the container.
            gartaTorEngine.Completed -= gartaTorEngine_Completed;
            AsyncGartatorEngineContainer.Instance.TryRemove(gartaTorEngine);
        }

        /// <summary>
        /// Runs once, through the base class's OnCompleted, and undoes OnStarted in reverse: it
        /// stops notifications, then disconnects, then detaches, then disposes.
        /// </summary>
        protected override void OnCleanUp()
        {
            // remove eventhandlers
            contactIdHandler.ReceivedNotification -= contactIdHandler_ReceivedNotification;

            // Dispose
            contactIdHandler.Dispose();

            // disconnect handlers
            mediaConnector.Disconnect(contactIdHandler, phoneCallAudioSender);
            mediaConnector.Disconnect(phoneCallAudioReceiver, contactIdHandler);
            mediaConnector.Dispose();

            // detach from call
            phoneCallAudioReceiver.Detach();
            phoneCallAudioSender.Detach();

            // dispose all
            phoneCallAudioReceiver.Dispose();
            phoneCallAudioSender.Dispose();
        }
    }
}
