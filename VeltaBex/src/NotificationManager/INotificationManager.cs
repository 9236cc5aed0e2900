using System;

namespace VeltaBex.NotificationManager
{
    /// <summary>
    /// Interface of Notification Manager. 
    /// All changes in the system will be able of being tracked using this component.
    /// </summary>
    public interface INotificationManager
    {
        /// <summary>
        /// extraInformation is optional and may be null.
        /// </summary>
        void SendNotification(NotificationMessageType messageType, string sourceName, string extraInformation = null);
        void ExtensionStateChanged(bool connected, string extension);
        void OutsideLineStateChanged(bool connected, string extension);
        /// <summary>
        /// Raised for extension and outside line state changes reported through the two methods
        /// above.
        /// </summary>
        event EventHandler<StateChangedEventArgs> EntityStateChanged;
    }
}
