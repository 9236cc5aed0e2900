/*
 * Places an outgoing call from an API extension and sends a Contact ID alarm report over its
 * audio. OnStarted checks the string parameters and parses them into numeric fields, picks the
 * source extension, then creates and routes the call with a state-change handler attached. When
 * the call connects, the handler connects the call's received audio into a ContactIdHandler and
 * that handler's output back into the call, then sends the report. The handler's success or
 * failure event records sendSuccess and hangs up. When the call ends, the outcome is posted to
 * ResultUrl if one is set, and the command completes. OnCleanUp then unwires and disposes the
 * media objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNia.ServiceLocator;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP;
using VeltaBex.ApiExtension;
using VeltaBex.GartaTor.Commands.AllSubscriber;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    public class SendAlarmNotificationCommand : AbstractCommand
    {
        /// <summary>
        /// The outgoing call created in OnStarted; its state events drive every later step of the
        /// command.
        /// </summary>
        private IPBXCall call;

        private readonly IPBXCallFactory _pbxCallFactory;
        private readonly ICallManager _callManager;
        private PhoneCallAudioSender phoneCallAudioSender;
        private PhoneCallAudioReceiver phoneCallAudioReceiver;
        private MediaConnector mediaConnector;
        private ContactIdHandler contactIdHandler;

        /// <summary>
        /// Numeric copies of the string parameters, filled by the TryParse checks in OnStarted and
        /// handed to the ContactIdHandler once the call connects.
        /// </summary>
        private int accountNumber;
        private ContactIdEventQualifier eventQualifier;
        private int eventCode;
        private int partitionNumber;
        private int zoneNumber;

        /// <summary>
        /// Set by the ContactIdHandler result events just before hanging up, and read after the
        /// call ends to choose between the success and protocol-error notifications. It stays false
        /// if the call ends without either event.
        /// </summary>
        private bool sendSuccess;

        [HttpParam("The phone number to which the alarm notification is sent. ", "1000", true, true)]
        public string PhoneNumber
        {
            get;
            set;
        }

        [HttpParam("API Extension from where the call will be initiated, it must be a configured API extension. It can be omitted if sent in a response to a call notification.", "1000", false, false)]
        public string ApiExtension
        {
            get;
            set;
        }

        [HttpParam("The PBX will send a request to this URL, when the alarm notification sent successful or failed. This URL is not being used during this test.", "http://yourapp.com/alarmnotification.php", false, false)]
        public string ResultUrl
        {
            get;
            set;
        }

        [HttpParam("Account number, which contains 4 digits.", "1234", true, false)]
        public string AccountNumber
        {
            get;
            set;
        }

        [HttpParam("Event qualifier, which gives specific event information.", "NewEvent", false, false)]
        public string EventQualifier
        {
            get;
            set;
        }

        [HttpParam("The event code, which contains 3 digits maximum.", "401", true, false)]
        public string EventCode
        {
            get;
            set;
        }

        [HttpParam("Group or partition number, which contains 2 digits maximum.", "1", true, false)]
        public string PartitionNumber
        {
            get;
            set;
        }

        [HttpParam("Zone number, which contains 3 digits maximum.", "10", true, false)]
        public string ZoneNumber
        {
            get;
            set;
        }

        public override string Name
        {
            get { return "SendAlarmNotification"; }
        }

        public override string Description
        {
            get { return "Calls a number with a programmable API extension to send an alarm notification."; }
        }

        public override bool RequestSupported
        {
            get { return true; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return false; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>() { ResponseCodes.CallConnectFailed, ResponseCodes.ApiExtensionUnavailable }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        public SendAlarmNotificationCommand()
        {
            // Both services are resolved once per command instance and reused for creating and
            // routing the call.
            _pbxCallFactory = ServiceLocator.GetService<IPBXCallFactory>();
            _callManager = ServiceLocator.GetService<ICallManager>();
        }


        public override CommandResult OnStarted(CommandContext context)
        {
            // The media objects are created before any parameter check, so they exist whichever
            // return path OnStarted takes.
            phoneCallAudioSender = new PhoneCallAudioSender();
            phoneCallAudioReceiver = new PhoneCallAudioReceiver();
            mediaConnector = new MediaConnector();
            contactIdHandler = new ContactIdHandler();

            if (String.IsNullOrEmpty(PhoneNumber))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "phoneNumber", Name);
            }

            // Each numeric parameter must parse as an int and fall inside its digit range. For
            // example, accountNumber "1234" passes, "12345" fails the 9999 bound and "-1" fails
            // the lower bound. The first failing parameter's name is returned in the
            // InvalidParameter result.
            if (String.IsNullOrEmpty(AccountNumber) || !int.TryParse(AccountNumber, out accountNumber) || accountNumber > 9999 || accountNumber < 0)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "accountNumber", Name);
            }

            if (String.IsNullOrEmpty(EventCode) || !int.TryParse(EventCode, out eventCode) || eventCode > 999 || eventCode < 0)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "eventCode", Name);
            }

            if (String.IsNullOrEmpty(PartitionNumber) || !int.TryParse(PartitionNumber, out partitionNumber) || partitionNumber > 99 || partitionNumber < 0)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "partitionNumber", Name);
            }

            if (String.IsNullOrEmpty(ZoneNumber) || !int.TryParse(ZoneNumber, out zoneNumber) || zoneNumber > 999 || zoneNumber < 0)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "zoneNumber", Name);
            }

            // A missing or unrecognised qualifier falls back to NewEvent instead of failing.
            // Enum.TryParse without the ignoreCase argument is case-sensitive, so "NewEvent"
            // parses but "newevent" falls back.
            if (String.IsNullOrEmpty(EventQualifier) || !Enum.TryParse<ContactIdEventQualifier>(EventQualifier, out eventQualifier))
            {
                eventQualifier = ContactIdEventQualifier.NewEvent;
            }

            // A null result ends the command with ApiExtensionUnavailable before any call is
            // created.
            IExtensionBase sourceExtension = CommandHelper.SelectApiExtension(ApiExtension, context);
            if (sourceExtension == null)
            {
                return new CommandResult(ResponseCodes.ApiExtensionUnavailable, ApiExtension);
            }

            call = _pbxCallFactory.CreateServerCall(sourceExtension, new DialParameters(new DialInfo(PhoneNumber)));

            // Only an extension that implements IApiExtension gets the call logged; any other
            // extension is still used as the call's source.
            IApiExtension apiExtension = sourceExtension as IApiExtension;
            if (apiExtension != null)
                apiExtension.LogCall(call, "GartaTor SendAlarmNotification command");

            // The inner context carries the new call, while the caller's context is kept
            // separately as OriginalContext.
            InnerCommandContext = new CommandContext(call, ApiExtension);
            OriginalContext = context;
            // The state handler is subscribed before RouteCall, so state changes raised while
            // routing are not missed.
            call.CallStateChanged += new EventHandler<CallStateChangedArgs>(CallStateChanged);
            _callManager.RouteCall(call);


            // Ok only means the call was routed; the alarm outcome is reported later through
            // ResultUrl.
            return new CommandResult(ResponseCodes.Ok);
        }

        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            // Once the call has ended, the outcome follows this order: not answered gives "Call
            // error!"; answered with sendSuccess gives success; any other answered call gives a
            // protocol error. Without a ResultUrl the command only completes.
            if (e.State.IsCallEnded())
            {
                if (!String.IsNullOrEmpty(ResultUrl))
                {
                    // The early return skips the OnCompleted call below, so completion is
                    // signalled once on this path.
                    if (!call.IsAnswered) 
                    {
                        SendNotification(new Notifications.AlarmSendResultNotification(call, AccountNumber, EventQualifier, EventCode, PartitionNumber, ZoneNumber, false, "Call error!"), ResultUrl);
                        OnCompleted();
                        return;
                    }
                    if (sendSuccess)
                    {
                        SendNotification(new Notifications.AlarmSendResultNotification(call, AccountNumber, EventQualifier, EventCode, PartitionNumber, ZoneNumber, true, "Alarm notificatioin sent successfully!"), ResultUrl);
                    }
                    else
                    {
                        SendNotification(new Notifications.AlarmSendResultNotification(call, AccountNumber, EventQualifier, EventCode, PartitionNumber, ZoneNumber, false, "Contact ID protocoll error!"), ResultUrl);
                    }
                }
                OnCompleted();
            }
            else if (e.State == CallState.Connected)
            {                
                // Both directions of call audio are attached and connected through the handler, so
                // it can transmit on the call and listen to what comes back.
                phoneCallAudioReceiver.AttachToCall(call);
                phoneCallAudioSender.AttachToCall(call);

                mediaConnector.Connect(contactIdHandler, phoneCallAudioSender);
                mediaConnector.Connect(phoneCallAudioReceiver, contactIdHandler);

                // The result events are subscribed before Start and SendNotification, so a result
                // raised right away still reaches this command.
                contactIdHandler.ContactIdSendSuccessful += new EventHandler<EventArgs>(contactIdHandler_ContactIdSendSuccessful);
                contactIdHandler.ContactIdSendFailed += new EventHandler<EventArgs>(contactIdHandler_ContactIdSendFailed);

                contactIdHandler.Start();
                contactIdHandler.SendNotification(accountNumber, eventQualifier, eventCode, partitionNumber, zoneNumber);
            }
        }

        /// <summary>
        /// Records the outcome and hangs up; the ended state that follows makes CallStateChanged
        /// send the notification and complete.
        /// </summary>
        private void contactIdHandler_ContactIdSendSuccessful(object sender, EventArgs e)
        {
            sendSuccess = true;
            call.HangUp();
        }

        private void contactIdHandler_ContactIdSendFailed(object sender, EventArgs e)
        {
            sendSuccess = false;
            call.HangUp();
        }

        /// <summary>
        /// Teardown runs in reverse of the wiring: handler events off, handler disposed, connector
        /// disconnected and disposed, then the call audio endpoints detached and disposed, and
        /// finally the call's state handler removed.
        /// </summary>
        protected override void OnCleanUp()
        {
            contactIdHandler.ContactIdSendSuccessful -= new EventHandler<EventArgs>(contactIdHandler_ContactIdSendSuccessful);
            contactIdHandler.ContactIdSendFailed -= new EventHandler<EventArgs>(contactIdHandler_ContactIdSendFailed);

            contactIdHandler.Dispose();

            mediaConnector.Disconnect(contactIdHandler, phoneCallAudioSender);
            mediaConnector.Disconnect(phoneCallAudioReceiver, contactIdHandler);

            mediaConnector.Dispose();

            phoneCallAudioReceiver.Detach();
            phoneCallAudioSender.Detach();

            phoneCallAudioReceiver.Dispose();
            phoneCallAudioSender.Dispose();
            call.CallStateChanged -= new EventHandler<CallStateChangedArgs>(CallStateChanged);
        }
    }
}
