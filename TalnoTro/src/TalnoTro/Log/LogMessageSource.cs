/*
 * Binds each LogCodes value to a message template and a severity through ILogEx. RegisterLogCodes,
 * the only member, makes one registration per code, and the Register method chosen sets the level.
 * Placeholders are numbered, so callers must pass arguments in index order. In several templates
 * that order differs from the order in which the placeholders appear in the text.
 */
using System;
using System.Linq;
using GarmeNia;
using TalnoTro.Log;

namespace TalnoTro.Log
{
    class LogMessageSource
    {
        public static void RegisterLogCodes()
        {
            // The GUI-service error and the add-extension error share the same text, so only the
            // code tells them apart in the log.
            ILogEx.RegisterErrorCode(LogCodes.ErrorCannotRegisterGuiService, "Cannot add Email provider to the system: {0}.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorCannotAddExtension, "Cannot add Email provider to the system: {0}.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorInvalidCannotRemoveExtension, "Cannot remove Email provider from the system: {0}.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorExtensionModify, "Cannot modify Email provider configuration: {0}.");
            
            // Placeholders are provider {0}, sender {1}, recipient {2}, subject {3} and message ID
            // {4}. The next template reuses them and adds the attempt count as {5}.
            ILogEx.RegisterWarnCode(LogCodes.WarnEmailAddedToReSenderCollection, "The Email provider {0} cannot send the message (from: {1},to: {2}, subject: {3}) but it will resend the message later. The message ID is '{4}'.");
            ILogEx.RegisterWarnCode(LogCodes.WarnEmailRemovedFromReSenderCollection, "The Email provider {0} cannot send the message (from: {1},to: {2}, subject: {3}) after {5} times, so the message is removed from the Resend collection. The message ID is '{4}'.");
            // Here the message ID is argument {1} and the wrong address is {2}, though the address
            // comes first in the text; the next template does the same.
            ILogEx.RegisterWarnCode(LogCodes.WarnWrongEmailFormatTo, "The Email provider {0} cannot send message with wrong e-mail format in Recipient name: {2} and the message ID is '{1}'.");
            ILogEx.RegisterWarnCode(LogCodes.WarnWrongEmailFormatFrom, "The Email provider {0} cannot send message with wrong e-mail format in Sender name: {2} and the message ID is '{1}'.");
            // The file path is {0} and the message ID is {1}.
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotDeleteAttachmentFile, "Cannot delete e-mail (ID:'{1}') attachment file at {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotCreateAttachment, "Cannot create attachment ({0}) for message. The message ID is '{1}'. Reason: {2}");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotSendNullMessage, "Cannot send null message {0}");
            // Expects four arguments: provider, host, a reason text and the inner exception.
            ILogEx.RegisterWarnCode(LogCodes.WarnSMTPServerUnavailable, "The SMTP host ({1}) of the Email provider {0} is unavailable, {2}. Inner exception: {3}");
            ILogEx.RegisterWarnCode(LogCodes.WarnEmailMessageDisposed, "In the Email provider {0} a message is disposed before sent.");
            // Despite the code's name, this text says a sender address was filled in: {0} is the
            // address added and {1} the message ID.
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotSendMessageWithNullSender_Changed, "Cannot send message without sender address. Added {0} as sender address, the message ID is '{1}'.");
            // Both SMTP templates share the layout provider {0}, status code {1} and status
            // message {2}.
            ILogEx.RegisterWarnCode(LogCodes.WarnSMTPTestError, "SMTP test failed in the Email provider {0}. The SMTP status code is : {1}. The SMTP status message is: {2}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnSMTPServerError, "SMTP server is unavailable in the Email provider {0}. The SMTP status code is : {1}. The SMTP status message is: {2}.");

            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "Email provider initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "Email provider initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarting, "Email provider service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarted, "Email provider service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopping, "Email provider service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopped, "Email provider service stopped.");
            // Takes five arguments: provider, server, SSL flag, authentication and port.
            ILogEx.RegisterInfoCode(LogCodes.InfoSMTPServerTestSuccess, "The Email provider {0} test was success. SMTP Server: {1}, SSL: {2}, Authentication: {3}, Port: {4}.");
            // The message ID is {0} here, and {4} is free text appended at the end. The next
            // template also puts the ID first.
            ILogEx.RegisterInfoCode(LogCodes.InfoSubmissionRequestAccepted, "Message submission request is received with the following data:(From: {1}, To: {2}, Subject: {3}) with the following ID: '{0}'. {4}");
            ILogEx.RegisterInfoCode(LogCodes.InfoSendingMessage, "Message sending is in progress with the following ID: '{0}'. Message number #{1}. {2}");
            
            // Registered at info level although the code name says debug. Likewise,
            // InfoRemovedFromResendStore below is registered at debug level.
            ILogEx.RegisterInfoCode(LogCodes.DebugEmailSuccessfullySended, "Message sent successfully with the following ID: '{0}'.");
            ILogEx.RegisterDebugCode(LogCodes.DebugSMTPServerTestFail, "The Email provider {0} test is failed.");
            ILogEx.RegisterDebugCode(LogCodes.DebugLineRuleAdded, "Dialplan rule ({0}) added.");
            ILogEx.RegisterDebugCode(LogCodes.InfoRemovedFromResendStore, "Message with the following ID: '{0}' is successfully removed from ReSend collection.");
            ILogEx.RegisterDebugCode(LogCodes.DebugLineRuleAlreadyExist, "Dialplan rule cannot ({0}) added, because already exist");
            ILogEx.RegisterDebugCode(LogCodes.DebugLineRuleDeleted, "Dialplan rule ({0}) deleted.");
            ILogEx.RegisterDebugCode(LogCodes.DebugLineRuleCannotDelete, "Cannot delete Dialplan rule ({0}).");
            ILogEx.RegisterDebugCode(LogCodes.DebugExceptionInDispose, "Exception in message (ID: '{0}') disposing {1}.");
            // Takes only the repeated message ID as {0}.
            ILogEx.RegisterDebugCode(LogCodes.DebugMultipleMessagesWithSameID, "There is more than one message in the 'send e-mail request handler' with same message id: {0}.");
        }
    }
}
