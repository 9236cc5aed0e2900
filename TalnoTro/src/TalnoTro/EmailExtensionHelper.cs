/*
 * Turns email configuration and queued email messages into System.Net.Mail objects for sending.
 * GetConfiguredSmtpClient builds an SmtpClient from the server, port, authentication and SSL
 * settings of an EmailConfig. CreateMailMessageFromEmailMessage builds the MailMessage, resolving
 * the sender through GetNotNullSenderName and copying reply-to, CC and attachments. The remaining
 * helpers check addresses, map SMTP status codes to text, pick the PBX web server's non-secured
 * port and delete temporary files. Warnings go to the logger passed in by the caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using Ozeki.VoIP;
using VeltaBex.Config.Email;
using TalnoTro.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using EltaTor.Config;
using VeltaBex.Message.Email;
using VeltaBex.Message.Email.Headers;

namespace TalnoTro
{
    /// <summary>
    /// Holds no per-message state; besides the logger, its only dependency is the web server config
    /// store, read by GetDefaultPort.
    /// </summary>
    internal class EmailExtensionHelper
    {
        private readonly IWebServerConfigStore webServerConfigStore;
        private readonly log4net.ILog logger;

        public EmailExtensionHelper(log4net.ILog logger)
        {
            webServerConfigStore = ServiceLocator.GetService<IWebServerConfigStore>();
            this.logger = logger;
        }

        /// <summary>
        /// Builds a fresh client per call. Enum values not listed in either switch leave the
        /// SmtpClient defaults in place.
        /// </summary>
        public SmtpClient GetConfiguredSmtpClient(EmailConfig config)
        {
            SmtpClient smtpClient = new SmtpClient(config.SMTPServerName, config.Port);
            // PlainPassword and EncryptedPassword both pass the user name and password unchanged;
            // NoAuthentication sets an empty NetworkCredential.
            switch (config.AuthenticationType)
            {
                case AuthenticationType.NoAuthentication:
                    smtpClient.Credentials = new NetworkCredential();
                    break;
                case AuthenticationType.PlainPassword:
                    smtpClient.Credentials = new NetworkCredential(config.UserName, config.Password);
                    break;
                case AuthenticationType.EncryptedPassword:
                    smtpClient.Credentials = new NetworkCredential(config.UserName, config.Password);
                    break;
            }
            // SslTls and StartTls both just set EnableSsl to true; the client does not distinguish
            // between them.
            switch (config.SSLType)
            {
                case SSLType.None:
                    smtpClient.EnableSsl = false;
                    break;
                case SSLType.SslTls:
                    smtpClient.EnableSsl = true;
                    break;
                case SSLType.StartTls:
                    smtpClient.EnableSsl = true;
                    break;
            }
            return smtpClient;
        }

        public string GetNotNullSenderName(string emailAddress, string emailMessageId, string defaultSenderAddress)
        {
            if (emailAddress == null || string.IsNullOrWhiteSpace(emailAddress))
            {
                if (!string.IsNullOrWhiteSpace(defaultSenderAddress))
                {
                    ILogEx.LogWithCode(logger, LogCodes.WarnCannotSendMessageWithNullSender_Changed, defaultSenderAddress, emailMessageId);
                    return defaultSenderAddress;
                }
                else
                {
                    // Last-resort sender, so MailMessage is never given a blank From address.
                    return "system@mailhost.example";
                }
            }
            return emailAddress;
        }

        /// <summary>
        /// Returns the listening port of the first non-secured binding of the web server config
        /// named "PBX". If that config or such a binding is missing, it returns 7777.
        /// </summary>
        public int GetDefaultPort()
        {
            var pbxConfig = webServerConfigStore.Get("PBX");
            if (pbxConfig == null)
            {
                return 7777;
            }

            // FirstOrDefault returns whichever unsecured binding comes first in BindingInfos;
            // others are ignored.
            var insecureBinding = pbxConfig.BindingInfos.FirstOrDefault(item => item.IsSecured == false);
            if (insecureBinding == null)
            {
                return 7777;
            }

            return insecureBinding.ListenedPort;
        }

        /// <summary>
        /// Returns false for a null or empty path, or if deletion throws. It returns true when the
        /// file was deleted or did not exist to begin with.
        /// </summary>
        public bool TryDeleteTempFile(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    return false;
                }
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }  

        /// <summary>
        /// Maps an SmtpStatusCode to a readable sentence for logs or the user; any code not listed
        /// falls to the default text.
        /// </summary>
        public string GetSMTPStatusMessageFromCode(SmtpStatusCode smtpStatusCode)
        {
            switch (smtpStatusCode)
            {
                case SmtpStatusCode.SystemStatus:
                    return "A system status or system Help reply.";
                case SmtpStatusCode.HelpMessage:
                    return "A Help message was returned by the service.";
                case SmtpStatusCode.ServiceReady:
                    return "The SMTP service is ready.";
                case SmtpStatusCode.ServiceClosingTransmissionChannel:
                    return "The SMTP service is closing the transmission channel.";
                case SmtpStatusCode.Ok:
                    return "The email was successfully sent to the SMTP service.";
                case SmtpStatusCode.UserNotLocalWillForward:
                    return "The user mailbox is not located on the receiving server; the server forwards the e-mail.";
                case SmtpStatusCode.CannotVerifyUserWillAttemptDelivery:
                    return "The specified user is not local, but the receiving SMTP service accepted the message and attempted to deliver it. This status code is defined in RFC 1123, which is available at http://www.ietf.org.";
                case SmtpStatusCode.StartMailInput:
                    return "The SMTP service is ready to receive the e-mail content.";
                case SmtpStatusCode.ServiceNotAvailable:
                    return "The SMTP service is not available; the server is closing the transmission channel.";
                case SmtpStatusCode.MailboxBusy:
                    return "The destination mailbox is in use.";
                case SmtpStatusCode.LocalErrorInProcessing:
                    return "The SMTP service cannot complete the request. This error can occur if the client's IP address cannot be resolved (that is, a reverse lookup failed). You can also receive this error if the client domain has been identified as an open relay or source for unsolicited e-mail (spam). For details, see RFC 2505, which is available at http://www.ietf.org.";
                case SmtpStatusCode.InsufficientStorage:
                    return "The SMTP service does not have sufficient storage to complete the request.";
                case SmtpStatusCode.ClientNotPermitted:
                    return "The client was not authenticated or is not allowed to send mail using the specified SMTP host.";
                case SmtpStatusCode.CommandUnrecognized:
                    return "The SMTP service does not recognize the specified command.";
                case SmtpStatusCode.SyntaxError:
                    return "The syntax used to specify a command or parameter is incorrect.";
                case SmtpStatusCode.CommandNotImplemented:
                    return "The SMTP service does not implement the specified command.";
                case SmtpStatusCode.BadCommandSequence:
                    return "The commands were sent in the incorrect sequence.";
                case SmtpStatusCode.MustIssueStartTlsFirst:
                    return "The SMTP server is configured to accept only TLS connections, and the SMTP client is attempting to connect by using a non-TLS connection. The solution is for the user to set EnableSsl=true on the SMTP Client, and check the authentication and port settings.";
                case SmtpStatusCode.CommandParameterNotImplemented:
                    return "The SMTP service does not implement the specified command parameter.";
                case SmtpStatusCode.MailboxUnavailable:
                    return "The destination mailbox was not found or could not be accessed.";
                case SmtpStatusCode.UserNotLocalTryAlternatePath:
                    return "The user mailbox is not located on the receiving server. You should resend using the supplied address information.";
                case SmtpStatusCode.ExceededStorageAllocation:
                    return "The message is too large to be stored in the destination mailbox.";
                case SmtpStatusCode.MailboxNameNotAllowed:
                    return "The syntax used to specify the destination mailbox is incorrect.";
                case SmtpStatusCode.TransactionFailed:
                    return "The transaction failed.";
                case SmtpStatusCode.GeneralFailure:
                    return "The transaction could not occur. You receive this error when the specified SMTP host cannot be found or the port number is not supported on this host.";
                // Covers codes with no case above, including values outside the enum.
                default:
                    return "Unknown Exception.";
            }
        }

        /// <summary>
        /// Builds the outgoing MailMessage. Subject and body use UTF-8 encoding. The body is the
        /// message content followed by a trailer string built from the config ID, the local IP
        /// address and a sent-message counter. Reply-to and CC addresses are added only when the
        /// matching headers exist. An attachment that cannot be added is logged and skipped, so the
        /// message is still returned.
        /// </summary>
        public MailMessage CreateMailMessageFromEmailMessage(EmailMessage emailMessage, EmailConfig emailConfig)
        {
            MailMessage mailMessage = new MailMessage(GetNotNullSenderName(emailMessage.Sender, emailMessage.ID, emailConfig.DefaultSenderAddress),
                 emailMessage.Recipient,
                emailMessage.Subject,
                emailMessage.Content + CyriVel.Constants.GetPostMailString(emailConfig.ID, IPAddressInfo.GetIpAddress() ?? "127.0.0.1", ++emailConfig.NumberOfSentMessages, emailMessage.IsBodyHtml))
            {
                SubjectEncoding = System.Text.Encoding.UTF8,
                BodyEncoding = System.Text.Encoding.UTF8,
                IsBodyHtml = emailMessage.IsBodyHtml
            };

            var replyToHeaderList = emailMessage.GetHeader<ReplyToHeaderList>();
            if (replyToHeaderList != null)
            {
                foreach (var item in replyToHeaderList.ReplyToList)
                {
                    mailMessage.ReplyToList.Add(item);
                }
            }

            var ccHeaderList = emailMessage.GetHeader<CcHeaderList>();
            if (ccHeaderList != null)
            {
                foreach (var item in ccHeaderList.CcToList)
                {
                    mailMessage.CC.Add(item);
                }
            }

            // Each Attachment is built over the content stream of the source attachment rather
            // than a copy, so that stream must stay open until the mail is sent.
            foreach (AttachmentWithFilePath item in emailMessage.AttachmentsWithFilePaths)
            {
                try
                {
                    mailMessage.Attachments.Add(new Attachment(item.Attachment.ContentStream, item.Attachment.Name));
                }
                catch (Exception)
                {
                    // A null attachment name is logged as " null ".
                    ILogEx.LogWithCode(logger, LogCodes.WarnCannotCreateAttachment, item.Attachment.Name ?? " null ", emailMessage.ID, "General exception during add attachment.");
                }
            }


            return mailMessage;
        }

        /// <summary>
        /// Checks both addresses even if the first fails, so each bad address gets its own warning.
        /// Returns true only when both pass; a null address is logged as "Null".
        /// </summary>
        public bool IsValidEmailsAdded(string recipientName, string senderName, string ID, string localExtension)
        {
            bool isValid = true;
            if (EmailMessage.IsInValidEmail(recipientName))
            {
                ILogEx.LogWithCode(logger, LogCodes.WarnWrongEmailFormatTo, localExtension, ID, recipientName ?? "Null");
                isValid = false;
            }
            if (EmailMessage.IsInValidEmail(senderName))
            {
                ILogEx.LogWithCode(logger, LogCodes.WarnWrongEmailFormatFrom, localExtension, ID, senderName ?? "Null");
                isValid = false;
            }
            return isValid;
        }
    }
}
