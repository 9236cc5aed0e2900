/*
 * Implements INotificationManager by building an email to the admin account for each notification
 * request. Both services come from the service locator at construction, and the state-change
 * methods route to SendNotification with the matching type.
 */
using System;
using VeltaBex.GUI.User;
using VeltaBex.Message.Email;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;

namespace VeltaBex.NotificationManager
{
    class MockNotificationManager : INotificationManager
    {

        public event EventHandler<StateChangedEventArgs> EntityStateChanged;
        private readonly IMessageQueueManager messageManager;
        private readonly IUserConfigStore userConfigStore;

        /// <summary>
        /// Both services must be registered before construction, since each lookup happens once
        /// here.
        /// </summary>
        public MockNotificationManager()
        {
            messageManager = ServiceLocator.GetService<IMessageQueueManager>();
            userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
        }

        public void SendNotification(NotificationMessageType messageType, string sourceName, string extraInformation = null)
        {
            // Only the type's name is used; sourceName and extraInformation are ignored.
            GetEmailMessage(messageType.ToString());
        }

        public void ExtensionStateChanged(bool connected, string extension)
        {
            // The connected flag is not used, so connect and disconnect produce the same
            // notification.
            SendNotification(NotificationMessageType.ExtensionStateChanged, extension);
        }

        public void OutsideLineStateChanged(bool connected, string extension)
        {
            SendNotification(NotificationMessageType.OutsideLineStateChanged, extension);
        }

        private static SmsMessage GetSmsMessage(string messageType, string content)
        {
            return new SmsMessage(null, null, null, "New notification message - " + content);
        }

        private string GetAdminEmail()
        {
            // Looks up the user named "admin"; without that user, a fixed placeholder address is
            // used.
            UserConfig userConfig = userConfigStore.Get("admin");
            if (userConfig == null)
            {
                return "test@testtesttest.example";
            }
            return userConfig.ContactDetails.Email;
        }

        private EmailMessage GetEmailMessage(string messageType)
        {
            const bool isImportant = true;
            // Passes the admin address, a fixed body text and a text made of a fixed prefix plus
            // the type name, and marks the message important.
            return new EmailMessage((string)null, GetAdminEmail(), "messageContent", "New notification message - " + messageType, 10 , isImportant);
        }

    }
}
