/*
 * Sends an SMS from an API extension. It builds the message, optionally registers a
 * delivery-report URL, queues the message with the message queue manager, and maps the queue's
 * answer to a response code. The call-free setting (NeedCall false) and the request support let it
 * run either from a direct HTTP request or inside a response to a call notification. Send attempts
 * and failures are logged on the extension only when the selected extension is an API extension.
 * The command completes only when the queue accepts the message, and the returned result then
 * carries the new message id.
 */
using System;
using System.Collections.Generic;
using VeltaBex.ApiExtension;
using VeltaBex.Message;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using VeltaBex.GartaTor.Commands.AllSubscriber;
using VeltaBex.GartaTor.Messsage;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    [GartatorCommand]
    class SendSmsCommand : AbstractCommand
    {
        private IMessageQueueManager _msgManager;
        private ISmsDeliveryManager _deliveryMgr;

        /// <summary>
        /// API extension from where the message will be sent.
        /// </summary>
        [HttpParam("Extension from where the message will be sent, it must be a configured API extension. It can be omitted if sent in a response to a call notification.",
            "1000")]
        public String ApiExtension { get; set; }

        /// <summary>
        /// Sender number.
        /// </summary>
        [HttpParam("Sender number of the message.", "+061554669")]
        public String Sender { get; set; }

        /// <summary>
        /// Recipient number.
        /// </summary>
        [HttpParam("Destination number of the message.", "+061554670", true)]
        public String Recipient { get; set; }

        /// <summary>
        /// Text message content to send.
        /// </summary>
        [HttpParam("Message text to send.", "Hello world", true, true)]
        public String Message { get; set; }

        /// <summary>
        /// Url that gets requested with delivery details.
        /// </summary>
        [HttpParam("URL that will be requested with delivery details when delivery report arrives to this message.",
            "http://yourapp.com/smsdelivered.php")]
        public String DeliveryReportURL { get; set; }

        /// <summary>
        /// Both managers are fetched once per command instance from the service locator.
        /// </summary>
        public SendSmsCommand()
        {
            _msgManager = ServiceLocator.GetService<IMessageQueueManager>();
            _deliveryMgr = ServiceLocator.GetService<ISmsDeliveryManager>();
        }

        public override String Name { get { return "SendSms"; } }

        public override String Description { get { return "Send SMS originating with the specified parameters originating from an API extension."; } }

        public override bool RequestSupported { get { return true; } }

        public override bool ResponseSupported { get { return true; } }

        public override bool NeedCall { get { return false; } }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes> { ResponseCodes.SmsDestinationNotFound }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // The extension is chosen from the ApiExtension parameter or from the command context.
            // When it is omitted in a call response, the context supplies it. Null means neither
            // source resolved it.
            IExtensionBase apiExtension = CommandHelper.SelectApiExtension(ApiExtension, context);
            if (apiExtension == null)
            {
                return new CommandResult(ResponseCodes.ApiExtensionUnavailable, ApiExtension);
            }

            // A fresh GUID string becomes the message ID. It is also returned to the caller as
            // SmsId on success.
            var sms = new SmsMessage(Guid.NewGuid().ToString(), apiExtension, Sender, Recipient, Message);
            if (!String.IsNullOrEmpty(DeliveryReportURL))
            {
                // The delivery URL is registered before queuing, regardless of the queue result
                // that follows.
                _deliveryMgr.SmsSent(new SmsWithDeliveryUrl(sms, DeliveryReportURL));
            }
            EnqueueResult res = _msgManager.EnqueueMessage(sms);
            // Logging only happens for IApiExtension instances. Other extension types skip both
            // the send and the failure log entries.
            IApiExtension extension = apiExtension as IApiExtension;
            if (extension != null)
            {
                // The send is logged before the queue result is known. A rejection adds a separate
                // failure entry below.
                extension.LogSendMessage(sms, "HTTP send SMS command");
            }

            // DestinationNotFound gets its own code, the one listed in Responses. Other
            // non-accepted statuses map to full-queue, throttled or generic queue error codes.
            if (res.Status == ResultStatus.DestinationNotFound)
            {
                if (extension != null)
                {
                    extension.LogSendMessageFailed();
                }
                return new CommandResult(ResponseCodes.SmsDestinationNotFound);
            }
            if (res.Status != ResultStatus.Accepted)
            {
                if (extension != null)
                {
                    extension.LogSendMessageFailed();
                }
                if (res.Status == ResultStatus.MessageQueueFull)
                {
                    return new CommandResult(ResponseCodes.MessageQueueFull);
                }
                if (res.Status == ResultStatus.Throttled)
                {
                    return new CommandResult(ResponseCodes.MessageThrottled);
                }
                return new CommandResult(ResponseCodes.MessageQueueError);
            }
            
            // Reached only when the status is Accepted. Every error path returns without
            // completing the command.
            OnCompleted();
            return new CommandResult(ResponseCodes.Ok){SmsId = sms.ID};
        }
    }
}
