/*
 * Sends an email from an API extension. The HTTP parameters fill the properties, and OnStarted
 * resolves the extension, builds the message with any attachments, and hands it to the message
 * queue manager fetched in the constructor. The queue's result status is then turned into a
 * response code, and a failed send is logged on the extension when it is an IApiExtension.
 */
using System;
using System.Collections.Generic;
using VeltaBex.ApiExtension;
using VeltaBex.Message;
using VeltaBex.MessageQueue;
using VeltaBex.GartaTor.Commands.AllSubscriber;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using System.IO;
using VeltaBex.Message.Email;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    [GartatorCommand]
    class SendEmailCommand : AbstractCommand
    {
        private IMessageQueueManager _msgManager;

        /// <summary>
        /// API extension from where the email will be sent.
        /// </summary>
        [HttpParam("Extension from where the email will be sent, it must be a configured API extension. It can be omitted if sent in a response to a call notification.",
            "1000")]
        public String ApiExtension { get; set; }

        /// <summary>
        /// Sender email address.
        /// </summary>
        [HttpParam.HttpEmailParam("Sender address of the email.")]
        public String Sender { get; set; }

        /// <summary>
        /// Recipient email address.
        /// </summary>
        [HttpParam.HttpEmailParam("Destination address of the email.", true)]
        public String Recipient { get; set; }

        /// <summary>
        /// Subject of the message to send.
        /// </summary>
        [HttpParam("Subject of the email to send.", "Subject")]
        public String Subject { get; set; }

        /// <summary>
        /// Text message content to send.
        /// </summary>
        [HttpParam("Email text to send.", "Hello world", false, true)]
        public String Message { get; set; }

        /// <summary>
        /// Attachment absolute path inside the recordings folder, can contain more paths separated by semicolon.
        /// </summary>
        [HttpParam("Absolute file path of one or more email attachment in the HttpRecordings folder of the install directory. Multiple attachment path should be separated by semicolon.",
            "Hello world")]
        public String Attachments { get; set; }

        public SendEmailCommand()
        {
            // The queue manager is looked up once for each command instance, and OnStarted uses it
            // without a null check.
            _msgManager = ServiceLocator.GetService<IMessageQueueManager>();
        }

        public override String Name { get { return "SendEmail"; } }

        public override String Description { get { return "Send Email with the specified parameters originating from an API extension. " +
            "A configured email provider need and proper message rule in dialplan to be set."; } }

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
            // When no extension can be selected, the command stops at once and echoes the
            // requested extension name in the ApiExtensionUnavailable result.
            IExtensionBase apiExtension = CommandHelper.SelectApiExtension(ApiExtension, context);
            if (apiExtension == null)
            {
                return new CommandResult(ResponseCodes.ApiExtensionUnavailable, ApiExtension);
            }

            // Each message gets a new GUID string as its identifier.
            var email = new EmailMessage(Guid.NewGuid().ToString(), apiExtension, Sender, Recipient, Message, Subject, 10, true, null);
            if (!String.IsNullOrEmpty(Attachments))
            {
                // For example, "a.wav; b.wav" splits into "a.wav" and " b.wav", and the trim below
                // removes the space; a trailing semicolon yields an empty entry, which fails path
                // resolution and is reported as not found.
                var attachments = Attachments.Split(';');
                var recordsDir = Path.Combine(ServiceLocator.GetService<ILocationHelper>().GetInstallDirecoryLocation(), RecordCommand.RecordsDir);
                foreach (var attachment in attachments)
                {
                    var file = attachment.Trim();
                    // GetFullPath resolves relative segments such as ".." before the prefix test,
                    // and appending the separator stops a sibling folder whose name only begins
                    // with the records folder name from passing.
                    try
                    {
                        // Only recordings are sent; a path outside their folder is not found.
                        if (!Path.GetFullPath(file).StartsWith(Path.GetFullPath(recordsDir) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                        {
                            // Throwing here sends the rejection through the same catch as path
                            // errors, so every bad attachment gets the same not-found response.
                            throw new FileNotFoundException();
                        }
                        email.AddAttachment(file, Path.GetFileName(file));
                    }
                    catch (Exception)
                    {
                        // The first bad attachment ends the command before anything is enqueued,
                        // so none of the listed files is sent.
                        return new CommandResult(ResponseCodes.InvalidParameter, "Attachment at path " +file+ " not found", "SendEmail");
                    }
                }
            }
            // Enqueueing happens before the status is examined, so the send is logged below on
            // every attempt, whether it was accepted or not.
            EnqueueResult res = _msgManager.EnqueueMessage(email);
            IApiExtension extension = apiExtension as IApiExtension;
            if (extension != null)
            {
                extension.LogSendMessage(email, "GartaTor send email command");
            }
            
            // A missing destination is checked before the general rejection branch, so it gets its
            // own email-specific response code.
            if (res.Status == ResultStatus.DestinationNotFound)
            {
                if (extension != null)
                {
                    extension.LogSendMessageFailed();
                }
                return new CommandResult(ResponseCodes.EmailDestinationNotFound);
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
                // Any other status that is not accepted and not handled above falls through to
                // this generic queue error.
                return new CommandResult(ResponseCodes.MessageQueueError);
            }
            
            // OnCompleted runs only after the queue has accepted the message.
            OnCompleted();
            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
